/// <summary>
/// Model ids hold the kind in the hundreds and the level in the last two digits, e.g. 305.
/// </summary>
public class IDTool
{
    public static int GetLevel(int id)
    {
        return id % 100;
    }

    public static int GetModleKind(int id)
    {
        return id / 100;
    }
}
