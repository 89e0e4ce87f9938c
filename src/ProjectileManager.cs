/*
 * Keeps static lists of live projectiles by type, steps each of them every fixed tick, and on a
 * server stops projectiles of some type pairs from colliding with each other. A ProjectileManager
 * must be constructed before any static add method or the tick runs, because its constructor is
 * what creates the lists. On the server, each add method first looks up the newcomer's type in the
 * collision matrix in is_enable_collision_between_two_projectile_types. It then calls
 * Physics2D.IgnoreCollision between its colliders and the colliders of every live projectile in
 * each category it may not touch, and only then appends it. setLayerIDToProjectileGameObject puts
 * server projectiles on a team layer and client projectiles on a no-collision layer.
 */
using System.Collections.Generic;
using UnityEngine;
using Mirror;

/// <summary>
/// Every field is static, so all instances and all static callers share one set of lists and
/// dictionaries; init and fixed_update_client_and_server are the only instance methods.
/// </summary>
public class ProjectileManager
{
    // Temp Dictionary for lag compensation
    public static Dictionary<uint, Projectile_LaserGun> dictionary_Projectile_LaserGun_netID = new Dictionary<uint, Projectile_LaserGun>();
    public static Dictionary<uint, Projectile_Missile> dictionary_Projectile_Missile_netID = new Dictionary<uint, Projectile_Missile>();
    public static Dictionary<uint, Projectile_IONCannon> dictionary_Projectile_IONCannon_netID = new Dictionary<uint, Projectile_IONCannon>();
    public static Dictionary<uint, Projectile_ChargedLaserBeam> dictionary_Projectile_ChargedLaserBeam_netID = new Dictionary<uint, Projectile_ChargedLaserBeam>();
    public static Dictionary<uint, Projectile_BlackHoleBomb> dictionary_Projectile_BlackHoleBomb_netID = new Dictionary<uint, Projectile_BlackHoleBomb>();
    public static Dictionary<uint, Projectile_GrapplingHook> dictionary_Projectile_GrapplingHook_netID = new Dictionary<uint, Projectile_GrapplingHook>();
    /// <summary>
    /// HE and ION mines share the Projectile_MineDeployer type but are kept in separate
    /// dictionaries, matching the two separate mine lists.
    /// </summary>
    public static Dictionary<uint, Projectile_MineDeployer> dictionary_Projectile_MineDeployer_HE_netID = new Dictionary<uint, Projectile_MineDeployer>();
    public static Dictionary<uint, Projectile_MineDeployer> dictionary_Projectile_MineDeployer_ION_netID = new Dictionary<uint, Projectile_MineDeployer>();
    public static Dictionary<uint, Projectile_FlakCannon> dictionary_Projectile_FlakCannon_netID = new Dictionary<uint, Projectile_FlakCannon>();
    public static Dictionary<uint, Projectile_FlakCannonFragment> dictionary_Projectile_FlakCannonFragment_netID = new Dictionary<uint, Projectile_FlakCannonFragment>();

    /// <summary>
    /// Every active list is null until init runs, and the add methods and the tick use them
    /// directly, so a manager has to exist before the first projectile is added. Each list keeps
    /// insertion order, which is also the order its projectiles are stepped each tick.
    /// </summary>
    public static List<Projectile_LaserGun> list_active_projectile_burstLaser;
    public static List<Projectile_Missile> list_active_projectile_missile;
    public static List<Projectile_IONCannon> list_active_projectile_IONCannon;
    public static List<Projectile_ChargedLaserBeam> list_active_projectile_ChargedLaserBeam;
    public static List<Projectile_BlackHoleBomb> list_active_projectile_BlackHoleBomb;
    /// <summary>
    /// init creates this list along with the others, but neither fixed_update_client_and_server nor
    /// the collision pass reads it.
    /// </summary>
    public static List<BlackHole> list_active_BlackHoles;
    public static List<Projectile_GrapplingHook> list_active_projectile_GrapplingHook;
    /// <summary>
    /// Both mine lists hold Projectile_MineDeployer. The add method that is called decides which
    /// list a mine goes into, while collision handling treats the two lists as one MineDeployerMine
    /// category.
    /// </summary>
    public static List<Projectile_MineDeployer> list_active_projectile_MineDeployer_HE;
    public static List<Projectile_MineDeployer> list_active_projectile_MineDeployer_ION;
    public static List<Projectile_FlakCannon> list_active_projectile_FlakCannon;
    public static List<Projectile_FlakCannonFragment> list_active_projectile_FlakCannonFragment;

    /// <summary>
    /// Construction does nothing beyond init, so creating a manager is what allocates, or
    /// reallocates, every static active list.
    /// </summary>
    public ProjectileManager(GameManager gameManager)
    {
        init();
    }

