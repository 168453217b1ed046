/// <summary>
/// Own-skill rows "&lt;skill name&gt;&lt;level&gt;", levels 0-3. Level 0 is asleep: its cost wakes the
/// skill; the cost of level n buys level n + 1.
/// </summary>
public class PlayerSkillData : JsonDataTable<PlayerSkillData>
{
    public int GetMaxLevel(string id) => GetInt(id, "MaxLevel");
    public PlayerData.ItemType GetCostType(string id) => GetItemType(id, "CostType");
    public int GetCostNum(string id) => GetInt(id, "CostNum");
    public string GetCostIconName(string id) => GetString(id, "CostIconName");
    public string GetName(string id) => GetString(id, "Name");
    public string GetDesc(string id) => GetString(id, "Desc");
    public string GetIconName(string id) => GetString(id, "IconName");
    public int GetUseTime(string id) => GetInt(id, "UseTime");
}
