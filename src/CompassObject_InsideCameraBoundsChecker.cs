/*
 * Measures a compass object's on-screen footprint. It reads the sibling CircleCollider2D radius at
 * Start, disables the collider, then reports the position and a radius scaled by the parent.
 */
using UnityEngine;

public class CompassObject_InsideCameraBoundsChecker : MonoBehaviour
{
    [SerializeField] private float radius;
    private CircleCollider2D circleCollider;

    private void Awake()
    {
        circleCollider = transform.GetComponent<CircleCollider2D>();
    }

    void Start()
    {
        radius = circleCollider.radius;
        circleCollider.enabled = false;
    }

    public Vector2 getInsideCameraBoundsChecker_position()
    {
        return transform.position;
    }

    public float getRadius()
    {
        // Uses only the parent's x scale: a radius of 2 under a scale of 3 gives 6. A parent is
        // required.
        return radius * transform.parent.localScale.x;
    }
}
