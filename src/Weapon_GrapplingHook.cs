/*
 * Fires a grappling hook projectile from a ship weapon fixture and, on the server, ties the ship's
 * physics body to where the hook lands using 2D physics joints. fireWeapon spawns and registers
 * the projectile. The projectile then reports each state change through
 * set_active_Projectile_GrapplingHook, which locks barrel rotation and pauses cooldowns while the
 * hook is out, sets up a DistanceJoint2D, a SpringJoint2D or both according to the static joint
 * mode, and updates the weapon visual. The joints are created the first time they are needed on
 * the ship's rigidbody GameObject and are reused on later attaches. Update keeps their world-space
 * anchor on the hook whenever no rigidbody is attached, and ResetGrapplingHookWeapon releases the
 * hook, clears the locks and destroys the joints.
 */
using Mirror;
using UnityEngine;

public class Weapon_GrapplingHook : MonoBehaviour, IWeapon
{
    //everything happens on the servers. Grappling hook joints are affected by physics and the state of the game on the server.
    private bool is_Lock_WeaponBarrel_Rotation = false;
    /// <summary>
    /// Paired with the rotation lock: both flags are set and cleared together by the two private
    /// helpers near the end of the class.
    /// </summary>
    private bool is_Pause_Weapon_Cooldowns = false;

    /// <summary>
    /// Must be assigned through set_ShipFixture_Weapon before an attach, because the joint code
    /// reads the ship body and barrel exit position through it without a null check.
    /// </summary>
    private ShipFixture_Weapon shipFixture_Weapon;
    /// <summary>
    /// The hook currently out, or null; Update, ReleaseGrapplingHook and the joint setup all read
    /// the hook through this reference.
    /// </summary>
    private Projectile_GrapplingHook active_Projectile_GrapplingHook;

    #region JointStuff_SERVER_ONLY

    public enum Enum_GrapplingHook_joint_mode
    {
        DistanceJoint2D, SpringJoint2D, Mixed_Distance_Spring
    }
    /// <summary>
    /// Static, so one mode applies to every grappling hook weapon in the process; it selects which
    /// joint handler runs on attach, release, retarget and the per-frame anchor update.
    /// </summary>
    public static Enum_GrapplingHook_joint_mode grapplingHook_joint_mode = Enum_GrapplingHook_joint_mode.Mixed_Distance_Spring;

    /// <summary>
    /// Starts at 0 as a default float unless assigned elsewhere; the spring's rest distance is the
    /// synced rope max distance times this value, so at 0 the spring pulls toward zero length.
    /// </summary>
    public static float gh_springJoint_distanceMultiplier = default;
    public static float gh_springJoint_dampingRatio = default;

    /// <summary>
    /// One such component is shared per ship physics GameObject; both joints are registered with it
    /// together with this weapon.
    /// </summary>
    private Projectile_GrapplingHook_OnJointBreak projectile_GrapplingHook_OnJointBreak;
    /// <summary>
    /// Created on the first attach and then only enabled or disabled; it is destroyed and set to
    /// null only in ResetGrapplingHookWeapon.
    /// </summary>
    private DistanceJoint2D distanceJoint2D_SERVER_ONLY;
    private SpringJoint2D springJoint2D_SERVER_ONLY;
    #endregion

    public enum Enum_GrapplingHookState
    {
        Not_active,
        Active_in_motion,
        Active_attached
    }

    /// <summary>
    /// Decides whether the joints connect to a rigidbody: DynamicTerrain, Ship and
    /// Projectile_MineDeployerMine do, while StaticTerrain and Missile fall through to a
    /// world-space anchor.
    /// </summary>
    public enum Enum_GrapplingHook_is_connected_to_type
    {
        StaticTerrain,
        DynamicTerrain,
        Ship,
        Missile,
        Projectile_MineDeployerMine
    }