    /// <summary>
    /// Replaces each static list with a new empty one. Calling it again, directly or by
    /// constructing another manager, drops every projectile currently tracked: those projectiles
    /// stop being stepped and are no longer found by the collision pass, though nothing here
    /// touches their game objects.
    /// </summary>
    public void init()
    {
        // The lists are created anew rather than cleared, so any code holding a reference to an
        // earlier list keeps that old list and its contents.
        list_active_projectile_burstLaser = new List<Projectile_LaserGun>();
        list_active_projectile_missile = new List<Projectile_Missile>();
        list_active_projectile_IONCannon = new List<Projectile_IONCannon>();
        list_active_projectile_ChargedLaserBeam = new List<Projectile_ChargedLaserBeam>();
        list_active_projectile_BlackHoleBomb = new List<Projectile_BlackHoleBomb>();
        list_active_BlackHoles = new List<BlackHole>();
        list_active_projectile_GrapplingHook = new List<Projectile_GrapplingHook>();
        list_active_projectile_MineDeployer_HE = new List<Projectile_MineDeployer>();
        list_active_projectile_MineDeployer_ION = new List<Projectile_MineDeployer>();
        list_active_projectile_FlakCannon = new List<Projectile_FlakCannon>();
        list_active_projectile_FlakCannonFragment = new List<Projectile_FlakCannonFragment>();
    }

    /// <summary>
    /// Runs on both client and server and steps every tracked projectile once, category by category
    /// in a fixed order: burst laser, missile, ION cannon, charged beam, black hole bomb, grappling
    /// hook, HE mine, ION mine, flak, flak fragment. Count is re-read on each loop test, so a
    /// projectile appended to a list while that list's loop is running is stepped in the same call.
    /// One appended to a list that comes later in the order is also stepped in this call.
    /// </summary>
    public void fixed_update_client_and_server()
    {
        // burst laser gun
        for (int i = 0; i < list_active_projectile_burstLaser.Count; i++)
        {
            // Each projectile's own method does the per-type movement and work; this loop only
            // supplies the order and the tick.
            list_active_projectile_burstLaser[i].FixedUpdateProjectile_client_and_server();
        }

        // missile launcher
        for (int i = 0; i < list_active_projectile_missile.Count; i++)
        {
            list_active_projectile_missile[i].FixedUpdateProjectile_client_and_server();
        }

        // ION Cannon
        for (int i = 0; i < list_active_projectile_IONCannon.Count; i++)
        {
            list_active_projectile_IONCannon[i].FixedUpdateProjectile_client_and_server();
        }

        // Charged Laser Beam
        for (int i = 0; i < list_active_projectile_ChargedLaserBeam.Count; i++)
        {
            list_active_projectile_ChargedLaserBeam[i].FixedUpdateProjectile_client_and_server();
        }

        // Black Hole Bomb
        for (int i = 0; i < list_active_projectile_BlackHoleBomb.Count; i++)
        {
            list_active_projectile_BlackHoleBomb[i].FixedUpdateProjectile_client_and_server();
        }

        // Grappling Hook
        for (int i = 0; i < list_active_projectile_GrapplingHook.Count; i++)
        {
            list_active_projectile_GrapplingHook[i].FixedUpdateProjectile_client_and_server();
        }

        // HE Mine Deployer
        for (int i = 0; i < list_active_projectile_MineDeployer_HE.Count; i++)
        {
            list_active_projectile_MineDeployer_HE[i].FixedUpdateProjectile_client_and_server();
        }

        // ION Mine Deployer
        for (int i = 0; i < list_active_projectile_MineDeployer_ION.Count; i++)
        {
            list_active_projectile_MineDeployer_ION[i].FixedUpdateProjectile_client_and_server();
        }

        // Flak Cannon
        for (int i = 0; i < list_active_projectile_FlakCannon.Count; i++)
        {
            // Flak shells are stepped before fragments, so a fragment appended to its list during
            // a shell's update is also stepped in this same call rather than on the next tick.
            list_active_projectile_FlakCannon[i].FixedUpdateProjectile_client_and_server();
        }

        // Flak Cannon Fragments
        for (int i = 0; i < list_active_projectile_FlakCannonFragment.Count; i++)
        {
            list_active_projectile_FlakCannonFragment[i].FixedUpdateProjectile_client_and_server();
        }

    }

    /// <summary>
    /// Server adds the projectile to the projectileManager to manage the projectile (move, damage detection, etc)
    /// </summary>
    /// <param name="projectile"></param>
    public static void addProjectile_BurstLaser_to_list(Projectile_LaserGun projectile)
    {
        // NetworkServer.active is true wherever a Mirror server is running, including a host.
        // Collision pruning therefore happens only there, and on a pure client the projectile is
        // only tracked for stepping.
        if (NetworkServer.active)
        {
            // Pruning runs before the Add below, so the list does not yet contain the newcomer,
            // and for a same-type pair marked non-colliding the loops never pair its colliders
            // with themselves. Worked case: a new burst laser ignores live burst lasers, missiles,
            // ION shots, grappling hooks, flak shells and fragments, and keeps colliding with
            // charged beams, black hole bombs and mines.
            remove_collision_against_other_projectiles(Enum_ProjectileType.BurstLaser, projectile.getProjectileBase().Get_List_ProjectileColliders() );
        }

        // Appending places it last in its category's per-tick update order.
        list_active_projectile_burstLaser.Add(projectile);
    }

    /// <summary>
    /// Server adds the projectile to the projectileManager to manage the projectile (move, damage detection, etc)
    /// </summary>
    /// <param name="projectile"></param>
    public static void addProjectile_Missile_to_list(Projectile_Missile projectile)
    {
        if (NetworkServer.active)
        {
            // Worked case from the matrix: a new missile ignores burst lasers, ION shots,
            // grappling hooks, flak shells and fragments, and keeps colliding with other missiles,
            // charged beams, black hole bombs and mines.
            remove_collision_against_other_projectiles(Enum_ProjectileType.MissileLauncher, projectile.getProjectileBase().Get_List_ProjectileColliders());
        }

        list_active_projectile_missile.Add(projectile);
    }

