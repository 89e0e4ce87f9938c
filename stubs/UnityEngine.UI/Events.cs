// Stand-in for UnityEngine.Events: UnityAction delegates and UnityEvents that really call their listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

    /// <summary>Keeps the added listeners in order; Invoke calls a snapshot, so a listener may add or remove others.</summary>
    public abstract class UnityEventBase
    {
        /// <summary>
        /// Only listeners added from code are held. Unity also keeps persistent listeners
        /// serialized from the inspector, and its RemoveAllListeners leaves those in place.
        /// </summary>
        private readonly List<Delegate> listeners = new List<Delegate>();

        protected void AddDelegate(Delegate listener)
        {
            if (listener != null) listeners.Add(listener);
        }

        protected void RemoveDelegate(Delegate listener)
        {
            listeners.RemoveAll(d => Equals(d, listener));
        }

        public void RemoveAllListeners() => listeners.Clear();

        protected T[] Snapshot<T>() where T : Delegate => listeners.ConvertAll(d => (T)d).ToArray();
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => AddDelegate(call);
        public void RemoveListener(UnityAction call) => RemoveDelegate(call);
        public void Invoke() { foreach (var call in Snapshot<UnityAction>()) call(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => AddDelegate(call);
        public void RemoveListener(UnityAction<T0> call) => RemoveDelegate(call);
        public void Invoke(T0 arg0) { foreach (var call in Snapshot<UnityAction<T0>>()) call(arg0); }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) => AddDelegate(call);
        public void RemoveListener(UnityAction<T0, T1> call) => RemoveDelegate(call);
        public void Invoke(T0 arg0, T1 arg1) { foreach (var call in Snapshot<UnityAction<T0, T1>>()) call(arg0, arg1); }
    }

    [Serializable]
    public class UnityEvent<T0, T1, T2> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1, T2> call) => AddDelegate(call);
        public void RemoveListener(UnityAction<T0, T1, T2> call) => RemoveDelegate(call);
        public void Invoke(T0 arg0, T1 arg1, T2 arg2) { foreach (var call in Snapshot<UnityAction<T0, T1, T2>>()) call(arg0, arg1, arg2); }
    }
}