    public void fireWeapon(ShipFixture_Weapon shipFixture_Weapon)
    {
        // Instantiates the projectile prefab of the currently selected weapon ID at the barrel
        // exit point, using that point's position and rotation.
        GameObject newProjectileAvatarCopy = Instantiate(GameMaster.GM.Get_SO_WeaponLibrary().Get_SO_WeaponBase_by_Weapon_ID(shipFixture_Weapon.get_Selected_Weapon_ID()).Get_pf_WeaponProjectile(), shipFixture_Weapon.weaponBarrel.weaponBarrelExitPosition.transform.position, shipFixture_Weapon.weaponBarrel.weaponBarrelExitPosition.transform.rotation);
        Projectile_GrapplingHook projectileScript = newProjectileAvatarCopy.GetComponent<Projectile_GrapplingHook>();
        // The order matters: layer, synced base values and server init are all set before
        // NetworkServer.Spawn, so the spawn message already carries them to clients.
        set_CollisionLayer_to_projectile(newProjectileAvatarCopy, shipFixture_Weapon);
        setProjectileBaseStuff(projectileScript, shipFixture_Weapon);
        // Passes the owner's player ID, the launch speed from the current game settings, the exit
        // point's world Z angle and the barrel's local Z angle.
        projectileScript.init_server(shipFixture_Weapon.shipFixture.shipBody.ship.player.getSyncVar_playerID(), GameSettingsManager.getCurrentGameSettings().weapon_GrapplingHook.grappling_hook_projectile_velocity.value, shipFixture_Weapon.weaponBarrel.weaponBarrelExitPosition.transform.eulerAngles.z, shipFixture_Weapon.weaponBarrel.transform.localEulerAngles.z);
        // Registers the hook with the ship's projectile manager before it is spawned on the
        // network.
        shipFixture_Weapon.shipFixture.shipBody.ship.weaponManager.getShipProjectileManager().addProjectile_GrapplingHook(projectileScript);
        shipFixture_Weapon.weaponBarrel.weaponBarrelExitPosition.Play_Muzzle_Flash_effect();
        NetworkServer.Spawn(newProjectileAvatarCopy);
    }

    public void set_ShipFixture_Weapon(ShipFixture_Weapon shipFixture_Weapon)
    {
        this.shipFixture_Weapon = shipFixture_Weapon;
    }

    private void setProjectileBaseStuff(Projectile_GrapplingHook projectileScript, ShipFixture_Weapon shipFixture_Weapon)
    {
        projectileScript.getProjectileBase().NetworksyncVar_ownerShip_netID = shipFixture_Weapon.shipFixture.shipBody.ship.netId;
        projectileScript.getProjectileBase().NetworksyncVar_teamNumber = shipFixture_Weapon.shipFixture.shipBody.ship.shipTeamNumber;
        // The fixture's position in the ship's weapon list identifies which weapon fired, and it
        // is sent as a single byte.
        projectileScript.getProjectileBase().NetworksyncVar_weaponFixtureIndex = (byte)shipFixture_Weapon.shipFixture.shipBody.ship.weaponManager.getList_ShipFixture_Weapons().IndexOf(shipFixture_Weapon);
        // Records the magazine count at the moment of firing on the projectile.
        projectileScript.getProjectileBase().setSyncVar_weaponFixture_ammoInMagazineAfterFiring(shipFixture_Weapon.ammoInMagazine);
        // The aim target is copied only when both the network player and its aim cursor exist;
        // otherwise the synced aim position keeps its prior value.
        if (shipFixture_Weapon.shipFixture.shipBody.ship.player.getNetworkInGamePlayer() != null && shipFixture_Weapon.shipFixture.shipBody.ship.player.getNetworkInGamePlayer().player_aimCursor != null)
        {
            projectileScript.getProjectileBase().NetworksyncVar_aimCursortargetPos = shipFixture_Weapon.shipFixture.shipBody.ship.player.getNetworkInGamePlayer().player_aimCursor.transform.position;
        }
    }

    private void set_CollisionLayer_to_projectile(GameObject gameObject_projectileGrapplingHook, ShipFixture_Weapon shipFixture_Weapon)
    {
        ProjectileManager.setLayerIDToProjectileGameObject(Enum_ProjectileType.GrapplingHook, gameObject_projectileGrapplingHook, shipFixture_Weapon.shipFixture.shipBody.ship.player.getTeamNumber());
    }

