/// <summary>
/// Three platform members with explicit values 0 to 2.
/// </summary>
public enum PlatformItemType : int
{
    YiDong = 0,
    DianXin = 1,
    LianTong = 2
}
