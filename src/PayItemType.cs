/// <summary>
/// Numbers purchasable items from 1 to 15. No member has 0, so a default value matches none of
/// them.
/// </summary>
public enum PayItemType : int
{
    NewPlayerGift = 1,
    HappyPlayGift = 2,
    PlayerGift = 3,
    DoubleCoin = 4,
    StrengthGift = 5,
    CoinGift = 6,
    Jewel20 = 7,
    JewelGift = 8,
    BigJewelGift = 9,
    OneKeyFullLevel = 10,
    OneKeyWakeUp = 11,
    ProtectShield = 12,
    Reborn = 13,
    RewardGift = 14,
    RunHelper = 15
}
