/*
 * Pulses a sprite between FromColor and ToColor while enabled: each tween's completion starts the
 * opposite tween, looping until OnDisable kills them.
 */
using DG.Tweening;
using UnityEngine;

public class FlashEffect : MonoBehaviour
{
    private tk2dSprite SelfSprite;
    public Color FromColor = new Color(1f, 1f, 1f, 1f);
    public Color ToColor = new Color(1f, 1f, 1f, 0.3f);

    private void OnEnable()
    {
        if (SelfSprite == null)
        {
            SelfSprite = GetComponent<tk2dSprite>();
        }
        // Resets to FromColor first, so re-enabling mid-pulse restarts cleanly.
        SelfSprite.color = FromColor;
        ChangeAlphaTo0();
    }

    private void ChangeAlphaTo0()
    {
        // SetUpdate(true) uses unscaled time, so pulsing continues when timeScale is zero.
        DOTween.To(() => SelfSprite.color, x => SelfSprite.color = x, ToColor, 0.2f).SetTarget(SelfSprite).SetUpdate(true).OnComplete(ChangeAlphaTo1);
    }

    private void ChangeAlphaTo1()
    {
        DOTween.To(() => SelfSprite.color, x => SelfSprite.color = x, FromColor, 0.4f).SetTarget(SelfSprite).SetUpdate(true).OnComplete(ChangeAlphaTo0);
    }

    private void OnDisable()
    {
        // Works only because both tweens call SetTarget(SelfSprite).
        DOTween.Kill(SelfSprite);
    }
}