    /// <summary>
    /// Server adds the projectile to the projectileManager to manage the projectile (move, damage detection, etc)
    /// </summary>
    /// <param name="projectile"></param>
    public static void addProjectile_IONCannon_to_list(Projectile_IONCannon projectile)
    {
        if (NetworkServer.active)
        {
            // Worked case: a new ION shot ignores burst lasers, missiles, grappling hooks, flak
            // shells and fragments, and keeps colliding with other ION shots, charged beams, black
            // hole bombs and mines.
            remove_collision_against_other_projectiles(Enum_ProjectileType.IONCannon, projectile.getProjectileBase().Get_List_ProjectileColliders());
        }

        list_active_projectile_IONCannon.Add(projectile);
    }

    /// <summary>
    /// Server adds the projectile to the projectileManager to manage the projectile (move, damage detection, etc)
    /// </summary>
    /// <param name="projectile"></param>
    public static void addProjectile_ChargedLaserBeam_to_list(Projectile_ChargedLaserBeam projectile)
    {
        if (NetworkServer.active)
        {
            // Worked case: a new charged beam ignores other charged beams, black hole bombs and
            // grappling hooks, and keeps colliding with burst lasers, missiles, ION shots, mines,
            // flak shells and fragments.
            remove_collision_against_other_projectiles(Enum_ProjectileType.ChargedLaserBeam, projectile.getProjectileBase().Get_List_ProjectileColliders());
        }

        list_active_projectile_ChargedLaserBeam.Add(projectile);
    }

    /// <summary>
    /// Server adds the projectile to the projectileManager to manage the projectile (move, damage detection, etc)
    /// </summary>
    /// <param name="projectile"></param>
    public static void addProjectile_BlackHoleBomb_to_list(Projectile_BlackHoleBomb projectile)
    {
        if (NetworkServer.active)
        {
            // Worked case: among all nine categories, a new black hole bomb is set to ignore only
            // charged beams; it keeps colliding with everything else, including other black hole
            // bombs.
            remove_collision_against_other_projectiles(Enum_ProjectileType.BlackHoleBomb, projectile.getProjectileBase().Get_List_ProjectileColliders());
        }

        list_active_projectile_BlackHoleBomb.Add(projectile);
    }

    /// <summary>
    /// Server adds the projectile to the projectileManager to manage the projectile (move, damage detection, etc)
    /// </summary>
    /// <param name="projectile"></param>
    public static void addProjectile_GrapplingHook_to_list(Projectile_GrapplingHook projectile)
    {
        if (NetworkServer.active)
        {
            // Worked case: a new grappling hook keeps colliding only with black hole bombs and
            // mines, and ignores every other category, including other grappling hooks.
            remove_collision_against_other_projectiles(Enum_ProjectileType.GrapplingHook, projectile.getProjectileBase().Get_List_ProjectileColliders());
        }

        list_active_projectile_GrapplingHook.Add(projectile);
    }

    /// <summary>
    /// Server adds the projectile to the projectileManager to manage the projectile (move, damage detection, etc)
    /// </summary>
    /// <param name="projectile"></param>
    public static void addProjectile_MineDeployer_HE_to_list(Projectile_MineDeployer projectile)
    {
        if (NetworkServer.active)
        {
            // Worked case: every matrix entry involving MineDeployerMine returns true, so for a
            // mine each check in remove_collision_against_other_projectiles passes and no
            // IgnoreCollision call is made.
            remove_collision_against_other_projectiles(Enum_ProjectileType.MineDeployerMine, projectile.getProjectileBase().Get_List_ProjectileColliders());
        }

        list_active_projectile_MineDeployer_HE.Add(projectile);
    }

    /// <summary>
    /// Server adds the projectile to the projectileManager to manage the projectile (move, damage detection, etc)
    /// </summary>
    /// <param name="projectile"></param>
    public static void addProjectile_MineDeployer_ION_to_list(Projectile_MineDeployer projectile)
    {
        // Same as the HE method except for the list it appends to. The same MineDeployerMine type
        // is passed, so the collision handling is identical.
        if (NetworkServer.active)
        {
            remove_collision_against_other_projectiles(Enum_ProjectileType.MineDeployerMine, projectile.getProjectileBase().Get_List_ProjectileColliders());
        }

        list_active_projectile_MineDeployer_ION.Add(projectile);
    }

    /// <summary>
    /// Server adds the projectile to the projectileManager to manage the projectile (move, damage detection, etc)
    /// </summary>
    /// <param name="projectile"></param>
    public static void addProjectile_FlakCannon_to_list(Projectile_FlakCannon projectile)
    {
        if (NetworkServer.active)
        {
            // Worked case: a new flak shell ignores burst lasers, missiles, ION shots, grappling
            // hooks and fragments, and keeps colliding with charged beams, black hole bombs, mines
            // and other flak shells.
            remove_collision_against_other_projectiles(Enum_ProjectileType.FlakCannon, projectile.getProjectileBase().Get_List_ProjectileColliders());
        }

        list_active_projectile_FlakCannon.Add(projectile);
    }

