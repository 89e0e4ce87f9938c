// Stand-in for DOTween's Tween, Tweener, Sequence and DOTween manager: tweens really advance in the engine's frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);

    public enum LoopType { Restart, Yoyo }

    public enum RotateMode { Fast, FastBeyond360 }

    /// <summary>
    /// A tween's clock: position is the time since it was created (delay included). Going to a position
    /// starts it (reads the start value) once the delay is over, sets the eased value, and calls OnComplete
    /// once the last loop ends.
    /// </summary>
    public abstract class Tween
    {
        internal float duration;
        internal float delay;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal bool isIndependentUpdate;
        internal bool autoKill = true;
        internal object target;
        internal Sequence parent;
        internal TweenCallback onComplete, onKill, onUpdate;

        internal bool active = true;
        internal bool playing = true;
        internal float position;
        private bool started;
        private bool completed;

        /// <summary>Reads the start value from the target.</summary>
        internal abstract void Startup();

        /// <summary>Sets the value for an eased fraction 0..1 (it may go past 0 or 1 for some eases).</summary>
        internal abstract void Apply(float easedFraction, float loopTime);

        internal void Goto(float newPosition)
        {
            position = newPosition;
            float time = position - delay;
            if (time < 0f || !active) return;
            if (!started)
            {
                started = true;
                Startup();
            }

            bool finished = loops >= 0 && (duration <= 0f || time >= duration * loops);
            int loopIndex;
            float loopTime;
            if (finished)
            {
                loopIndex = Math.Max(loops, 1) - 1;
                loopTime = duration;
            }
            else
            {
                loopIndex = (int)(time / duration);
                loopTime = time - loopIndex * duration;
            }

            float fraction = duration <= 0f ? 1f : loopTime / duration;
            if (loopType == LoopType.Yoyo && loopIndex % 2 == 1) fraction = 1f - fraction;
            Apply(EaseFunctions.Evaluate(ease, fraction), loopTime);
            onUpdate?.Invoke();

            if (finished && !completed)
            {
                completed = true;
                onComplete?.Invoke();
                if (autoKill && parent == null) KillTween();
            }
        }

        internal float fullDuration => loops < 0 ? float.PositiveInfinity : delay + duration * Math.Max(loops, 1);

        /// <summary>Jumps to the end and calls OnComplete; tweens that loop forever are left as they are.</summary>
        public void Complete()
        {
            if (!active || loops < 0) return;
            Goto(fullDuration);
        }

        internal void KillTween(bool complete = false)
        {
            if (!active) return;
            if (complete) Complete();
            if (!active) return;
            active = false;
            DOTween.Remove(this);
            if (this is Sequence sequence) sequence.KillChildren();
            onKill?.Invoke();
        }
    }

    public static class TweenExtensions
    {
        /// <summary>Stops the tween; a tween that was never made (null) is ignored, as DOTween does.</summary>
        public static void Kill(this Tween tween, bool complete = false) => tween?.KillTween(complete);
    }

    public abstract class Tweener : Tween
    {
    }

    /// <summary>Moves a value of type T from what the getter reads at start to the end value.</summary>
    internal sealed class ValueTweener<T> : Tweener
    {
        private readonly Func<T> getter;
        private readonly Action<T> setter;
        private readonly Func<T, T, float, T> interpolate;
        private readonly T endValue;
        private T startValue;

        public ValueTweener(Func<T> getter, Action<T> setter, T endValue, float duration, Func<T, T, float, T> interpolate)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.interpolate = interpolate;
        }

        internal override void Startup() => startValue = getter();

        internal override void Apply(float easedFraction, float loopTime) => setter(interpolate(startValue, endValue, easedFraction));
    }

    /// <summary>Runs a value from the start read at start-up along a function of time, ending where it began (punches).</summary>
    internal sealed class OffsetTweener<T> : Tweener
    {
        private readonly Func<T> getter;
        private readonly Action<T> setter;
        private readonly Func<T, float, T> valueAt;
        private T startValue;

        public OffsetTweener(Func<T> getter, Action<T> setter, float duration, Func<T, float, T> valueAt)
        {
            this.getter = getter;
            this.setter = setter;
            this.duration = duration;
            this.valueAt = valueAt;
        }

        internal override void Startup() => startValue = getter();

        internal override void Apply(float easedFraction, float loopTime) => setter(valueAt(startValue, easedFraction));
    }

    /// <summary>Tweens placed on one timeline: Append puts one after the last, Join runs one beside the last appended.</summary>
    public sealed class Sequence : Tween
    {
        private readonly List<(float start, Tween tween)> children = new List<(float start, Tween tween)>();
        private float lastAppendStart;

        internal Sequence()
        {
            ease = Ease.Linear;
        }

        public Sequence Append(Tween tween)
        {
            lastAppendStart = duration;
            Add(lastAppendStart, tween);
            return this;
        }

        public Sequence Join(Tween tween)
        {
            Add(lastAppendStart, tween);
            return this;
        }

        private void Add(float start, Tween tween)
        {
            DOTween.Remove(tween);
            tween.parent = this;
            children.Add((start, tween));
            duration = Math.Max(duration, start + tween.fullDuration);
        }

        internal override void Startup() { }

        internal override void Apply(float easedFraction, float loopTime)
        {
            float time = duration * easedFraction;
            foreach (var (start, tween) in children.ToArray()) tween.Goto(time - start);
        }

        internal void KillChildren()
        {
            foreach (var (_, tween) in children) tween.KillTween();
        }
    }

    /// <summary>Keeps the playing tweens and advances them after each frame's Update.</summary>
    public static class DOTween
    {
        private static readonly List<Tween> playing = new List<Tween>();
        private static bool hooked;

        internal static T Add<T>(T tween, object target) where T : Tween
        {
            tween.target = target;
            if (!hooked)
            {
                hooked = true;
                EngineLoop.AfterUpdate += Update;
            }
            playing.Add(tween);
            return tween;
        }

        internal static void Remove(Tween tween) => playing.Remove(tween);

        private static void Update()
        {
            foreach (Tween tween in playing.ToArray())
            {
                if (!tween.active || !tween.playing) continue;
                if (tween.target is UnityEngine.Object unityObject && unityObject == null)
                {
                    // The target was destroyed: the tween is dropped without callbacks.
                    tween.active = false;
                    playing.Remove(tween);
                    continue;
                }
                tween.Goto(tween.position + (tween.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime));
            }
        }

        public static Sequence Sequence() => Add(new Sequence(), null);

        /// <summary>Completes every tween with this target; returns how many.</summary>
        public static int Complete(object targetOrId, bool withCallbacks = false)
        {
            int count = 0;
            foreach (Tween tween in playing.ToArray())
            {
                if (!Equals(tween.target, targetOrId) || tween.loops < 0) continue;
                tween.Complete();
                count++;
            }
            return count;
        }

        /// <summary>Kills every tween with this target; returns how many.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            int count = 0;
            foreach (Tween tween in playing.ToArray())
            {
                if (!Equals(tween.target, targetOrId)) continue;
                tween.KillTween(complete);
                count++;
            }
            return count;
        }
    }
}
