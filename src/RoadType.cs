/// <summary>
/// Three road kinds numbered implicitly 0 to 2 in listed order.
/// </summary>
public enum RoadType
{
    OfficeStraight,
    CorridorStraight,
    ElevatorStraight,
} 
