/*
 * Base for dialog boxes: subclasses implement Init, Show, Hide and Back.
 */
using UnityEngine;

public abstract class UIBoxBase : MonoBehaviour
{
    public UIBoxType preBoxType;
    public abstract void Init();
    public abstract void Show();
    public abstract void Hide();
    public abstract void Back();
}
