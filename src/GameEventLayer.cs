/// <summary>
/// 游戏界面事件层级
/// </summary>
public enum GameEventLayer : int
{
    /// <summary>
    /// 无响应
    /// </summary>
    Nothing = 0,

    /// <summary>
    /// 最上层UI
    /// </summary>
    UI = 1,

    /// <summary>
    /// 窗口
    /// </summary>
    Dialog = 2,

    /// <summary>
    /// 上二层窗口
    /// </summary>
    SecondDialog = 3,

    /// <summary>
    /// 上三层窗口
    /// </summary>
    ThirdDialog = 4,

    /// <summary>
    /// 上四层窗口
    /// </summary>
    ForthDialog = 5,

    /// <summary>
    /// 引导层
    /// </summary>
    GuideLayer = 6
}
