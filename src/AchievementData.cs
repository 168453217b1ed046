/// <summary>
/// Achievement rows 1-61: daily groups 1-10 (rows 1-30), overall groups 11-15 (rows 31-55), the
/// daily all-finish award (row 56) and the all-finish awards of tiers 2-6 (rows 57-61).
/// </summary>
public class AchievementData : JsonDataTable<AchievementData>
{
    public int GetDataRow()
    {
        return Rows.Count;
    }

    public int GetGroup(int id)
    {
        return GetInt(id, "Group");
    }

    public int GetStep(int id)
    {
        return GetInt(id, "Step");
    }

    public int GetTargetNum(int id)
    {
        return GetInt(id, "TargetNum");
    }

    public int GetCheckType(int id)
    {
        return GetInt(id, "CheckType");
    }

    /// <summary>
    /// Reward ids (RewardData); a fresh array on each call, as is GetAwardNum's.
    /// </summary>
    public int[] GetAwardType(int id)
    {
        return GetInts(id, "AwardType");
    }

    public int[] GetAwardNum(int id)
    {
        return GetInts(id, "AwardNum");
    }

    public string GetTitleName(int id)
    {
        return GetString(id, "TitleName");
    }

    public string GetDescription(int id)
    {
        return GetString(id, "Description");
    }
}
