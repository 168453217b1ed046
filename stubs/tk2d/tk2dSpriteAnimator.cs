// Stand-in for 2D Toolkit's sprite animator: no frames, it only counts the clip's time.
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
    public float ClipTimeSeconds;

    public virtual void LateUpdate()
    {
        UpdateAnimation(Time.deltaTime);
    }

    public void UpdateAnimation(float deltaTime)
    {
        ClipTimeSeconds += deltaTime;
    }
}
