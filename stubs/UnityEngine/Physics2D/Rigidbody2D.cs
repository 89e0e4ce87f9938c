// Stand-in for UnityEngine.Rigidbody2D: a body's state, mass from its shapes; Physics2D.Simulate moves it by its velocity (no collision is computed).
namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }
    public enum RigidbodySleepMode2D { NeverSleep = 0, StartAwake = 1, StartAsleep = 2 }
    public enum ForceMode2D { Force = 0, Impulse = 1 }

    public sealed class Rigidbody2D : Component
    {
        Vector2 m_Force;
        float m_Torque;
        float m_Mass = 1f;
        Vector2? m_CenterOfMass;

        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public bool useAutoMass { get; set; }
        public RigidbodyType2D bodyType { get; set; }
        public RigidbodySleepMode2D sleepMode { get; set; } = RigidbodySleepMode2D.StartAwake;
        public PhysicsMaterial2D sharedMaterial { get; set; }

        /// <summary>With useAutoMass the mass is the attached shapes' area times their density, as in Unity.</summary>
        public float mass
        {
            get { if (!useAutoMass) return m_Mass; float m = MassProperties().mass; return m > 0f ? m : m_Mass; }
            set => m_Mass = Mathf.Max(value, 0.0001f);
        }

        /// <summary>In the body's local space: the attached shapes' centroid, weighted by density, unless set.</summary>
        public Vector2 centerOfMass { get => m_CenterOfMass ?? MassProperties().centre; set => m_CenterOfMass = value; }

        /// <summary>The moment of inertia about the centre of mass, from the attached shapes (1 when there are none).</summary>
        float inertia
        {
            get
            {
                var (shapeMass, _, shapeInertia) = MassProperties();
                return shapeMass > 0f && shapeInertia > 0f ? shapeInertia * mass / shapeMass : 1f;
            }
        }

        public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }
        public float rotation { get => transform.eulerAngles.z; set => transform.rotation = Quaternion.Euler(0f, 0f, value); }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse) velocity += force / mass;
            else m_Force += force;
        }

        /// <summary>Torque in newton-metres; the angular velocity it gives is in degrees per second, as in Unity.</summary>
        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse) angularVelocity += torque / inertia * Mathf.Rad2Deg;
            else m_Torque += torque;
        }

        public void AddForceAtPosition(Vector2 force, Vector2 position, ForceMode2D mode = ForceMode2D.Force)
        {
            AddForce(force, mode);
            Vector2 arm = position - (Vector2)transform.TransformPoint(centerOfMass);
            AddTorque(arm.x * force.y - arm.y * force.x, mode);
        }

        /// <summary>
        /// Mass, centroid (body-local) and inertia about the centroid of the enabled box, circle and polygon
        /// colliders attached to this body; edges have no area.
        /// </summary>
        (float mass, Vector2 centre, float inertia) MassProperties()
        {
            var shapes = new System.Collections.Generic.List<(float mass, Vector2 centre, float ownInertia)>();
            foreach (Collider2D collider in GetComponentsInChildren<Collider2D>())
            {
                if (!collider.enabled || collider.attachedRigidbody != this) continue;
                Vector3 scale = collider.transform.lossyScale;
                Vector2 centre = transform.InverseTransformPoint(collider.transform.TransformPoint(collider.offset));
                if (collider is BoxCollider2D box)
                {
                    float w = Mathf.Abs(box.size.x * scale.x), h = Mathf.Abs(box.size.y * scale.y), m = w * h * box.density;
                    shapes.Add((m, centre, m * (w * w + h * h) / 12f));
                }
                else if (collider is CircleCollider2D circle)
                {
                    float r = circle.radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.y)), m = Mathf.PI * r * r * circle.density;
                    shapes.Add((m, centre, m * r * r / 2f));
                }
                else if (collider is PolygonCollider2D polygon)
                {
                    shapes.Add(PolygonMassProperties(polygon));
                }
            }
            float total = 0f;
            Vector2 weighted = Vector2.zero;
            foreach (var shape in shapes) { total += shape.mass; weighted += shape.centre * shape.mass; }
            if (total <= 0f) return (0f, Vector2.zero, 0f);
            Vector2 centroid = weighted / total;
            float inertiaAboutCentroid = 0f;
            foreach (var shape in shapes) inertiaAboutCentroid += shape.ownInertia + shape.mass * (shape.centre - centroid).sqrMagnitude;
            return (total, centroid, inertiaAboutCentroid);
        }

        /// <summary>A polygon's mass, centroid and own inertia from its corners in the body's space (the shoelace sums).</summary>
        (float mass, Vector2 centre, float ownInertia) PolygonMassProperties(PolygonCollider2D polygon)
        {
            Vector2[] local = polygon.points;
            for (int i = 0; i < local.Length; i++) local[i] = transform.InverseTransformPoint(polygon.transform.TransformPoint(polygon.offset + local[i]));
            float twiceArea = 0f, second = 0f;
            Vector2 centroidSum = Vector2.zero;
            for (int i = 0; i < local.Length; i++)
            {
                Vector2 a = local[i], b = local[(i + 1) % local.Length];
                float cross = a.x * b.y - a.y * b.x;
                twiceArea += cross;
                centroidSum += (a + b) * cross;
                second += cross * (Vector2.Dot(a, a) + Vector2.Dot(a, b) + Vector2.Dot(b, b));
            }
            if (Mathf.Abs(twiceArea) < 1e-9f) return (0f, Vector2.zero, 0f);
            Vector2 centroid = centroidSum / (3f * twiceArea);
            float mass = Mathf.Abs(twiceArea) / 2f * polygon.density;
            float inertiaAboutOrigin = Mathf.Abs(second) / 12f * polygon.density;
            return (mass, centroid, inertiaAboutOrigin - mass * centroid.sqrMagnitude);
        }

        /// <summary>The body's shapes are not searched for the nearest edge: its closest point is taken as its position.</summary>
        public Vector2 ClosestPoint(Vector2 position) => this.position;

        /// <summary>One physics step: forces and damping change a dynamic body's velocities, which then move its transform.</summary>
        internal void Step(float dt)
        {
            if (bodyType == RigidbodyType2D.Dynamic)
            {
                velocity += m_Force / mass * dt;
                angularVelocity += m_Torque / inertia * Mathf.Rad2Deg * dt;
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
