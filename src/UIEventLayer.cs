/// <summary>
/// UI界面事件层级
/// </summary>
public enum UIEventLayer : int
{
    /// <summary>
    /// 无响应
    /// </summary>
    Nothing = 0,

    /// <summary>
    /// 可响应UI
    /// </summary>
    EveryThing = 1,

    /// <summary>
    /// 最上层UI
    /// </summary>
    UI = 2,

    /// <summary>
    /// 窗口
    /// </summary>
    Dialog = 3,

    /// <summary>
    /// 上二层窗口
    /// </summary>
    SecondDialog = 4,

    /// <summary>
    /// 上三层窗口
    /// </summary>
    ThirdDialog = 5,

    /// <summary>
    /// 上四层窗口
    /// </summary>
    FourthDialog = 6
}
