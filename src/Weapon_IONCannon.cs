/*
 * Fires the ion cannon on the server side of the network. It creates the projectile prefab at the
 * barrel exit, fills in the projectile's synced fields and starts it. It then registers the
 * projectile with the ship's projectile manager, spawns it with Mirror and plays the muzzle flash.
 * The other IWeapon members do not lock barrel rotation, do not pause cooldowns, and do nothing on
 * weapon change or destruction.
 */
using UnityEngine;
using Mirror;

public class Weapon_IONCannon : MonoBehaviour, IWeapon
{
    private ShipFixture_Weapon shipFixture_Weapon;

    public void fireWeapon(ShipFixture_Weapon shipFixture_Weapon)
    {        
        GameObject projectileGameObject = Instantiate(GameMaster.GM.Get_SO_WeaponLibrary().Get_SO_WeaponBase_by_Weapon_ID(shipFixture_Weapon.get_Selected_Weapon_ID()).Get_pf_WeaponProjectile(), shipFixture_Weapon.weaponBarrel.weaponBarrelExitPosition.transform.position, shipFixture_Weapon.weaponBarrel.weaponBarrelExitPosition.transform.rotation);
        // The projectile's layer is set from the ion cannon type and the player's team number.
        ProjectileManager.setLayerIDToProjectileGameObject(Enum_ProjectileType.IONCannon, projectileGameObject, shipFixture_Weapon.shipFixture.shipBody.ship.player.getTeamNumber());
        Projectile_IONCannon pi = projectileGameObject.GetComponent<Projectile_IONCannon>();
        pi.getProjectileBase().NetworksyncVar_ownerShip_netID = shipFixture_Weapon.shipFixture.shipBody.ship.netId; // set ship id
        pi.getProjectileBase().NetworksyncVar_teamNumber = shipFixture_Weapon.shipFixture.shipBody.ship.shipTeamNumber; // set ship team number
        // Stores the fixture's position in the ship's weapon list, cast to byte.
        pi.getProjectileBase().NetworksyncVar_weaponFixtureIndex = (byte)shipFixture_Weapon.shipFixture.shipBody.ship.weaponManager.getList_ShipFixture_Weapons().IndexOf(shipFixture_Weapon); // set the weapon fixture index
        // The aim target is only set when both the network player and its cursor exist. Otherwise
        // the projectile keeps its prefab value.
        if (shipFixture_Weapon.shipFixture.shipBody.ship.player.getNetworkInGamePlayer() != null && shipFixture_Weapon.shipFixture.shipBody.ship.player.getNetworkInGamePlayer().player_aimCursor != null) pi.getProjectileBase().NetworksyncVar_aimCursortargetPos = shipFixture_Weapon.shipFixture.shipBody.ship.player.getNetworkInGamePlayer().player_aimCursor.transform.position; // send aim cursor target position
        pi.getProjectileBase().setSyncVar_weaponFixture_ammoInMagazineAfterFiring(shipFixture_Weapon.ammoInMagazine); // set ammo left in mazagzine
        pi.init_server(shipFixture_Weapon.shipFixture.shipBody.ship.player.getSyncVar_playerID(), GameSettingsManager.getCurrentGameSettings().weapon_IONCannon.projectile_velocity, shipFixture_Weapon.weaponBarrel.weaponBarrelExitPosition.transform.eulerAngles.z);        
        shipFixture_Weapon.shipFixture.shipBody.ship.weaponManager.getShipProjectileManager().addProjectile_IONCannon(pi);  
        // The synced fields are all set before Spawn, so Mirror's spawn message already carries
        // them to clients.
        NetworkServer.Spawn(projectileGameObject);
        shipFixture_Weapon.weaponBarrel.weaponBarrelExitPosition.Play_Muzzle_Flash_effect();
    }

    public void set_ShipFixture_Weapon(ShipFixture_Weapon shipFixture_Weapon) 
    {
        this.shipFixture_Weapon = shipFixture_Weapon;
    }

    public bool get_Is_Lock_WeaponBarrel_Rotation() { return false; }
    public bool get_Is_Pause_Weapon_Cooldowns() { return false; }
    
    public void do_when_changing_into_another_weapon() 
    {
        // do nothing
    }

    public void do_when_destroyed_or_disconnected_from_main_body() 
    {
        // do nothing
    }
}
