// Stand-in for UnityEngine.SceneManagement: Scene, LoadSceneMode and SceneManager; scenes are built by registered code, not files.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene : IEquatable<Scene>
    {
        internal int m_Handle;
        internal Scene(int handle) { m_Handle = handle; }
        public int handle => m_Handle;
        public string name => SceneManager.Info(m_Handle)?.name;
        /// <summary>
        /// The path here is always built from the name alone, under Assets/Scenes. Unity instead
        /// gives the path the scene asset really has in the project.
        /// </summary>
        public string path => SceneManager.Info(m_Handle) is SceneManager.SceneInfo i ? "Assets/Scenes/" + i.name + ".unity" : "";
        public bool isLoaded => SceneManager.Info(m_Handle)?.loaded ?? false;
        public bool IsValid() => SceneManager.Info(m_Handle) != null;
        /// <summary>
        /// This stub filters roots by scene for any handle and returns them even when the scene is
        /// unloaded or invalid. Unity throws an ArgumentException when the scene is not loaded.
        /// </summary>
        public GameObject[] GetRootGameObjects() { Scene self = this; return Lifecycle.Roots().Select(t => t.gameObject).Where(g => g.m_Scene == self).ToArray(); }
        public static bool operator ==(Scene a, Scene b) => a.m_Handle == b.m_Handle;
        public static bool operator !=(Scene a, Scene b) => a.m_Handle != b.m_Handle;
        public bool Equals(Scene other) => m_Handle == other.m_Handle;
        public override bool Equals(object o) => o is Scene s && Equals(s);
        public override int GetHashCode() => m_Handle;
    }

    public static class SceneManager
    {
        internal sealed class SceneInfo { public string name; public bool loaded; }

        /// <summary>What each scene holds, by scene name (stand-in only: the host and tests fill it; run after the old roots are destroyed).</summary>
        public static Dictionary<string, Action> SceneBuilders { get; } = new Dictionary<string, Action>();

        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;
        public static event Action<Scene, Scene> activeSceneChanged;

        static readonly Dictionary<int, SceneInfo> s_Scenes = new Dictionary<int, SceneInfo>();
        static readonly List<(string name, LoadSceneMode mode, AsyncOperation op)> s_Pending = new List<(string, LoadSceneMode, AsyncOperation)>();
        static int s_NextHandle;
        static Scene s_Active;
        internal static Scene DontDestroyOnLoadScene;

        static SceneManager() => Reset();

        internal static SceneInfo Info(int handle) => s_Scenes.TryGetValue(handle, out SceneInfo i) ? i : null;

        static Scene NewScene(string name)
        {
            var scene = new Scene(++s_NextHandle);
            s_Scenes[scene.m_Handle] = new SceneInfo { name = name, loaded = true };
            return scene;
        }

        public static Scene GetActiveScene() => s_Active;
        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded) return false;
            Scene old = s_Active;
            s_Active = scene;
            if (old != scene) activeSceneChanged?.Invoke(old, scene);
            return true;
        }

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        /// <summary>
        /// Any name is queued here. At the end of the frame, a name with no entry in SceneBuilders
        /// still becomes a new, empty scene. Unity instead logs an error and loads nothing for a
        /// scene missing from the build settings.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode) => s_Pending.Add((sceneName, mode, new AsyncOperation()));
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var op = new AsyncOperation();
            s_Pending.Add((sceneName, mode, op));
            return op;
        }

        public static void MoveGameObjectToScene(GameObject go, Scene scene)
        {
            if (go.transform.parent != null) { Debug.LogError("MoveGameObjectToScene: only root objects can be moved."); return; }
            go.m_Scene = scene;
        }

        /// <summary>Runs at the end of the frame: loads each requested scene in turn.</summary>
        internal static void ProcessPendingLoads()
        {
            while (s_Pending.Count > 0)
            {
                var (name, mode, op) = s_Pending[0];
                s_Pending.RemoveAt(0);
                Scene old = s_Active;
                if (mode == LoadSceneMode.Single)
                {
                    // As in Unity, an object destroyed by the unload already sees its scene as not loaded.
                    var unloaded = s_Scenes.Where(p => p.Key != DontDestroyOnLoadScene.m_Handle && p.Value.loaded).ToList();
                    foreach (var pair in unloaded) pair.Value.loaded = false;
                    foreach (GameObject root in Lifecycle.Roots().Select(t => t.gameObject).Where(g => g.m_Scene != DontDestroyOnLoadScene && !g.m_IsPrefab).ToList())
                        if (!Object.IsNull(root)) Lifecycle.DestroyNow(root);
                    foreach (var pair in unloaded) sceneUnloaded?.Invoke(new Scene(pair.Key));
                }
                Scene scene = NewScene(name);
                if (mode == LoadSceneMode.Single) s_Active = scene;
                s_Loading = scene;
                try { if (SceneBuilders.TryGetValue(name, out Action build)) build(); }
                catch (Exception e) { Debug.LogException(e); }
                finally { s_Loading = default; }
                if (mode == LoadSceneMode.Single) activeSceneChanged?.Invoke(old, scene);
                // As in Unity, an exception in a scene-loaded handler is logged and the frame goes on.
                try { sceneLoaded?.Invoke(scene, mode); }
                catch (Exception e) { Debug.LogException(e); }
                op.Complete();
            }
        }

        static Scene s_Loading;
        /// <summary>The scene a new GameObject goes into: the one being built, or else the active one.</summary>
        internal static Scene CreationScene => s_Loading.m_Handle != 0 ? s_Loading : s_Active;

        /// <summary>Marks every scene as not loaded, as when the player quits (before EngineLoop.Reset destroys everything).</summary>
        internal static void UnloadAll() { foreach (SceneInfo info in s_Scenes.Values) info.loaded = false; }

        internal static void Reset()
        {
            s_Scenes.Clear();
            s_Pending.Clear();
            SceneBuilders.Clear();
            sceneLoaded = null;
            sceneUnloaded = null;
            activeSceneChanged = null;
            s_NextHandle = 0;
            s_Loading = default;
            DontDestroyOnLoadScene = NewScene("DontDestroyOnLoad");
            s_Active = NewScene("");
        }
    }
}
