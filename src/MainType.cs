/*
 * Values are single bits 1, 2 and 4, so members can be combined with bitwise OR.
 */
using UnityEngine;

public enum MainType : int
{
    Left = 1 << 0,
    Middle = 1 << 1,
    Right = 1 << 2
} 
