/// <summary>
/// Office, Corridor and Elevator take 0 to 2, the same order as RoadType's members.
/// </summary>
public enum SceneType
{
    Office,
    Corridor,
    Elevator
}