    /// <summary>
    /// Runs on clients and server alike: the reference, the rotation and cooldown flags and the
    /// visual change everywhere, but joints are touched only when the server is active. Not_active
    /// unlocks; both active states lock.
    /// </summary>
    public void set_active_Projectile_GrapplingHook(Projectile_GrapplingHook active_Projectile_GrapplingHook, Enum_GrapplingHookState grapplingHookState)
    {
        this.active_Projectile_GrapplingHook = active_Projectile_GrapplingHook;

        if (grapplingHookState == Enum_GrapplingHookState.Not_active)
        {
            set_GrapplingHook_released_resume_weapon_rotation_and_weapon_cooldown();
        }
        else if (grapplingHookState == Enum_GrapplingHookState.Active_in_motion)
        {
            set_GrapplingHook_active_lock_weapon_rotation_and_pause_weapon_cooldown();
        }
        else if (grapplingHookState == Enum_GrapplingHookState.Active_attached)
        {
            set_GrapplingHook_active_lock_weapon_rotation_and_pause_weapon_cooldown();
        }

        if (NetworkServer.active)
        {
            if (grapplingHook_joint_mode == Enum_GrapplingHook_joint_mode.SpringJoint2D)
            {
                set_active_Projectile_GrapplingHook_SpringJoint2D_SERVER_ONLY(grapplingHookState);
            }
            else if (grapplingHook_joint_mode == Enum_GrapplingHook_joint_mode.DistanceJoint2D)
            {
                set_active_Projectile_GrapplingHook_DistanceJoint2D_SERVER_ONLY(grapplingHookState);
            }
            else if (grapplingHook_joint_mode == Enum_GrapplingHook_joint_mode.Mixed_Distance_Spring)
            {
                set_active_Projectile_GrapplingHook_Mixed_Distance_Spring_SERVER_ONLY(grapplingHookState);
            }
        }

        //Change the weapon to show the correct state;
        if (shipFixture_Weapon == null)
            return;
        // Each link in the visual chain may be missing, so the method stops quietly at the first
        // null instead of failing after the state has already been applied.
        if (shipFixture_Weapon.getWeaponVisuals() == null)
            return;
        if (shipFixture_Weapon.getWeaponVisuals().Get_current_active_weaponVisual_gameObject() == null)
            return;
        if (shipFixture_Weapon.getWeaponVisuals().Get_current_active_weaponVisual_gameObject().transform.GetComponent<WeaponVisual_GrapplingHook>() == null)
            return;

        // Lets the grappling hook visual show the same three-state value that drives the joints.
        shipFixture_Weapon.getWeaponVisuals().Get_current_active_weaponVisual_gameObject().transform.GetComponent<WeaponVisual_GrapplingHook>().Set_Projectile_GrappleHook_State(grapplingHookState);
    }

