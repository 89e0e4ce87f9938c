/*
 * Counts camera render callbacks in progress so any code can ask whether it runs inside a camera
 * render. The count is static and shared by every instance, and it only changes while an instance
 * is enabled and subscribed.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace pelverio
{
    /// <summary>
    /// Runtime-only render context probe.
    /// Tracks whether Unity is currently inside a camera render callback.
    /// </summary>
    public sealed class RenderContextProbe : MonoBehaviour
    {
        public static int activeCameraRenderDepth = 0;

        private void OnEnable()
        {
            RenderPipelineManager.beginCameraRendering += OnBeginCameraRendering;
            RenderPipelineManager.endCameraRendering += OnEndCameraRendering;
        }

        private void OnDisable()
        {
            RenderPipelineManager.beginCameraRendering -= OnBeginCameraRendering;
            RenderPipelineManager.endCameraRendering -= OnEndCameraRendering;
        }

        private static void OnBeginCameraRendering(ScriptableRenderContext context, Camera camera)
        {
            activeCameraRenderDepth++;
        }

        private static void OnEndCameraRendering(ScriptableRenderContext context, Camera camera)
        {
            activeCameraRenderDepth--;

            // Clamped at zero so an end callback with no matching begin cannot leave the count
            // negative.
            if (activeCameraRenderDepth < 0)
                activeCameraRenderDepth = 0;
        }

        public static bool GetIsInsideCameraRender()
        {
            return activeCameraRenderDepth > 0;
        }
    }
}
