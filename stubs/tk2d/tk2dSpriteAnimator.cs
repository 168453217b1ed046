// Stand-in for 2D Toolkit's sprite animator: no frames, it only counts the playing clip's time.
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
    public string CurrentClipName;
    public float ClipTimeSeconds;
    public bool Playing;

    public void Play()
    {
        Play(CurrentClipName);
    }

    public void Play(string clip)
    {
        CurrentClipName = clip;
        ClipTimeSeconds = 0;
        Playing = true;
    }

    public virtual void LateUpdate()
    {
        UpdateAnimation(Time.deltaTime);
    }

    public void UpdateAnimation(float deltaTime)
    {
        if (Playing)
        {
            ClipTimeSeconds += deltaTime;
        }
    }
}
