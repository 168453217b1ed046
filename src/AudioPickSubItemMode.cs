/*
 * Nine pick modes numbered implicitly 0 to 8; Disabled is 0 and the default.
 */
using UnityEngine;

public enum AudioPickSubItemMode 
{
	Disabled,
	Random,
	RandomNotSameTwice,
	Sequence,
	SequenceWithRandomStart,
	AllSimultaneously,
	TwoSimultaneously,
	StartLoopSequenceWithFirst,
	RandomNotSameTwiceOddsEvens,
};
