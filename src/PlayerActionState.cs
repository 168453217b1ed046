/// <summary>
/// Null (0) is the default; the two turns take 1 and 2.
/// </summary>
public enum PlayerActionState : int
{
    Null = 0,
    TurnLeft = 1,
    TurnRight = 2
}
