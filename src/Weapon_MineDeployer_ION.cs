/*
 * Fires the ION mine deployer on the server: it creates the weapon's projectile at the barrel
 * exit, tags it and its first child with a layer for the owner's team, and fills the projectile's
 * sync vars before calling NetworkServer.Spawn so clients receive them with the spawn. init_server
 * gets the player ID, the mine deploy velocity from the current game settings, the ship's velocity
 * and the barrel angle. The mine is then added to the ship's projectile list and the muzzle flash
 * plays. The other IWeapon members report no barrel lock and no cooldown pause, and the change and
 * destroy hooks do nothing.
 */
using UnityEngine;
using Mirror;

public class Weapon_MineDeployer_ION : MonoBehaviour , IWeapon
{
    /// <summary>
    /// Stored by set_ShipFixture_Weapon; fireWeapon works from its own parameter.
    /// </summary>
    private ShipFixture_Weapon shipFixture_Weapon;



    public void fireWeapon(ShipFixture_Weapon shipFixture_Weapon)
    {
        // Instantiate projectile
        GameObject projectileObj = Instantiate(GameMaster.GM.Get_SO_WeaponLibrary().Get_SO_WeaponBase_by_Weapon_ID(shipFixture_Weapon.get_Selected_Weapon_ID()).Get_pf_WeaponProjectile(), shipFixture_Weapon.weaponBarrel.weaponBarrelExitPosition.transform.position, shipFixture_Weapon.weaponBarrel.weaponBarrelExitPosition.transform.rotation); // instantiate projectile at barrel end position
        // The layer depends on the owner's team number.
        ProjectileManager.setLayerIDToProjectileGameObject(Enum_ProjectileType.MineDeployerMine, projectileObj, shipFixture_Weapon.shipFixture.shipBody.ship.player.getTeamNumber());

        // The prefab must have at least one child, since GetChild(0) throws when there is none;
        // the child gets the same team layer as the root.
        ProjectileManager.setLayerIDToProjectileGameObject(Enum_ProjectileType.MineDeployerMine, projectileObj.transform.GetChild(0).gameObject, shipFixture_Weapon.shipFixture.shipBody.ship.player.getTeamNumber());


        // The prefab is expected to carry Projectile_MineDeployer; everything below reads from it.
        Projectile_MineDeployer projectile = projectileObj.GetComponent<Projectile_MineDeployer>();

        // set projectile's NetworkSyncVar loaded ammo after firing
        projectile.getProjectileBase().NetworksyncVar_ownerShip_netID = shipFixture_Weapon.shipFixture.shipBody.ship.netId; // set syncVar ownerShip_netID
        projectile.getProjectileBase().NetworksyncVar_teamNumber = shipFixture_Weapon.shipFixture.shipBody.ship.shipTeamNumber; // set syncVar teamNumber
        // The index is the fixture's position in the ship's weapon list, cast to byte; if the
        // fixture is not in the list, IndexOf gives -1, which the cast turns into 255.
        projectile.getProjectileBase().NetworksyncVar_weaponFixtureIndex = (byte)shipFixture_Weapon.shipFixture.shipBody.ship.weaponManager.getList_ShipFixture_Weapons().IndexOf(shipFixture_Weapon); // set syncVar weaponFixtureIndex

        // The aim target is set only when both the network player and its aim cursor exist;
        // otherwise the projectile keeps its prefab value.
        if (shipFixture_Weapon.shipFixture.shipBody.ship.player.getNetworkInGamePlayer() != null) // player is not null
        {
            if (shipFixture_Weapon.shipFixture.shipBody.ship.player.getNetworkInGamePlayer().player_aimCursor != null)
            {
                projectile.getProjectileBase().NetworksyncVar_aimCursortargetPos = shipFixture_Weapon.shipFixture.shipBody.ship.player.getNetworkInGamePlayer().player_aimCursor.transform.position; // set syncVar aimCursortargetPos
            }
        }

        // Passes the magazine count left after this shot, as read from the fixture at this point.
        projectile.getProjectileBase().setSyncVar_weaponFixture_ammoInMagazineAfterFiring(shipFixture_Weapon.ammoInMagazine);






        // Adding the ship's Rigidbody2D velocity to the deploy speed lets the mine start with the
        // ship's motion.
        projectile.init_server(shipFixture_Weapon.shipFixture.shipBody.ship.player.getSyncVar_playerID(),
                                GameSettingsManager.getCurrentGameSettings().weapon_MineDeployer_ION.mine_deploy_velocity.value,
                                shipFixture_Weapon.shipFixture.shipBody.GetComponent<Rigidbody2D>().velocity, 
                                shipFixture_Weapon.weaponBarrel.weaponBarrelExitPosition.transform.eulerAngles.z);





        // add projectile to ships list of projectiles
        shipFixture_Weapon.shipFixture.shipBody.ship.weaponManager.getShipProjectileManager().addProjectile_MineDeployer_ION(projectile);

        // Every sync var above is set before this call so that it goes out with the spawn.
        NetworkServer.Spawn(projectileObj); // spawns the item on the server and sends assets and syncvars to the clients...

        // The muzzle flash plays only after the spawn.
        shipFixture_Weapon.weaponBarrel.weaponBarrelExitPosition.Play_Muzzle_Flash_effect();
    }

    /// <summary>
    /// Must be called before other code relies on the stored fixture.
    /// </summary>
    public void set_ShipFixture_Weapon(ShipFixture_Weapon shipFixture_Weapon)
    {
        this.shipFixture_Weapon = shipFixture_Weapon;
    }



    /// <summary>
    /// The barrel keeps rotating while this weapon is selected.
    /// </summary>
    public bool get_Is_Lock_WeaponBarrel_Rotation()
    {
        return false;
    }

    /// <summary>
    /// Cooldowns keep running; this weapon never pauses them.
    /// </summary>
    public bool get_Is_Pause_Weapon_Cooldowns()
    {
        return false;
    }

    /// <summary>
    /// The mine deployer has nothing to clean up when switching weapons or when the fixture is
    /// destroyed or disconnected.
    /// </summary>
    public void do_when_changing_into_another_weapon()
    {

    }

    public void do_when_destroyed_or_disconnected_from_main_body()
    {
    }
}