    /// <summary>
    /// Not_active only disables the joints, leaving them on the ship so the next attach reuses
    /// them; Active_in_motion changes nothing; Active_attached configures both joints.
    /// </summary>
    private void set_active_Projectile_GrapplingHook_Mixed_Distance_Spring_SERVER_ONLY(Enum_GrapplingHookState grapplingHookState)
    {
        if (grapplingHookState == Enum_GrapplingHookState.Not_active)
        {
            if (distanceJoint2D_SERVER_ONLY != null)
            {
                distanceJoint2D_SERVER_ONLY.enabled = false;
            }
            if (springJoint2D_SERVER_ONLY != null)
            {
                springJoint2D_SERVER_ONLY.enabled = false;
            }
        }
        else if (grapplingHookState == Enum_GrapplingHookState.Active_in_motion)
        {
            //Nothing special happens in this state!
        }
        else if (grapplingHookState == Enum_GrapplingHookState.Active_attached)
        {
            // Both joints must exist before the anchors below are written; the create methods
            // return at once if they already do.
            create_DistanceJoint2D_if_does_not_exist();
            create_SpringJoint2D_if_does_not_exist();

            //The joint starts where the projectile has stopped.
            distanceJoint2D_SERVER_ONLY.anchor = shipFixture_Weapon.shipFixture.shipBody.rigidBody.transform.InverseTransformPoint(shipFixture_Weapon.weaponBarrel.weaponBarrelExitPosition.transform.position);
            springJoint2D_SERVER_ONLY.anchor = shipFixture_Weapon.shipFixture.shipBody.rigidBody.transform.InverseTransformPoint(shipFixture_Weapon.weaponBarrel.weaponBarrelExitPosition.transform.position);

            // Takes the first branch when the hook is on DynamicTerrain, a Ship or a
            // Projectile_MineDeployerMine, and the else branch for StaticTerrain or Missile.
            if (!(active_Projectile_GrapplingHook.get_GrapplingHook_is_connected_to_type() != Enum_GrapplingHook_is_connected_to_type.DynamicTerrain
                && active_Projectile_GrapplingHook.get_GrapplingHook_is_connected_to_type() != Enum_GrapplingHook_is_connected_to_type.Ship)
                || active_Projectile_GrapplingHook.get_GrapplingHook_is_connected_to_type() == Enum_GrapplingHook_is_connected_to_type.Projectile_MineDeployerMine)
            {
                // With a body attached, connectedAnchor is in that body's local space, so the rope
                // end moves with the target and Update leaves it alone.
                distanceJoint2D_SERVER_ONLY.connectedBody = active_Projectile_GrapplingHook.getRigidbody2D_connected_to();
                distanceJoint2D_SERVER_ONLY.connectedAnchor = active_Projectile_GrapplingHook.getRigidbody2D_connected_to_localPosition();
                springJoint2D_SERVER_ONLY.connectedBody = active_Projectile_GrapplingHook.getRigidbody2D_connected_to();
                springJoint2D_SERVER_ONLY.connectedAnchor = active_Projectile_GrapplingHook.getRigidbody2D_connected_to_localPosition();
            }
            else //StaticTerrain does not need a rigidbody.
            {
                // With no connected body the joints treat connectedAnchor as a world position; the
                // zero here is replaced each frame by
                // update_Joint2D_connected_anchor_position_SERVER_ONLY.
                distanceJoint2D_SERVER_ONLY.connectedBody = null;
                distanceJoint2D_SERVER_ONLY.connectedAnchor = Vector2.zero;
                springJoint2D_SERVER_ONLY.connectedBody = null;
                springJoint2D_SERVER_ONLY.connectedAnchor = Vector2.zero;
            }


            // The distance joint was created with maxDistanceOnly, so it acts as a rope that goes
            // slack but cannot stretch past its distance.
            distanceJoint2D_SERVER_ONLY.enabled = true;


            // Auto-configure is turned off so the distance written next is kept as set rather than
            // measured from the current positions.
            springJoint2D_SERVER_ONLY.autoConfigureDistance = false;
            // Reads the synced max distance before the write at the end of this branch replaces
            // it; for example, a max of 10 with a multiplier of 0.5 gives a rest distance of 5.
            springJoint2D_SERVER_ONLY.distance = active_Projectile_GrapplingHook.get_syncVar_grapplingRope_max_distance() * Weapon_GrapplingHook.gh_springJoint_distanceMultiplier;
            springJoint2D_SERVER_ONLY.dampingRatio = Weapon_GrapplingHook.gh_springJoint_dampingRatio;
            // The pull power setting is divided by 1000 to get the spring frequency, so a setting
            // of 2000 gives 2.
            springJoint2D_SERVER_ONLY.frequency = GameSettingsManager.getCurrentGameSettings().weapon_GrapplingHook.grappling_line_pull_power.value / 1000;
            springJoint2D_SERVER_ONLY.enabled = true;

            // The synced rope length shown to clients is taken from the distance joint's distance,
            // not from the spring's.
            active_Projectile_GrapplingHook.set_syncVar_grapplingRope_max_distance(distanceJoint2D_SERVER_ONLY.distance);
        }
    }

