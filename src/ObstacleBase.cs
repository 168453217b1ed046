/// <summary>
/// Obstacle item on top of ItemBase; it adds no members.
/// </summary>
public class ObstacleBase : ItemBase
{
}
