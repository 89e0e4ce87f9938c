// Stand-in for A* Pathfinding's AstarPath component: the scene's graph holder, with its tag and graph names; it searches nothing.
using Pathfinding;
using UnityEngine;

public class AstarPath : MonoBehaviour
{
    public static AstarPath active;

    /// <summary>The names of the 32 node tags, as set in the inspector; a tag's value is its index here.</summary>
    public string[] tagNames = new string[32];
    public AstarData data = new AstarData();

    void Awake() => active = this;

    void OnDestroy()
    {
        if (active == this) active = null;
    }

    /// <summary>There are no graphs to recalculate here.</summary>
    public void Scan() { }

    /// <summary>Every point of the world counts as an open, walkable node: the nearest node is the point itself.</summary>
    public NNInfo GetNearest(Vector3 position, NNConstraint constraint) => new NNInfo(new GraphNode((Int3)position));
}

namespace Pathfinding
{
    public class AstarData
    {
        public NavGraph[] graphs = new NavGraph[0];
    }

    public class NavGraph
    {
        public string name;
    }
}
