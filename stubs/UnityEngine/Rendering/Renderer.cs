// Stand-in for UnityEngine's Renderer, SpriteRenderer, LineRenderer, TrailRenderer and SpriteMask: what they would draw, kept as set (nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Renderers keep what they would draw; material returns the shared object itself, unlike
    /// Unity, whose material getter gives the renderer its own copy, so a change made through it
    /// here reaches every renderer sharing that material.
    /// </summary>
    public class Renderer : Component
    {
        Material[] m_Materials = new Material[1];

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public int sortingLayerID { get; set; }
        /// <summary>
        /// Not tied to sortingLayerID here, whereas in Unity setting the name also sets the ID.
        /// </summary>
        public string sortingLayerName { get; set; } = "Default";
        public Material sharedMaterial { get => m_Materials.Length > 0 ? m_Materials[0] : null; set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; } }
        public Material material { get => sharedMaterial; set => sharedMaterial = value; }
        public void SetMaterials(List<Material> materials) => m_Materials = materials.ToArray();

        /// <summary>The world box around what is drawn; a renderer with no shape of its own covers only its position.</summary>
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
        public Vector2 size { get; set; } = Vector2.one;

        /// <summary>The sprite's box carried through the transform (position, rotation, scale) to world space.</summary>
        public override Bounds bounds
        {
            get
            {
                if (sprite == null) return base.bounds;
                Bounds local = sprite.bounds;
                Vector3 min = new Vector3(float.MaxValue, float.MaxValue, 0f), max = new Vector3(float.MinValue, float.MinValue, 0f);
                for (int corner = 0; corner < 4; corner++)
                {
                    Vector3 p = transform.TransformPoint(new Vector3(corner % 2 == 0 ? local.min.x : local.max.x, corner < 2 ? local.min.y : local.max.y, 0f));
                    min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), p.z);
                    max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), p.z);
                }
                return new Bounds((min + max) / 2f, max - min);
            }
        }
    }

    public sealed class LineRenderer : Renderer
    {
        Vector3[] m_Positions = new Vector3[2];

        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public bool useWorldSpace { get; set; } = true;
        public bool loop { get; set; }

        public int positionCount { get => m_Positions.Length; set => System.Array.Resize(ref m_Positions, value); }
        public void SetPosition(int index, Vector3 position) => m_Positions[index] = position;
        public Vector3 GetPosition(int index) => m_Positions[index];
        public void SetPositions(Vector3[] positions) => System.Array.Copy(positions, m_Positions, Mathf.Min(positions.Length, m_Positions.Length));
    }

    public sealed class TrailRenderer : Renderer
    {
    }

    public sealed class SpriteMask : Renderer
    {
        public Sprite sprite { get; set; }
        public int frontSortingOrder { get; set; }
        public int backSortingOrder { get; set; }
        public int frontSortingLayerID { get; set; }
        public int backSortingLayerID { get; set; }
    }
}
