/// <summary>
/// Own-skill rows "&lt;skill name&gt;&lt;level&gt;", levels 0-3. Level 0 is asleep: its cost wakes the
/// skill; the cost of level n buys level n + 1.
/// </summary>
public class PlayerSkillData : JsonDataTable<PlayerSkillData>
{
    public int GetMaxLevel(string id)
    {
        return GetInt(id, "MaxLevel");
    }

    public PlayerData.ItemType GetCostType(string id)
    {
        return GetItemType(id, "CostType");
    }

    public int GetCostNum(string id)
    {
        return GetInt(id, "CostNum");
    }

    public string GetCostIconName(string id)
    {
        return GetString(id, "CostIconName");
    }

    public string GetName(string id)
    {
        return GetString(id, "Name");
    }

    public string GetDesc(string id)
    {
        return GetString(id, "Desc");
    }

    public string GetIconName(string id)
    {
        return GetString(id, "IconName");
    }

    public int GetUseTime(string id)
    {
        return GetInt(id, "UseTime");
    }
}
