/// <summary>
/// Model rows kind * 100 + level, kinds 1-7, levels 1-5. A level's upgrade cost is what buys that
/// level; level 1's is the wake-up cost.
/// </summary>
public class ModelData : JsonDataTable<ModelData>
{
    public string GetName(int id) => GetString(id, "Name");
    public int GetLevel(int id) => GetInt(id, "Level");
    public string GetDescription(int id) => GetString(id, "Description");
    public int GetMaxLevel(int id) => GetInt(id, "MaxLevel");
    public float GetPower(int id) => GetFloat(id, "Power");
    public float GetCoinAddPercent(int id) => GetFloat(id, "CoinAddPercent");
    public PlayerData.ItemType GetUpgradeType(int id) => GetItemType(id, "UpgradeType");
    public int GetUpgradeCount(int id) => GetInt(id, "UpgradeCount");
    public string GetUpgradeTypeSprite(int id) => GetString(id, "UpgradeTypeSprite");
    public string GetPlayerIcon(int id) => GetString(id, "PlayerIcon");
    public string GetSkillDesc(int id) => GetString(id, "SkillDesc");
    public string GetPrefabName(int id) => GetString(id, "PrefabName");
}