    /// <summary>
    /// Distance-only handling: the same anchor and connected-body rules as the mixed mode, without
    /// any spring settings.
    /// </summary>
    private void set_active_Projectile_GrapplingHook_DistanceJoint2D_SERVER_ONLY(Enum_GrapplingHookState grapplingHookState)
    {
        if (grapplingHookState == Enum_GrapplingHookState.Not_active)
        {
            if (distanceJoint2D_SERVER_ONLY != null)
            {
                distanceJoint2D_SERVER_ONLY.enabled = false;
            }
        }
        else if (grapplingHookState == Enum_GrapplingHookState.Active_in_motion)
        {
            //Nothing special happens in this state!
        }
        else if (grapplingHookState == Enum_GrapplingHookState.Active_attached)
        {
            create_DistanceJoint2D_if_does_not_exist();

            //The joint starts where the projectile has stopped.
            distanceJoint2D_SERVER_ONLY.anchor = shipFixture_Weapon.shipFixture.shipBody.rigidBody.transform.InverseTransformPoint(shipFixture_Weapon.weaponBarrel.weaponBarrelExitPosition.transform.position);

            if (!(active_Projectile_GrapplingHook.get_GrapplingHook_is_connected_to_type() != Enum_GrapplingHook_is_connected_to_type.DynamicTerrain
                && active_Projectile_GrapplingHook.get_GrapplingHook_is_connected_to_type() != Enum_GrapplingHook_is_connected_to_type.Ship)
                || active_Projectile_GrapplingHook.get_GrapplingHook_is_connected_to_type() == Enum_GrapplingHook_is_connected_to_type.Projectile_MineDeployerMine)
            {
                distanceJoint2D_SERVER_ONLY.connectedBody = active_Projectile_GrapplingHook.getRigidbody2D_connected_to();
                distanceJoint2D_SERVER_ONLY.connectedAnchor = active_Projectile_GrapplingHook.getRigidbody2D_connected_to_localPosition();
            }
            else //StaticTerrain does not need a rigidbody.
            {
                distanceJoint2D_SERVER_ONLY.connectedBody = null;
                distanceJoint2D_SERVER_ONLY.connectedAnchor = Vector2.zero;
            }
            distanceJoint2D_SERVER_ONLY.enabled = true;

            // Publishes the joint's distance as the synced rope max distance.
            active_Projectile_GrapplingHook.set_syncVar_grapplingRope_max_distance(distanceJoint2D_SERVER_ONLY.distance);
        }
    }

    /// <summary>
    /// Spring-only handling: the connected-body rules match the other modes, and the spring
    /// settings come from the static multiplier, the static damping ratio and the pull power.
    /// </summary>
    private void set_active_Projectile_GrapplingHook_SpringJoint2D_SERVER_ONLY(Enum_GrapplingHookState grapplingHookState)
    {
        if (grapplingHookState == Enum_GrapplingHookState.Not_active)
        {
            if (springJoint2D_SERVER_ONLY != null)
            {
                springJoint2D_SERVER_ONLY.enabled = false;
            }
        }
        else if (grapplingHookState == Enum_GrapplingHookState.Active_in_motion)
        {
            //Nothing special happens in this state!
        }
        else if (grapplingHookState == Enum_GrapplingHookState.Active_attached)
        {
            create_SpringJoint2D_if_does_not_exist();

            //The joint starts where the projectile has stopped.
            springJoint2D_SERVER_ONLY.anchor = shipFixture_Weapon.shipFixture.shipBody.rigidBody.transform.InverseTransformPoint(shipFixture_Weapon.weaponBarrel.weaponBarrelExitPosition.transform.position);

            if (!(active_Projectile_GrapplingHook.get_GrapplingHook_is_connected_to_type() != Enum_GrapplingHook_is_connected_to_type.DynamicTerrain
                && active_Projectile_GrapplingHook.get_GrapplingHook_is_connected_to_type() != Enum_GrapplingHook_is_connected_to_type.Ship)
                || active_Projectile_GrapplingHook.get_GrapplingHook_is_connected_to_type() == Enum_GrapplingHook_is_connected_to_type.Projectile_MineDeployerMine)
            {
                springJoint2D_SERVER_ONLY.connectedBody = active_Projectile_GrapplingHook.getRigidbody2D_connected_to();
                springJoint2D_SERVER_ONLY.connectedAnchor = active_Projectile_GrapplingHook.getRigidbody2D_connected_to_localPosition();
            }
            else //StaticTerrain does not need a rigidbody.
            {
                springJoint2D_SERVER_ONLY.connectedBody = null;
                springJoint2D_SERVER_ONLY.connectedAnchor = Vector2.zero;
            }


            springJoint2D_SERVER_ONLY.autoConfigureDistance = false;
            springJoint2D_SERVER_ONLY.distance = active_Projectile_GrapplingHook.get_syncVar_grapplingRope_max_distance() * Weapon_GrapplingHook.gh_springJoint_distanceMultiplier;
            springJoint2D_SERVER_ONLY.dampingRatio = Weapon_GrapplingHook.gh_springJoint_dampingRatio;
            springJoint2D_SERVER_ONLY.frequency = GameSettingsManager.getCurrentGameSettings().weapon_GrapplingHook.grappling_line_pull_power.value / 1000;
            springJoint2D_SERVER_ONLY.enabled = true;

            // The synced value becomes the multiplied spring distance; with a max of 10 and a
            // multiplier of 0.5, 5 is written back and becomes the input for any later attach.
            active_Projectile_GrapplingHook.set_syncVar_grapplingRope_max_distance(springJoint2D_SERVER_ONLY.distance);
        }
    }

