/*
 * Fires a Burst Laser shot on the server. The flow matches the black hole bomb, with these
 * differences: the spawn position's z is forced to 0, only the root object's layer is set, and the
 * projectile is a Projectile_LaserGun. Its init_server gets no ship velocity, and it is registered
 * through addProjectile_BurstLaser. The synced owner, team, fixture index, aim target and ammo are
 * all set before NetworkServer.Spawn, so Mirror sends them with the spawn.
 */
using UnityEngine;
using Steamworks;
using Mirror;
using TMPro;
using UnityEngine.EventSystems;
using Heathen.SteamworksSDK.Matchmaking;
using System;
using ALINE;
using Unity.Mathematics;
using UnityEngine.UIElements;

public class Weapon_BurstLaser : MonoBehaviour, IWeapon {

    private ShipFixture_Weapon shipFixture_Weapon;

    public void fireWeapon(ShipFixture_Weapon shipFixture_Weapon) {
        // Keeps only x and y of the barrel exit, putting the projectile on the z = 0 plane.
        GameObject pf_projectile = Instantiate(GameMaster.GM.Get_SO_WeaponLibrary().Get_SO_WeaponBase_by_Weapon_ID(shipFixture_Weapon.get_Selected_Weapon_ID()).Get_pf_WeaponProjectile(), new Vector3(shipFixture_Weapon.weaponBarrel.weaponBarrelExitPosition.transform.position.x, shipFixture_Weapon.weaponBarrel.weaponBarrelExitPosition.transform.position.y, 0), shipFixture_Weapon.weaponBarrel.weaponBarrelExitPosition.transform.rotation);
        
        // set gameObject's layerID
        ProjectileManager.setLayerIDToProjectileGameObject(Enum_ProjectileType.BurstLaser, pf_projectile, shipFixture_Weapon.shipFixture.shipBody.ship.player.getTeamNumber());

        Projectile_LaserGun projectile_LaserGun = pf_projectile.GetComponent<Projectile_LaserGun>();
        projectile_LaserGun.getProjectileBase().NetworksyncVar_ownerShip_netID = shipFixture_Weapon.shipFixture.shipBody.ship.netId;
        projectile_LaserGun.getProjectileBase().NetworksyncVar_teamNumber = shipFixture_Weapon.shipFixture.shipBody.ship.shipTeamNumber;
        // If the fixture is missing from the list, IndexOf's -1 casts to 255.
        projectile_LaserGun.getProjectileBase().NetworksyncVar_weaponFixtureIndex = (byte)shipFixture_Weapon.shipFixture.shipBody.ship.weaponManager.getList_ShipFixture_Weapons().IndexOf(shipFixture_Weapon);


        // Without a network in-game player or aim cursor, the aim target keeps the prefab's value.
        if(shipFixture_Weapon.shipFixture.shipBody.ship.player.getNetworkInGamePlayer() != null && shipFixture_Weapon.shipFixture.shipBody.ship.player.getNetworkInGamePlayer().player_aimCursor != null) {
            projectile_LaserGun.getProjectileBase().NetworksyncVar_aimCursortargetPos = shipFixture_Weapon.shipFixture.shipBody.ship.player.getNetworkInGamePlayer().player_aimCursor.transform.position;
        }

        projectile_LaserGun.getProjectileBase().setSyncVar_weaponFixture_ammoInMagazineAfterFiring(shipFixture_Weapon.ammoInMagazine);

        // Unlike the black hole bomb, the ship body's velocity is not passed: only player ID,
        // configured velocity and barrel angle.
        projectile_LaserGun.init_server(
            shipFixture_Weapon.shipFixture.shipBody.ship.player.getSyncVar_playerID(),
            GameSettingsManager.getCurrentGameSettings().weapon_BurstLaser.projectile_velocity,
            shipFixture_Weapon.weaponBarrel.weaponBarrelExitPosition.transform.eulerAngles.z);

        // Registered with the ship's projectile manager before the network spawn.
        shipFixture_Weapon.shipFixture.shipBody.ship.weaponManager.getShipProjectileManager().addProjectile_BurstLaser(projectile_LaserGun);
        
        /* Spawn the GameObject across the network */
        NetworkServer.Spawn(pf_projectile);        

        shipFixture_Weapon.weaponBarrel.weaponBarrelExitPosition.Play_Muzzle_Flash_effect();
    }

    public void set_ShipFixture_Weapon(ShipFixture_Weapon shipFixture_Weapon) {
        this.shipFixture_Weapon = shipFixture_Weapon;
    }

    public bool get_Is_Lock_WeaponBarrel_Rotation() {
        return false;
    }

    public bool get_Is_Pause_Weapon_Cooldowns() {
        // Weapon cooldowns keep running for this weapon.
        return false;
    }

    #region Weapon_Specific

    #endregion // Weapon_Specific

    #region Weapon_Changes

    public void do_when_changing_into_another_weapon() {

    }

    public void do_when_destroyed_or_disconnected_from_main_body() {

    }

    #endregion // Weapon_Changes
}
