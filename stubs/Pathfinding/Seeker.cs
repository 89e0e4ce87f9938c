// Stand-in for A* Pathfinding's Seeker and the graph-changing components: StartPath answers on the next frame with the straight path from start to end.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
    public class Seeker : MonoBehaviour
    {
        public GraphMask graphMask = new GraphMask(uint.MaxValue);
        public int traversableTags = -1;

        readonly List<(Path path, OnPathDelegate callback)> m_Pending = new List<(Path, OnPathDelegate)>();

        /// <summary>As in A*, the callback is not called at once but when the path comes back, on a later frame.</summary>
        public Path StartPath(Vector3 start, Vector3 end, OnPathDelegate callback)
        {
            ABPath path = new ABPath(start, end);
            m_Pending.Add((path, callback));
            return path;
        }

        void Update()
        {
            if (m_Pending.Count == 0) return;
            var done = m_Pending.ToArray();
            m_Pending.Clear();
            foreach (var (path, callback) in done) callback?.Invoke(path);
        }
    }

    /// <summary>Marks the nodes under its object with a tag and penalty in A*; there are no nodes here, so Apply changes nothing.</summary>
    public class GraphUpdateScene : MonoBehaviour
    {
        public bool updatePhysics;
        public bool resetPenaltyOnPhysics = true;
        public bool updateErosion = true;
        public bool convex = true;
        public bool applyOnStart = true;
        public bool applyOnScan = true;
        public bool modifyWalkability;
        public bool modifyTag;
        public PathfindingTag setTag;
        public int penaltyDelta;

        public void Apply() { }
    }

    public class DynamicGridObstacle : MonoBehaviour
    {
        public float updateError = 1f;
        public float checkTime = 0.2f;
        public bool resetPenaltyOnPhysics;
    }
}

namespace Pathfinding.RVO
{
    public class RVOController : MonoBehaviour
    {
    }
}
