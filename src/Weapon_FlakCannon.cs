using Mirror;
using UnityEngine;


// This script is to be attached to the weapon GameObject
public class Weapon_FlakCannon : MonoBehaviour, IWeapon
{
    // The ShipFixture_Weapon the ship's weapon is equipped to 
    private ShipFixture_Weapon shipFixture_Weapon;

    // When firing a weapon, Instantiate a Projectile and get the Projectile_Missile component. 
    // From there, set the Projectile's values such as the owner of the projectile (NetID, team number),
    // the weapon that shot the Projectile (index of the ship's weapon fixture that shot this projectile) etc...
    // Initialize the Projectile on the server, then spawn it so that EVERY player can see and update the Projectile on their end
    public void fireWeapon(ShipFixture_Weapon shipFixture_Weapon)
    {
        // Server side: the prefab is looked up from the weapon library by the fixture's selected
        // weapon ID and placed at the barrel exit.
        GameObject weaponRuntime = Instantiate(GameMaster.GM.Get_SO_WeaponLibrary().Get_SO_WeaponBase_by_Weapon_ID(shipFixture_Weapon.get_Selected_Weapon_ID()).Get_pf_WeaponProjectile(), shipFixture_Weapon.weaponBarrel.weaponBarrelExitPosition.transform.position, shipFixture_Weapon.weaponBarrel.weaponBarrelExitPosition.transform.rotation);
        ProjectileManager.setLayerIDToProjectileGameObject(Enum_ProjectileType.FlakCannon, weaponRuntime, shipFixture_Weapon.shipFixture.shipBody.ship.player.getTeamNumber());
        // The first child needs the same team layer as the root, so its colliders follow the same
        // team rules.
        ProjectileManager.setLayerIDToProjectileGameObject(Enum_ProjectileType.FlakCannon, weaponRuntime.transform.GetChild(0).gameObject, shipFixture_Weapon.shipFixture.shipBody.ship.player.getTeamNumber());


        Projectile_Missile projectile_Missile = weaponRuntime.GetComponent<Projectile_Missile>();

        // PROJECTILE SETTINGS
        projectile_Missile.getProjectileBase().NetworksyncVar_ownerShip_netID = shipFixture_Weapon.shipFixture.shipBody.ship.netId;

        projectile_Missile.getProjectileBase().NetworksyncVar_teamNumber = shipFixture_Weapon.shipFixture.shipBody.ship.shipTeamNumber;

        // Additional Projectile settings
        projectile_Missile.getProjectileBase().NetworksyncVar_weaponFixtureIndex = (byte)shipFixture_Weapon.shipFixture.shipBody.ship.weaponManager.getList_ShipFixture_Weapons().IndexOf(shipFixture_Weapon);
        // The aim cursor target is only set when both the in-game player and its cursor exist;
        // otherwise it keeps the prefab's value.
        if (shipFixture_Weapon.shipFixture.shipBody.ship.player.getNetworkInGamePlayer() != null && shipFixture_Weapon.shipFixture.shipBody.ship.player.getNetworkInGamePlayer().player_aimCursor != null)
            projectile_Missile.getProjectileBase().NetworksyncVar_aimCursortargetPos = shipFixture_Weapon.shipFixture.shipBody.ship.player.getNetworkInGamePlayer().player_aimCursor.transform.position;
        projectile_Missile.getProjectileBase().setSyncVar_weaponFixture_ammoInMagazineAfterFiring(shipFixture_Weapon.ammoInMagazine);

        // Initialize the Projectile on the Server so that the Server knows the Projectile's Velocity
        projectile_Missile.init_server(shipFixture_Weapon.shipFixture.shipBody.ship.player.getSyncVar_playerID(), GameSettingsManager.getCurrentGameSettings().weapon_MissileLauncher.projectile_velocity, shipFixture_Weapon.shipFixture.shipBody.GetComponent<Rigidbody2D>().velocity, shipFixture_Weapon.weaponBarrel.weaponBarrelExitPosition.transform.eulerAngles.z);

        // Registered with the ship's projectile manager before spawning, so it is tracked from its
        // first networked frame.
        shipFixture_Weapon.shipFixture.shipBody.ship.weaponManager.getShipProjectileManager().addProjectile_Missile(projectile_Missile);

        // Spawn the GameObject on all clients
        NetworkServer.Spawn(weaponRuntime);
        shipFixture_Weapon.weaponBarrel.weaponBarrelExitPosition.Play_Muzzle_Flash_effect();
    }

    public void set_ShipFixture_Weapon(ShipFixture_Weapon shipFixture_Weapon)
    {
        this.shipFixture_Weapon = shipFixture_Weapon;
    }
    /// <summary>
    /// The barrel can always rotate and cooldowns never pause for this weapon.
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
