// Stand-in for UnityEngine's Texture, Texture2D and RenderTexture: real pixel buffers (RGBA, bottom row first), no GPU.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Textures hold one Color32 per pixel in a flat array indexed y * width + x, and pixel reads,
    /// writes and copies go straight to it.
    /// </summary>
    public enum TextureFormat { RGBA32 = 4, ARGB32 = 5 }
    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
    public enum TextureWrapMode { Repeat = 0, Clamp = 1, Mirror = 2, MirrorOnce = 3 }
    public enum RenderTextureFormat { ARGB32 = 0 }
    public enum RenderTextureReadWrite { Default = 0, Linear = 1, sRGB = 2 }

    public class Texture : Object
    {
        internal Color32[] m_Pixels;

        public int width { get; protected set; }
        public int height { get; protected set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; }

        internal void Allocate(int width, int height)
        {
            this.width = width;
            this.height = height;
            m_Pixels = new Color32[width * height];
        }

        /// <summary>The pixel nearest to (u, v) in 0..1, clamped to the edges.</summary>
        internal Color32 Sample(float u, float v)
        {
            int x = Mathf.Clamp((int)(u * width), 0, width - 1), y = Mathf.Clamp((int)(v * height), 0, height - 1);
            return m_Pixels[y * width + x];
        }
    }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true, false) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear) => Allocate(width, height);

        /// <summary>
        /// Out-of-range coordinates are always clamped to the edge, whereas Unity clamps or repeats
        /// them according to wrapMode.
        /// </summary>
        public Color GetPixel(int x, int y) => m_Pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];
        public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) m_Pixels[y * width + x] = color; }
        public Color32[] GetPixels32() => (Color32[])m_Pixels.Clone();
        public void SetPixels32(Color32[] colors)
        {
            if (colors.Length != m_Pixels.Length) throw new ArgumentException("Texture2D.SetPixels32: the array must hold width * height colours");
            Array.Copy(colors, m_Pixels, colors.Length);
        }

        /// <summary>Uploads the pixels to the GPU in Unity; here the pixels already are the texture.</summary>
        public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false) { }

        /// <summary>Copies a rectangle of the active render texture into this texture at (destX, destY).</summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
        {
            RenderTexture active = RenderTexture.active;
            // Unity reads from the screen when no render texture is active; this stub throws
            // instead.
            if (active == null) throw new InvalidOperationException("ReadPixels: no active render texture");
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                {
                    int sx = (int)source.x + x, sy = (int)source.y + y, dx = destX + x, dy = destY + y;
                    if (sx < 0 || sy < 0 || sx >= active.width || sy >= active.height || dx >= width || dy >= height) continue;
                    m_Pixels[dy * width + dx] = active.m_Pixels[sy * active.width + sx];
                }
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format, RenderTextureReadWrite readWrite) => Allocate(width, height);

        public bool useMipMap { get; set; }
        public bool autoGenerateMips { get; set; } = true;

        public bool Create() => true;
        public void Release() { }

        /// <summary>A fresh render texture; Unity would reuse a released one, which only saves memory.</summary>
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format, RenderTextureReadWrite readWrite)
            => new RenderTexture(width, height, depthBuffer, format, readWrite);

        public static void ReleaseTemporary(RenderTexture temp) { }
    }
}
