/// <summary>
/// Numbered 1-5, so the default value 0 is not a named gift.
/// </summary>
public enum GiftType
{
    /// <summary>
    /// 新手
    /// </summary>
    NewPlayerGift = 1,

    /// <summary>
    /// 欢乐
    /// </summary>
    HappyPlayGift = 2,

    /// <summary>
    /// 体力
    /// </summary>
    StrengthGift = 3,

    /// <summary>
    /// 金币
    /// </summary>
    CoinGift = 4,

    /// <summary>
    /// 能量豆
    /// </summary>
    JewelGift = 5
}
