// Stand-in for Mirror's Utils: whether a scene, given by name or path, is the active scene.
using System.IO;
using UnityEngine.SceneManagement;

namespace Mirror
{
    public static class Utils
    {
        public static bool IsSceneActive(string scene)
        {
            if (string.IsNullOrEmpty(scene)) return false;
            Scene active = SceneManager.GetActiveScene();
            return active.path == scene || active.name == scene || active.name == Path.GetFileNameWithoutExtension(scene);
        }
    }
}
