/*
 * Defines two adjacent 200-wide lanes meeting at x = 0: left spans -200..0, right 0..200, centers
 * at -100 and 100.
 */
using UnityEngine;

public class SpaceRoadConst
{
    public static float Width = 200f;
    public static float Left_Center = -Width / 2;
    public static float Left_LeftBorder = -Width;
    public static float Left_RightBorder = 0;
    public static float Right_Center = Width / 2;
    public static float Right_LeftBorder = 0;
    public static float Right_RightBorder = Width;
}
