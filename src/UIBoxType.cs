/// <summary>
/// Numbers each menu screen and box with explicit, contiguous values 0 to 28. MainInterface is 0
/// and so the default, and every other box takes the next integer. Values can therefore be stored
/// or compared as ints.
/// </summary>
public enum UIBoxType : int
{
    MainInterface = 0,
    SettingBox = 1,
    ModelBox = 2,
    ShopBox = 3,
    ShopSureBox = 4,
    QuitGameBox = 5,
    KeyConversionBox = 6,
    ConversionCenterBox = 7,
    DuplicateBox = 8,
    StrengthBox = 9,
    ComplainBox = 10,
    GiftBox = 11,
    LevelInfoBox = 12,
    LockLevelBox = 13,
    AoteJiazhuBox = 14,
    PlayerWakeUpBox = 15,
    LockWuJinBox = 16,
    OneKeyFullLevelBox = 17,
    AchievementBox = 18,
    ActivityNoticeBox=19,
    DoubleCoinBox=20,
    OneKeySkillFullLevelBox = 21,
    SigninBox = 22,
    PlayerSkillBox = 23,
    NiuDanBox = 24,
    SigninReward = 25,
    KeyConversionReward = 26,
    TurnplateReward = 27,
    WaitingBox = 28,
}
