/// <summary>
/// Null (0) is the default; the other states are numbered 1 to 4.
/// </summary>
public enum PlayerState : int
{
    Null = 0,
    Roll = 1,
    Jump = 2,
    FlyLeft = 3,
    FlyRight = 4
}
