using Mirror;
using UnityEngine;

/// <summary>
/// Physics synchronization component for a 3D rigidbody, the counterpart of MapObjectSync2r. Only
/// the data it sends is kept here.
/// </summary>
public class ReactivePhysicsObject2r : NetworkBehaviour
{
    /// <summary>
    /// Data that is sent by the server and received on the client. Unlike MapObjectSync2r.SyncData,
    /// velocity and angular velocity are full Vector3 values.
    /// </summary>
    public struct SyncData
    {
        public Vector3 Position;
        public Quaternion Rotation;
        public Vector3 Velocity;
        public Vector3 AngularVelocity;
    }
}
