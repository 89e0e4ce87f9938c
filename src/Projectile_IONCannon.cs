/*
 * Start registers the shot by netId in ProjectileManager. Each step, server and clients alike move
 * it through ProjectileBase, but only the server times it and decides when it bursts. explode
 * builds the damaging explosion, sends its position to clients, then destroys the object.
 * isDestroyed makes unregistering happen once, whichever of destroyProjectile or OnDestroy comes
 * first.
 */
using Mirror;
using UnityEngine;

/// <summary>
/// The ION cannon's shot: flies straight and bursts into an ION_Explosion on the first thing that
/// stops it, or when its flight time is up. The server's explosion deals the damage; clients get
/// a visual-only copy.
/// </summary>
public class Projectile_IONCannon : NetworkBehaviour, IProjectile
{
    [SerializeField] private ProjectileBase projectileBase;
    [SerializeField] private GameObject prefab_ION_Explosion;
    public bool isDestroyed = false;

    /// <summary>
    /// Seconds the shot flies before it bursts on its own.
    /// </summary>
    [SerializeField] private float time_alive_max = 4f;
    private float time_alive = 0f;

    private void Start()
    {
        ProjectileManager.addProjectile_IONCannon_to_list(this);
        // Removal later uses this stored key rather than reading netId again.
        projectileBase.netId_listed = projectileBase.netId;
        ProjectileManager.dictionary_Projectile_IONCannon_netID[projectileBase.netId_listed] = this;
    }

    public void init_server(ulong ownerPlayerID, float projectile_velocity, float angleInDegrees)
    {
        projectileBase.ownerPlayerID = ownerPlayerID;
        projectileBase.setVelocity_on_start(ProjectileBase.getDirection(angleInDegrees) * projectile_velocity);
    }

    public void FixedUpdateProjectile_client_and_server()
    {
        if (isDestroyed)
            return;

        projectileBase.FixedUpdate_projectile_ignoreOwnerWeaponFixture();
        RaycastHit2D hit = projectileBase.Get_hit_since_previous_fixedUpdate();

        // Clients only move the shot; its end reaches them through the Rpc and the server's
        // destroy.
        if (!NetworkServer.active)
            return;

        time_alive += Time.deltaTime;
        // With the default 4 s and steps of 0.02 s, the shot bursts on about the 200th server step
        // unless something stops it first.
        if ((hit.collider != null && projectileBase.isProjectileStoppedBy(hit.collider)) || time_alive >= time_alive_max)
        {
            explode();
        }
    }

    /// <summary>
    /// Any physical contact bursts the shot, without the isProjectileStoppedBy check the raycast
    /// path makes.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (NetworkServer.active && !isDestroyed)
        {
            explode();
        }
    }

    [Server]
    private void explode()
    {
        createExplosion(false);
        // The Rpc goes out before NetworkServer.Destroy, while the object still exists on clients.
        Rpc_createExplosion_visuals(transform.position);
        destroyProjectile();
    }

    private void createExplosion(bool isVisualsOnly)
    {
        // Instantiate, not a network spawn: the server and each client build their own explosion
        // object.
        GameObject ION_Explosion_GO = Instantiate(prefab_ION_Explosion, transform.position, Quaternion.identity);
        ION_Explosion_GO.GetComponent<ION_Explosion>().initExplosion(isVisualsOnly, Enum_ION_Explosion_Type.PROJECTILE_ION_CANNON,
            GameSettingsManager.getCurrentGameSettings().weapon_IONCannon.projectile_ION_Explosion_Damage.value,
            GameSettingsManager.getCurrentGameSettings().weapon_IONCannon.projectile_ION_Explosion_damageRadius.value,
            projectileBase.ownerPlayerID, projectileBase.syncVar_teamNumber);
    }

    [ClientRpc]
    private void Rpc_createExplosion_visuals(Vector2 position)
    {
        // A host already made the damaging explosion in explode, so it skips the visual copy.
        if (NetworkServer.active)
            return;

        // Moved to the server's position first, because createExplosion places the explosion at
        // transform.position.
        transform.position = position;
        createExplosion(true);
    }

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
        ProjectileManager.list_active_projectile_IONCannon.Remove(this);
        ProjectileManager.dictionary_Projectile_IONCannon_netID.Remove(projectileBase.netId_listed);
        if (projectileBase.getShipProjectileManager() != null)
        {
            projectileBase.getShipProjectileManager().remove_Projectile_IONCannon(this);
        }
    }

    private void OnDestroy()
    {
        // Covers destruction that did not go through destroyProjectile, such as a client removing
        // the object on the server's order.
        if (!isDestroyed)
        {
            removeProjectile_from_lists();
        }
    }

    public void Do_when_weapon_fixture_has_been_set()
    {
        projectileBase.getShipProjectileManager().addProjectile_IONCannon(this);
    }

    public ProjectileBase getProjectileBase()
    {
        return projectileBase;
    }
}
