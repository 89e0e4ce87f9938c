/*
 * Reacts to 2D collisions by estimating their impact force through an extension method.
 */
using UnityEngine;

public class asteroidTest : MonoBehaviour
{
    private void OnCollisionEnter2D(Collision2D collision)
    {
        float collisionValue = collision.GetImpactForce();

        if (collisionValue < 100)
        {
        }else if (collisionValue < 200)
        {
            return;
        }


    }
}

public static class Collision2DExtensions
{
    /// <summary>
    /// Sums the normal impulse of all contacts, then divides by the fixed timestep; impulses 1 and
    /// 1 at 0.02 s give 100.
    /// </summary>
    public static float GetImpactForce(this Collision2D collision)
    {
        float f = 0;

        foreach (ContactPoint2D contactPoint in collision.contacts)
        {
            f += contactPoint.normalImpulse;
        }

        return f / Time.fixedDeltaTime;
    }
}
