/*
 * Mirrors Projectile_FlakCannon: keeps an Inspector-assigned ProjectileBase and passes every
 * client and server fixed-step call straight on to it.
 */
using UnityEngine;

public class Projectile_FlakCannonFragment : MonoBehaviour
{

    [SerializeField] private ProjectileBase projectileBase;
    public bool isDestroyed = false;
    public void FixedUpdateProjectile_client_and_server()
    {

        getProjectileBase().FixedUpdate_projectile_ignoreOwnerWeaponFixture();

    }

    public ProjectileBase getProjectileBase()
    {
        return projectileBase;
    }
}
