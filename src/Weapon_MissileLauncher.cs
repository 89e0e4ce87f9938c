/*
 * Fires the missile launcher on the server. fireWeapon takes the projectile prefab for the
 * fixture's selected weapon id, creates it at the barrel exit, sets team collision layers, fills
 * the projectile's sync vars, initializes its motion, registers it with the ship's projectile
 * manager, then spawns it over the network and plays the muzzle flash. All sync vars are set
 * before NetworkServer.Spawn, so Mirror sends them in the initial spawn data.
 */
using UnityEngine;
using Mirror;

public class Weapon_MissileLauncher : MonoBehaviour, IWeapon
{
    private ShipFixture_Weapon shipFixture_Weapon;

    public void fireWeapon(ShipFixture_Weapon shipFixture_Weapon)
    {
      GameObject projectileGameObject = Instantiate(GameMaster.GM.Get_SO_WeaponLibrary().Get_SO_WeaponBase_by_Weapon_ID(shipFixture_Weapon.get_Selected_Weapon_ID()).Get_pf_WeaponProjectile(),
                                            shipFixture_Weapon.weaponBarrel.weaponBarrelExitPosition.transform.position,
                                            shipFixture_Weapon.weaponBarrel.weaponBarrelExitPosition.transform.rotation);
      // The layer is set on the root and on the first child, so the prefab needs at least one
      // child; GetChild(0) throws if there are none.
      ProjectileManager.setLayerIDToProjectileGameObject(Enum_ProjectileType.MissileLauncher,
                                                          projectileGameObject,
                                                          shipFixture_Weapon.shipFixture.shipBody.ship.player.getTeamNumber());
      ProjectileManager.setLayerIDToProjectileGameObject(Enum_ProjectileType.MissileLauncher,
                                                          projectileGameObject.transform.GetChild(0).gameObject,
                                                          shipFixture_Weapon.shipFixture.shipBody.ship.player.getTeamNumber());
      Projectile_Missile projectile_Missile = projectileGameObject.GetComponent<Projectile_Missile>();

      projectile_Missile.getProjectileBase().NetworksyncVar_ownerShip_netID = shipFixture_Weapon.shipFixture.shipBody.ship.netId;
      projectile_Missile.getProjectileBase().NetworksyncVar_teamNumber = shipFixture_Weapon.shipFixture.shipBody.ship.shipTeamNumber;
      // IndexOf returns -1 when the fixture is missing from the list, and the unchecked cast turns
      // that into 255.
      projectile_Missile.getProjectileBase().NetworksyncVar_weaponFixtureIndex = (byte)shipFixture_Weapon.shipFixture.shipBody.ship.weaponManager.getList_ShipFixture_Weapons().IndexOf(shipFixture_Weapon);
      // The aim target is written only when both the in-game player and its cursor exist;
      // otherwise the projectile keeps the value it was instantiated with.
      if (shipFixture_Weapon.shipFixture.shipBody.ship.player.getNetworkInGamePlayer() != null
      && shipFixture_Weapon.shipFixture.shipBody.ship.player.getNetworkInGamePlayer().player_aimCursor != null)
      {
        projectile_Missile.getProjectileBase().NetworksyncVar_aimCursortargetPos = shipFixture_Weapon.shipFixture.shipBody.ship.player.getNetworkInGamePlayer().player_aimCursor.transform.position;
      }

      projectile_Missile.getProjectileBase().setSyncVar_weaponFixture_ammoInMagazineAfterFiring(shipFixture_Weapon.ammoInMagazine);
      // The missile's launch velocity, the ship body's current Rigidbody2D velocity and the
      // barrel's z angle are all passed in, so the missile's motion can take the ship's movement
      // into account.
      projectile_Missile.init_server(shipFixture_Weapon.shipFixture.shipBody.ship.player.getSyncVar_playerID(),
                                GameSettingsManager.getCurrentGameSettings().weapon_MissileLauncher.projectile_velocity,
                                shipFixture_Weapon.shipFixture.shipBody.GetComponent<Rigidbody2D>().velocity,
                                shipFixture_Weapon.weaponBarrel.weaponBarrelExitPosition.transform.eulerAngles.z);

      //add bullet to relevant weapon manager projectile list
      shipFixture_Weapon.shipFixture.shipBody.ship.weaponManager.getShipProjectileManager().addProjectile_Missile(projectile_Missile);
      // Spawning comes after registration and after every sync var is set, so clients receive a
      // fully set-up projectile.
      NetworkServer.Spawn(projectileGameObject);
      shipFixture_Weapon.weaponBarrel.weaponBarrelExitPosition.Play_Muzzle_Flash_effect();
    }

    public void set_ShipFixture_Weapon(ShipFixture_Weapon shipFixture_Weapon)
    {
      this.shipFixture_Weapon = shipFixture_Weapon;
    }

    /// <summary>
    /// Returning false leaves barrel rotation free while this weapon is equipped.
    /// </summary>
    public bool get_Is_Lock_WeaponBarrel_Rotation()
    {
      return false;
    }

    /// <summary>
    /// Returning false leaves weapon cooldowns running.
    /// </summary>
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
