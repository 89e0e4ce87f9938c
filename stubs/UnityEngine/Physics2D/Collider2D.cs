// Stand-in for UnityEngine's 2D colliders and PhysicsMaterial2D: shapes kept as set and placed in the world for Physics2D's trigger contacts.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        /// <summary>Every collider made (copies included), for the trigger contacts; destroyed ones are dropped there.</summary>
        internal static readonly List<Collider2D> s_All = new List<Collider2D>();

        public Collider2D() => s_All.Add(this);

        public Vector2 offset { get; set; }
        public float density { get; set; } = 1f;
        public bool isTrigger { get; set; }
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();

        /// <summary>The shape in world space: a circle (no corners) or a polygon's corners with a circle around them; radius -1 when there is no area.</summary>
        internal virtual (Vector2 centre, float radius, Vector2[] corners) WorldShape() => (Vector2.zero, -1f, null);

        /// <summary>Corners given in the collider's own space (offset included), placed by its transform.</summary>
        internal (Vector2 centre, float radius, Vector2[] corners) WorldPolygon(Vector2[] local)
        {
            if (local.Length < 3) return (Vector2.zero, -1f, null);
            var corners = new Vector2[local.Length];
            Vector2 centre = Vector2.zero;
            for (int i = 0; i < local.Length; i++) centre += corners[i] = transform.TransformPoint(local[i]);
            centre /= local.Length;
            float radius = 0f;
            foreach (Vector2 corner in corners) radius = Mathf.Max(radius, Vector2.Distance(centre, corner));
            return (centre, radius, corners);
        }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;

        internal override (Vector2 centre, float radius, Vector2[] corners) WorldShape()
        {
            Vector2 half = size / 2f;
            return WorldPolygon(new[] { offset - half, offset + new Vector2(half.x, -half.y), offset + half, offset + new Vector2(-half.x, half.y) });
        }
    }

    public sealed class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        /// <summary>A circle stays round: its radius grows with the larger of the two scales, as in Unity.</summary>
        internal override (Vector2 centre, float radius, Vector2[] corners) WorldShape()
        {
            Vector3 scale = transform.lossyScale;
            return (transform.TransformPoint(offset), radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.y)), null);
        }
    }

    public sealed class PolygonCollider2D : Collider2D
    {
        Vector2[] m_Points = new Vector2[0];

        public Vector2[] points { get => (Vector2[])m_Points.Clone(); set => m_Points = (Vector2[])value.Clone(); }

        internal override (Vector2 centre, float radius, Vector2[] corners) WorldShape()
        {
            Vector2[] local = points;
            for (int i = 0; i < local.Length; i++) local[i] += offset;
            return WorldPolygon(local);
        }
    }

    public sealed class EdgeCollider2D : Collider2D
    {
        Vector2[] m_Points = { new Vector2(-0.5f, 0f), new Vector2(0.5f, 0f) };

        public float edgeRadius { get; set; }
        public Vector2[] points { get => (Vector2[])m_Points.Clone(); set => m_Points = (Vector2[])value.Clone(); }
        public int pointCount => m_Points.Length;
        public bool SetPoints(List<Vector2> points) { m_Points = points.ToArray(); return true; }
    }

    public sealed class PhysicsMaterial2D : Object
    {
    }
}
