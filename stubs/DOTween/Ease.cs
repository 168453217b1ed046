// Stand-in for DOTween (DG.Tweening): the ease curves used (Robert Penner's equations) and the rotate modes.
using System;

namespace DG.Tweening
{
    /// <summary>
    /// Only the eases used are listed, so each member's number differs from DOTween's Ease, which
    /// begins with Unset and has more curves.
    /// </summary>
    public enum Ease
    {
        Linear,
        InSine,
        OutQuad,
        InBack,
        OutBack,
        InOutBack,
        OutBounce,
        OutElastic
    }

    /// <summary>
    /// DOTween's RotateMode also holds FastBeyond360 and WorldAxisAdd ahead of LocalAxisAdd, so the
    /// numbers differ here.
    /// </summary>
    public enum RotateMode
    {
        Fast,
        LocalAxisAdd
    }

    internal static class EaseCurve
    {
        private const float S = 1.70158f;

        /// <summary>Eased fraction for t in 0..1 (back and elastic overshoot past 0..1).</summary>
        public static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InSine:
                    return 1 - (float)Math.Cos(t * Math.PI / 2);
                case Ease.InBack:
                    return t * t * ((S + 1) * t - S);
                case Ease.OutBack:
                    t -= 1;
                    return t * t * ((S + 1) * t + S) + 1;
                case Ease.InOutBack:
                    const float s2 = S * 1.525f;
                    t *= 2;
                    if (t < 1)
                    {
                        return 0.5f * (t * t * ((s2 + 1) * t - s2));
                    }
                    t -= 2;
                    return 0.5f * (t * t * ((s2 + 1) * t + s2) + 2);
                case Ease.OutBounce:
                    if (t < 1 / 2.75f)
                    {
                        return 7.5625f * t * t;
                    }
                    if (t < 2 / 2.75f)
                    {
                        t -= 1.5f / 2.75f;
                        return 7.5625f * t * t + 0.75f;
                    }
                    if (t < 2.5f / 2.75f)
                    {
                        t -= 2.25f / 2.75f;
                        return 7.5625f * t * t + 0.9375f;
                    }
                    t -= 2.625f / 2.75f;
                    return 7.5625f * t * t + 0.984375f;
                case Ease.OutElastic:
                    // Amplitude 1, period 0.3 of the duration, as Penner's defaults.
                    if (t <= 0 || t >= 1)
                    {
                        return t <= 0 ? 0 : 1;
                    }
                    const float p = 0.3f;
                    return (float)(Math.Pow(2, -10 * t) * Math.Sin((t - p / 4) * (2 * Math.PI) / p) + 1);
                default:
                    return -t * (t - 2);
            }
        }
    }
}
