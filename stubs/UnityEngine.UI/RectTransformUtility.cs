// Stand-in for UnityEngine.RectTransformUtility: screen points into a RectTransform's rectangle, computed for real.
namespace UnityEngine
{
    /// <summary>Screen/rectangle conversions; a null camera means a screen-space overlay canvas.</summary>
    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            float planeZ = rect.position.z;
            Vector3 worldPoint = cam == null ? new Vector3(screenPoint.x, screenPoint.y, planeZ)
                : cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, planeZ - cam.transform.position.z));
            Vector3 local = rect.InverseTransformPoint(new Vector3(worldPoint.x, worldPoint.y, planeZ));
            localPoint = new Vector2(local.x, local.y);
            return true;
        }

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint)
        {
            ScreenPointToLocalPointInRectangle(rect, screenPoint, null, out Vector2 localPoint);
            return rect.rect.Contains(localPoint);
        }
    }
}
