// Stand-in for DOTween's Ease enum and its ease curves (not the real DOTween plug-in).
using System;

namespace DG.Tweening
{
    /// <summary>The ease curves the game uses. Tweeners default to OutQuad, sequences to Linear.</summary>
    public enum Ease
    {
        Linear,
        OutQuad,
        InCirc,
        OutBack,
        OutBounce
    }

    /// <summary>Turns a time fraction (0..1) into an eased fraction.</summary>
    internal static class EaseManager
    {
        public static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.OutQuad:
                    return -t * (t - 2);
                case Ease.InCirc:
                    return -((float)Math.Sqrt(1 - t * t) - 1);
                case Ease.OutBack:
                    const float s = 1.70158f;
                    t -= 1;
                    return t * t * ((s + 1) * t + s) + 1;
                case Ease.OutBounce:
                    if (t < 1 / 2.75f) return 7.5625f * t * t;
                    if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                    if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                    t -= 2.625f / 2.75f;
                    return 7.5625f * t * t + 0.984375f;
                default:
                    return t;
            }
        }
    }
}
