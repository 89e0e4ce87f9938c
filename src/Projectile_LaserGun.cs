using Mirror;
using UnityEngine;

/// <summary>
/// The burst laser's bolt: flies straight at its set speed, damages the first fixture or shield it
/// reaches and stops there, or fades after its range is flown.
/// </summary>
public class Projectile_LaserGun : MonoBehaviour, IProjectile
{
    [SerializeField] private ProjectileBase projectileBase;
    public bool isDestroyed = false;

    /// <summary>
    /// Seconds the bolt flies before it is removed.
    /// </summary>
    [SerializeField] private float time_alive_max = 3f;
    private float time_alive = 0f;

    private void Start()
    {
        ProjectileManager.addProjectile_BurstLaser_to_list(this);
        projectileBase.netId_listed = projectileBase.netId;
        ProjectileManager.dictionary_Projectile_LaserGun_netID[projectileBase.netId_listed] = this;
    }

    public void init_server(ulong ownerPlayerID, float projectile_velocity, float angleInDegrees)
    {
        projectileBase.ownerPlayerID = ownerPlayerID;
        projectileBase.setVelocity_on_start(ProjectileBase.getDirection(angleInDegrees) * projectile_velocity);
    }

    /// <summary>
    /// Both sides find the hit, so the burn mark shows everywhere; only the server deals the
    /// damage and removes the bolt.
    /// </summary>
    public void FixedUpdateProjectile_client_and_server()
    {
        if (isDestroyed)
            return;

        projectileBase.FixedUpdate_projectile_ignoreOwnerWeaponFixture();

        RaycastHit2D hit = projectileBase.Get_hit_since_previous_fixedUpdate();
        if (hit.collider != null && projectileBase.isProjectileStoppedBy(hit.collider))
        {
            Terrain_MaskedSpriteManager.STATIC_Create_Visual_Effect_On_Nearby_Terrain(hit.point, 1f, MaskedSprite_VisualEffectType.BurstLaserProjectileHitEffect);
            if (NetworkServer.active)
            {
                projectileBase.damageHitObject_server(hit.collider, GameSettingsManager.getCurrentGameSettings().weapon_BurstLaser.projectile_damage.value);
                destroyProjectile();
            }
            return;
        }

        time_alive += Time.deltaTime;
        if (NetworkServer.active && time_alive >= time_alive_max)
        {
            destroyProjectile();
        }
    }

    /// <summary>
    /// Server side; clients lose the bolt when the server's destroy reaches them.
    /// </summary>
    public void destroyProjectile()
    {
        if (isDestroyed)
            return;

        removeProjectile_from_lists();
        NetworkServer.Destroy(gameObject);
    }

    private void removeProjectile_from_lists()
    {
        isDestroyed = true;
        ProjectileManager.list_active_projectile_burstLaser.Remove(this);
        ProjectileManager.dictionary_Projectile_LaserGun_netID.Remove(projectileBase.netId_listed);
        if (projectileBase.getShipProjectileManager() != null)
        {
            projectileBase.getShipProjectileManager().remove_Projectile_BurstLaser(this);
        }
    }

    private void OnDestroy()
    {
        if (!isDestroyed)
        {
            removeProjectile_from_lists();
        }
    }

    /// <summary>
    /// On clients the owner ship tracks the bolt once its weapon fixture is known.
    /// </summary>
    public void Do_when_weapon_fixture_has_been_set()
    {
        projectileBase.getShipProjectileManager().addProjectile_BurstLaser(this);
    }

    public ProjectileBase getProjectileBase()
    {
        return projectileBase;
    }
}
