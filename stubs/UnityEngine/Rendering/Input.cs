// Stand-in for UnityEngine's legacy Input mouse members: there is no mouse here, so no button is held; the pointer position is kept as set.
namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
        public static bool GetMouseButton(int button) => false;
        public static bool GetMouseButtonDown(int button) => false;
    }
}
