// Stand-in for A* Pathfinding's paths, nodes and search settings: a path from start to end is the straight line between them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
    public delegate void OnPathDelegate(Path p);

    public class Path
    {
        public List<Vector3> vectorPath = new List<Vector3>();
        /// <summary>
        /// Nothing here ever sets error, so every path comes back as found; A* sets it, with a
        /// reason in errorLog, when the search fails.
        /// </summary>
        public bool error { get; protected set; }
        public string errorLog { get; protected set; } = "";
    }

    public class ABPath : Path
    {
        public Vector3 startPoint, endPoint;

        internal ABPath(Vector3 start, Vector3 end)
        {
            startPoint = start;
            endPoint = end;
            // Only the two end points are stored and no graph is searched, so obstacles are never
            // avoided; A* fills vectorPath with the route its search found.
            vectorPath.Add(start);
            vectorPath.Add(end);
        }
    }

    /// <summary>A position in millimetres, as A* stores node positions.</summary>
    public struct Int3
    {
        public const int Precision = 1000;
        public int x, y, z;

        public Int3(int x, int y, int z) { this.x = x; this.y = y; this.z = z; }

        public static explicit operator Int3(Vector3 v) => new Int3((int)Math.Round(v.x * Precision), (int)Math.Round(v.y * Precision), (int)Math.Round(v.z * Precision));
        public static explicit operator Vector3(Int3 p) => new Vector3(p.x / (float)Precision, p.y / (float)Precision, p.z / (float)Precision);
    }

    public class GraphNode
    {
        public Int3 position;
        public uint Tag;
        public bool Walkable = true;

        public GraphNode(Int3 position) => this.position = position;
    }

    public struct NNInfo
    {
        public readonly GraphNode node;
        public NNInfo(GraphNode node) => this.node = node;
    }

    public struct GraphMask
    {
        public readonly uint value;
        public GraphMask(uint value) => this.value = value;

        /// <summary>The mask of the graph with that name among AstarPath.active's graphs.</summary>
        public static GraphMask FromGraphName(string graphName)
        {
            NavGraph[] graphs = AstarPath.active.data.graphs;
            for (int i = 0; i < graphs.Length; i++)
                if (graphs[i] != null && graphs[i].name == graphName) return new GraphMask(1u << i);
            throw new ArgumentException("No graph named '" + graphName + "' exists");
        }
    }

    public class NNConstraint
    {
        public GraphMask graphMask = new GraphMask(uint.MaxValue);
        public bool constrainWalkability = true;
        public bool walkable = true;
        public bool constrainTags = true;
        public int tags = -1;

        /// <summary>A new constraint that accepts walkable nodes only.</summary>
        public static NNConstraint Walkable => new NNConstraint();
    }

    public struct PathfindingTag
    {
        public readonly uint value;
        public PathfindingTag(uint value) => this.value = value;

        /// <summary>The tag that has that name in AstarPath.active's tag names.</summary>
        public static PathfindingTag FromName(string tagName)
        {
            int index = Array.IndexOf(AstarPath.active.tagNames, tagName);
            if (index < 0) throw new ArgumentException("No tag named '" + tagName + "' exists");
            return new PathfindingTag((uint)index);
        }
    }
}
