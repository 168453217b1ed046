/// <summary>
/// The two gifts that come with the one-key full level, ids 1 and 2.
/// </summary>
public class FullLevelGiftData : JsonDataTable<FullLevelGiftData>
{
    public string GetGiftIcon(int id)
    {
        return GetString(id, "GiftIcon");
    }

    public string GetGiftDesc(int id)
    {
        return GetString(id, "GiftDesc");
    }

    public int GetGiftCount(int id)
    {
        return GetInt(id, "GiftCount");
    }

    public PlayerData.ItemType GetItemType(int id)
    {
        return GetItemType(id, "ItemType");
    }
}
