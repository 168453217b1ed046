/*
 * Null (0) means no direction; Left and Right take 1 and 2.
 */
using UnityEngine;

public enum SpaceDirectionInput : int
{
    Null = 0,
    Left = 1,
    Right = 2
}
