/// <summary>
/// Null takes 5, so a default RoadPosition is MainMiddle (0).
/// </summary>
public enum RoadPosition : int
{
    MainMiddle = 0,
    MainLeft = 1,
    MainRight = 2,
    SecondaryLeft = 3,
    SecondaryRight = 4,
    Null = 5
} 
