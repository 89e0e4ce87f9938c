// Stand-in for UnityEngine.UI's layout components and CanvasScaler: settings holders, no layout pass runs here.
namespace UnityEngine.UI
{
    public abstract class LayoutGroup : UnityEngine.EventSystems.UIBehaviour
    {
    }

    public class VerticalLayoutGroup : LayoutGroup
    {
    }

    public class GridLayoutGroup : LayoutGroup
    {
    }

    public static class LayoutRebuilder
    {
        /// <summary>No layout pass exists here, so the rectangles stay as the code set them.</summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }

    public class CanvasScaler : UnityEngine.EventSystems.UIBehaviour
    {
        public Vector2 referenceResolution = new Vector2(800f, 600f);
    }
}
