/// <summary>
/// Tip kinds numbered explicitly 0 to 5, so Destroy is the default.
/// </summary>
public enum TipType : int
{
    Destroy = 0,
    Continue = 1,
    Score = 2,
    Coin = 3,
    AddPower = 4,
    ReducePower = 5
}
