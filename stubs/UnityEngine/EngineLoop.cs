// Stand-in for the engine's player loop (stand-in-only API): frames, fixed steps, the MonoBehaviour messages and end-of-frame destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>Runs frames as Unity's player loop would; the host and the tests drive it.</summary>
    public static class EngineLoop
    {
        /// <summary>Raised before each fixed step's FixedUpdate.</summary>
        public static event Action BeforeFixedUpdate;
        /// <summary>Raised each frame after Update, Invoke and the coroutines, before LateUpdate.</summary>
        public static event Action AfterUpdate;
        /// <summary>Raised each frame after LateUpdate and WaitForEndOfFrame, before pending destroys and scene loads.</summary>
        public static event Action EndOfFrame;

        public static bool QuitRequested { get; internal set; }
        /// <summary>Unscaled length of one frame in seconds (1/60 unless a test sets it).</summary>
        public static float FrameDuration { get; set; } = 1f / 60f;

        internal static bool s_CreatingPrefab;

        /// <summary>Makes an object that stands for a prefab asset (stand-in only): it gets no messages, no Find query or scene
        /// load sees it, and Instantiate of it gives a normal scene object. Children parented under it count as part of it.</summary>
        public static GameObject CreatePrefab(string name, params Type[] components)
        {
            s_CreatingPrefab = true;
            try { return new GameObject(name, components); }
            finally { s_CreatingPrefab = false; }
        }

        /// <summary>The project's script execution order (a project setting): when objects are activated, the scripts of a lower
        /// order wake first; a script not listed has order 0.</summary>
        public static readonly Dictionary<Type, int> ExecutionOrder = new Dictionary<Type, int>();

        static readonly List<(Object obj, float due)> s_PendingDestroys = new List<(Object, float)>();

        public static void RunFrames(int n)
        {
            for (int i = 0; i < n && !QuitRequested; i++) RunFrame();
        }

        static void RunFrame()
        {
            Time.BeginFrame();
            Lifecycle.RunStarts();
            while (Time.NextFixedStepDue())
            {
                Time.BeginFixedStep();
                Raise(BeforeFixedUpdate);
                Lifecycle.Broadcast("FixedUpdate");
                Coroutines.Resume(Coroutine.WaitKind.FixedUpdate);
                Time.EndFixedStep();
            }
            Lifecycle.RunStarts();
            Lifecycle.Broadcast("Update");
            Invokes.Run();
            Coroutines.Resume(Coroutine.WaitKind.Frame);
            Raise(AfterUpdate);
            Lifecycle.Broadcast("LateUpdate");
            Coroutines.Resume(Coroutine.WaitKind.EndOfFrame);
            Raise(EndOfFrame);
            RunPendingDestroys();
            SceneManager.ProcessPendingLoads();
        }

        static void Raise(Action hook)
        {
            if (hook == null) return;
            foreach (Action a in hook.GetInvocationList())
                try { a(); } catch (Exception e) { Debug.LogException(e); }
        }

        internal static void ScheduleDestroy(Object obj, float delay) => s_PendingDestroys.Add((obj, Time.time + Math.Max(0f, delay)));

        static void RunPendingDestroys()
        {
            while (true)
            {
                var due = s_PendingDestroys.Where(p => p.due <= Time.time).ToList();
                if (due.Count == 0) return;
                s_PendingDestroys.RemoveAll(p => p.due <= Time.time);
                foreach (var p in due) if (!Object.IsNull(p.obj)) Lifecycle.DestroyNow(p.obj);
            }
        }

        /// <summary>Destroys every object and clears the stand-in's statics (tests call it between runs).</summary>
        public static void Reset()
        {
            SceneManager.UnloadAll();
            foreach (GameObject root in Lifecycle.AllGameObjects.Where(g => g.transform.parent == null).ToList())
                if (!Object.IsNull(root)) Lifecycle.DestroyNow(root);
            foreach (Object o in Lifecycle.Others.ToList()) if (!Object.IsNull(o)) Lifecycle.DestroyNow(o);
            Lifecycle.AllGameObjects.Clear();
            Lifecycle.Others.Clear();
            Lifecycle.Behaviours.Clear();
            Coroutines.Clear();
            Invokes.Clear();
            s_PendingDestroys.Clear();
            QuitRequested = false;
            FrameDuration = 1f / 60f;
            Time.Reset();
            // Random is seeded with 0, so every run after Reset draws the same sequence, unlike
            // Unity, whose generator starts from a seed that varies between runs.
            Random.InitState(0);
            SceneManager.Reset();
            Application.Reset();
            PlayerPrefs.Reload();
            LayerMask.Reset();
        }
    }

    /// <summary>Object registries and the MonoBehaviour messages, called by name as Unity does.</summary>
    internal static class Lifecycle
    {
        internal static readonly List<GameObject> AllGameObjects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        /// <summary>Live objects outside the hierarchy (ScriptableObjects), for the Find queries.</summary>
        internal static readonly List<Object> Others = new List<Object>();
        static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal static void Register(GameObject go) => AllGameObjects.Add(go);
        internal static IEnumerable<Transform> Roots() => AllGameObjects.Where(g => !g.m_Destroyed && g.transform.parent == null).Select(g => g.transform);

        static MethodInfo Find(Type type, string name, int argCount)
        {
            if (s_Methods.TryGetValue((type, name, argCount), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object) && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount && !m.IsGenericMethodDefinition);
            return s_Methods[(type, name, argCount)] = found;
        }

        /// <summary>Calls the named message if the object's class has it; an exception is logged and the caller goes on.</summary>
        internal static object Call(object target, string name, params object[] args)
        {
            MethodInfo m = Find(target.GetType(), name, args.Length);
            if (m == null) return null;
            try { return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null); }
            catch (Exception e) { Debug.LogException(e, target as Object); return null; }
        }

        internal static bool Has(object target, string name, int argCount = 0) => Find(target.GetType(), name, argCount) != null;

        internal static Component CreateComponent(GameObject go, Type type)
        {
            if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.ContainsGenericParameters)
                throw new ArgumentException($"AddComponent: '{type.Name}' is not a component type that can be added.");
            var c = (Component)RuntimeHelpers.GetUninitializedObject(type);
            c.m_GameObject = go;
            go.m_Components.Add(c);
            try { type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null); }
            catch (Exception e) { Debug.LogException(e, c); }
            if (c is MonoBehaviour mb) Behaviours.Add(mb);
            return c;
        }

        internal static void OnComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb && c.gameObject.activeInHierarchy) Wake(mb);
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (mb.m_Destroyed || mb.gameObject.IsPrefab) return;
            if (!mb.m_Awoken) { mb.m_Awoken = true; Call(mb, "Awake"); }
            if (!mb.m_Destroyed && mb.enabled && !mb.m_EnabledNow && mb.gameObject.activeInHierarchy) { mb.m_EnabledNow = true; Call(mb, "OnEnable"); }
        }

        static void Disable(MonoBehaviour mb)
        {
            if (!mb.m_EnabledNow) return;
            mb.m_EnabledNow = false;
            Call(mb, "OnDisable");
        }

        internal static void RefreshEnabled(MonoBehaviour mb)
        {
            if (!mb.m_Awoken || mb.m_Destroyed) return;
            if (mb.enabled && mb.gameObject.activeInHierarchy) Wake(mb); else Disable(mb);
        }

        static IEnumerable<GameObject> Subtree(GameObject go, bool onlyActiveSelf)
        {
            yield return go;
            foreach (Transform child in go.transform.m_Children.ToArray())
                if (!onlyActiveSelf || child.gameObject.m_ActiveSelf)
                    foreach (GameObject g in Subtree(child.gameObject, onlyActiveSelf)) yield return g;
        }

        /// <summary>Runs Awake/OnEnable or OnDisable through the hierarchy after an activation change.</summary>
        internal static void OnActiveChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (now == wasActive) return;
            var behaviours = Subtree(go, true).ToList().SelectMany(g => g.m_Components.OfType<MonoBehaviour>().ToArray());
            foreach (MonoBehaviour mb in (now ? behaviours.OrderBy(b => EngineLoop.ExecutionOrder.GetValueOrDefault(b.GetType())) : behaviours).ToList())
            {
                if (now) Wake(mb);
                else { Disable(mb); Coroutines.StopAll(mb); }
            }
        }

        internal static void RunStarts()
        {
            foreach (MonoBehaviour mb in Behaviours.ToArray())
            {
                if (mb.m_Started || !mb.m_EnabledNow || mb.m_Destroyed) continue;
                mb.m_Started = true;
                if (Call(mb, "Start") is IEnumerator routine) mb.StartCoroutine(routine);
            }
        }

        /// <summary>
        /// Behaviours are called in the order they were registered, and ExecutionOrder is ignored,
        /// unlike Unity, where the script execution order also sets the order of Update,
        /// FixedUpdate and LateUpdate.
        /// </summary>
        internal static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in Behaviours.ToArray())
                if (mb.m_Started && mb.m_EnabledNow && !mb.m_Destroyed) Call(mb, message);
        }

        /// <summary>Calls a message on every live behaviour (OnApplicationQuit, OnApplicationFocus).</summary>
        internal static void SendToAll(string message, params object[] args)
        {
            foreach (MonoBehaviour mb in Behaviours.ToArray())
                if (!mb.m_Destroyed && mb.m_Awoken) Call(mb, message, args);
        }

        internal static void DestroyNow(Object obj)
        {
            switch (obj)
            {
                case GameObject go:
                    var all = Subtree(go, false).ToList();
                    var behaviours = all.SelectMany(g => g.m_Components.OfType<MonoBehaviour>()).ToList();
                    foreach (MonoBehaviour mb in behaviours) Disable(mb);
                    foreach (MonoBehaviour mb in behaviours) if (mb.m_Awoken && !mb.m_Destroyed) Call(mb, "OnDestroy");
                    go.transform.m_Parent?.m_Children.Remove(go.transform);
                    foreach (GameObject g in all)
                    {
                        g.m_Destroyed = true;
                        foreach (Component c in g.m_Components) Forget(c);
                    }
                    AllGameObjects.RemoveAll(g => g.m_Destroyed);
                    Behaviours.RemoveAll(b => b.m_Destroyed);
                    break;
                case Transform t:
                    Debug.LogError($"Destroying the Transform of '{t.name}' is not allowed; destroy the GameObject instead.");
                    break;
                case Component c:
                    if (c is MonoBehaviour b)
                    {
                        Disable(b);
                        if (b.m_Awoken) Call(b, "OnDestroy");
                    }
                    c.gameObject?.m_Components.Remove(c);
                    Forget(c);
                    if (c is MonoBehaviour) Behaviours.Remove((MonoBehaviour)c);
                    break;
                default:
                    if (obj is ScriptableObject) { Call(obj, "OnDisable"); Call(obj, "OnDestroy"); }
                    obj.m_Destroyed = true;
                    Others.Remove(obj);
                    break;
            }
        }

        static void Forget(Component c)
        {
            c.m_Destroyed = true;
            if (c is MonoBehaviour mb)
            {
                Coroutines.StopAll(mb);
                Invokes.Cancel(mb, null);
            }
        }

        internal static IEnumerable<Object> FindAll(Type type, bool includeInactive)
        {
            foreach (GameObject g in AllGameObjects.ToArray())
            {
                if (g.m_Destroyed || g.IsPrefab || !(includeInactive || g.activeInHierarchy)) continue;
                if (type.IsInstanceOfType(g)) yield return g;
                foreach (Component c in g.m_Components.ToArray()) if (type.IsInstanceOfType(c) && !c.m_Destroyed) yield return c;
            }
            foreach (Object o in Others.ToArray()) if (type.IsInstanceOfType(o) && !o.m_Destroyed) yield return o;
        }
    }

    /// <summary>Invoke and InvokeRepeating timers, run each frame after Update.</summary>
    internal static class Invokes
    {
        sealed class Entry { public MonoBehaviour target; public string name; public float due, rate; public bool cancelled; }
        static readonly List<Entry> s_Entries = new List<Entry>();

        internal static void Add(MonoBehaviour target, string name, float time, float rate) =>
            s_Entries.Add(new Entry { target = target, name = name, due = Time.time + Math.Max(0f, time), rate = rate });

        internal static void Run()
        {
            foreach (Entry e in s_Entries.ToArray())
            {
                if (e.cancelled || e.due > Time.time) continue;
                if (Object.IsNull(e.target)) { e.cancelled = true; continue; }
                if (e.rate < 0f) e.cancelled = true; else e.due += Math.Max(e.rate, Time.deltaTime);
                if (Lifecycle.Has(e.target, e.name)) Lifecycle.Call(e.target, e.name);
                else Debug.LogError($"Trying to Invoke method: {e.target.GetType().Name}.{e.name} couldn't be called.");
            }
            s_Entries.RemoveAll(e => e.cancelled);
        }

        internal static void Cancel(MonoBehaviour target, string name)
        {
            foreach (Entry e in s_Entries) if (ReferenceEquals(e.target, target) && (name == null || e.name == name)) e.cancelled = true;
        }

        internal static bool IsInvoking(MonoBehaviour target, string name) => s_Entries.Any(e => !e.cancelled && ReferenceEquals(e.target, target) && (name == null || e.name == name));
        internal static void Clear() => s_Entries.Clear();
    }
}