    /// <summary>
    /// Server adds the projectile to the projectileManager to manage the projectile (move, damage detection, etc)
    /// </summary>
    /// <param name="projectile"></param>
    public static void addProjectile_FlakCannonFragment_to_list(Projectile_FlakCannonFragment projectile)
    {
        if (NetworkServer.active)
        {
            // Worked case: a new fragment ignores burst lasers, missiles, ION shots, grappling
            // hooks, flak shells and other fragments, and keeps colliding with charged beams,
            // black hole bombs and mines.
            remove_collision_against_other_projectiles(Enum_ProjectileType.FlakCannonFragment, projectile.getProjectileBase().Get_List_ProjectileColliders());
        }

        list_active_projectile_FlakCannonFragment.Add(projectile);
    }

    /// <summary>
    /// This assigns the projectiles to the correct physics collision layer, which is critical for having projectiles to collision with their correct targets. 
    /// </summary>
    public static void setLayerIDToProjectileGameObject(Enum_ProjectileType projectile_type, GameObject projectileGameObject, short teamNumber)
    {
        // -1 marks that no layer has been chosen; only the server branch can leave it unset.
        int layerID = -1;

        // if the server is being used, make the ships and projectiles collide - NOTE: we still need layers for
        // projectile ORIGIN and COLLISIONS. This allows us to detect friendly/enemy collisions.
        if (NetworkServer.active)
        {
            // teamNumber is compared with the two configured team values. Any other value matches
            // neither branch and leaves layerID at -1.
            if (teamNumber == FinalSettings.team1Number)
                layerID = FinalSettings.layer_Team1_Projectile;
            else if (teamNumber == FinalSettings.team2Number)
                layerID = FinalSettings.layer_Team2_Projectile;
        }
        else  // client or single player
        {
            // Off the server, every projectile gets the no-collision layer whatever its
            // teamNumber. This matches the add methods, which also skip collision pruning when no
            // server is active.
            layerID = FinalSettings.layer_noCollision;
        }

        // The error is only logged, and execution goes on to the assignment below with layerID
        // still -1.
        if (layerID == -1)
        {
            Debug.LogError("[ERROR] ShipFixture_Weapon.cs - setLayerIDToProjectileGameObject - cant assign projectile layers");
        }

        projectileGameObject.layer = layerID;
    }

    /// <summary>
    /// Applies one row of the collision matrix: for each category the newcomer's type may not
    /// touch, it walks that category's live projectiles and ignores collisions pair by pair. Only
    /// projectiles already in the lists are affected; a projectile added later handles the pair
    /// from its own side. That works because the matrix gives the same answer for both argument
    /// orders. An empty collider list turns every inner loop into a no-op.
    /// </summary>
    private static void remove_collision_against_other_projectiles(Enum_ProjectileType projectileType, List<Collider2D> list_collider2D_projectile_to_remove_collision_on)
    {
        // remove collision against burst laser
        if ( ! is_enable_collision_between_two_projectile_types(projectileType, Enum_ProjectileType.BurstLaser) ) { remove_projectile_collision_on_ALL_burst_laser_projectiles(list_collider2D_projectile_to_remove_collision_on); }
        if (!is_enable_collision_between_two_projectile_types(projectileType, Enum_ProjectileType.MissileLauncher)) { remove_projectile_collision_on_ALL_missile_launcher_projectiles(list_collider2D_projectile_to_remove_collision_on); }
        if (!is_enable_collision_between_two_projectile_types(projectileType, Enum_ProjectileType.IONCannon)) { remove_projectile_collision_on_ALL_ION_Cannon_projectiles(list_collider2D_projectile_to_remove_collision_on); }
        if (!is_enable_collision_between_two_projectile_types(projectileType, Enum_ProjectileType.ChargedLaserBeam)) { remove_projectile_collision_on_ALL_ChargedLaserBeam_projectiles(list_collider2D_projectile_to_remove_collision_on); }
        if (!is_enable_collision_between_two_projectile_types(projectileType, Enum_ProjectileType.BlackHoleBomb)) { remove_projectile_collision_on_ALL_BlackHoleBomb_projectiles(list_collider2D_projectile_to_remove_collision_on); }
        if (!is_enable_collision_between_two_projectile_types(projectileType, Enum_ProjectileType.GrapplingHook)) { remove_projectile_collision_on_ALL_GrapplingHook_projectiles(list_collider2D_projectile_to_remove_collision_on); }
        // This single MineDeployerMine check covers both the HE and ION lists, because both mine
        // kinds share that type.
        if (!is_enable_collision_between_two_projectile_types(projectileType, Enum_ProjectileType.MineDeployerMine)) { remove_projectile_collision_on_ALL_MineDeployer_HE_and_ION_Mine_projectiles(list_collider2D_projectile_to_remove_collision_on); }
        if (!is_enable_collision_between_two_projectile_types(projectileType, Enum_ProjectileType.FlakCannon)) { remove_projectile_collision_on_ALL_FlakCannon_projectiles(list_collider2D_projectile_to_remove_collision_on); }
        // Fragments are a category of their own, separate from FlakCannon, so the matrix can treat
        // a shell and its fragments differently.
        if (!is_enable_collision_between_two_projectile_types(projectileType, Enum_ProjectileType.FlakCannonFragment)) { remove_projectile_collision_on_ALL_FlakCannonFragment_projectiles(list_collider2D_projectile_to_remove_collision_on); }
    }

