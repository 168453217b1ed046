/// <summary>
/// 摇动方向
/// </summary>
public enum GuideType
{
    /// <summary>
    /// 左边
    /// </summary>
    Left,

    /// <summary>
    /// 右边
    /// </summary>
    Right,

    /// <summary>
    /// 跳跃
    /// </summary>
    Jump,

    /// <summary>
    /// 滚动
    /// </summary>
    Roll
}
