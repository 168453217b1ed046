/// <summary>
/// None is 0; Left, Right and All take 1, 2 and 3 implicitly.
/// </summary>
public enum SecondaryType : int
{
    None = 0,
    Left,
    Right,
    All
} 
