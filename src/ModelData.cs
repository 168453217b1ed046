/// <summary>
/// Model rows kind * 100 + level, kinds 1-7, levels 1-5. A level's upgrade cost is what buys that
/// level; level 1's is the wake-up cost.
/// </summary>
public class ModelData : JsonDataTable<ModelData>
{
    /// <summary>
    /// Each getter reads one column of the row with the given id, for example 302 for kind 3 at
    /// level 2. What an unknown id returns is up to JsonDataTable.
    /// </summary>
    public string GetName(int id)
    {
        return GetString(id, "Name");
    }

    public int GetLevel(int id)
    {
        return GetInt(id, "Level");
    }

    public string GetDescription(int id)
    {
        return GetString(id, "Description");
    }

    public int GetMaxLevel(int id)
    {
        return GetInt(id, "MaxLevel");
    }

    public float GetPower(int id)
    {
        return GetFloat(id, "Power");
    }

    public float GetCoinAddPercent(int id)
    {
        return GetFloat(id, "CoinAddPercent");
    }

    /// <summary>
    /// UpgradeType and UpgradeCount are read together: they give the item type and the amount spent
    /// to reach the row's level. Row 101 therefore holds kind 1's wake-up price.
    /// </summary>
    public PlayerData.ItemType GetUpgradeType(int id)
    {
        return GetItemType(id, "UpgradeType");
    }

    public int GetUpgradeCount(int id)
    {
        return GetInt(id, "UpgradeCount");
    }

    public string GetUpgradeTypeSprite(int id)
    {
        return GetString(id, "UpgradeTypeSprite");
    }

    public string GetPlayerIcon(int id)
    {
        return GetString(id, "PlayerIcon");
    }

    public string GetSkillDesc(int id)
    {
        return GetString(id, "SkillDesc");
    }

    public string GetPrefabName(int id)
    {
        return GetString(id, "PrefabName");
    }
}
