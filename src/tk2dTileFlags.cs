using System;

/// <summary>
/// 平铺标记
/// </summary>
[Flags]
public enum tk2dTileFlags
{
    /// <summary>
    /// 正常
    /// </summary>
    None = 0,

    /// <summary>
    /// X翻转
    /// </summary>
    FlipX = 1 << 24,

    /// <summary>
    /// Y翻转
    /// </summary>
    FlipY = 1 << 25,

    /// <summary>
    /// 顺时针旋转90度
    /// </summary>
    Rot90 = 1 << 26
}
