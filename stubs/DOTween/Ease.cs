// Stand-in for DOTween's Ease: the easing curves the game picks, as the standard formulas.
using System;

namespace DG.Tweening
{
    /// <summary>
    /// Only the eight eases the game uses; DOTween's enum has many more, starting with Unset, so a
    /// member's int value here need not match DOTween's.
    /// </summary>
    public enum Ease { Linear, OutSine, InOutSine, OutQuad, InCubic, OutCubic, InOutExpo, OutBounce }

    internal static class EaseFunctions
    {
        public static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutSine: return (float)(-(Math.Cos(Math.PI * t) - 1) / 2);
                case Ease.OutQuad: return 1 - (1 - t) * (1 - t);
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return 1 - (1 - t) * (1 - t) * (1 - t);
                case Ease.InOutExpo:
                    if (t <= 0f) return 0f;
                    if (t >= 1f) return 1f;
                    return t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2 : (2 - (float)Math.Pow(2, -20 * t + 10)) / 2;
                case Ease.OutBounce: return OutBounce(t);
                default: return t;
            }
        }

        private static float OutBounce(float t)
        {
            const float n = 7.5625f, d = 2.75f;
            if (t < 1 / d) return n * t * t;
            if (t < 2 / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
            if (t < 2.5 / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
            t -= 2.625f / d;
            return n * t * t + 0.984375f;
        }
    }
}
