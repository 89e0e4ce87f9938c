using Mirror;
using UnityEngine;

/// <summary>
/// The networked half of Terrain_StaticMapBorder: the callback of the synced collider points.
/// </summary>
public partial class Terrain_StaticMapBorder
{
    /// <summary>
    /// Points that change after the initial state reach the edge collider.
    /// </summary>
    private void SyncList_Vector2_EdgeColliderPoints_Callback1(SyncListVector2.Operation op, int index, Vector2 oldPoint, Vector2 newPoint)
    {
        client_setSyncList_to_EdgeColliderPoints();
    }
}