    /// <summary>
    /// Every category helper has the same shape: skip null or isDestroyed entries, then ignore
    /// collisions between each of the newcomer's colliders and each of that projectile's colliders.
    /// </summary>
    private static void remove_projectile_collision_on_ALL_burst_laser_projectiles(List<Collider2D> list_collider2D_projectile_to_remove_collision_on)
    {
        for (int i = 0; i < list_active_projectile_burstLaser.Count; i++)
        {
            // Null entries are skipped, so getProjectileBase is never called on them.
            if (list_active_projectile_burstLaser[i] == null) { continue; }
            // Projectiles flagged isDestroyed are left out, so no IgnoreCollision pairs are set up
            // against them.
            if (list_active_projectile_burstLaser[i].isDestroyed) { continue; }

            // The cost is the number of live projectiles in the category multiplied by the product
            // of the two collider counts.
            remove_collision_between_colliders(list_collider2D_projectile_to_remove_collision_on, list_active_projectile_burstLaser[i].getProjectileBase().Get_List_ProjectileColliders());
        }
    }

    private static void remove_projectile_collision_on_ALL_missile_launcher_projectiles(List<Collider2D> list_collider2D_projectile_to_remove_collision_on)
    {
        for (int i = 0; i < list_active_projectile_missile.Count; i++)
        {
            if (list_active_projectile_missile[i] == null) { continue; }
            if (list_active_projectile_missile[i].isDestroyed) { continue; }

            remove_collision_between_colliders(list_collider2D_projectile_to_remove_collision_on, list_active_projectile_missile[i].getProjectileBase().Get_List_ProjectileColliders());
        }
    }

    private static void remove_projectile_collision_on_ALL_ION_Cannon_projectiles(List<Collider2D> list_collider2D_projectile_to_remove_collision_on)
    {
        for (int i = 0; i < list_active_projectile_IONCannon.Count; i++)
        {
            if (list_active_projectile_IONCannon[i] == null) { continue; }
            if (list_active_projectile_IONCannon[i].isDestroyed) { continue; }

            remove_collision_between_colliders(list_collider2D_projectile_to_remove_collision_on, list_active_projectile_IONCannon[i].getProjectileBase().Get_List_ProjectileColliders());
        }
    }

    private static void remove_projectile_collision_on_ALL_ChargedLaserBeam_projectiles(List<Collider2D> list_collider2D_projectile_to_remove_collision_on)
    {
        for (int i = 0; i < list_active_projectile_ChargedLaserBeam.Count; i++)
        {
            if (list_active_projectile_ChargedLaserBeam[i] == null) { continue; }
            if (list_active_projectile_ChargedLaserBeam[i].isDestroyed) { continue; }

            remove_collision_between_colliders(list_collider2D_projectile_to_remove_collision_on, list_active_projectile_ChargedLaserBeam[i].getProjectileBase().Get_List_ProjectileColliders());
        }
    }

    private static void remove_projectile_collision_on_ALL_BlackHoleBomb_projectiles(List<Collider2D> list_collider2D_projectile_to_remove_collision_on)
    {
        for (int i = 0; i < list_active_projectile_BlackHoleBomb.Count; i++)
        {
            if (list_active_projectile_BlackHoleBomb[i] == null) { continue; }
            if (list_active_projectile_BlackHoleBomb[i].isDestroyed) { continue; }

            remove_collision_between_colliders(list_collider2D_projectile_to_remove_collision_on, list_active_projectile_BlackHoleBomb[i].getProjectileBase().Get_List_ProjectileColliders());
        }
    }

    private static void remove_projectile_collision_on_ALL_GrapplingHook_projectiles(List<Collider2D> list_collider2D_projectile_to_remove_collision_on)
    {
        for (int i = 0; i < list_active_projectile_GrapplingHook.Count; i++)
        {
            if (list_active_projectile_GrapplingHook[i] == null) { continue; }
            if (list_active_projectile_GrapplingHook[i].isDestroyed) { continue; }

            remove_collision_between_colliders(list_collider2D_projectile_to_remove_collision_on, list_active_projectile_GrapplingHook[i].getProjectileBase().Get_List_ProjectileColliders());
        }
    }

    /// <summary>
    /// Mines are one category but two lists, so this helper walks the HE list and then the ION list
    /// with the same filtering.
    /// </summary>
    private static void remove_projectile_collision_on_ALL_MineDeployer_HE_and_ION_Mine_projectiles(List<Collider2D> list_collider2D_projectile_to_remove_collision_on)
    {
        for (int i = 0; i < list_active_projectile_MineDeployer_HE.Count; i++)
        {
            if (list_active_projectile_MineDeployer_HE[i] == null){continue;}
            if (list_active_projectile_MineDeployer_HE[i].isDestroyed) { continue; }

            remove_collision_between_colliders(list_collider2D_projectile_to_remove_collision_on, list_active_projectile_MineDeployer_HE[i].getProjectileBase().Get_List_ProjectileColliders());
        }

        // ION mines get the same null and isDestroyed filtering as the HE loop above.
        for (int i = 0; i < list_active_projectile_MineDeployer_ION.Count; i++)
        {
            if (list_active_projectile_MineDeployer_ION[i] == null){continue;}
            if (list_active_projectile_MineDeployer_ION[i].isDestroyed) { continue; }

            remove_collision_between_colliders(list_collider2D_projectile_to_remove_collision_on, list_active_projectile_MineDeployer_ION[i].getProjectileBase().Get_List_ProjectileColliders());
        }
    }

