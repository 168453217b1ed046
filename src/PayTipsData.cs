using System.Collections.Generic;

/// <summary>
/// Purchase texts, rows by PayItemType value 1-15, and what each gift pack holds.
/// </summary>
public class PayTipsData : JsonDataTable<PayTipsData>
{
    public string GetName(int id) => GetString(id, "Name");
    public string GetTipText(int id) => GetString(id, "TipText");
    public string GetBuyText(int id) => GetString(id, "BuyText");

    /// <summary>
    /// The price, a number as text.
    /// </summary>
    public string GetCost(PayItemType type) => GetString((int)type, "Cost");

    public PlayerData.ItemType[] GetGiftItemTypes(int payItemId) => ((List<object>)Get(payItemId, "ItemTypes")).ConvertAll(ToItemType).ToArray();
    public int[] GetGiftItemCounts(int payItemId) => GetInts(payItemId, "ItemCounts");
}
