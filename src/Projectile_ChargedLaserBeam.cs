using Mirror;
using UnityEngine;

/// <summary>
/// The charged laser's beam: an instant trigger from the barrel exit along the barrel, as long as
/// the projectile_max_beam_length setting or up to the first terrain, spawn point or enemy spawn
/// area shield. Ship fixtures inside it take the beam damage in ShipFixture.OnTriggerEnter2D. The
/// beam lasts two physics steps, so the trigger contacts are reported, and leaves its visuals to
/// fade on their own.
/// </summary>
public class Projectile_ChargedLaserBeam : MonoBehaviour, IProjectile
{
    [SerializeField] private ProjectileBase projectileBase;
    [SerializeField] private BoxCollider2D boxCollider2D_beam;
    [SerializeField] private Projectile_ChargedLaserBeam_Visuals projectile_ChargedLaserBeam_Visuals;
    public bool isDestroyed = false;

    private int number_of_fixedUpdates_alive = 0;

    /// <summary>
    /// Every machine casts the beam itself from the spawn position and facing.
    /// </summary>
    private void Start()
    {
        Struct_Settings_Weapon_ChargedLaserBeam settings = GameSettingsManager.getCurrentGameSettings().weapon_ChargedLaserBeam;
        int layerMask = projectileBase.syncVar_teamNumber == FinalSettings.team1Number ? FinalSettings.layer_projectile_chargedLaserBeam_rayCast_collision_team1 : FinalSettings.layer_projectile_chargedLaserBeam_rayCast_collision_team2;

        Vector2 beamStartPosition = transform.position;
        float beamLength = settings.projectile_max_beam_length.value;
        RaycastHit2D hit = Physics2D.Raycast(beamStartPosition, transform.up, beamLength, layerMask);
        if (hit.collider != null)
        {
            beamLength = Vector2.Distance(beamStartPosition, hit.point);
        }

        boxCollider2D_beam.size = new Vector2(settings.projectile_beam_width, beamLength);
        boxCollider2D_beam.offset = new Vector2(0f, beamLength / 2f);

        projectile_ChargedLaserBeam_Visuals.initProjectileVisuals(beamStartPosition, beamStartPosition + (Vector2)transform.up * beamLength);

        ProjectileManager.addProjectile_ChargedLaserBeam_to_list(this);
        projectileBase.netId_listed = projectileBase.netId;
        ProjectileManager.dictionary_Projectile_ChargedLaserBeam_netID[projectileBase.netId_listed] = this;
    }

    public void init_server(ulong ownerPlayerID, short teamNumber)
    {
        projectileBase.ownerPlayerID = ownerPlayerID;
        projectileBase.NetworksyncVar_teamNumber = teamNumber;
    }

    public void FixedUpdateProjectile_client_and_server()
    {
        if (isDestroyed)
            return;

        projectileBase.FixedUpdate_projectile_ignoreOwnerWeaponFixture();

        number_of_fixedUpdates_alive++;
        if (NetworkServer.active && number_of_fixedUpdates_alive > 2)
        {
            destroyProjectile();
        }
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
        ProjectileManager.list_active_projectile_ChargedLaserBeam.Remove(this);
        ProjectileManager.dictionary_Projectile_ChargedLaserBeam_netID.Remove(projectileBase.netId_listed);
        if (projectileBase.getShipProjectileManager() != null)
        {
            projectileBase.getShipProjectileManager().remove_Projectile_ChargedLaserBeam(this);
        }
    }

    private void OnDestroy()
    {
        if (!isDestroyed)
        {
            removeProjectile_from_lists();
        }
    }

    public void Do_when_weapon_fixture_has_been_set()
    {
        projectileBase.getShipProjectileManager().addProjectile_ChargedLaserBeam(this);
    }

    public ProjectileBase getProjectileBase()
    {
        return projectileBase;
    }

    public ProjectileBase get_Projectile()
    {
        return projectileBase;
    }
}
