/*
 * Runs the server side of firing. It instantiates the projectile prefab found by the selected
 * weapon ID at the barrel exit's position and rotation, sets the projectile's layer by team, and
 * fills its sync vars. It records the fixture's ammo, initialises the projectile for the firing
 * player and registers it with the ship's projectile manager. It then spawns the projectile
 * through Mirror. The other IWeapon members return false or do nothing.
 */
using Mirror;
using UnityEngine;

public class Weapon_ChargedLaserBeam : MonoBehaviour, IWeapon
{
    ShipFixture_Weapon shipFixture_Weapon;

    public void fireWeapon(ShipFixture_Weapon shipFixture_Weapon)
    {
        // The prefab comes from the weapon library through the fixture's selected weapon ID. Its
        // position and rotation are taken from the barrel exit.
        GameObject    shot_instance = Instantiate(GameMaster.GM.Get_SO_WeaponLibrary().Get_SO_WeaponBase_by_Weapon_ID(shipFixture_Weapon.get_Selected_Weapon_ID()).Get_pf_WeaponProjectile(), shipFixture_Weapon.weaponBarrel.weaponBarrelExitPosition.transform.position, shipFixture_Weapon.weaponBarrel.weaponBarrelExitPosition.transform.rotation);
        ProjectileManager.setLayerIDToProjectileGameObject(Enum_ProjectileType.ChargedLaserBeam, shot_instance, shipFixture_Weapon.shipFixture.shipBody.ship.player.getTeamNumber());
        Projectile_ChargedLaserBeam    projectile_script = shot_instance.GetComponent<Projectile_ChargedLaserBeam>();

        //server only - settings required for every projectile i guess:
        projectile_script.get_Projectile().NetworksyncVar_ownerShip_netID      = shipFixture_Weapon.shipFixture.shipBody.ship.netId;
        projectile_script.get_Projectile().NetworksyncVar_teamNumber           = shipFixture_Weapon.shipFixture.shipBody.ship.shipTeamNumber;
        // Clients can find the firing fixture by its position in the ship's weapon list.
        projectile_script.get_Projectile().NetworksyncVar_weaponFixtureIndex   = (byte)shipFixture_Weapon.shipFixture.shipBody.ship.weaponManager.getList_ShipFixture_Weapons().IndexOf(shipFixture_Weapon);
        // The aim target is only set for ships whose player has a network in-game player with an
        // aim cursor. Otherwise it keeps the prefab's value.
        if (    shipFixture_Weapon.shipFixture.shipBody.ship.player.getNetworkInGamePlayer() != null &&                         //if it has a networkIngamePlayer settings, then it's a player (and not an AI)
                shipFixture_Weapon.shipFixture.shipBody.ship.player.getNetworkInGamePlayer().player_aimCursor != null    )
            projectile_script.get_Projectile().NetworksyncVar_aimCursortargetPos                                  = shipFixture_Weapon.shipFixture.shipBody.ship.player.aimCursor_lastKnownPosition_serverOnly;  //set the targetPos to be the player cursor, so AI's can track players

        //projectile script settings' that are unique to each projectile:
        projectile_script.get_Projectile().setSyncVar_weaponFixture_ammoInMagazineAfterFiring(shipFixture_Weapon.ammoInMagazine);

        //init
        projectile_script.init_server(shipFixture_Weapon.shipFixture.shipBody.ship.player.getSyncVar_playerID(), shipFixture_Weapon.shipFixture.shipBody.ship.player.getTeamNumber());

        // The projectile is registered with the ship's projectile manager before it is spawned on
        // the network.
        shipFixture_Weapon.shipFixture.shipBody.ship.weaponManager.getShipProjectileManager().addProjectile_ChargedLaserBeam(projectile_script);

        // Spawned last so that the sync vars set above go out in the spawn state that clients
        // receive.
        NetworkServer.Spawn(shot_instance);
    }

    public void set_ShipFixture_Weapon(ShipFixture_Weapon shipFixture_Weapon)
    {
        this.shipFixture_Weapon = shipFixture_Weapon;
    }

    /// <summary>
    /// The barrel keeps rotating while this weapon is active, and its cooldowns keep running.
    /// </summary>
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
