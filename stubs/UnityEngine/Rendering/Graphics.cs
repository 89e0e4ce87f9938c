// Stand-in for UnityEngine's Graphics and GL: copies and clears act on the render textures' pixels; immediate-mode drawing draws nothing.
namespace UnityEngine
{
    public static class Graphics
    {
        /// <summary>Copies the source into the destination, scaled to its size with the nearest pixel.</summary>
        public static void Blit(Texture source, RenderTexture dest)
        {
            for (int y = 0; y < dest.height; y++)
                for (int x = 0; x < dest.width; x++)
                    dest.m_Pixels[y * dest.width + x] = source.Sample((x + 0.5f) / dest.width, (y + 0.5f) / dest.height);
        }
    }

    public static class GL
    {
        public const int QUADS = 7;

        /// <summary>Clears the active render texture to the background colour; there is no depth buffer to clear.</summary>
        public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor)
        {
            RenderTexture target = RenderTexture.active;
            if (!clearColor || target == null) return;
            Color32 fill = backgroundColor;
            for (int i = 0; i < target.m_Pixels.Length; i++) target.m_Pixels[i] = fill;
        }

        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void LoadPixelMatrix(float left, float right, float bottom, float top) { }
        public static void Begin(int mode) { }
        public static void End() { }
        public static void TexCoord2(float x, float y) { }
        public static void Vertex3(float x, float y, float z) { }
    }

    /// <summary>Stand-in for UnityEngine.GraphicsBuffer: src only imports its nested names.</summary>
    public sealed class GraphicsBuffer
    {
    }

    /// <summary>Stand-in for UnityEngine.Mesh: src only imports its nested names.</summary>
    public sealed class Mesh : Object
    {
    }
}
