// Stand-in for UnityEngine's 2D colliders and PhysicsMaterial2D: shapes kept as set, no collision computed.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public Vector2 offset { get; set; }
        public float density { get; set; } = 1f;
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
    }

    public sealed class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
    }

    public sealed class PolygonCollider2D : Collider2D
    {
        Vector2[] m_Points = new Vector2[0];

        public Vector2[] points { get => (Vector2[])m_Points.Clone(); set => m_Points = (Vector2[])value.Clone(); }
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
