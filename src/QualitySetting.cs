/// <summary>
/// Global static quality flag, true by default.
/// </summary>
public class QualitySetting
{
    public static bool IsHighQuality = true;
}
