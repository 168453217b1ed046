/// <summary>
/// RandomPickupProps is pinned to 0; later members follow as 1 to 5.
/// </summary>
public enum ZhiXiangType
{
    RandomPickupProps = 0,
    FullPower,
    Invincible,
    Magnet,
    ProtectShield,
    RedBottle
} 
