/// <summary>
/// Null (0) is the default; road kinds are numbered 1 to 4.
/// </summary>
public enum PlayerRoadState : int
{
    Null = 0,
    StraightRoad = 1,
    TunnelRoad = 2,
    CrossRoad = 3,
    LowBridge = 4
}
