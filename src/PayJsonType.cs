/// <summary>
/// Lists payment kinds from 0 to 14. Shop is 0, which is also the type's default value.
/// </summary>
public enum PayJsonType : int
{
    Shop = 0,
    NewPlayerGiftBag = 1,
    AoteFamily = 2,
    OneKeyToFullLevel = 3,
    JewelGiftBag = 4,
    GoldenGiftBag = 5,
    MiZangGiftBag = 6,
    DoubleCoin = 7,
    ProtectShield = 8,
    Reborn = 9,
    ChangwanGift = 10,
    PowerGift = 11,
    OneKeyWakeUp = 12,
    RewardGift = 13,
    RunHelper = 14
}
