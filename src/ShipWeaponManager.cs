/*
 * Keeps the weapon fixtures of one ship and passes per-frame updates, physics steps, shooting
 * input and weapon changes to each fixture that is still alive. update rebuilds the aiming summary
 * flags from each fixture's barrel state, and fixedUpdate forwards the physics step. Fixtures
 * register through add, and removal nulls their slot instead of shrinking the list, so each
 * remaining fixture keeps its index. Those indexes are sent to the server as weapon slot numbers,
 * so every loop skips null or destroyed entries rather than compacting the list. The manager also
 * owns a ShipProjectileManager created with a back-reference to itself.
 */
using System.Collections.Generic;
using UnityEngine;
using Mirror;

public class ShipWeaponManager
{
    public Ship ship;

    /// <summary>
    /// Positions are weapon slot indexes and may hold null after removal.
    /// </summary>
    private List<ShipFixture_Weapon> list_weaponFixtures;
    

    // Weapon aiming
    public bool isGotWeaponWithinRangeOfAimCursor = false;
    public bool isGotWeaponWithinRangeOfAimCursor_and_weapon_is_ready_to_fire = false;

    public bool isGotWeaponWithinRangeOfAimCursor_that_got_weapon_group_disabled = false;
    public bool isGotWeaponWithinRangeOfAimCursor_that_is_too_close_to_shipSpawnPoint = false;
    

    private ShipProjectileManager shipProjectileManager;

    public byte ammo_remaining_on_powerup_weapon = 0;


    /// <summary>
    /// The projectile manager is built here, so it exists before any fixture is added.
    /// </summary>
    public ShipWeaponManager(Ship ship)
    {
        this.ship = ship;
        shipProjectileManager = new ShipProjectileManager(this);
        list_weaponFixtures = new List<ShipFixture_Weapon>();
    }


    public void update()
    {
        check_if_weapons_are_in_range_of_aim_cursor();
    }


    public void fixedUpdate()
    {
        // Count is read on each pass, and get_ShipFixture_Weapon_by_index returns null past the
        // end instead of throwing.
        for (int i = 0; i < getList_ShipFixture_Weapons().Count; i++)
        {
            if (get_ShipFixture_Weapon_by_index(i) != null &&
                get_ShipFixture_Weapon_by_index(i).shipFixture != null &&
                !get_ShipFixture_Weapon_by_index(i).shipFixture.isDestroyed)
            {
                get_ShipFixture_Weapon_by_index(i).fixedUpdate();
            }
        }
    }


    public void check_if_weapons_are_in_range_of_aim_cursor()
    {
        // The flags are cleared first, so they describe only this scan and no weapon from an
        // earlier frame can keep one true.
        isGotWeaponWithinRangeOfAimCursor = false;
        isGotWeaponWithinRangeOfAimCursor_and_weapon_is_ready_to_fire = false;
        isGotWeaponWithinRangeOfAimCursor_that_got_weapon_group_disabled = false;

        isGotWeaponWithinRangeOfAimCursor_that_is_too_close_to_shipSpawnPoint = false;
        for (int i = 0; i < getList_ShipFixture_Weapons().Count; i++)
        {
            if (get_ShipFixture_Weapon_by_index(i) != null &&
                get_ShipFixture_Weapon_by_index(i).shipFixture != null &&
                !get_ShipFixture_Weapon_by_index(i).shipFixture.isDestroyed)
            {
                // The fixture updates before its barrel is read, so the aiming state checked below
                // is current for this frame.
                get_ShipFixture_Weapon_by_index(i).update();

                // A weapon counts as in range if it is locked on a target or if the cursor lies
                // inside its aiming cone; only such weapons can set the three detail flags.
                if (get_ShipFixture_Weapon_by_index(i).weaponBarrel.isAimingAtTarget ||
                    get_ShipFixture_Weapon_by_index(i).weaponBarrel.isAimCursorInsideAimingCone)
                {
                    isGotWeaponWithinRangeOfAimCursor = true;

                    if (!ship.isWeaponIDGroupActivated(get_ShipFixture_Weapon_by_index(i).get_Selected_Weapon_ID()))
                    {
                        isGotWeaponWithinRangeOfAimCursor_that_got_weapon_group_disabled = true;
                    }

                    if (get_ShipFixture_Weapon_by_index(i).isDisabledByBeingToCloseToSpawnPoint)
                    {
                        isGotWeaponWithinRangeOfAimCursor_that_is_too_close_to_shipSpawnPoint = true;
                    }

                    // Ready means it has at least one round in the magazine and is not in its
                    // cooldown between shots; group or spawn-point blocks are reported separately
                    // and do not clear this flag.
                    if (get_ShipFixture_Weapon_by_index(i).ammoInMagazine > 0 &&
                        !get_ShipFixture_Weapon_by_index(i).isCooldownBetweenShots)
                    {
                        isGotWeaponWithinRangeOfAimCursor_and_weapon_is_ready_to_fire = true;
                    }
                }
            }
        }
    }


