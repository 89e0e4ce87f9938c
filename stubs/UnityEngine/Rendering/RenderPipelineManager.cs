// Stand-in for UnityEngine.Rendering's RenderPipelineManager camera events and ScriptableRenderContext: nothing renders here, so the events are never raised.
using System;

namespace UnityEngine.Rendering
{
    public struct ScriptableRenderContext
    {
    }

    public static class RenderPipelineManager
    {
        public static event Action<ScriptableRenderContext, Camera> beginCameraRendering;
        public static event Action<ScriptableRenderContext, Camera> endCameraRendering;
    }
}
