// Stand-in for DOTween's chained tween settings (SetEase, SetLoops, OnComplete...) and the tween controls.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween { tween.ease = ease; return tween; }

        /// <summary>loops = -1 repeats for ever.</summary>
        public static T SetLoops<T>(this T tween, int loops, LoopType loopType) where T : Tween
        {
            // The count is stored as given, while DOTween turns 0 into 1 and anything below -1
            // into -1; here 0 ends the tween on its first step.
            tween.loops = loops;
            tween.loopType = loopType;
            return tween;
        }

        public static T SetAutoKill<T>(this T tween, bool autoKillOnCompletion) where T : Tween { tween.autoKill = autoKillOnCompletion; return tween; }

        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween { tween.onComplete = action; return tween; }

        public static T OnKill<T>(this T tween, TweenCallback action) where T : Tween { tween.onKill = action; return tween; }
    }
}
