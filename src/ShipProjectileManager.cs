/*
 * Keeps the projectiles one ship has fired in one list per weapon type and enforces per-ship caps
 * for weapons that deploy a limited number of projectiles, such as mines. On the server, each add
 * method first tells physics to ignore collisions between the new projectile and the ship's other
 * live projectiles of that type, then appends it, so index 0 holds the oldest. Adds and removes
 * then call do_when_adding_projectiles or do_when_removing_projectiles. For capped weapons, these
 * recompute the cap from the ship's weapon fixtures, trim the oldest mines on the server, and
 * refresh the weapons-bar count for the local player's ship. The caps are kept in a dictionary
 * keyed by weapon ID, which init seeds and the update methods rewrite.
 */
using Mirror;
using System.Collections.Generic;
using UnityEngine;


public class ShipProjectileManager
{
    /// <summary>
    /// Used only to reach the owning ship, its player and its main body's weapon fixtures when
    /// checking ownership and summing caps.
    /// </summary>
    private ShipWeaponManager shipWeaponManager;
    private List<Projectile_LaserGun> list_projectiesOwnedByShip_BurstLaser;
    private List<Projectile_Missile> list_projectiesOwnedByShip_MissileLauncher;
    private List<Projectile_IONCannon> list_projectiesOwnedByShip_IONCannon;
    private List<Projectile_ChargedLaserBeam> list_projectiesOwnedByShip_ChargedLaserBeam;
    private List<Projectile_BlackHoleBomb> list_projectiesOwnedByShip_BlackHoleBomb;
    private List<Projectile_GrapplingHook> list_projectiesOwnedByShip_GrapplingHook;
    /// <summary>
    /// The HE and ION mine lists share a projectile type, so only the weapon ID passed along with
    /// them keeps their caps apart.
    /// </summary>
    private List<Projectile_MineDeployer> list_projectiesOwnedByShip_MineDeployer_HE;
    private List<Projectile_MineDeployer> list_projectiesOwnedByShip_MineDeployer_ION;
    private List<Projectile_FlakCannon> list_projectiesOwnedByShip_FlakCannon;

    //Used for projectile deployment type weapons (mines, etc)
    //For max_num_of_mines, gets calculated from number of weapons of the same type
    private Dictionary<short, int> dictionary_WeaponID_max_number_of_projectile_deployments_for_this_ship;



    /// <summary>
    /// Stores the weapon manager for later lookups and builds all lists and the cap dictionary at
    /// once. Nothing is read from the ship yet, so every cap starts at 0 until the first recount.
    /// </summary>
    public ShipProjectileManager(ShipWeaponManager shipWeaponManager)
    {
        this.shipWeaponManager = shipWeaponManager;
        init();
    }
    private void init()
    {
        list_projectiesOwnedByShip_BurstLaser = new List<Projectile_LaserGun>();
        list_projectiesOwnedByShip_MissileLauncher = new List<Projectile_Missile>();
        list_projectiesOwnedByShip_IONCannon = new List<Projectile_IONCannon>();
        list_projectiesOwnedByShip_ChargedLaserBeam = new List<Projectile_ChargedLaserBeam>();
        list_projectiesOwnedByShip_BlackHoleBomb = new List<Projectile_BlackHoleBomb>();
        list_projectiesOwnedByShip_GrapplingHook = new List<Projectile_GrapplingHook>();
        list_projectiesOwnedByShip_MineDeployer_HE = new List<Projectile_MineDeployer>();
        list_projectiesOwnedByShip_MineDeployer_ION = new List<Projectile_MineDeployer>();
        list_projectiesOwnedByShip_FlakCannon = new List<Projectile_FlakCannon>();

        // Seeds one entry at 0 for each weapon whose per-weapon deployment limit is positive. Only
        // these IDs are capped, and the ContainsKey checks below skip every other ID.
        // Dictionary.Add throws if list_All_weapon_IDs repeats an ID.
        dictionary_WeaponID_max_number_of_projectile_deployments_for_this_ship = new Dictionary<short, int>();
        for (int i = 0; i < FinalSettings.list_All_weapon_IDs.Count; i++)
        {
            if (StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(FinalSettings.list_All_weapon_IDs[i]).max_number_of_projectiles_deployed_per_weapon.value > 0)
            {
                dictionary_WeaponID_max_number_of_projectile_deployments_for_this_ship.Add((short)FinalSettings.list_All_weapon_IDs[i], 0);
            }
        }
    }




