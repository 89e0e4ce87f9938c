// Stand-in for UnityEngine's Screen, Resolution, Cursor and QualitySettings: the display state, kept as set (no window here).
namespace UnityEngine
{
    /// <summary>
    /// SetResolution changes only width and height and ignores fullscreen, and currentResolution
    /// stays 1920 by 1080 whatever is set.
    /// </summary>
    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static Resolution currentResolution => new Resolution { width = 1920, height = 1080 };

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public enum CursorLockMode { None = 0, Locked = 1, Confined = 2 }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
        public static bool visible { get; set; } = true;
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
    }
}
