/*
 * The black hole bomb is spawned on the server, where init_server sets its owner and launch
 * velocity. Start then sets its drag and registers it with ProjectileManager on every machine.
 * Each physics step, every machine keeps it off its own weapon fixture, but only the server counts
 * its lifetime. At the timeout the server creates the black hole, tells clients to create theirs
 * and destroys the bomb. The isDestroyed flag makes list removal happen once, whether through
 * destroyProjectile or OnDestroy.
 */
using Mirror;
using UnityEngine;

/// <summary>
/// The black hole bomb: launched with the ship's velocity added, it slows with its linear drag
/// and, after the projectile_time_before_exploding_into_black_hole setting, turns into a BlackHole
/// where it is, on the server and on every client.
/// </summary>
public class Projectile_BlackHoleBomb : NetworkBehaviour, IProjectile
{
    [SerializeField] private ProjectileBase projectileBase;
    [SerializeField] private GameObject prefab_BlackHole;
    public bool isDestroyed = false;

    private float time_alive = 0f;

    private void Start()
    {
        GetComponent<Rigidbody2D>().drag = GameSettingsManager.getCurrentGameSettings().weapon_BlackHoleBomb.projectile_linear_drag;

        ProjectileManager.addProjectile_BlackHoleBomb_to_list(this);
        // The key is kept so removeProjectile_from_lists removes the same dictionary entry later.
        projectileBase.netId_listed = projectileBase.netId;
        ProjectileManager.dictionary_Projectile_BlackHoleBomb_netID[projectileBase.netId_listed] = this;
    }

    public void init_server(ulong ownerPlayerID, float projectile_velocity, Vector2 shipVelocity, float angleInDegrees)
    {
        projectileBase.ownerPlayerID = ownerPlayerID;
        // Example: angle 90 turns up into (-1,0); at speed 10 with ship velocity (2,0) the launch
        // velocity is (-8,0).
        projectileBase.setVelocity_on_start(ProjectileBase.getDirection(angleInDegrees) * projectile_velocity + shipVelocity);
    }

    public void FixedUpdateProjectile_client_and_server()
    {
        if (isDestroyed)
            return;

        projectileBase.FixedUpdate_projectile_ignoreOwnerWeaponFixture();

        // Clients never count time; the bomb ends for them when the server destroys it.
        if (!NetworkServer.active)
            return;

        time_alive += Time.deltaTime;
        if (time_alive >= GameSettingsManager.getCurrentGameSettings().weapon_BlackHoleBomb.projectile_time_before_exploding_into_black_hole.value)
        {
            createBlackHole(transform.position);
            Rpc_createBlackHole(transform.position);
            destroyProjectile();
        }
    }

    private void createBlackHole(Vector2 position)
    {
        GameObject blackHole_GO = Instantiate(prefab_BlackHole, position, Quaternion.identity);
        blackHole_GO.GetComponent<BlackHole>().init(projectileBase.ownerPlayerID);
    }

    [ClientRpc]
    private void Rpc_createBlackHole(Vector2 position)
    {
        // The host already created its black hole in FixedUpdateProjectile_client_and_server.
        if (NetworkServer.active)
            return;

        createBlackHole(position);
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
        // Set first, so the OnDestroy that follows NetworkServer.Destroy skips a second removal.
        isDestroyed = true;
        ProjectileManager.list_active_projectile_BlackHoleBomb.Remove(this);
        ProjectileManager.dictionary_Projectile_BlackHoleBomb_netID.Remove(projectileBase.netId_listed);
        if (projectileBase.getShipProjectileManager() != null)
        {
            projectileBase.getShipProjectileManager().remove_Projectile_BlackHoleBomb(this);
        }
    }

    private void OnDestroy()
    {
        // Clients reach this path when the network destroys the bomb.
        if (!isDestroyed)
        {
            removeProjectile_from_lists();
        }
    }

    public void Do_when_weapon_fixture_has_been_set()
    {
        projectileBase.getShipProjectileManager().addProjectile_BlackHoleBomb(this);
    }

    public ProjectileBase getProjectileBase()
    {
        return projectileBase;
    }
}
