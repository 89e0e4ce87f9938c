// Stand-in for UnityEngine's 2D joints: their settings kept as set; no joint force is computed.
namespace UnityEngine
{
    public class Joint2D : Behaviour
    {
        public Rigidbody2D connectedBody { get; set; }
        public bool enableCollision { get; set; }
        public float breakForce { get; set; } = float.PositiveInfinity;
        /// <summary>
        /// Both reaction values stay zero in this stub; Unity reports what the joint applied in the
        /// last physics step.
        /// </summary>
        public Vector2 reactionForce => Vector2.zero;
        public float reactionTorque => 0f;
    }

    public class AnchoredJoint2D : Joint2D
    {
        public Vector2 anchor { get; set; }
        public Vector2 connectedAnchor { get; set; }
    }

    public sealed class DistanceJoint2D : AnchoredJoint2D
    {
        public float distance { get; set; } = 1f;
        public bool maxDistanceOnly { get; set; }
    }

    public sealed class SpringJoint2D : AnchoredJoint2D
    {
        public float distance { get; set; } = 1f;
        public bool autoConfigureDistance { get; set; } = true;
        public float dampingRatio { get; set; }
        public float frequency { get; set; } = 1f;
    }
}
