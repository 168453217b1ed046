public class MissionState : SingletonBase<MissionState>
{
    /// <summary>
    /// Missions done in this level, which are its stars.
    /// </summary>
    public int MissionAlreadyGet;
}
