/*
 * Only two positions, Left 0 and Right 1, with no Null member.
 */
using UnityEngine;

public enum SpaceRoadPosition : int
{
    Left = 0,
    Right = 1
} 
