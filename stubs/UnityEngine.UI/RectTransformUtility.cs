// Stand-in for UnityEngine.RectTransformUtility: screen points into a RectTransform's rectangle, computed for real.
namespace UnityEngine
{
    /// <summary>Screen/world/rectangle conversions; a null camera means a screen-space overlay canvas.</summary>
    public static class RectTransformUtility
    {
        private static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            float planeZ = rect.position.z;
            if (cam == null)
            {
                worldPoint = new Vector3(screenPoint.x, screenPoint.y, planeZ);
            }
            else
            {
                Vector3 onCamera = cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, planeZ - cam.transform.position.z));
                worldPoint = new Vector3(onCamera.x, onCamera.y, planeZ);
            }
            return true;
        }

        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            if (!ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out Vector3 worldPoint)) return false;
            Vector3 local = rect.InverseTransformPoint(worldPoint);
            localPoint = new Vector2(local.x, local.y);
            return true;
        }

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint) => RectangleContainsScreenPoint(rect, screenPoint, null);

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            if (!ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out Vector2 localPoint)) return false;
            Rect r = rect.rect;
            return localPoint.x >= r.x && localPoint.x <= r.x + r.width && localPoint.y >= r.y && localPoint.y <= r.y + r.height;
        }
    }
}
