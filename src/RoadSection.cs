/// <summary>
/// 路段
/// </summary>
public enum RoadSection : int
{
    /// <summary>
    /// 路段中部
    /// </summary>
    Middle = 1 << 0,

    /// <summary>
    /// 路段开始
    /// </summary>
    Start = 1 << 1,

    /// <summary>
    /// 路段结束
    /// </summary>
    End = 1 << 2
} 
