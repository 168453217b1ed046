/// <summary>
/// Lane geometry of the run: main lanes at -Width, 0 and Width, and a secondary road SecondaryGap
/// beyond the outermost main lane present on its side.
/// </summary>
public class RoadConst
{
    public static float Width = 2.5f;
    public static float SecondaryGap = 10f;

    // Left to right.
    private static readonly RoadPosition[] order =
    {
        RoadPosition.SecondaryLeft, RoadPosition.MainLeft, RoadPosition.MainMiddle, RoadPosition.MainRight, RoadPosition.SecondaryRight
    };

    /// <summary>
    /// The next available position towards the left (direction 1) or the right (direction -1);
    /// the position itself when there is none.
    /// </summary>
    public static RoadPosition GetRoadPosition(RoadPosition position, MainType mainType, SecondaryType secondaryType, int direction)
    {
        // A position missing from order gets index -1 and is returned unchanged.
        int index = System.Array.IndexOf(order, position);
        if (index < 0)
        {
            return position;
        }
        // Direction 1 walks down the left-to-right order, and any other value (0 included) walks
        // up. Unavailable positions are skipped: from MainMiddle with direction 1, main lanes
        // Middle|Right and secondary Left, MainLeft is skipped and SecondaryLeft is returned.
        int step = direction > 0 ? -1 : 1;
        for (int i = index + step; i >= 0 && i < order.Length; i += step)
        {
            if (IsAvailable(order[i], mainType, secondaryType))
            {
                return order[i];
            }
        }
        // Nothing is available on that side, so the position stays as it was.
        return position;
    }

    public static float GetCenterX(RoadPosition position, MainType mainType)
    {
        switch (position)
        {
            case RoadPosition.MainLeft:
                return -Width;
            case RoadPosition.MainRight:
                return Width;
            case RoadPosition.SecondaryLeft:
                // Measured from the leftmost main lane present: with Left, -2.5 - 10 = -12.5; with
                // only Middle|Right, 0 - 10 = -10; with no main flag set, MainRight is used,
                // giving -7.5. The recursive call gets a main lane, which returns without
                // recursing.
                return GetCenterX(Has(mainType, MainType.Left) ? RoadPosition.MainLeft : Has(mainType, MainType.Middle) ? RoadPosition.MainMiddle : RoadPosition.MainRight, mainType) - SecondaryGap;
            case RoadPosition.SecondaryRight:
                // Mirrored on the right side, e.g. 2.5 + 10 = 12.5 when Right is present.
                return GetCenterX(Has(mainType, MainType.Right) ? RoadPosition.MainRight : Has(mainType, MainType.Middle) ? RoadPosition.MainMiddle : RoadPosition.MainLeft, mainType) + SecondaryGap;
            // MainMiddle lands here, at 0.
            default:
                return 0;
        }
    }

    private static bool IsAvailable(RoadPosition position, MainType mainType, SecondaryType secondaryType)
    {
        switch (position)
        {
            case RoadPosition.MainLeft:
                return Has(mainType, MainType.Left);
            case RoadPosition.MainMiddle:
                return Has(mainType, MainType.Middle);
            case RoadPosition.MainRight:
                return Has(mainType, MainType.Right);
            case RoadPosition.SecondaryLeft:
                return secondaryType == SecondaryType.Left || secondaryType == SecondaryType.All;
            // SecondaryRight, and any other value, falls through to here.
            default:
                return secondaryType == SecondaryType.Right || secondaryType == SecondaryType.All;
        }
    }

    private static bool Has(MainType mainType, MainType lane)
    {
        // MainType values are bit flags, so a lane is present when its bit is set.
        return (mainType & lane) != 0;
    }
}
