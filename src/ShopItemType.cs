/// <summary>
/// 商店商品类型
/// </summary>
public enum ShopItemType : int
{
    /// <summary>
    /// Null (0) is the default; real shop items are numbered 1-4.
    /// </summary>
    Null = 0,
    DoubleCoin = 1,
    StrengthGift = 2,
    Coin = 3,
    Jewel = 4
} 
