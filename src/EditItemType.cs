/// <summary>
/// Four item categories with explicit values 0 to 3, so Obstacles is the default.
/// </summary>
public enum EditItemType : int
{
    Obstacles = 0,
    UseProps = 1,
    PickupProps = 2,
    Other = 3
}
