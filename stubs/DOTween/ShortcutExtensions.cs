// Stand-in for DOTween's shortcuts (DOScale, DOPunchScale, DOColor, DORotate, DOLocalMove, DOLocalRotate, DOComplete, DOKill) and DOVirtual.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static partial class ShortcutExtensions
    {
        private static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);

        private static Color Lerp(Color a, Color b, float t) => new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            DOTween.Add(new ValueTweener<Vector3>(() => target.localScale, v => target.localScale = v, endValue, duration, Lerp), target);

        public static Tweener DOScale(this Transform target, float endValue, float duration) => target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        /// <summary>Shakes the scale towards punch and back, vibrato times, dying out; it ends at the start scale.</summary>
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            Func<Vector3, float, Vector3> valueAt = (start, t) =>
            {
                float wave = (float)Math.Sin(Math.PI * vibrato * t);
                if (wave < 0f) wave *= elasticity;
                float strength = (1f - t) * wave;
                return new Vector3(start.x + punch.x * strength, start.y + punch.y * strength, start.z + punch.z * strength);
            };
            return DOTween.Add(new OffsetTweener<Vector3>(() => target.localScale, v => target.localScale = v, duration, valueAt), target);
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration) =>
            DOTween.Add(new ValueTweener<Color>(() => target.color, c => target.color = c, endValue, duration, Lerp), target);

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration) =>
            DOTween.Add(new ValueTweener<Color>(() => target.color, c => target.color = c, endValue, duration, Lerp), target);

        /// <summary>Fast takes the shortest way to each angle; FastBeyond360 turns the whole way written.</summary>
        private static Func<Vector3, Vector3, float, Vector3> RotationLerp(RotateMode mode) => (start, end, t) =>
        {
            if (mode == RotateMode.Fast)
                end = new Vector3(start.x + Mathf.DeltaAngle(start.x, end.x), start.y + Mathf.DeltaAngle(start.y, end.y), start.z + Mathf.DeltaAngle(start.z, end.z));
            return Lerp(start, end, t);
        };

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            DOTween.Add(new ValueTweener<Vector3>(() => target.eulerAngles, v => target.eulerAngles = v, endValue, duration, RotationLerp(mode)), target);

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            DOTween.Add(new ValueTweener<Vector3>(() => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration, RotationLerp(mode)), target);

        /// <summary>With snapping the position is rounded to whole units each step.</summary>
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            DOTween.Add(new ValueTweener<Vector3>(() => target.localPosition, v => target.localPosition = v, endValue, duration, (a, b, t) =>
            {
                Vector3 v = Lerp(a, b, t);
                return snapping ? new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z)) : v;
            }), target);

        /// <summary>
        /// withCallbacks reaches DOTween.Complete, which ignores it in this stub; in DOTween it
        /// decides whether a Sequence's inner callbacks fire.
        /// </summary>
        public static int DOComplete(this Component target, bool withCallbacks = false) => DOTween.Complete(target, withCallbacks);

        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
    }

    public static class DOVirtual
    {
        /// <summary>Runs a float from "from" to "to" and hands each value to onVirtualUpdate.</summary>
        public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate)
        {
            return DOTween.Add(new ValueTweener<float>(() => from, v => onVirtualUpdate(v), to, duration, (a, b, t) => a + (b - a) * t), null);
        }
    }
}
