// Stand-in for Unity's coroutines: Coroutine, the yield instructions and AsyncOperation, stepped by the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum WaitKind { None, Frame, FixedUpdate, EndOfFrame, Coroutine }
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Root;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal WaitKind m_Wait;
        internal int m_Stamp;
        internal float m_Until = float.NegativeInfinity;
        internal Coroutine m_WaitingFor;
        internal AsyncOperation m_Operation;
        internal bool m_Done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float m_WaitUntil = -1f;
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting
        {
            get
            {
                if (m_WaitUntil < 0f) m_WaitUntil = Time.realtimeSinceStartup + waitTime;
                bool wait = Time.realtimeSinceStartup < m_WaitUntil;
                if (!wait) m_WaitUntil = -1f;
                return wait;
            }
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting => !m_Predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting => m_Predicate();
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        /// <summary>
        /// progress is only 0 or 1 here, unlike Unity, where it moves through values between 0 and
        /// 1 while the operation runs.
        /// </summary>
        public float progress => isDone ? 1f : 0f;
        public bool allowSceneActivation { get; set; } = true;
        /// <summary>
        /// This is a plain event here, so a handler added after Complete is never called, unlike
        /// Unity, which calls a handler registered after completion at once.
        /// </summary>
        public event Action<AsyncOperation> completed;
        internal void Complete() { isDone = true; completed?.Invoke(this); }
    }

    /// <summary>Runs coroutines: the first step at once, the rest from the frame loop.</summary>
    internal static class Coroutines
    {
        static readonly List<Coroutine> s_Running = new List<Coroutine>();
        static int s_FixedSteps;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) { Debug.LogError("StartCoroutine: the routine is null."); return null; }
            if (owner.gameObject == null || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{owner.name}' is inactive!");
                return null;
            }
            var co = new Coroutine { m_Owner = owner, m_Root = routine };
            co.m_Stack.Push(routine);
            s_Running.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            while (!co.m_Done)
            {
                IEnumerator top = co.m_Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e, co.m_Owner); Finish(co); return; }
                if (co.m_Done) return;
                if (!moved)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0) { Finish(co); return; }
                    continue;
                }
                co.m_Wait = Coroutine.WaitKind.Frame;
                co.m_Stamp = Time.frameCount;
                co.m_Until = float.NegativeInfinity;
                co.m_Operation = null;
                switch (top.Current)
                {
                    case IEnumerator nested: co.m_Stack.Push(nested); continue;
                    case Coroutine other when other.m_Done: continue;
                    case Coroutine other: co.m_Wait = Coroutine.WaitKind.Coroutine; co.m_WaitingFor = other; return;
                    case WaitForSeconds w: co.m_Until = Time.time + w.m_Seconds; return;
                    case WaitForFixedUpdate _: co.m_Wait = Coroutine.WaitKind.FixedUpdate; co.m_Stamp = s_FixedSteps; return;
                    case WaitForEndOfFrame _: co.m_Wait = Coroutine.WaitKind.EndOfFrame; return;
                    case AsyncOperation op: co.m_Operation = op; return;
                    default: return;
                }
            }
        }

        static void Finish(Coroutine co)
        {
            if (co.m_Done) return;
            co.m_Done = true;
            s_Running.Remove(co);
            foreach (Coroutine waiter in s_Running.Where(w => w.m_Wait == Coroutine.WaitKind.Coroutine && w.m_WaitingFor == co).ToList())
            {
                waiter.m_WaitingFor = null;
                Step(waiter);
            }
        }

        /// <summary>Resumes the coroutines waiting for this point of the frame.</summary>
        internal static void Resume(Coroutine.WaitKind kind)
        {
            if (kind == Coroutine.WaitKind.FixedUpdate) s_FixedSteps++;
            foreach (Coroutine co in s_Running.ToArray())
            {
                if (co.m_Done || co.m_Wait != kind) continue;
                bool ready = kind switch
                {
                    Coroutine.WaitKind.Frame => co.m_Stamp < Time.frameCount && Time.time >= co.m_Until && (co.m_Operation == null || co.m_Operation.isDone),
                    Coroutine.WaitKind.FixedUpdate => co.m_Stamp < s_FixedSteps,
                    _ => true,
                };
                if (ready) Step(co);
            }
        }

        internal static void Stop(MonoBehaviour owner, Coroutine routine)
        {
            if (routine != null && ReferenceEquals(routine.m_Owner, owner)) Finish(routine);
        }

        internal static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine co in s_Running.Where(c => ReferenceEquals(c.m_Owner, owner) && ReferenceEquals(c.m_Root, routine)).ToList()) Finish(co);
        }

        internal static void Stop(MonoBehaviour owner, string methodName)
        {
            // This matches coroutines by the name of the root iterator's type, so it also stops
            // ones started from an IEnumerator, unlike Unity, where stopping by method name
            // reaches only coroutines started by that name.
            foreach (Coroutine co in s_Running.Where(c => ReferenceEquals(c.m_Owner, owner) && c.m_Root.GetType().Name.StartsWith("<" + methodName + ">")).ToList()) Finish(co);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine co in s_Running.Where(c => ReferenceEquals(c.m_Owner, owner)).ToList()) Finish(co);
        }

        internal static void Clear() { s_Running.Clear(); s_FixedSteps = 0; }
    }
}