    private static void remove_projectile_collision_on_ALL_FlakCannon_projectiles(List<Collider2D> list_collider2D_projectile_to_remove_collision_on)
    {
        for (int i = 0; i < list_active_projectile_FlakCannon.Count; i++)
        {
            if (list_active_projectile_FlakCannon[i] == null) { continue; }
            if (list_active_projectile_FlakCannon[i].isDestroyed) { continue; }

            remove_collision_between_colliders(list_collider2D_projectile_to_remove_collision_on, list_active_projectile_FlakCannon[i].getProjectileBase().Get_List_ProjectileColliders());
        }
    }

    private static void remove_projectile_collision_on_ALL_FlakCannonFragment_projectiles(List<Collider2D> list_collider2D_projectile_to_remove_collision_on)
    {
        for (int i = 0; i < list_active_projectile_FlakCannonFragment.Count; i++)
        {
            if (list_active_projectile_FlakCannonFragment[i] == null) { continue; }
            if (list_active_projectile_FlakCannonFragment[i].isDestroyed) { continue; }

            remove_collision_between_colliders(list_collider2D_projectile_to_remove_collision_on, list_active_projectile_FlakCannonFragment[i].getProjectileBase().Get_List_ProjectileColliders());
        }
    }

    /// <summary>
    /// Takes the full cross product: with 2 colliders on the newcomer and 3 on the target, 6
    /// IgnoreCollision calls are made. Each call sets ignoring to true for that one pair, and
    /// nothing in this class ever sets it back to false.
    /// </summary>
    private static void remove_collision_between_colliders(List<Collider2D> list_collider2D_projectile_to_remove_collision_on, List<Collider2D> list_collider2D_projectile_target)
    {
        for (int i = 0; i < list_collider2D_projectile_to_remove_collision_on.Count; i++)
        {
            for (int j = 0; j < list_collider2D_projectile_target.Count; j++)
            {
                // Physics2D.IgnoreCollision acts on a single pair of colliders rather than on
                // layers, so it applies whatever layer setLayerIDToProjectileGameObject assigned.
                Physics2D.IgnoreCollision(list_collider2D_projectile_to_remove_collision_on[i], list_collider2D_projectile_target[j], true);
            }
        }
    }

