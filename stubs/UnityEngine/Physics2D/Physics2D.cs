// Stand-in for UnityEngine.Physics2D: the step that moves the bodies and reports trigger contacts, ignored collider pairs, and queries that find nothing.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public enum SimulationMode2D { FixedUpdate = 0, Script = 2 }

    public static class Physics2D
    {
        static readonly HashSet<(int, int)> s_IgnoredPairs = new HashSet<(int, int)>();

        public static SimulationMode2D simulationMode { get; set; } = SimulationMode2D.FixedUpdate;

        /// <summary>Steps the bodies from the frame loop, once a fixed step unless simulationMode leaves the stepping to the scripts.</summary>
#pragma warning disable CA2255 // the stand-in's own assembly hooks itself into the engine loop when it loads
        [ModuleInitializer]
        internal static void HookIntoFrameLoop()
        {
            EngineLoop.BeforeFixedUpdate += () => { if (simulationMode == SimulationMode2D.FixedUpdate) Simulate(Time.fixedDeltaTime); };
        }
#pragma warning restore CA2255

        /// <summary>Moves every simulated body on an active object by one step of the given length, then reports the trigger contacts.</summary>
        public static bool Simulate(float step)
        {
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
                body.Step(step);
            ReportTriggerContacts();
            return true;
        }

        /// <summary>The pairs (a trigger first) that overlapped after the last step.</summary>
        static List<(Collider2D, Collider2D)> s_Touching = new List<(Collider2D, Collider2D)>();

        /// <summary>
        /// Each enabled trigger on an active object against every other enabled collider there (two triggers meet once): a pair
        /// whose shapes overlap, not ignored, not on one body and with a body that moves on at least one side is touching.
        /// A new pair gets OnTriggerEnter2D, a lasting one OnTriggerStay2D, and one that no longer touches (apart, disabled,
        /// inactive, destroyed or ignored) OnTriggerExit2D.
        /// </summary>
        static void ReportTriggerContacts()
        {
            Collider2D.s_All.RemoveAll(collider => collider.m_Destroyed);
            List<Collider2D> colliders = Collider2D.s_All.FindAll(collider => collider.enabled && collider.gameObject.activeInHierarchy && !collider.gameObject.IsPrefab);
            var shapes = new (Vector2 centre, float radius, Vector2[] corners)?[colliders.Count];
            var touching = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                if (!colliders[i].isTrigger) continue;
                for (int j = 0; j < colliders.Count; j++)
                {
                    if (i == j || (j < i && colliders[j].isTrigger)) continue;
                    shapes[i] ??= colliders[i].WorldShape();
                    shapes[j] ??= colliders[j].WorldShape();
                    if (Overlap(shapes[i].Value, shapes[j].Value) && CanTouch(colliders[i], colliders[j])) touching.Add((colliders[i], colliders[j]));
                }
            }
            List<(Collider2D, Collider2D)> before = s_Touching;
            s_Touching = touching;
            foreach (var pair in before) if (!Contains(touching, pair)) Send("OnTriggerExit2D", pair);
            foreach (var pair in touching) Send(Contains(before, pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D", pair);
        }

        static bool Contains(List<(Collider2D, Collider2D)> pairs, (Collider2D a, Collider2D b) pair) =>
            pairs.Exists(p => ReferenceEquals(p.Item1, pair.a) && ReferenceEquals(p.Item2, pair.b));

        static bool CanTouch(Collider2D a, Collider2D b)
        {
            Rigidbody2D bodyA = a.attachedRigidbody, bodyB = b.attachedRigidbody;
            if (bodyA != null && bodyA == bodyB) return false;
            bool moves(Rigidbody2D body) => body != null && body.bodyType != RigidbodyType2D.Static;
            return (moves(bodyA) || moves(bodyB)) && !GetIgnoreCollision(a, b);
        }

        /// <summary>To both sides that still exist, each told of the other collider; on the collider's object and on its body's object.</summary>
        static void Send(string message, (Collider2D a, Collider2D b) pair)
        {
            foreach (var (to, other) in new[] { (pair.a, pair.b), (pair.b, pair.a) })
            {
                if (to == null) continue;
                GameObject own = to.gameObject;
                Rigidbody2D body = to.attachedRigidbody;
                foreach (MonoBehaviour receiver in own.GetComponents<MonoBehaviour>()) Lifecycle.Call(receiver, message, other);
                if (body != null && body.gameObject != own)
                    foreach (MonoBehaviour receiver in body.gameObject.GetComponents<MonoBehaviour>()) Lifecycle.Call(receiver, message, other);
            }
        }

        /// <summary>Circles meet when their centres are near enough; a polygon meets a circle whose centre is inside it or near an edge, and
        /// another polygon when an edge crosses or a corner lies inside. A shape with no area (or not a number) meets nothing.</summary>
        static bool Overlap((Vector2 centre, float radius, Vector2[] corners) a, (Vector2 centre, float radius, Vector2[] corners) b)
        {
            if (a.radius < 0f || b.radius < 0f || !((a.centre - b.centre).sqrMagnitude <= (a.radius + b.radius) * (a.radius + b.radius))) return false;
            if (a.corners == null && b.corners == null) return true;
            if (a.corners == null) (a, b) = (b, a);
            if (b.corners == null)
            {
                if (Inside(b.centre, a.corners)) return true;
                for (int i = 0; i < a.corners.Length; i++)
                    if ((ClosestOnSegment(b.centre, a.corners[i], a.corners[(i + 1) % a.corners.Length]) - b.centre).sqrMagnitude <= b.radius * b.radius) return true;
                return false;
            }
            if (Inside(a.corners[0], b.corners) || Inside(b.corners[0], a.corners)) return true;
            for (int i = 0; i < a.corners.Length; i++)
                for (int j = 0; j < b.corners.Length; j++)
                    if (Cross(a.corners[i], a.corners[(i + 1) % a.corners.Length], b.corners[j], b.corners[(j + 1) % b.corners.Length])) return true;
            return false;
        }

        /// <summary>Whether the point is inside the polygon (an odd number of its edges cross the ray to the right).</summary>
        static bool Inside(Vector2 point, Vector2[] corners)
        {
            bool inside = false;
            for (int i = 0, j = corners.Length - 1; i < corners.Length; j = i++)
                if ((corners[i].y > point.y) != (corners[j].y > point.y)
                    && point.x < corners[j].x + (point.y - corners[j].y) * (corners[i].x - corners[j].x) / (corners[i].y - corners[j].y))
                    inside = !inside;
            return inside;
        }

        static Vector2 ClosestOnSegment(Vector2 point, Vector2 from, Vector2 to)
        {
            Vector2 along = to - from;
            float t = along.sqrMagnitude > 0f ? Mathf.Clamp01(Vector2.Dot(point - from, along) / along.sqrMagnitude) : 0f;
            return from + along * t;
        }

        /// <summary>Whether two segments cross or touch.</summary>
        static bool Cross(Vector2 a1, Vector2 a2, Vector2 b1, Vector2 b2)
        {
            float side(Vector2 o, Vector2 p, Vector2 q) => (p.x - o.x) * (q.y - o.y) - (p.y - o.y) * (q.x - o.x);
            float d1 = side(b1, b2, a1), d2 = side(b1, b2, a2), d3 = side(a1, a2, b1), d4 = side(a1, a2, b2);
            if (((d1 > 0f && d2 < 0f) || (d1 < 0f && d2 > 0f)) && ((d3 > 0f && d4 < 0f) || (d3 < 0f && d4 > 0f))) return true;
            bool on(Vector2 o, Vector2 p, Vector2 q, float d) => d == 0f && Mathf.Min(o.x, p.x) <= q.x && q.x <= Mathf.Max(o.x, p.x) && Mathf.Min(o.y, p.y) <= q.y && q.y <= Mathf.Max(o.y, p.y);
            return on(b1, b2, a1, d1) || on(b1, b2, a2, d2) || on(a1, a2, b1, d3) || on(a1, a2, b2, d4);
        }

        /// <summary>Transforms are read by the step itself, so there is nothing to push.</summary>
        public static void SyncTransforms() { }

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2) => IgnoreCollision(collider1, collider2, true);
        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore)
        {
            if (collider1 == null || collider2 == null) return;
            if (ignore) s_IgnoredPairs.Add(Pair(collider1, collider2));
            else s_IgnoredPairs.Remove(Pair(collider1, collider2));
        }

        public static bool GetIgnoreCollision(Collider2D collider1, Collider2D collider2) => s_IgnoredPairs.Contains(Pair(collider1, collider2));

        static (int, int) Pair(Collider2D a, Collider2D b)
        {
            int ia = a.GetInstanceID(), ib = b.GetInstanceID();
            return ia < ib ? (ia, ib) : (ib, ia);
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) => default;
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask) => new RaycastHit2D[0];
        public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask) => new RaycastHit2D[0];
    }
}