    /// <summary>
    /// Repoints the joints of the current mode at the hook's new rigidbody and keeps the connected
    /// anchors; it reads the joint fields without null checks, so it expects an attach to have
    /// created them.
    /// </summary>
    public void Set_Projectile_attached_to_new_ShipBody()
    {
        if (grapplingHook_joint_mode == Enum_GrapplingHook_joint_mode.SpringJoint2D)
        {
            springJoint2D_SERVER_ONLY.connectedBody = active_Projectile_GrapplingHook.getRigidbody2D_connected_to();
        }
        else if (grapplingHook_joint_mode == Enum_GrapplingHook_joint_mode.DistanceJoint2D)
        {
            distanceJoint2D_SERVER_ONLY.connectedBody = active_Projectile_GrapplingHook.getRigidbody2D_connected_to();
        }
        else if (grapplingHook_joint_mode == Enum_GrapplingHook_joint_mode.Mixed_Distance_Spring)
        {
            distanceJoint2D_SERVER_ONLY.connectedBody = active_Projectile_GrapplingHook.getRigidbody2D_connected_to();
            springJoint2D_SERVER_ONLY.connectedBody = active_Projectile_GrapplingHook.getRigidbody2D_connected_to();
        }
    }

    /// <summary>
    /// Off the server it logs a warning and returns, leaving the field null.
    /// </summary>
    [Server]
    private void create_DistanceJoint2D_if_does_not_exist()
    {
        if (!NetworkServer.active)
        {
            Debug.LogWarning("[Server] function '" + "System.Void Weapon_GrapplingHook::create_DistanceJoint2D_if_does_not_exist()" + "' called when server was not active");
            return;
        }
        // An existing joint is reused, so repeated attaches never stack extra joints on the ship.
        if (distanceJoint2D_SERVER_ONLY != null)
            return;
        GameObject shipPhysicsGameobject = shipFixture_Weapon.shipFixture.shipBody.rigidBody.gameObject;
        // Reuses the ship body's existing break handler if there is one, so the distance and
        // spring joints share a single handler.
        if (shipPhysicsGameobject.GetComponent<Projectile_GrapplingHook_OnJointBreak>() == null)
        {
            projectile_GrapplingHook_OnJointBreak = shipPhysicsGameobject.AddComponent<Projectile_GrapplingHook_OnJointBreak>();
        }
        else
        {
            projectile_GrapplingHook_OnJointBreak = shipPhysicsGameobject.GetComponent<Projectile_GrapplingHook_OnJointBreak>();
        }

        // The joint is added to the ship's rigidbody GameObject, which makes the ship the body the
        // rope pulls on.
        distanceJoint2D_SERVER_ONLY = shipPhysicsGameobject.AddComponent<DistanceJoint2D>();
        distanceJoint2D_SERVER_ONLY.maxDistanceOnly = true;
        // enableCollision keeps the ship and the hooked body colliding with each other while they
        // are joined.
        distanceJoint2D_SERVER_ONLY.enableCollision = true;
        // The break force setting is scaled by 100000, so a setting of 5 makes the joint break
        // above a force of 500000.
        distanceJoint2D_SERVER_ONLY.breakForce = GameSettingsManager.getCurrentGameSettings().weapon_GrapplingHook.grappling_line_break_force.value * 100000;
        // Left disabled after creation; it takes effect only when the attach code enables it after
        // the anchors are set.
        distanceJoint2D_SERVER_ONLY.enabled = false;
        // Registers the joint with this weapon so a break can be traced back to the weapon that
        // owns it.
        projectile_GrapplingHook_OnJointBreak.addGrapplingHookJoint(distanceJoint2D_SERVER_ONLY, this);
    }

