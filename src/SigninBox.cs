using UnityEngine;

/// <summary>
/// Daily sign-in box; the sign-in itself lies outside this part of the game.
/// </summary>
public class SigninBox : PopupBox
{
    [HideInInspector]
    public static SigninBox Instance;
    /// <summary>
    /// Today's sign-in is done.
    /// </summary>
    [HideInInspector]
    public bool IsSignIn;

    public override void Init()
    {
        Instance = this;
    }

    protected override UIBoxType BoxType
    {
        get { return UIBoxType.SigninBox; }
    }
}