    /// <summary>
    /// The ignore loop runs before Add, so the new projectile is never paired with itself. The loop
    /// runs only when a server is active; clients just record the projectile.
    /// </summary>
    public void addProjectile_BurstLaser(Projectile_LaserGun projectile)
    {
        if (NetworkServer.active)
        {
            for (int i = 0; i < list_projectiesOwnedByShip_BurstLaser.Count; i++)
            {
                // A null entry would throw on GetComponent, and destroyed entries are left out.
                // Neither kind is pruned from the list here.
                if (list_projectiesOwnedByShip_BurstLaser[i] != null && !list_projectiesOwnedByShip_BurstLaser[i].isDestroyed)
                {
                    Physics2D.IgnoreCollision(list_projectiesOwnedByShip_BurstLaser[i].GetComponent<Collider2D>(), projectile.GetComponent<Collider2D>(), true);
                }
            }
        }

        list_projectiesOwnedByShip_BurstLaser.Add(projectile);

        do_when_adding_projectiles(FinalSettings.weapon_LaserGun_itemID);
    }
    /// <summary>
    /// List.Remove drops the first matching reference and does nothing if it is absent. Removing
    /// twice leaves the list unchanged, though the cap and UI refresh still run.
    /// </summary>
    public void remove_Projectile_BurstLaser(Projectile_LaserGun projectile)
    {
        list_projectiesOwnedByShip_BurstLaser.Remove(projectile);

        do_when_removing_projectiles(FinalSettings.weapon_LaserGun_itemID);
    }
    /// <summary>
    /// Returns the list itself rather than a copy, so changes made by callers alter this manager's
    /// state.
    /// </summary>
    public List<Projectile_LaserGun> Get_list_projectiesOwnedByShip_BurstLaser()
    {
        return list_projectiesOwnedByShip_BurstLaser;
    }


    /// <summary>
    /// Follows the burst laser pattern, but four IgnoreCollision calls per older missile cover
    /// every pairing of root and child colliders between it and the new one. A missile prefab
    /// without a child 0 would make GetChild throw.
    /// </summary>
    public void addProjectile_Missile(Projectile_Missile projectile)
    {
        if (NetworkServer.active)
        {
            for (int i = 0; i < list_projectiesOwnedByShip_MissileLauncher.Count; i++)
            {
                if (list_projectiesOwnedByShip_MissileLauncher[i] != null && !list_projectiesOwnedByShip_MissileLauncher[i].isDestroyed)
                {
                    Physics2D.IgnoreCollision(list_projectiesOwnedByShip_MissileLauncher[i].GetComponent<Collider2D>(), projectile.GetComponent<Collider2D>(), true);

                    //Child 0 of the missile prefab holds a second collider
                    Physics2D.IgnoreCollision(list_projectiesOwnedByShip_MissileLauncher[i].GetComponent<Collider2D>(), projectile.transform.GetChild(0).GetComponent<Collider2D>(), true);
                    Physics2D.IgnoreCollision(list_projectiesOwnedByShip_MissileLauncher[i].transform.GetChild(0).GetComponent<Collider2D>(), projectile.GetComponent<Collider2D>(), true);
                    Physics2D.IgnoreCollision(list_projectiesOwnedByShip_MissileLauncher[i].transform.GetChild(0).GetComponent<Collider2D>(), projectile.transform.GetChild(0).GetComponent<Collider2D>(), true);
                }
            }
        }

        list_projectiesOwnedByShip_MissileLauncher.Add(projectile);

        do_when_adding_projectiles(FinalSettings.weapon_MissileLauncher_itemID);
    }
    public void remove_Projectile_Missile(Projectile_Missile projectile)
    {
        list_projectiesOwnedByShip_MissileLauncher.Remove(projectile);

        do_when_removing_projectiles(FinalSettings.weapon_MissileLauncher_itemID);
    }
    public List<Projectile_Missile> Get_list_projectiesOwnedByShip_Missile()
    {
        return list_projectiesOwnedByShip_MissileLauncher;
    }


