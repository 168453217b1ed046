/// <summary>
/// Levels 1-10.
/// </summary>
public class LevelData : JsonDataTable<LevelData>
{
    /// <summary>
    /// The level number is the row id, so level 3 reads row "3".
    /// </summary>
    public bool GetBuyRewardFlag(int level)
    {
        return GetBool(level, "BuyRewardFlag");
    }

    public int GetUseStrength(int level)
    {
        return GetInt(level, "UseStrength");
    }
}
