/*
 * Fires a weapon whose projectile prefab carries a Projectile_BlackHoleBomb component. fireWeapon
 * instantiates the selected weapon's projectile prefab at the barrel exit and sets its layer by
 * team. It then fills the projectile's owner, team, fixture index, aim target and ammo fields and
 * initializes it with the player ID, the black hole bomb projectile velocity, the ship body's
 * velocity and the barrel's z angle. Finally it registers the projectile with the ship's
 * projectile manager, spawns it through Mirror's NetworkServer and plays the muzzle flash. The
 * other interface members lock nothing, pause nothing and do nothing.
 */
using Mirror;
using UnityEngine;

public class Weapon_TEMPLATE : MonoBehaviour, IWeapon
{
    Enum_ProjectileType projectile_type = Enum_ProjectileType.BlackHoleBomb;

    private ShipFixture_Weapon shipFixture_Weapon;

    /// <summary>
    /// Works from the parameter, not from the field stored by set_ShipFixture_Weapon.
    /// </summary>
    public void fireWeapon(ShipFixture_Weapon shipFixture_Weapon)
    {
        GameObject projectileSpawned = Instantiate(GameMaster.GM.Get_SO_WeaponLibrary().Get_SO_WeaponBase_by_Weapon_ID(shipFixture_Weapon.get_Selected_Weapon_ID()).Get_pf_WeaponProjectile(), shipFixture_Weapon.weaponBarrel.weaponBarrelExitPosition.transform.position, shipFixture_Weapon.weaponBarrel.weaponBarrelExitPosition.transform.rotation);

        ProjectileManager.setLayerIDToProjectileGameObject(projectile_type, projectileSpawned, shipFixture_Weapon.shipFixture.shipBody.ship.player.getTeamNumber());





        // The prefab must carry Projectile_BlackHoleBomb; otherwise projectile is null and the
        // next line throws.
        Projectile_BlackHoleBomb projectile = projectileSpawned.GetComponent<Projectile_BlackHoleBomb>();
        projectile.getProjectileBase().NetworksyncVar_ownerShip_netID = shipFixture_Weapon.shipFixture.shipBody.ship.netId;
        projectile.getProjectileBase().NetworksyncVar_teamNumber = shipFixture_Weapon.shipFixture.shipBody.ship.shipTeamNumber;
        // IndexOf gives -1 when the fixture is not in the list, which the byte cast turns into
        // 255; an index above 255 also wraps around.
        projectile.getProjectileBase().NetworksyncVar_weaponFixtureIndex = (byte)shipFixture_Weapon.shipFixture.shipBody.ship.weaponManager.getList_ShipFixture_Weapons().IndexOf(shipFixture_Weapon); //the index of the weapon fixture so the sever can receive the same weaponFixture instance back

        // When either the in-game player or its aim cursor is missing, the aim target keeps
        // whatever value the prefab had.
        if (shipFixture_Weapon.shipFixture.shipBody.ship.player.getNetworkInGamePlayer() != null && shipFixture_Weapon.shipFixture.shipBody.ship.player.getNetworkInGamePlayer().player_aimCursor != null)
        {
            projectile.getProjectileBase().NetworksyncVar_aimCursortargetPos = shipFixture_Weapon.shipFixture.shipBody.ship.player.getNetworkInGamePlayer().player_aimCursor.transform.position;
        }

        //Just need to update this because the projectile instance has to know about the ammo value after the weapon has fired the projectile - weapon on the other hand has already substracted ammo by 1
        projectile.getProjectileBase().setSyncVar_weaponFixture_ammoInMagazineAfterFiring(shipFixture_Weapon.ammoInMagazine);
        projectile.init_server(shipFixture_Weapon.shipFixture.shipBody.ship.player.getSyncVar_playerID(),
            GameSettingsManager.getCurrentGameSettings().weapon_BlackHoleBomb.projectile_velocity,
            shipFixture_Weapon.shipFixture.shipBody.GetComponent<Rigidbody2D>().velocity,
            shipFixture_Weapon.weaponBarrel.weaponBarrelExitPosition.transform.eulerAngles.z);

        shipFixture_Weapon.shipFixture.shipBody.ship.weaponManager.getShipProjectileManager().addProjectile_BlackHoleBomb(projectile);

        // Spawning comes after every synchronized field is set, so Mirror sends those values to
        // clients with the spawn.
        NetworkServer.Spawn(projectileSpawned);

        shipFixture_Weapon.weaponBarrel.weaponBarrelExitPosition.Play_Muzzle_Flash_effect();
    }
    public void set_ShipFixture_Weapon(ShipFixture_Weapon shipFixture_Weapon)
    {
        this.shipFixture_Weapon = shipFixture_Weapon;
    }
    public bool get_Is_Lock_WeaponBarrel_Rotation()
    {
        return false;
    }
    public bool get_Is_Pause_Weapon_Cooldowns()
    {
        return false;
    }
    public void do_when_changing_into_another_weapon()
    {

    }
    public void do_when_destroyed_or_disconnected_from_main_body()
    {

    }
}
