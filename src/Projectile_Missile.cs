/*
 * Start registers the missile by netId in ProjectileManager. Each step it moves through
 * ProjectileBase on both server and clients, while only the server thrusts it, counts its flight
 * time and decides when it blows up. explode builds the damaging blast at the current position,
 * tells clients where to show the visual copy, then destroys the networked object. isDestroyed
 * guards each path, so the missile leaves ProjectileManager and its ship's manager only once.
 */
using Mirror;
using UnityEngine;

/// <summary>
/// The missile launcher's missile: launched with the ship's velocity added, it keeps thrusting
/// along its facing and explodes on the first thing that stops it, or when its flight time is up.
/// The blast is a RaycastExplosion made by the server; clients get a visual-only copy.
/// </summary>
public class Projectile_Missile : NetworkBehaviour, IProjectile
{
    [SerializeField] private ProjectileBase projectileBase;
    [SerializeField] private GameObject prefab_RaycastExplosion;
    public bool isDestroyed = false;

    /// <summary>
    /// Seconds the missile flies before it explodes on its own.
    /// </summary>
    [SerializeField] private float time_alive_max = 6f;
    private float time_alive = 0f;
    /// <summary>
    /// Cached in Awake; the server adds thrust to it each step.
    /// </summary>
    private Rigidbody2D rigidBody;

    private void Awake()
    {
        rigidBody = GetComponent<Rigidbody2D>();
    }

    private void Start()
    {
        ProjectileManager.addProjectile_Missile_to_list(this);
        // Removal uses this stored key, so the dictionary entry is dropped under the same id it
        // was added with.
        projectileBase.netId_listed = projectileBase.netId;
        ProjectileManager.dictionary_Projectile_Missile_netID[projectileBase.netId_listed] = this;
    }

    public void init_server(ulong ownerPlayerID, float projectile_velocity, Vector2 shipVelocity, float angleInDegrees)
    {
        projectileBase.ownerPlayerID = ownerPlayerID;
        // The ship's velocity is added to the launch vector: a launch term of (0,10) from a ship
        // moving at (0,5) starts the missile at (0,15).
        projectileBase.setVelocity_on_start(ProjectileBase.getDirection(angleInDegrees) * projectile_velocity + shipVelocity);
    }

    public void FixedUpdateProjectile_client_and_server()
    {
        if (isDestroyed)
            return;

        projectileBase.FixedUpdate_projectile_ignoreOwnerWeaponFixture();
        RaycastHit2D hit = projectileBase.Get_hit_since_previous_fixedUpdate();

        if (!NetworkServer.active)
            return;

        // Thrust acts along the missile's facing, not its velocity, so motion the missile
        // inherited from the ship is bent toward where it points.
        rigidBody.AddForce(transform.up * GameSettingsManager.getCurrentGameSettings().weapon_MissileLauncher.projectile_missile_thrusterPower);

        time_alive += Time.deltaTime;
        // Either a hit that the base says stops it, or, with the default 6 s, the end of its
        // flight time.
        if ((hit.collider != null && projectileBase.isProjectileStoppedBy(hit.collider)) || time_alive >= time_alive_max)
        {
            explode();
        }
    }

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
        // Sent before destroyProjectile, while the object still exists on clients to receive the
        // Rpc.
        Rpc_createExplosion_visuals(transform.position);
        destroyProjectile();
    }

    private void createExplosion(bool isVisualsOnly)
    {
        Struct_Settings_Weapon_MissileLauncher settings = GameSettingsManager.getCurrentGameSettings().weapon_MissileLauncher;
        GameObject raycastExplosion_GO = Instantiate(prefab_RaycastExplosion, transform.position, Quaternion.identity);
        raycastExplosion_GO.GetComponent<RaycastExplosion>().initExplosion(isVisualsOnly, Enum_ExplosionType.PROJECTILE_MISSILE,
            settings.projectile_explosion_damage.value, settings.projectile_explosion_damage_radius.value,
            settings.projectile_explosion_impulse_power.value, settings.projectile_explosion_impulse_radius.value,
            projectileBase.ownerPlayerID, projectileBase.syncVar_teamNumber);
    }

    /// <summary>
    /// The server made the real blast; pure clients show it where the server's missile was.
    /// </summary>
    [ClientRpc]
    private void Rpc_createExplosion_visuals(Vector2 position)
    {
        if (NetworkServer.active)
            return;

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
        ProjectileManager.list_active_projectile_missile.Remove(this);
        ProjectileManager.dictionary_Projectile_Missile_netID.Remove(projectileBase.netId_listed);
        if (projectileBase.getShipProjectileManager() != null)
        {
            projectileBase.getShipProjectileManager().remove_Projectile_Missile(this);
        }
    }

    private void OnDestroy()
    {
        // Covers destruction that did not go through destroyProjectile, keeping the managers'
        // lists free of dead missiles.
        if (!isDestroyed)
        {
            removeProjectile_from_lists();
        }
    }

    public void Do_when_weapon_fixture_has_been_set()
    {
        projectileBase.getShipProjectileManager().addProjectile_Missile(this);
    }

    public ProjectileBase getProjectileBase()
    {
        return projectileBase;
    }
}
