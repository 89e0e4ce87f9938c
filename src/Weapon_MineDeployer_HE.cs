/*
 * Fires the mine deployer on the server. `fireWeapon` creates the mine prefab for the selected
 * weapon ID at the barrel exit, with the barrel's position and rotation. It sets team-based layers
 * on the mine's root and its first child, fills the projectile's synced owner, team,
 * fixture-index, aim and ammo values, and starts the mine with the deploy velocity, ship velocity
 * and barrel angle. It then registers the mine with the ship's projectile manager, spawns it on
 * the network, and plays the muzzle flash. The other `IWeapon` members return false or do nothing.
 */
using UnityEngine;

using Mirror;


public class Weapon_MineDeployer_HE : MonoBehaviour, IWeapon
{
    private ShipFixture_Weapon shipFixture_Weapon;


    public void fireWeapon(ShipFixture_Weapon shipFixture_Weapon)
    {
        GameObject projectile_go = Instantiate(GameMaster.GM.Get_SO_WeaponLibrary().Get_SO_WeaponBase_by_Weapon_ID(shipFixture_Weapon.get_Selected_Weapon_ID()).Get_pf_WeaponProjectile(), 
            shipFixture_Weapon.weaponBarrel.weaponBarrelExitPosition.transform.position, shipFixture_Weapon.weaponBarrel.weaponBarrelExitPosition.transform.rotation);

        ProjectileManager.setLayerIDToProjectileGameObject(Enum_ProjectileType.MineDeployerMine, projectile_go,
            shipFixture_Weapon.shipFixture.shipBody.ship.player.getTeamNumber());
        // The prefab must have at least one child, because `GetChild(0)` throws on an object with
        // no children.
        ProjectileManager.setLayerIDToProjectileGameObject(Enum_ProjectileType.MineDeployerMine, projectile_go.transform.GetChild(0).gameObject,
            shipFixture_Weapon.shipFixture.shipBody.ship.player.getTeamNumber());

        Projectile_MineDeployer projectile_script = projectile_go.GetComponent<Projectile_MineDeployer>();

        projectile_script.getProjectileBase().NetworksyncVar_ownerShip_netID = shipFixture_Weapon.shipFixture.shipBody.ship.netId;
        projectile_script.getProjectileBase().NetworksyncVar_teamNumber = shipFixture_Weapon.shipFixture.shipBody.ship.shipTeamNumber;
        // If the fixture is not in the weapon list, `IndexOf` returns -1, which this unchecked
        // cast turns into 255.
        projectile_script.getProjectileBase().NetworksyncVar_weaponFixtureIndex = (byte)shipFixture_Weapon.shipFixture.shipBody.ship.weaponManager.getList_ShipFixture_Weapons().IndexOf(shipFixture_Weapon);

        // The aim target is set only when both the networked player and its cursor exist;
        // otherwise the synced value keeps its default.
        if(shipFixture_Weapon.shipFixture.shipBody.ship.player.getNetworkInGamePlayer() != null && shipFixture_Weapon.shipFixture.shipBody.ship.player.getNetworkInGamePlayer().player_aimCursor != null)
        projectile_script.getProjectileBase().NetworksyncVar_aimCursortargetPos = shipFixture_Weapon.shipFixture.shipBody.ship.player.getNetworkInGamePlayer().player_aimCursor.transform.position;

        projectile_script.getProjectileBase().setSyncVar_weaponFixture_ammoInMagazineAfterFiring(shipFixture_Weapon.ammoInMagazine);

        // The deploy speed is read from the current game settings at the moment of firing, and is
        // combined with the ship body's velocity and the barrel's z angle.
        projectile_script.init_server(shipFixture_Weapon.shipFixture.shipBody.ship.player.getSyncVar_playerID(), 
            GameSettingsManager.getCurrentGameSettings().weapon_MineDeployer_HE.mine_deploy_velocity.value, 
            shipFixture_Weapon.shipFixture.shipBody.GetComponent<Rigidbody2D>().velocity, shipFixture_Weapon.weaponBarrel.weaponBarrelExitPosition.transform.eulerAngles.z);

        shipFixture_Weapon.shipFixture.shipBody.ship.weaponManager.getShipProjectileManager().addProjectile_MineDeployer_HE(projectile_script);

        // Spawning comes after every synced value is set, so Mirror's spawn message carries them
        // to clients.
        NetworkServer.Spawn(projectile_go);

        shipFixture_Weapon.weaponBarrel.weaponBarrelExitPosition.Play_Muzzle_Flash_effect();
    }

    public void set_ShipFixture_Weapon(ShipFixture_Weapon shipFixture_Weapon)
    {
        this.shipFixture_Weapon = shipFixture_Weapon;
    }

    /// <summary>
    /// Returning false lets the barrel keep rotating and the cooldowns keep running while this
    /// weapon is selected.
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