    public void addProjectile_IONCannon(Projectile_IONCannon projectile)
    {
        if (NetworkServer.active)
        {
            for (int i = 0; i < list_projectiesOwnedByShip_IONCannon.Count; i++)
            {
                if (list_projectiesOwnedByShip_IONCannon[i] != null && !list_projectiesOwnedByShip_IONCannon[i].isDestroyed)
                {
                    Physics2D.IgnoreCollision(list_projectiesOwnedByShip_IONCannon[i].GetComponent<Collider2D>(), projectile.GetComponent<Collider2D>(), true);
                }
            }
        }

        list_projectiesOwnedByShip_IONCannon.Add(projectile);

        do_when_adding_projectiles(FinalSettings.weapon_IONCannon_itemID);
    }
    public void remove_Projectile_IONCannon(Projectile_IONCannon projectile)
    {
        list_projectiesOwnedByShip_IONCannon.Remove(projectile);

        do_when_removing_projectiles(FinalSettings.weapon_IONCannon_itemID);
    }
    public List<Projectile_IONCannon> Get_list_projectiesOwnedByShip_IONCannon()
    {
        return list_projectiesOwnedByShip_IONCannon;
    }


    /// <summary>
    /// Unlike most weapons here, charged beams get no IgnoreCollision setup. They are only recorded
    /// and passed on to the cap and UI refresh.
    /// </summary>
    public void addProjectile_ChargedLaserBeam(Projectile_ChargedLaserBeam projectile)
    {
        list_projectiesOwnedByShip_ChargedLaserBeam.Add(projectile);

        do_when_adding_projectiles(FinalSettings.weapon_super_chargedLaserBeam_itemID);
    }
    public void remove_Projectile_ChargedLaserBeam(Projectile_ChargedLaserBeam projectile)
    {
        list_projectiesOwnedByShip_ChargedLaserBeam.Remove(projectile);

        do_when_removing_projectiles(FinalSettings.weapon_super_chargedLaserBeam_itemID);
    }
    public List<Projectile_ChargedLaserBeam> Get_list_projectiesOwnedByShip_ChargedLaserBeam()
    {
        return list_projectiesOwnedByShip_ChargedLaserBeam;
    }


    public void addProjectile_BlackHoleBomb(Projectile_BlackHoleBomb projectile)
    {
        if (NetworkServer.active)
        {
            for (int i = 0; i < list_projectiesOwnedByShip_BlackHoleBomb.Count; i++)
            {
                if (list_projectiesOwnedByShip_BlackHoleBomb[i] != null && !list_projectiesOwnedByShip_BlackHoleBomb[i].isDestroyed)
                {
                    Physics2D.IgnoreCollision(list_projectiesOwnedByShip_BlackHoleBomb[i].GetComponent<Collider2D>(), projectile.GetComponent<Collider2D>(), true);
                }
            }
        }

        list_projectiesOwnedByShip_BlackHoleBomb.Add(projectile);

        do_when_adding_projectiles(FinalSettings.weapon_BlackHoleBomb_itemID);
    }
    public void remove_Projectile_BlackHoleBomb(Projectile_BlackHoleBomb projectile)
    {
        list_projectiesOwnedByShip_BlackHoleBomb.Remove(projectile);

        do_when_removing_projectiles(FinalSettings.weapon_BlackHoleBomb_itemID);
    }
    public List<Projectile_BlackHoleBomb> Get_list_projectiesOwnedByShip_BlackHoleBomb()
    {
        return list_projectiesOwnedByShip_BlackHoleBomb;
    }


    public void addProjectile_GrapplingHook(Projectile_GrapplingHook projectile)
    {
        if (NetworkServer.active)
        {
            for (int i = 0; i < list_projectiesOwnedByShip_GrapplingHook.Count; i++)
            {
                if (list_projectiesOwnedByShip_GrapplingHook[i] != null && !list_projectiesOwnedByShip_GrapplingHook[i].isDestroyed)
                {
                    Physics2D.IgnoreCollision(list_projectiesOwnedByShip_GrapplingHook[i].GetComponent<Collider2D>(), projectile.GetComponent<Collider2D>(), true);
                }
            }
        }

        list_projectiesOwnedByShip_GrapplingHook.Add(projectile);

        do_when_adding_projectiles(FinalSettings.weapon_GrapplingHook_itemID);
    }
    public void remove_Projectile_GrapplingHook(Projectile_GrapplingHook projectile)
    {
        list_projectiesOwnedByShip_GrapplingHook.Remove(projectile);

        do_when_removing_projectiles(FinalSettings.weapon_GrapplingHook_itemID);
    }
    public List<Projectile_GrapplingHook> Get_list_projectiesOwnedByShip_GrapplingHook()
    {
        return list_projectiesOwnedByShip_GrapplingHook;
    }


