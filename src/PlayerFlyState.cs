/// <summary>
/// Null is 0. Before, during and after phases each come as a Left/Right pair.
/// </summary>
public enum PlayerFlyState : int
{
    Null = 0,
    BeforeFlyLeft = 1,
    BeforeFlyRight = 2,
    FlyLeft = 3,
    FlyRight = 4,
    AfterFlyLeft = 5,
    AfterFlyRight = 6
}