    [Server]
    private void create_SpringJoint2D_if_does_not_exist()
    {
        if (!NetworkServer.active)
        {
            Debug.LogWarning("[Server] function '" + "System.Void Weapon_GrapplingHook::create_SpringJoint2D_if_does_not_exist()" + "' called when server was not active");
            return;
        }
        if (springJoint2D_SERVER_ONLY != null)
            return;
        // Mirrors the distance joint setup, but without maxDistanceOnly: a spring pulls in both
        // directions around its rest distance.
        GameObject shipPhysicsGameobject = shipFixture_Weapon.shipFixture.shipBody.rigidBody.gameObject;
        if (shipPhysicsGameobject.GetComponent<Projectile_GrapplingHook_OnJointBreak>() == null)
        {
            projectile_GrapplingHook_OnJointBreak = shipPhysicsGameobject.AddComponent<Projectile_GrapplingHook_OnJointBreak>();
        }
        else
        {
            projectile_GrapplingHook_OnJointBreak = shipPhysicsGameobject.GetComponent<Projectile_GrapplingHook_OnJointBreak>();
        }

        springJoint2D_SERVER_ONLY = shipPhysicsGameobject.AddComponent<SpringJoint2D>();
        springJoint2D_SERVER_ONLY.enableCollision = true;
        springJoint2D_SERVER_ONLY.breakForce = GameSettingsManager.getCurrentGameSettings().weapon_GrapplingHook.grappling_line_break_force.value * 100000;
        springJoint2D_SERVER_ONLY.enabled = false;
        projectile_GrapplingHook_OnJointBreak.addGrapplingHookJoint(springJoint2D_SERVER_ONLY, this);
    }

    private void Update()
    {
        // Runs every frame on every instance; the method it calls returns early unless this is the
        // server and a hook is attached to something without a rigidbody.
        update_Joint2D_connected_anchor_position_SERVER_ONLY();
    }


    private void update_Joint2D_connected_anchor_position_SERVER_ONLY()
    {
        if (!NetworkServer.active)
            return;
        if (active_Projectile_GrapplingHook == null)
            return;
        if (active_Projectile_GrapplingHook.get_GrapplingHookState() != Enum_GrapplingHookState.Active_attached)
            return;
        // A connected rigidbody already carries the anchor in its own local space, so only the
        // world-space case needs the per-frame copy.
        if (active_Projectile_GrapplingHook.getRigidbody2D_connected_to() != null)
            return;//returns because the anchor is always set locally. AND it is most likely a moving target.
        if (grapplingHook_joint_mode == Enum_GrapplingHook_joint_mode.SpringJoint2D)
        {
            // Copies the hook's rope attachment transform into connectedAnchor as a world
            // position, which is how the joints read it when no body is connected.
            springJoint2D_SERVER_ONLY.connectedAnchor = active_Projectile_GrapplingHook.get_t_rope_attachment_position().position;
        }
        else if (grapplingHook_joint_mode == Enum_GrapplingHook_joint_mode.DistanceJoint2D)
        {
            distanceJoint2D_SERVER_ONLY.connectedAnchor = active_Projectile_GrapplingHook.get_t_rope_attachment_position().position;
        }
        else if (grapplingHook_joint_mode == Enum_GrapplingHook_joint_mode.Mixed_Distance_Spring)
        {
            distanceJoint2D_SERVER_ONLY.connectedAnchor = active_Projectile_GrapplingHook.get_t_rope_attachment_position().position;
            springJoint2D_SERVER_ONLY.connectedAnchor = active_Projectile_GrapplingHook.get_t_rope_attachment_position().position;
        }
    }