    /// <summary>
    /// Mines get no collision setup. Appending puts the newest mine at the end, so index 0 is the
    /// oldest, which the trim loop destroys first. On the server, do_when_adding_projectiles then
    /// trims, and the count it compares already includes this mine.
    /// </summary>
    public void addProjectile_MineDeployer_HE(Projectile_MineDeployer projectile)
    {
        list_projectiesOwnedByShip_MineDeployer_HE.Add(projectile);
        do_when_adding_projectiles(FinalSettings.weapon_MineDeployer_HE_itemID);
    }
    public void remove_Projectile_MineDeployer_HE(Projectile_MineDeployer projectile)
    {
        list_projectiesOwnedByShip_MineDeployer_HE.Remove(projectile);
        do_when_removing_projectiles(FinalSettings.weapon_MineDeployer_HE_itemID);
    }
    public List<Projectile_MineDeployer> Get_list_projectiesOwnedByShip_MineDeployer_HE()
    {
        return list_projectiesOwnedByShip_MineDeployer_HE;
    }


    /// <summary>
    /// Shares the mine projectile type with HE but has its own list and weapon ID, so HE and ION
    /// caps are counted and trimmed separately.
    /// </summary>
    public void addProjectile_MineDeployer_ION(Projectile_MineDeployer projectile)
    {
        list_projectiesOwnedByShip_MineDeployer_ION.Add(projectile);
        do_when_adding_projectiles(FinalSettings.weapon_MineDeployer_ION_itemID);
    }
    public void remove_Projectile_MineDeployer_ION(Projectile_MineDeployer projectile)
    {
        list_projectiesOwnedByShip_MineDeployer_ION.Remove(projectile);
        do_when_removing_projectiles(FinalSettings.weapon_MineDeployer_ION_itemID);
    }
    public List<Projectile_MineDeployer> Get_list_projectiesOwnedByShip_MineDeployer_ION()
    {
        return list_projectiesOwnedByShip_MineDeployer_ION;
    }

    public void addProjectile_FlakCannon(Projectile_FlakCannon projectile)
    {
        if (NetworkServer.active)
        {
            for (int i = 0; i < list_projectiesOwnedByShip_FlakCannon.Count; i++)
            {
                if (list_projectiesOwnedByShip_FlakCannon[i] != null && !list_projectiesOwnedByShip_FlakCannon[i].isDestroyed)
                {
                    Physics2D.IgnoreCollision(list_projectiesOwnedByShip_FlakCannon[i].GetComponent<Collider2D>(), projectile.GetComponent<Collider2D>(), true);
                }
            }
        }

        list_projectiesOwnedByShip_FlakCannon.Add(projectile);

        do_when_adding_projectiles(FinalSettings.weapon_FlakCannon_itemID);
    }
    public void remove_Projectile_FlakCannon(Projectile_FlakCannon projectile)
    {
        list_projectiesOwnedByShip_FlakCannon.Remove(projectile);

        do_when_removing_projectiles(FinalSettings.weapon_FlakCannon_itemID);
    }
    public List<Projectile_FlakCannon> Get_list_projectiesOwnedByShip_FlakCannon()
    {
        return list_projectiesOwnedByShip_FlakCannon;
    }