    /// <summary>
    /// Symmetric lookup over the nine projectile categories: each pair is listed in both argument
    /// orders with the same result, so the newcomer can be either argument. True keeps the two
    /// types colliding; false makes remove_collision_against_other_projectiles ignore them. On the
    /// diagonal, missiles, ION shots, black hole bombs, mines and flak shells collide with their
    /// own kind, while burst lasers, charged beams, grappling hooks and fragments do not. The final
    /// else returns false for any enum value outside these nine. Example: (FlakCannon,
    /// FlakCannonFragment) returns false, so fragments pass through live flak shells.
    /// </summary>
    private static bool is_enable_collision_between_two_projectile_types(Enum_ProjectileType projectileType1, Enum_ProjectileType projectileType2)
    {
        // burst laser collision matrix
        if ( projectileType1 == Enum_ProjectileType.BurstLaser && projectileType2 == Enum_ProjectileType.BurstLaser ){ return false; }
        else if (projectileType1 == Enum_ProjectileType.BurstLaser && projectileType2 == Enum_ProjectileType.MissileLauncher){ return false; }        
        else if (projectileType1 == Enum_ProjectileType.MissileLauncher && projectileType2 == Enum_ProjectileType.BurstLaser) { return false; }
        else if (projectileType1 == Enum_ProjectileType.BurstLaser && projectileType2 == Enum_ProjectileType.IONCannon){ return false; }
        else if (projectileType1 == Enum_ProjectileType.IONCannon && projectileType2 == Enum_ProjectileType.BurstLaser){ return false; }
        else if (projectileType1 == Enum_ProjectileType.BurstLaser && projectileType2 == Enum_ProjectileType.ChargedLaserBeam){ return true; }
        else if (projectileType1 == Enum_ProjectileType.ChargedLaserBeam && projectileType2 == Enum_ProjectileType.BurstLaser) { return true; }
        else if (projectileType1 == Enum_ProjectileType.BurstLaser && projectileType2 == Enum_ProjectileType.BlackHoleBomb) { return true; }
        else if (projectileType1 == Enum_ProjectileType.BlackHoleBomb && projectileType2 == Enum_ProjectileType.BurstLaser){ return true; }
        else if (projectileType1 == Enum_ProjectileType.BurstLaser && projectileType2 == Enum_ProjectileType.GrapplingHook){ return false; }
        else if (projectileType1 == Enum_ProjectileType.GrapplingHook && projectileType2 == Enum_ProjectileType.BurstLaser){ return false; }
        else if (projectileType1 == Enum_ProjectileType.BurstLaser && projectileType2 == Enum_ProjectileType.MineDeployerMine){ return true; }
        else if (projectileType1 == Enum_ProjectileType.MineDeployerMine && projectileType2 == Enum_ProjectileType.BurstLaser){ return true; }
        else if (projectileType1 == Enum_ProjectileType.BurstLaser && projectileType2 == Enum_ProjectileType.FlakCannon){ return false; }
        else if (projectileType1 == Enum_ProjectileType.FlakCannon && projectileType2 == Enum_ProjectileType.BurstLaser){ return false; }
        else if (projectileType1 == Enum_ProjectileType.BurstLaser && projectileType2 == Enum_ProjectileType.FlakCannonFragment){ return false; }
        else if (projectileType1 == Enum_ProjectileType.FlakCannonFragment && projectileType2 == Enum_ProjectileType.BurstLaser) { return false; }

        // missile launcher collision matrix
        else if (projectileType1 == Enum_ProjectileType.MissileLauncher && projectileType2 == Enum_ProjectileType.MissileLauncher){ return true; }
        else if (projectileType1 == Enum_ProjectileType.MissileLauncher && projectileType2 == Enum_ProjectileType.IONCannon){ return false; }
        else if (projectileType1 == Enum_ProjectileType.IONCannon && projectileType2 == Enum_ProjectileType.MissileLauncher){ return false; }
        else if (projectileType1 == Enum_ProjectileType.MissileLauncher && projectileType2 == Enum_ProjectileType.ChargedLaserBeam){ return true; }
        else if (projectileType1 == Enum_ProjectileType.ChargedLaserBeam && projectileType2 == Enum_ProjectileType.MissileLauncher) { return true; }
        else if (projectileType1 == Enum_ProjectileType.MissileLauncher && projectileType2 == Enum_ProjectileType.BlackHoleBomb) { return true; }
        else if (projectileType1 == Enum_ProjectileType.BlackHoleBomb && projectileType2 == Enum_ProjectileType.MissileLauncher){ return true; }
        else if (projectileType1 == Enum_ProjectileType.MissileLauncher && projectileType2 == Enum_ProjectileType.GrapplingHook){ return false; }
        else if (projectileType1 == Enum_ProjectileType.GrapplingHook && projectileType2 == Enum_ProjectileType.MissileLauncher){ return false; }
        else if (projectileType1 == Enum_ProjectileType.MissileLauncher && projectileType2 == Enum_ProjectileType.MineDeployerMine){ return true; }
        else if (projectileType1 == Enum_ProjectileType.MineDeployerMine && projectileType2 == Enum_ProjectileType.MissileLauncher){ return true; }
        else if (projectileType1 == Enum_ProjectileType.MissileLauncher && projectileType2 == Enum_ProjectileType.FlakCannon){ return false; }
        else if (projectileType1 == Enum_ProjectileType.FlakCannon && projectileType2 == Enum_ProjectileType.MissileLauncher){ return false; }
        else if (projectileType1 == Enum_ProjectileType.MissileLauncher && projectileType2 == Enum_ProjectileType.FlakCannonFragment){ return false; }
        else if (projectileType1 == Enum_ProjectileType.FlakCannonFragment && projectileType2 == Enum_ProjectileType.MissileLauncher){ return false; }

        // ION Cannon collision matrix
        else if (projectileType1 == Enum_ProjectileType.IONCannon && projectileType2 == Enum_ProjectileType.IONCannon){ return true; }
        else if (projectileType1 == Enum_ProjectileType.IONCannon && projectileType2 == Enum_ProjectileType.ChargedLaserBeam){ return true; }
        else if (projectileType1 == Enum_ProjectileType.ChargedLaserBeam && projectileType2 == Enum_ProjectileType.IONCannon){ return true; }
        else if (projectileType1 == Enum_ProjectileType.IONCannon && projectileType2 == Enum_ProjectileType.BlackHoleBomb){ return true; }
        else if (projectileType1 == Enum_ProjectileType.BlackHoleBomb && projectileType2 == Enum_ProjectileType.IONCannon){ return true; }
        else if (projectileType1 == Enum_ProjectileType.IONCannon && projectileType2 == Enum_ProjectileType.GrapplingHook){ return false; }
        else if (projectileType1 == Enum_ProjectileType.GrapplingHook && projectileType2 == Enum_ProjectileType.IONCannon){ return false; }
        else if (projectileType1 == Enum_ProjectileType.IONCannon && projectileType2 == Enum_ProjectileType.MineDeployerMine){ return true; }
        else if (projectileType1 == Enum_ProjectileType.MineDeployerMine && projectileType2 == Enum_ProjectileType.IONCannon){ return true; }
        else if (projectileType1 == Enum_ProjectileType.IONCannon && projectileType2 == Enum_ProjectileType.FlakCannon){ return false; }
        else if (projectileType1 == Enum_ProjectileType.FlakCannon && projectileType2 == Enum_ProjectileType.IONCannon){ return false; }
        else if (projectileType1 == Enum_ProjectileType.IONCannon && projectileType2 == Enum_ProjectileType.FlakCannonFragment){ return false; }
        else if (projectileType1 == Enum_ProjectileType.FlakCannonFragment && projectileType2 == Enum_ProjectileType.IONCannon) { return false; }


        // charged laser beam collision matrix
        else if (projectileType1 == Enum_ProjectileType.ChargedLaserBeam && projectileType2 == Enum_ProjectileType.ChargedLaserBeam){ return false; }
        else if (projectileType1 == Enum_ProjectileType.ChargedLaserBeam && projectileType2 == Enum_ProjectileType.BlackHoleBomb){ return false; }
        else if (projectileType1 == Enum_ProjectileType.BlackHoleBomb && projectileType2 == Enum_ProjectileType.ChargedLaserBeam){ return false; }
        else if (projectileType1 == Enum_ProjectileType.ChargedLaserBeam && projectileType2 == Enum_ProjectileType.GrapplingHook){ return false; }
        else if (projectileType1 == Enum_ProjectileType.GrapplingHook && projectileType2 == Enum_ProjectileType.ChargedLaserBeam){ return false; }
        else if (projectileType1 == Enum_ProjectileType.ChargedLaserBeam && projectileType2 == Enum_ProjectileType.MineDeployerMine){ return true; }
        else if (projectileType1 == Enum_ProjectileType.MineDeployerMine && projectileType2 == Enum_ProjectileType.ChargedLaserBeam){ return true; }
        else if (projectileType1 == Enum_ProjectileType.ChargedLaserBeam && projectileType2 == Enum_ProjectileType.FlakCannon){ return true; }
        else if (projectileType1 == Enum_ProjectileType.FlakCannon && projectileType2 == Enum_ProjectileType.ChargedLaserBeam){ return true; }
        else if (projectileType1 == Enum_ProjectileType.ChargedLaserBeam && projectileType2 == Enum_ProjectileType.FlakCannonFragment){ return true; }
        else if (projectileType1 == Enum_ProjectileType.FlakCannonFragment && projectileType2 == Enum_ProjectileType.ChargedLaserBeam) { return true; }

        // black hole bomb collision matrix
        else if (projectileType1 == Enum_ProjectileType.BlackHoleBomb && projectileType2 == Enum_ProjectileType.BlackHoleBomb){ return true; }
        else if (projectileType1 == Enum_ProjectileType.BlackHoleBomb && projectileType2 == Enum_ProjectileType.GrapplingHook){ return true; }
        else if (projectileType1 == Enum_ProjectileType.GrapplingHook && projectileType2 == Enum_ProjectileType.BlackHoleBomb){ return true; }
        else if (projectileType1 == Enum_ProjectileType.BlackHoleBomb && projectileType2 == Enum_ProjectileType.MineDeployerMine){ return true; }
        else if (projectileType1 == Enum_ProjectileType.MineDeployerMine && projectileType2 == Enum_ProjectileType.BlackHoleBomb){ return true; }
        else if (projectileType1 == Enum_ProjectileType.BlackHoleBomb && projectileType2 == Enum_ProjectileType.FlakCannon){ return true; }
        else if (projectileType1 == Enum_ProjectileType.FlakCannon && projectileType2 == Enum_ProjectileType.BlackHoleBomb){ return true; }
        else if (projectileType1 == Enum_ProjectileType.BlackHoleBomb && projectileType2 == Enum_ProjectileType.FlakCannonFragment){ return true; }
        else if (projectileType1 == Enum_ProjectileType.FlakCannonFragment && projectileType2 == Enum_ProjectileType.BlackHoleBomb) { return true; }


        // grappling hook collision matrix
        else if (projectileType1 == Enum_ProjectileType.GrapplingHook && projectileType2 == Enum_ProjectileType.GrapplingHook){ return false; }
        else if (projectileType1 == Enum_ProjectileType.GrapplingHook && projectileType2 == Enum_ProjectileType.MineDeployerMine){ return true; }
        else if (projectileType1 == Enum_ProjectileType.MineDeployerMine && projectileType2 == Enum_ProjectileType.GrapplingHook){ return true; }
        else if (projectileType1 == Enum_ProjectileType.GrapplingHook && projectileType2 == Enum_ProjectileType.FlakCannon){ return false; }
        else if (projectileType1 == Enum_ProjectileType.FlakCannon && projectileType2 == Enum_ProjectileType.GrapplingHook){ return false; }
        else if (projectileType1 == Enum_ProjectileType.GrapplingHook && projectileType2 == Enum_ProjectileType.FlakCannonFragment){ return false; }
        else if (projectileType1 == Enum_ProjectileType.FlakCannonFragment && projectileType2 == Enum_ProjectileType.GrapplingHook) { return false; }


        // mine collision matrix
        else if (projectileType1 == Enum_ProjectileType.MineDeployerMine && projectileType2 == Enum_ProjectileType.MineDeployerMine){ return true; }
        else if (projectileType1 == Enum_ProjectileType.MineDeployerMine && projectileType2 == Enum_ProjectileType.FlakCannon){ return true; }
        else if (projectileType1 == Enum_ProjectileType.FlakCannon && projectileType2 == Enum_ProjectileType.MineDeployerMine){ return true; }
        else if (projectileType1 == Enum_ProjectileType.MineDeployerMine && projectileType2 == Enum_ProjectileType.FlakCannonFragment){ return true; }
        else if (projectileType1 == Enum_ProjectileType.FlakCannonFragment && projectileType2 == Enum_ProjectileType.MineDeployerMine){ return true; }

        // Flak Cannon collision matrix
        else if (projectileType1 == Enum_ProjectileType.FlakCannon && projectileType2 == Enum_ProjectileType.FlakCannon){ return true; }
        else if (projectileType1 == Enum_ProjectileType.FlakCannon && projectileType2 == Enum_ProjectileType.FlakCannonFragment){ return false; }
        else if (projectileType1 == Enum_ProjectileType.FlakCannonFragment && projectileType2 == Enum_ProjectileType.FlakCannon){ return false; }
        else if (projectileType1 == Enum_ProjectileType.FlakCannonFragment && projectileType2 == Enum_ProjectileType.FlakCannonFragment) { return false; }

        else { return false; }
    }

}
