/// <summary>
/// State of the space flight mode.
/// </summary>
public class SpaceGameData : MonoSingletonBase<SpaceGameData>
{
    public bool IsPause;
    public float runSpeed = 0;
    public float maxRunSpeed = 300;
    public float cloudSpeed = 1;
    public float Distance;
}
