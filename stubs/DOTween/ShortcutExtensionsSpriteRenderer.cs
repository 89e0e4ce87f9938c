// Stand-in for DOTween's SpriteRenderer shortcut: DOColor moves the renderer's colour.
using UnityEngine;

namespace DG.Tweening
{
    public static partial class ShortcutExtensions
    {
        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration) =>
            DOTween.Add(new ValueTweener<Color>(() => target.color, c => target.color = c, endValue, duration, Lerp), target);
    }
}