    /// <summary>
    /// Collects the slots on the main body, outside a self-destruct sequence, whose selected weapon
    /// differs from the preferred one or that are still changing weapon, and sends them to the
    /// server in one command.
    /// </summary>
    public void requestToSetNewSelectedWeaponsFromServer()
    {
        Debug.Log("[ShipWeaponManager] requestToSetNewSelectedWeaponsFromServer");

        List<byte> list_weaponFixtureIndexesWithChangedWeapons = new List<byte>();

        #region // Add weaponFixtures with preferred weapon changes to the list
        for (int i = 0; i < getList_ShipFixture_Weapons().Count; i++)
        {
            if (get_ShipFixture_Weapon_by_index(i) != null &&
                get_ShipFixture_Weapon_by_index(i).shipFixture != null &&
                !get_ShipFixture_Weapon_by_index(i).shipFixture.isDestroyed &&
                get_ShipFixture_Weapon_by_index(i).shipFixture.shipBody.isMainShipBody &&
                !get_ShipFixture_Weapon_by_index(i).shipFixture.shipBody.ship.syncVar_hasActivatedSelfDestructSequence &&
                (get_ShipFixture_Weapon_by_index(i).get_Selected_Weapon_ID() != get_ShipFixture_Weapon_by_index(i).weaponBlockPreferredWeapon.preferredWeaponID || get_ShipFixture_Weapon_by_index(i).getIsChangingWeapon()))
            {
                // The list index is stored as the slot number the server receives.
                list_weaponFixtureIndexesWithChangedWeapons.Add((byte)i);
            }
        }
        #endregion

        #region // Send preferred weaponIDs to server
        if (list_weaponFixtureIndexesWithChangedWeapons.Count > 0)
        {
            // Two parallel arrays are built: element i of each describes the same slot, index and
            // preferred ID.
            byte[] weaponFixtureIndexesWithChangedWeapons = new byte[list_weaponFixtureIndexesWithChangedWeapons.Count];
            byte[] preferredWeaponIDsWithChanges = new byte[list_weaponFixtureIndexesWithChangedWeapons.Count];

            for (int i = 0; i < list_weaponFixtureIndexesWithChangedWeapons.Count; i++)
            {
                weaponFixtureIndexesWithChangedWeapons[i] = list_weaponFixtureIndexesWithChangedWeapons[i];
                // The short preferred ID is narrowed to a byte for the command.
                preferredWeaponIDsWithChanges[i] = (byte)get_ShipFixture_Weapon_by_index(list_weaponFixtureIndexesWithChangedWeapons[i]).weaponBlockPreferredWeapon.preferredWeaponID;
            }

            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().network_commands.Cmd_ChangeWeaponsOnActiveShip(weaponFixtureIndexesWithChangedWeapons, preferredWeaponIDsWithChanges);
        }
        else
        {
            // With nothing changed, no command is sent and only a log line is written.
            Debug.Log("[ShipWeaponManager] setWeaponsFromPreferredWeaponData FAILED. list_weaponFixtureIndexesWithChangedWeapons is empty.");
        }
        #endregion
    }


    /// <summary>
    /// Each eligible slot takes its preferred weapon from PlayerPrefs under a per-index key,
    /// defaulting to the empty-slot item ID. The result is then submitted through
    /// requestToSetNewSelectedWeaponsFromServer.
    /// </summary>
    public void setPreferredWeaponsToWeaponSlots_When_Starting_TestShipScene()
    {
        for (int i = 0; i < getList_ShipFixture_Weapons().Count; i++)
        {
            if (get_ShipFixture_Weapon_by_index(i) != null &&
                get_ShipFixture_Weapon_by_index(i).shipFixture != null &&
                !get_ShipFixture_Weapon_by_index(i).shipFixture.isDestroyed &&
                get_ShipFixture_Weapon_by_index(i).shipFixture.shipBody.isMainShipBody &&
                !get_ShipFixture_Weapon_by_index(i).shipFixture.shipBody.ship.syncVar_hasActivatedSelfDestructSequence)
            {
                get_ShipFixture_Weapon_by_index(i).weaponBlockPreferredWeapon.preferredWeaponID = (short)PlayerPrefs.GetInt(FinalSettings.getPlayerPrefKey_TestShipScene_PreferredWeapon_WeaponIndex(i), FinalSettings.weapon_NoWeapon_EmptyWeaponSlot_itemID);
                Debug.Log("[ShipWeaponManager] setPreferredWeaponsToWeaponSlots_When_Starting_TestShipScene() - weaponFixture index: " + i + ", weapon ID: " + (short)PlayerPrefs.GetInt(FinalSettings.getPlayerPrefKey_TestShipScene_PreferredWeapon_WeaponIndex(i), FinalSettings.weapon_NoWeapon_EmptyWeaponSlot_itemID));
            }
        }

        requestToSetNewSelectedWeaponsFromServer();
    }