    /// <summary>
    /// Does nothing when no hook is out; otherwise the projectile handles the release and reports
    /// the state back through set_active_Projectile_GrapplingHook.
    /// </summary>
    public void ReleaseGrapplingHook()
    {
        if (active_Projectile_GrapplingHook == null)
            return;
        active_Projectile_GrapplingHook.Set_JointBroken();//This functions eventually leads to the grapplign hook being released.
    }


    public void ResetGrapplingHookWeapon()
    {
        //Use this to reset the state of the grapplingHook. Call this when you want to do something on the server serverside, you know, like disconnecting.
        ReleaseGrapplingHook();
        // Clears the locks directly as well as through the release path, so the weapon is unlocked
        // even when no hook was active.
        set_GrapplingHook_released_resume_weapon_rotation_and_weapon_cooldown();
        // The reference is cleared only after ReleaseGrapplingHook, which needs it to reach the
        // projectile.
        active_Projectile_GrapplingHook = null;
        // The joint components are removed from the ship body along with the references. The next
        // attach creates new ones.
        if (distanceJoint2D_SERVER_ONLY != null)
            Destroy(distanceJoint2D_SERVER_ONLY);
        if (springJoint2D_SERVER_ONLY != null)
            Destroy(springJoint2D_SERVER_ONLY);
        // Fields are nulled right away because Destroy takes effect at the end of the frame, and
        // the create methods test these fields to decide whether to build new joints.
        distanceJoint2D_SERVER_ONLY = null;
        springJoint2D_SERVER_ONLY = null;
    }

    /// <summary>
    /// Both active states use this helper, so barrel rotation and cooldowns are always locked and
    /// paused together.
    /// </summary>
    private void set_GrapplingHook_active_lock_weapon_rotation_and_pause_weapon_cooldown()
    {
        set_Is_Lock_WeaponBarrel_Rotation(true);
        set_Is_Pause_Weapon_Cooldowns(true);
    }

    private void set_GrapplingHook_released_resume_weapon_rotation_and_weapon_cooldown()
    {
        set_Is_Lock_WeaponBarrel_Rotation(false);
        set_Is_Pause_Weapon_Cooldowns(false);
    }

    public void set_Is_Lock_WeaponBarrel_Rotation(bool is_Lock_WeaponBarrel_Rotation)
    {
        this.is_Lock_WeaponBarrel_Rotation = is_Lock_WeaponBarrel_Rotation;
    }

    public bool get_Is_Lock_WeaponBarrel_Rotation()
    {
        return is_Lock_WeaponBarrel_Rotation;
    }

    public void set_Is_Pause_Weapon_Cooldowns(bool is_Pause_Weapon_Cooldowns)
    {
        this.is_Pause_Weapon_Cooldowns = is_Pause_Weapon_Cooldowns;
    }

    public bool get_Is_Pause_Weapon_Cooldowns()
    {
        return is_Pause_Weapon_Cooldowns;
    }

    public void do_when_changing_into_another_weapon()
    {
        // Switching weapons releases the hook and removes its joints so none stay on the ship
        // body.
        ResetGrapplingHookWeapon();
    }

    public void do_when_destroyed_or_disconnected_from_main_body()
    {
        // Destruction or detachment from the main body goes through the same full reset as
        // switching weapons.
        ResetGrapplingHookWeapon();
    }
}
