/// <summary>
/// Six coin shapes numbered 0 to 5, plus CoinStyleEditName with members 0 and 1.
/// </summary>
public enum CoinStyle
{
    Line,
    SmallCuvre,
    LargeCuvre,
    RightTurn,
    LeftTurn,
    FeiYanZouBi
}

public enum CoinStyleEditName
{
   金币,
   能量豆
}
