// Stand-in for UnityEngine.Rigidbody2D: a body's state; Physics2D.Simulate moves it by its velocity (no collision is computed).
namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }
    public enum RigidbodySleepMode2D { NeverSleep = 0, StartAwake = 1, StartAsleep = 2 }
    public enum ForceMode2D { Force = 0, Impulse = 1 }

    public sealed class Rigidbody2D : Component
    {
        /// <summary>No shapes give the body a moment of inertia here, so a fixed one is used.</summary>
        const float k_Inertia = 1f;

        Vector2 m_Force;
        float m_Torque;
        float m_Mass = 1f;

        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public bool useAutoMass { get; set; }
        public RigidbodyType2D bodyType { get; set; }
        public RigidbodySleepMode2D sleepMode { get; set; } = RigidbodySleepMode2D.StartAwake;
        public PhysicsMaterial2D sharedMaterial { get; set; }
        public Vector2 centerOfMass { get; set; }

        public float mass { get => m_Mass; set => m_Mass = Mathf.Max(value, 0.0001f); }
        public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }
        public float rotation { get => transform.eulerAngles.z; set => transform.rotation = Quaternion.Euler(0f, 0f, value); }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse) velocity += force / m_Mass;
            else m_Force += force;
        }

        /// <summary>Torque in newton-metres; the angular velocity it gives is in degrees per second, as in Unity.</summary>
        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse) angularVelocity += torque / k_Inertia * Mathf.Rad2Deg;
            else m_Torque += torque;
        }

        public void AddForceAtPosition(Vector2 force, Vector2 position, ForceMode2D mode = ForceMode2D.Force)
        {
            AddForce(force, mode);
            Vector2 arm = position - (Vector2)transform.TransformPoint(centerOfMass);
            AddTorque(arm.x * force.y - arm.y * force.x, mode);
        }

        /// <summary>No shapes are kept here: the closest point of the body is its own position.</summary>
        public Vector2 ClosestPoint(Vector2 position) => this.position;

        /// <summary>One physics step: forces and damping change a dynamic body's velocities, which then move its transform.</summary>
        internal void Step(float dt)
        {
            if (bodyType == RigidbodyType2D.Dynamic)
            {
                velocity += m_Force / m_Mass * dt;
                angularVelocity += m_Torque / k_Inertia * Mathf.Rad2Deg * dt;
                velocity *= 1f / (1f + drag * dt);
                angularVelocity *= 1f / (1f + angularDrag * dt);
            }
            m_Force = Vector2.zero;
            m_Torque = 0f;
            if (bodyType == RigidbodyType2D.Static) return;
            if (velocity.x != 0f || velocity.y != 0f) position += velocity * dt;
            if (angularVelocity != 0f) rotation += angularVelocity * dt;
        }
    }
}
