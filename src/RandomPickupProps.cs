/*
 * Five pickup kinds, numbered implicitly 0 to 4 in listed order.
 */
using UnityEngine;

public enum RandomPickupProps
{
    ColorStar,
    GoldenIcon,
    PinkPackage,
    SilverIcon,
    Trophy
}
