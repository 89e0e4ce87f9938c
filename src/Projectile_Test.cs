/*
 * Destroys a short-lived test projectile on its second physics step or on its first collision, and
 * breaks any ship fixture it hits by calling destroyFixture(true, false).
 */
using UnityEngine;

public class Projectile_Test : MonoBehaviour
{
    private bool isDestroy = false;

    private void FixedUpdate()
    {
        // The first FixedUpdate only sets the flag, so destruction is requested on the second
        // call.
        if (isDestroy)
            Destroy(this.gameObject);
        isDestroy = true;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.gameObject.CompareTag(StaticVariables.tag_ShipFixture) || collision.collider.gameObject.CompareTag(StaticVariables.tag_ShipFixture_Engine) || collision.collider.gameObject.CompareTag(StaticVariables.tag_ShipFixture_Thruster) || collision.collider.gameObject.CompareTag(StaticVariables.tag_ShipFixture_ShieldGenerator) || collision.collider.gameObject.CompareTag(StaticVariables.tag_ShipFixture_Weapon))
        {
            collision.collider.transform.GetComponent<ShipFixture>().destroyFixture(true, false);
        }
        Destroy(this.gameObject);
    }
}
