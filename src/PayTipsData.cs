using System.Collections.Generic;

/// <summary>
/// Purchase texts, rows by PayItemType value (the rows the game reads), and what each gift pack holds.
/// </summary>
public class PayTipsData : JsonDataTable<PayTipsData>
{
    public string GetName(int id)
    {
        return GetString(id, "Name");
    }

    public string GetTipText(int id)
    {
        return GetString(id, "TipText");
    }

    public string GetBuyText(int id)
    {
        return GetString(id, "BuyText");
    }

    /// <summary>
    /// The price, a number as text.
    /// </summary>
    public string GetCost(PayItemType type)
    {
        return GetString((int)type, "Cost");
    }

    public PlayerData.ItemType[] GetGiftItemTypes(int payItemId)
    {
        return ((List<object>)Get(payItemId, "ItemTypes")).ConvertAll(ToItemType).ToArray();
    }

    public int[] GetGiftItemCounts(int payItemId)
    {
        return GetInts(payItemId, "ItemCounts");
    }
}
