/*
 * Fires the black hole bomb on the server. It instantiates the projectile prefab for the fixture's
 * selected weapon ID at the barrel exit and sets the team layer on the root and on its first
 * child. It then fills the projectile's synced fields: owner, team, fixture index, aim target and
 * ammo after firing. Next it initialises the projectile with velocity from the current settings,
 * the ship body's velocity and the barrel angle. Finally it registers the projectile with the
 * ship's projectile manager, spawns it across the network and plays the muzzle flash. The other
 * interface members return false or do nothing.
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

public class Weapon_BlackHoleBomb : MonoBehaviour, IWeapon {

    private ShipFixture_Weapon shipFixture_Weapon;

    public void fireWeapon(ShipFixture_Weapon shipFixture_Weapon) {
        // Uses the barrel exit's full position, z included, and its rotation.
        GameObject pf_projectile = Instantiate(GameMaster.GM.Get_SO_WeaponLibrary().Get_SO_WeaponBase_by_Weapon_ID(shipFixture_Weapon.get_Selected_Weapon_ID()).Get_pf_WeaponProjectile(), shipFixture_Weapon.weaponBarrel.weaponBarrelExitPosition.transform.position, shipFixture_Weapon.weaponBarrel.weaponBarrelExitPosition.transform.rotation);

        ProjectileManager.setLayerIDToProjectileGameObject(Enum_ProjectileType.BlackHoleBomb, pf_projectile, shipFixture_Weapon.shipFixture.shipBody.ship.player.getTeamNumber());

        // ************************************************************
        // set children's layerIDs as well, because the trigger and 
        // collider in child gameobject need to be on the same layer
        ProjectileManager.setLayerIDToProjectileGameObject(Enum_ProjectileType.BlackHoleBomb, pf_projectile.transform.GetChild(0).gameObject, shipFixture_Weapon.shipFixture.shipBody.ship.player.getTeamNumber());

        Projectile_BlackHoleBomb projectile_BlackHoleBomb = pf_projectile.GetComponent<Projectile_BlackHoleBomb>();
        // These are set before NetworkServer.Spawn, so Mirror sends them with the spawn to
        // clients.
        projectile_BlackHoleBomb.getProjectileBase().NetworksyncVar_ownerShip_netID = shipFixture_Weapon.shipFixture.shipBody.ship.netId;
        projectile_BlackHoleBomb.getProjectileBase().NetworksyncVar_teamNumber = shipFixture_Weapon.shipFixture.shipBody.ship.shipTeamNumber;
        // IndexOf returns -1 if the fixture is not in the list, and the unchecked cast turns that
        // into 255.
        projectile_BlackHoleBomb.getProjectileBase().NetworksyncVar_weaponFixtureIndex = (byte)shipFixture_Weapon.shipFixture.shipBody.ship.weaponManager.getList_ShipFixture_Weapons().IndexOf(shipFixture_Weapon);

        // The aim target is set only when the player has a network in-game player with an aim
        // cursor; otherwise the prefab's value stays.
        if(shipFixture_Weapon.shipFixture.shipBody.ship.player.getNetworkInGamePlayer() != null && shipFixture_Weapon.shipFixture.shipBody.ship.player.getNetworkInGamePlayer().player_aimCursor != null) {
            projectile_BlackHoleBomb.getProjectileBase().NetworksyncVar_aimCursortargetPos = shipFixture_Weapon.shipFixture.shipBody.ship.player.getNetworkInGamePlayer().player_aimCursor.transform.position;
        }

        // Records the ammo count as it stands when this call runs.
        projectile_BlackHoleBomb.getProjectileBase().setSyncVar_weaponFixture_ammoInMagazineAfterFiring(shipFixture_Weapon.ammoInMagazine);

        // Passes the player ID, the configured velocity, the ship body's current Rigidbody2D
        // velocity and the barrel's z angle.
        projectile_BlackHoleBomb.init_server(
            shipFixture_Weapon.shipFixture.shipBody.ship.player.getSyncVar_playerID(), 
            GameSettingsManager.getCurrentGameSettings().weapon_BlackHoleBomb.projectile_velocity,
            shipFixture_Weapon.shipFixture.shipBody.GetComponent<Rigidbody2D>().velocity, 
            shipFixture_Weapon.weaponBarrel.weaponBarrelExitPosition.transform.eulerAngles.z);
        
        // Registered with the ship's projectile manager before the network spawn.
        shipFixture_Weapon.shipFixture.shipBody.ship.weaponManager.getShipProjectileManager().addProjectile_BlackHoleBomb(projectile_BlackHoleBomb);

        /* Spawn the GameObject across the network */
        NetworkServer.Spawn(pf_projectile);        

        // The muzzle flash plays after the spawn, at the barrel exit.
        shipFixture_Weapon.weaponBarrel.weaponBarrelExitPosition.Play_Muzzle_Flash_effect();
    }

    public void set_ShipFixture_Weapon(ShipFixture_Weapon shipFixture_Weapon) {
        this.shipFixture_Weapon = shipFixture_Weapon;
    }

    public bool get_Is_Lock_WeaponBarrel_Rotation() {
        // The barrel keeps rotating freely for this weapon.
        return false;
    }

    public bool get_Is_Pause_Weapon_Cooldowns() {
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
