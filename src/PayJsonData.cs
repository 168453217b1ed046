/// <summary>
/// Pay-version settings, rows by PayJsonType value (the rows the game reads).
/// </summary>
public class PayJsonData : JsonDataTable<PayJsonData>
{
    public bool GetIsActivedState(PayJsonType type)
    {
        return GetBool((int)type, "IsActived");
    }

    /// <summary>
    /// The row's button text with the price put in for {0}.
    /// </summary>
    public string GetButtonText(PayJsonType type, float price)
    {
        return string.Format(GetString((int)type, "ButtonText"), price);
    }

    public bool CheckIsInShowLevel(PayJsonType type, int level)
    {
        return System.Array.IndexOf(GetInts((int)type, "ShowLevels"), level) >= 0;
    }

    public string GetHintText(PayJsonType type)
    {
        return GetString((int)type, "HintText");
    }

    public string GetCloseBtnSprite(PayJsonType type)
    {
        return GetString((int)type, "CloseBtnSprite");
    }
}
