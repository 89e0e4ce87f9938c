// Stand-in for UnityEngine.Camera: an orthographic camera at its transform, with real screen/world conversions; it draws nothing.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;

        /// <summary>Screen pixels to world: x and y are pixels from the bottom-left corner, z the distance in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = 2f * orthographicSize / Screen.height;
            Vector3 local = new Vector3((position.x - Screen.width / 2f) * unitsPerPixel, (position.y - Screen.height / 2f) * unitsPerPixel, position.z);
            return transform.position + transform.rotation * local;
        }

        /// <summary>World to screen pixels: the inverse of ScreenToWorldPoint.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float pixelsPerUnit = Screen.height / (2f * orthographicSize);
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(Screen.width / 2f + local.x * pixelsPerUnit, Screen.height / 2f + local.y * pixelsPerUnit, local.z);
        }
    }
}
