/// <summary>
/// The two gifts that come with the one-key full level, ids 1 and 2.
/// </summary>
public class FullLevelGiftData : JsonDataTable<FullLevelGiftData>
{
    public string GetGiftIcon(int id) => GetString(id, "GiftIcon");
    public string GetGiftDesc(int id) => GetString(id, "GiftDesc");
    public int GetGiftCount(int id) => GetInt(id, "GiftCount");
    public PlayerData.ItemType GetItemType(int id) => GetItemType(id, "ItemType");
}
