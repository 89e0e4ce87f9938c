/*
 * Server-side firing for the shockwave blaster. fireWeapon instantiates the projectile prefab from
 * the weapon library at the barrel exit and gives it the team's layer. It then fills the
 * projectile's network sync variables, initializes it, spawns it through Mirror and plays the
 * muzzle flash. The other interface members report no barrel lock or cooldown pause and do nothing
 * on weapon change or destruction.
 */
using Mirror;
using UnityEngine;

namespace pelverio
{
    public class Weapon_Shockwave_Blaster : MonoBehaviour, IWeapon
    {
        /// <summary>
        /// Stored by set_ShipFixture_Weapon; fireWeapon uses its own parameter of the same name
        /// instead.
        /// </summary>
        ShipFixture_Weapon shipFixture_Weapon;
        Enum_ProjectileType projectile_type = Enum_ProjectileType.Shockwave_Blaster;

        public void fireWeapon(ShipFixture_Weapon shipFixture_Weapon)
        {
            GameObject pf_projectile = null;

            // The prefab is looked up by the fixture's selected weapon ID and placed at the barrel
            // exit's position and rotation.
            pf_projectile = Instantiate(GameMaster.GM.Get_SO_WeaponLibrary().Get_SO_WeaponBase_by_Weapon_ID(shipFixture_Weapon.get_Selected_Weapon_ID()).Get_pf_WeaponProjectile(), shipFixture_Weapon.weaponBarrel.weaponBarrelExitPosition.transform.position, shipFixture_Weapon.weaponBarrel.weaponBarrelExitPosition.transform.rotation);

            ProjectileManager.setLayerIDToProjectileGameObject(projectile_type, pf_projectile , shipFixture_Weapon.shipFixture.shipBody.ship.player.getTeamNumber());

            Projectile_Shockwave_Blaster projectile_shockwave_blaster = pf_projectile.GetComponent<Projectile_Shockwave_Blaster>();
            // Sync variables are set before NetworkServer.Spawn so clients receive them with the
            // spawn.
            projectile_shockwave_blaster.getProjectileBase().NetworksyncVar_ownerShip_netID = shipFixture_Weapon.shipFixture.shipBody.ship.netId;
            projectile_shockwave_blaster.getProjectileBase().NetworksyncVar_teamNumber = shipFixture_Weapon.shipFixture.shipBody.ship.shipTeamNumber;
            // Position of this fixture in the ship's weapon list, stored as a byte.
            projectile_shockwave_blaster.getProjectileBase().NetworksyncVar_weaponFixtureIndex = (byte)shipFixture_Weapon.shipFixture.shipBody.ship.weaponManager.getList_ShipFixture_Weapons().IndexOf(shipFixture_Weapon);
            


            // The aim target is set only when the player has a network player with an aim cursor;
            // otherwise the prefab's value stays.
            if (shipFixture_Weapon.shipFixture.shipBody.ship.player.getNetworkInGamePlayer() != null && shipFixture_Weapon.shipFixture.shipBody.ship.player.getNetworkInGamePlayer().player_aimCursor != null) {
                projectile_shockwave_blaster.getProjectileBase().NetworksyncVar_aimCursortargetPos = shipFixture_Weapon.shipFixture.shipBody.ship.player.getNetworkInGamePlayer().player_aimCursor.transform.position;
            }

            projectile_shockwave_blaster.getProjectileBase().setSyncVar_weaponFixture_ammoInMagazineAfterFiring(shipFixture_Weapon.ammoInMagazine);
            // Passes the configured projectile speed, the ship body's current velocity and the
            // barrel's z rotation in degrees.
            projectile_shockwave_blaster.init_server(shipFixture_Weapon.shipFixture.shipBody.ship.player.getSyncVar_playerID(), GameSettingsManager.getCurrentGameSettings().weapon_BlackHoleBomb.projectile_velocity, shipFixture_Weapon.shipFixture.shipBody.GetComponent<Rigidbody2D>().velocity, shipFixture_Weapon.weaponBarrel.weaponBarrelExitPosition.transform.eulerAngles.z);

            NetworkServer.Spawn(pf_projectile);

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
}
