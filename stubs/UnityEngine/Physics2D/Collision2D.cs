// Stand-in for UnityEngine's Collision2D, ContactPoint2D and RaycastHit2D: what a contact or a hit reports.
namespace UnityEngine
{
    public class Collision2D
    {
        internal Collider2D m_Collider;
        internal ContactPoint2D[] m_Contacts = new ContactPoint2D[0];

        public Collider2D collider => m_Collider;
        public GameObject gameObject => m_Collider == null ? null : m_Collider.gameObject;
        public Transform transform => m_Collider == null ? null : m_Collider.transform;
        public ContactPoint2D[] contacts => m_Contacts;
    }

    public struct ContactPoint2D
    {
        public float normalImpulse { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public float fraction { get; internal set; }
        /// <summary>
        /// This gives the collider's transform, while Unity gives the transform of the collider's
        /// attached Rigidbody2D when there is one.
        /// </summary>
        public Transform transform => collider == null ? null : collider.transform;
    }
}
