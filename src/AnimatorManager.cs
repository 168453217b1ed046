using UnityEngine;

/// <summary>
/// Plays a role model's animations through its Animation component.
/// </summary>
public class AnimatorManager : MonoBehaviour
{
    private Animation anim;

    /// <summary>
    /// isSpace: the model is used in the space mode (the only caller here).
    /// </summary>
    public void Init(bool isSpace)
    {
        anim = GetComponent<Animation>();
    }

    public void SpaceFly()
    {
        anim.Play("fly");
    }
}
