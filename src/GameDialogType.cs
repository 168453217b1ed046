/// <summary>
/// Lists in-game dialog boxes with explicit int values 0 to 17. Game takes 0 and each box takes a
/// following number, so values can be stored or compared as ints.
/// </summary>
public enum GameDialogType : int
{
    Game = 0,
    GamePauseBox = 1,
    GameRebornBox = 2,
    GameModelBox = 3,
    GameShopBox = 4,
    GameShopSureBox = 5,
    GameScoreBox = 6,
    GameRewardBox = 7,
    GameGiftBox = 8,
    GameHelpBox = 9,
    GameProtectShieldBox = 10,
    GameQuitBox = 11,
    UnLockWuJinBox = 12,
    GameOneKeyFullLevelBox = 13,
    RebornGuideBox = 14,
    UpgradeGuideBox = 15,
    RoleRelayBox = 16,
    GameWaitingBox = 17,
}