    /// <summary>
    /// Reads the same PlayerPrefs entries but writes them into the given layout at the fixture's
    /// grid Y and X, leaving the fixtures and the server untouched.
    /// </summary>
    public void Set_PreferredWeaponsToWeaponSlots_When_Starting_TestShipScene2(ShipStorage_ShipWeaponLayout shipStorage_ShipWeaponLayout)
    {
        for (int i = 0; i < getList_ShipFixture_Weapons().Count; i++)
        {
            if (get_ShipFixture_Weapon_by_index(i) != null &&
                get_ShipFixture_Weapon_by_index(i).shipFixture != null &&
                !get_ShipFixture_Weapon_by_index(i).shipFixture.isDestroyed &&
                get_ShipFixture_Weapon_by_index(i).shipFixture.shipBody.isMainShipBody &&
                !get_ShipFixture_Weapon_by_index(i).shipFixture.shipBody.ship.syncVar_hasActivatedSelfDestructSequence)
            {
                shipStorage_ShipWeaponLayout.setNewPreferredWeaponToWeaponSlot((short)PlayerPrefs.GetInt(FinalSettings.getPlayerPrefKey_TestShipScene_PreferredWeapon_WeaponIndex(i), FinalSettings.weapon_NoWeapon_EmptyWeaponSlot_itemID), get_ShipFixture_Weapon_by_index(i).shipFixture.positionInShipArrayY, get_ShipFixture_Weapon_by_index(i).shipFixture.positionInShipArrayX);
            }
        }
    }


    /// <summary>
    /// Returns true at the first slot that is null, destroyed, has no body, or sits on a body other
    /// than the main one; an empty list returns false.
    /// </summary>
    public bool Get_has_any_weapon_fixtures_been_destroyed_or_disconnected()
    {
        for (int i = 0; i < list_weaponFixtures.Count; i++)
        {
            if (list_weaponFixtures[i] == null ||
                list_weaponFixtures[i].shipFixture == null ||
                list_weaponFixtures[i].shipFixture.isDestroyed ||
                list_weaponFixtures[i].shipFixture.shipBody == null)
                return true;
            else if (!list_weaponFixtures[i].shipFixture.shipBody.isMainShipBody)
                return true;
        }

        return false;
    }


    /// <summary>
    /// Only live fixtures receive the input, and nulled slots are skipped.
    /// </summary>
    public void setShootingInput(bool isShooting)
    {
        for (int i = 0; i < getList_ShipFixture_Weapons().Count; i++)
        {
            if (get_ShipFixture_Weapon_by_index(i) != null &&
                get_ShipFixture_Weapon_by_index(i).shipFixture != null &&
                !get_ShipFixture_Weapon_by_index(i).shipFixture.isDestroyed)
            {
                get_ShipFixture_Weapon_by_index(i).setShootingInput(isShooting);
            }
        }
    }


    public ShipProjectileManager getShipProjectileManager()
    {
        return shipProjectileManager;
    }


    /// <summary>
    /// Indexes at or past Count give null; a negative index still throws from the List indexer.
    /// </summary>
    public ShipFixture_Weapon get_ShipFixture_Weapon_by_index(int index)
    {
        if (index >= list_weaponFixtures.Count)
            return null;
        else
            return list_weaponFixtures[index];
    }


    public List<ShipFixture_Weapon> getList_ShipFixture_Weapons()
    {
        return list_weaponFixtures;
    }


    public void add_ShipFixture_Weapon_to_list(ShipFixture_Weapon shipFixture_Weapon)
    {
        // The back-reference is set before the fixture joins the list.
        shipFixture_Weapon.shipWeaponManager = this;
        list_weaponFixtures.Add(shipFixture_Weapon);
    }


    public void remove_ShipFixture_Weapon_from_list(ShipFixture_Weapon shipFixture_Weapon)
    {
        // The fixture must be in the list, because IndexOf returns -1 otherwise and the indexer
        // throws; the slot is nulled rather than removed, so later indexes do not shift.
        list_weaponFixtures[list_weaponFixtures.IndexOf(shipFixture_Weapon)] = null;
    }
}
