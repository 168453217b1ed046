/// <summary>
/// Reward ids: 1 apple, 2 pear, 3 banana, 4 grape, 5 ginseng, 6 coin, 7 jewel, 8 strength,
/// 9 magnet, 10 protect shield, 11 full power, 12 crazy run.
/// </summary>
public class RewardData : JsonDataTable<RewardData>
{
    public PlayerData.ItemType GetItemType(int id)
    {
        return GetItemType(id, "ItemType");
    }

    public string GetIconName(int id)
    {
        return GetString(id, "IconName");
    }

    public string GetIconNameByItemType(PlayerData.ItemType type)
    {
        foreach (string id in Rows.Keys)
        {
            if (GetItemType(id, "ItemType") == type)
            {
                return GetString(id, "IconName");
            }
        }
        return null;
    }
}
