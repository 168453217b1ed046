/*
 * Two channel kinds: SDK is 0 and the default, Default is 1.
 */
using UnityEngine;

public enum ChannelItemType
{
	SDK,	
	Default
}
