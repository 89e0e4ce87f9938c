// Stand-in for UnityEngine.GUI, Unity's immediate-mode on-screen controls: nothing is drawn and there is no pointer, so no button is ever clicked.
namespace UnityEngine
{
    public static class GUI
    {
        public static bool Button(Rect position, string text) => false;
    }
}
