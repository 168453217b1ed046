/// <summary>
/// Four version members numbered explicitly from 0 to 3.
/// </summary>
public enum PayVersionItemType : int
{
    LiBaoBai = 0,
    LiBaoHei = 1,
    ShenHe = 2,
    ChangWan = 3
}
