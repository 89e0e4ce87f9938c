// Stand-in for UnityEngine.Physics2D: the step that moves the bodies, ignored collider pairs, and queries that find nothing.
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

        /// <summary>Moves every simulated body on an active object by one step of the given length.</summary>
        public static bool Simulate(float step)
        {
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
                body.Step(step);
            return true;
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
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask) => default;
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) => new Collider2D[0];
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) => new Collider2D[0];
        public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask) => new RaycastHit2D[0];
    }
}
