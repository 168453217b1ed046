/// <summary>
/// Pay-version settings, rows by PayJsonType value 0-14.
/// </summary>
public class PayJsonData : JsonDataTable<PayJsonData>
{
    public bool GetIsActivedState(PayJsonType type) => GetBool((int)type, "IsActived");

    /// <summary>
    /// The row's button text with the price put in for {0}.
    /// </summary>
    public string GetButtonText(PayJsonType type, float price) => string.Format(GetString((int)type, "ButtonText"), price);

    public bool CheckIsInShowLevel(PayJsonType type, int level) => System.Array.IndexOf(GetInts((int)type, "ShowLevels"), level) >= 0;
    public string GetHintText(PayJsonType type) => GetString((int)type, "HintText");
    public string GetCloseBtnSprite(PayJsonType type) => GetString((int)type, "CloseBtnSprite");
}
