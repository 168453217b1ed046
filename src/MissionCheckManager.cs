/// <summary>
/// Init zeroes MissionState's count of missions done, ready for a new level.
/// </summary>
public class MissionCheckManager : SingletonBase<MissionCheckManager>
{
    public override void Init()
    {
        MissionState.Instance.MissionAlreadyGet = 0;
    }
}
