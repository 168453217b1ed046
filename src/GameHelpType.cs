/// <summary>
/// Free and pay variants come in pairs numbered 1 to 4; no member is 0.
/// </summary>
public enum GameHelpType
{
    RunHelperFree = 1,
    RunHelperPay = 2,

    PowerHelperFree = 3,
    PowerHelperPay = 4
} 