    /// <summary>
    /// Acts only for capped weapons. The server first recounts the cap and trims excess
    /// projectiles. The UI refresh then runs with force false, because on the server the cap was
    /// just recounted and on clients the refresh recounts it anyway.
    /// </summary>
    private void do_when_adding_projectiles(short weaponID)
    {
        if (StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponID).max_number_of_projectiles_deployed_per_weapon.value > 0)
        {
            if (NetworkServer.active)
            {
                //SERVER
                Check_max_number_of_projectiles_deployed_and_destroy_oldest_SERVER_ONLY(weaponID);
            }

            //Update sprite to reflect changes in max num of mines
            Update_max_number_of_projectiles_deployed_and_update_text(weaponID, false);
        }
    }
    /// <summary>
    /// Removal never trims; it only refreshes. Passing force true makes the refresh recount the cap
    /// even on the server, where no trim call has just done it.
    /// </summary>
    private void do_when_removing_projectiles(short weaponID)
    {
        if (StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponID).max_number_of_projectiles_deployed_per_weapon.value > 0)
        {
            //Update sprite to reflect changes in max num of mines
            Update_max_number_of_projectiles_deployed_and_update_text(weaponID, true);
        }
    }


    //SERVER ONLY 
    //Checks the maxiumum (weapon) number of projectiles deployed and destroys the oldest if at maximum
    //For instance if only 1 mine per weapon allowed, and mine A is lain first, and then mine B is lain, mine A will be destructed
    [Server]
    public void Check_max_number_of_projectiles_deployed_and_destroy_oldest_SERVER_ONLY(short weaponID_to_check)
    {
        // Logs and returns when no server is running, so a client call neither recounts nor
        // destroys anything.
        if (!NetworkServer.active)
        {
            Debug.LogWarning("[Server] function 'System.Void ShipProjectileManager::Check_max_number_of_projectiles_deployed_and_destroy_oldest_SERVER_ONLY(System.Int16)' called when server was not active");
            return;
        }

        // The cap is recomputed before trimming so that a weapon fixture lost or swapped since the
        // last count is reflected. Example: two HE deployers at 2 each give a cap of 4; after one
        // is destroyed, the recount gives 2 and the trim below removes mines until 2 remain.
        Update_max_number_of_projectiles_deployments_count(weaponID_to_check);
        Check_max_number_of_Projectiles_deployed_and_destroy_oldest_SERVER_ONLY(weaponID_to_check);
    }
    [Server]
    public void Check_max_number_of_Projectiles_deployed_and_destroy_oldest_SERVER_ONLY(short weaponID)
    {
        if (!NetworkServer.active)
        {
            Debug.LogWarning("[Server] function 'System.Void ShipProjectileManager::Check_max_number_of_Projectiles_deployed_and_destroy_oldest_SERVER_ONLY(System.Int16)' called when server was not active");
            return;
        }


        // Only the HE and ION mine lists are trimmed; any other weapon ID, even one with a cap
        // entry, passes through untouched. The dictionary indexer throws if the mine ID has no
        // entry. do_when_adding_projectiles calls here only when the per-weapon limit is positive,
        // which is exactly when init created that entry.
        if (weaponID == FinalSettings.weapon_MineDeployer_HE_itemID)
        {
            // Each pass must shrink the list. A null or destroyed head is logged and dropped
            // directly, while a live head is handed to destroyProjectile. The loop therefore ends
            // only if that call removes the mine from this list, or marks it destroyed so the next
            // pass drops it.
            while (Get_list_projectiesOwnedByShip_MineDeployer_HE().Count > dictionary_WeaponID_max_number_of_projectile_deployments_for_this_ship[weaponID])
            {
                if (Get_list_projectiesOwnedByShip_MineDeployer_HE()[0] == null || Get_list_projectiesOwnedByShip_MineDeployer_HE()[0].isDestroyed)
                {
                    Debug.LogError("Check_max_number_of_MineDeployer_HE_Mines_deployed_and_destroy_oldest: " +
                        (Get_list_projectiesOwnedByShip_MineDeployer_HE()[0] == null).ToString() + ", " +
                        (Get_list_projectiesOwnedByShip_MineDeployer_HE()[0] == null ? "null" : Get_list_projectiesOwnedByShip_MineDeployer_HE()[0].isDestroyed.ToString()));
                    Get_list_projectiesOwnedByShip_MineDeployer_HE().RemoveAt(0);
                    continue;
                }

                Get_list_projectiesOwnedByShip_MineDeployer_HE()[0].destroyProjectile(Enum_Projectile_MineDeployerMine_DestroyType.Too_many_mines_fade_out);
            }
        }
        else if (weaponID == FinalSettings.weapon_MineDeployer_ION_itemID)
        {
            // This branch mirrors the HE loop on the ION list and its own cap.
            while (Get_list_projectiesOwnedByShip_MineDeployer_ION().Count > dictionary_WeaponID_max_number_of_projectile_deployments_for_this_ship[weaponID])
            {
                if (Get_list_projectiesOwnedByShip_MineDeployer_ION()[0] == null || Get_list_projectiesOwnedByShip_MineDeployer_ION()[0].isDestroyed)
                {
                    Debug.LogError("Check_max_number_of_MineDeployer_ION_Mines_deployed_and_destroy_oldest: " +
                        (Get_list_projectiesOwnedByShip_MineDeployer_ION()[0] == null).ToString() + ", " +
                        (Get_list_projectiesOwnedByShip_MineDeployer_ION()[0] == null ? "null" : Get_list_projectiesOwnedByShip_MineDeployer_ION()[0].isDestroyed.ToString()));
                    Get_list_projectiesOwnedByShip_MineDeployer_ION().RemoveAt(0);
                    continue;
                }

                Get_list_projectiesOwnedByShip_MineDeployer_ION()[0].destroyProjectile(Enum_Projectile_MineDeployerMine_DestroyType.Too_many_mines_fade_out);
            }
        }
    }



    //Update max_number_of_projectiles_deployed in weapon group, needed to set number for mine_HE sprite,
    //Only runs for the local player's ship while it is alive
    public void Update_max_number_of_projectiles_deployed_and_update_text(short weaponID, bool is_force_Update_max_number_of_projectiles_deployments_count_as_SERVER)
    {
        // Returns early for ships not owned by the local player, so other players' ships never
        // reach the recount or the weapons bar through this path. On the server, their caps are
        // then recounted only inside the trim call.
        if (shipWeaponManager.ship.player != GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer())
            return;

        // Also returns while the local player has no active ship, or its main body or engine
        // fixture is missing or destroyed, leaving the stored cap as it was.
        if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip() == null ||
            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().mainShipBody == null || GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().mainShipBody.isDestroyed ||
            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().engineFixture == null || GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().engineFixture.shipFixture.isDestroyed)
        { return; }


        //If not weapon with a limited number of projectile deployments per ship like mine then return
        if (!dictionary_WeaponID_max_number_of_projectile_deployments_for_this_ship.ContainsKey(weaponID))
            return;

        //Update sprite.sprite to be correct
        if (!NetworkServer.active || is_force_Update_max_number_of_projectiles_deployments_count_as_SERVER)
        {
            // Clients always recount here because they never run the trim path; the server
            // recounts only when forced. Example: a host removing a mine passes true and recounts,
            // while adding passes false because the trim call has just recounted.
            Update_max_number_of_projectiles_deployments_count(weaponID);
        }

        //Update sprite text for number of mines deployed on screen, but do not update for dedicated server (graphics null reference)
        GameMaster.GM?.getGameManager()?.inGameUIManager?.getActiveWeaponsBar()?.Update_number_of_projectiles_in_weapon_group_text(weaponID);
    }
    /// <summary>
    /// Overwrites the stored cap for one weapon ID and does nothing for IDs without an entry.
    /// </summary>
    public void Update_max_number_of_projectiles_deployments_count(short weaponID)
    {
        if (!dictionary_WeaponID_max_number_of_projectile_deployments_for_this_ship.ContainsKey(weaponID))
            return;

        // Pickup weapons get exactly one per-weapon limit, not a sum over fixtures.
        if (StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponID).is_weapon_item_pickup)
        {
            dictionary_WeaponID_max_number_of_projectile_deployments_for_this_ship[weaponID] = (int)StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponID).max_number_of_projectiles_deployed_per_weapon.value;
        }
        else
        {
            //Block below used to find total sum of all (same) weapon slots. For example, two weaponslots, each with a HE mine on it.
            dictionary_WeaponID_max_number_of_projectile_deployments_for_this_ship[weaponID] = 0;
            // If any link from the weapon manager down to the fixture list is null, the method
            // returns with the cap already reset to 0. A trim run on that value removes every mine
            // of that type.
            if (shipWeaponManager == null) return;
            if (shipWeaponManager.ship == null) return;
            if (shipWeaponManager.ship.mainShipBody == null) return;
            if (shipWeaponManager.ship.mainShipBody.list_weaponFixtures_on_this_ShipBody == null) return;
            // Each fixture that is not destroyed and whose selected weapon matches adds one
            // per-weapon limit. Example: two live HE fixtures at 3 each plus one destroyed HE
            // fixture give 3 + 3 = 6.
            for (int i = 0; i < shipWeaponManager.ship.mainShipBody.list_weaponFixtures_on_this_ShipBody.Count; i++)
            {
                if (shipWeaponManager.ship.mainShipBody.list_weaponFixtures_on_this_ShipBody[i].isDestroyed)
                    continue;

                if (shipWeaponManager.ship.mainShipBody.list_weaponFixtures_on_this_ShipBody[i].shipFixture_Weapon.get_Selected_Weapon_ID() == weaponID)
                {
                    dictionary_WeaponID_max_number_of_projectile_deployments_for_this_ship[weaponID] += StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponID).max_number_of_projectiles_deployed_per_weapon.value;
                }
            }
        }
    }
    /// <summary>
    /// The indexer throws KeyNotFoundException for weapon IDs without a positive per-weapon limit,
    /// since init never created entries for them.
    /// </summary>
    public int Get_max_number_of_projectile_deployments_allowed_for_this_ship(short weaponID)
    {
        return dictionary_WeaponID_max_number_of_projectile_deployments_for_this_ship[weaponID];
    }
}
