using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// gets saved/loaded data from file, also showed in WeaponSelectionSlot_Sheet - if changes are made to default values, they will override the current values when read from file.
/// </summary>
public class ShipStorage_ShipWeaponLayout
{
    public List<WeaponBlockPrefferedWeapon> list_weaponBlocksPrefferedWeapons;

    public ShipStorage_ShipWeaponLayout(ShipStorage_ShipWeaponLayout target_to_copy_from)
    {
        list_weaponBlocksPrefferedWeapons = new List<WeaponBlockPrefferedWeapon>();

        for (int a = 0; a < target_to_copy_from.list_weaponBlocksPrefferedWeapons.Count; a++)
        {
            list_weaponBlocksPrefferedWeapons.Add(new WeaponBlockPrefferedWeapon(target_to_copy_from.list_weaponBlocksPrefferedWeapons[a].weaponBlockIndexInShipArray_i, target_to_copy_from.list_weaponBlocksPrefferedWeapons[a].weaponBlockIndexInShipArray_j, target_to_copy_from.list_weaponBlocksPrefferedWeapons[a].preferredWeaponID, target_to_copy_from.list_weaponBlocksPrefferedWeapons[a].weaponBlockInt));
        }
    }

    public ShipStorage_ShipWeaponLayout(short[,] shipBlockIntArray)
    {
        //create list of empty weapon blocks
        list_weaponBlocksPrefferedWeapons = new List<WeaponBlockPrefferedWeapon>();

        //add one entry per weapon block
        createNewEmptyWeaponLayoutFromShipIntArray(shipBlockIntArray);
    }

    /// <summary>
    /// Uses up one unit of the local player's weapon count for each slot, in list order. Slots
    /// after the count runs out are set to no weapon. The preferred weapon ID is the index into the
    /// available-weapons list, so an ID at or beyond its count throws.
    /// </summary>
    public void checkPreferredWeaponsAgainstAvailableWeapons_removePreferredWeaponsNotInInventory()
    {
        Debug.Log("[ShipStorage_ShipWeaponLayout] checkPreferredWeaponsAgainstAvailableWeapons_removePreferredWeaponsNotInInventory()");
        //get available weapons list and make a copy
        //NOTE: cannot access and edit the actual list (call-by-reference datatype) as it will edit the list of the player.
        List<int> tempList = new List<int>();
        // The counts are copied so that using them up here does not change the player's own
        // inventory.
        for (int a = 0; a < GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getList_AvailableWeapons().Count; a++)
        {
            tempList.Add(GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getList_AvailableWeapons()[a]);
        }

        //go through all preferred weapons
        for (int a = 0; a < list_weaponBlocksPrefferedWeapons.Count; a++)
        {
            if(list_weaponBlocksPrefferedWeapons[a].preferredWeaponID == FinalSettings.weapon_NoWeapon_EmptyWeaponSlot_itemID)
            {
                //do nothing / skip, 'no weapon' was selected (empty weapon slot)
            }
            else
            {
                if (tempList[list_weaponBlocksPrefferedWeapons[a].preferredWeaponID] > 0)
                {
                    tempList[list_weaponBlocksPrefferedWeapons[a].preferredWeaponID] -= 1;
                }
                else
                {
                    list_weaponBlocksPrefferedWeapons[a].preferredWeaponID = FinalSettings.weapon_NoWeapon_EmptyWeaponSlot_itemID;
                }
            }
        }
    }

    /// <summary>
    /// Copies entry by entry by position, so the source needs at least as many entries as this
    /// layout; extra source entries are ignored. Afterwards the result is trimmed to the inventory.
    /// </summary>
    public void copyShipStorage_ShipWeaponLayout(ShipStorage_ShipWeaponLayout target_to_copy_from)
    {
        for (int a = 0; a < list_weaponBlocksPrefferedWeapons.Count; a++)
        {
            list_weaponBlocksPrefferedWeapons[a].weaponBlockIndexInShipArray_i = target_to_copy_from.list_weaponBlocksPrefferedWeapons[a].weaponBlockIndexInShipArray_i;
            list_weaponBlocksPrefferedWeapons[a].weaponBlockIndexInShipArray_j = target_to_copy_from.list_weaponBlocksPrefferedWeapons[a].weaponBlockIndexInShipArray_j;
            list_weaponBlocksPrefferedWeapons[a].preferredWeaponID = target_to_copy_from.list_weaponBlocksPrefferedWeapons[a].preferredWeaponID;
            list_weaponBlocksPrefferedWeapons[a].weaponBlockInt = target_to_copy_from.list_weaponBlocksPrefferedWeapons[a].weaponBlockInt;
        }

        checkPreferredWeaponsAgainstAvailableWeapons_removePreferredWeaponsNotInInventory();
    }

    /// <summary>
    /// create an empty preferred weapon layout based on the ships block data
    /// </summary>
    /// <param name="shipBlockIntArray"></param>
    public void createNewEmptyWeaponLayoutFromShipIntArray(short[,] shipBlockIntArray)
    {
        // Scans the grid for weapon-slot main blocks; each block value divided by 10 is compared,
        // so the last digit plays no part in the match.
        short no_weapon_ID_const = FinalSettings.weapon_NoWeapon_EmptyWeaponSlot_itemID; // all ships are loaded with no weapons by default

        for (short a = 0; a < shipBlockIntArray.GetLength(0); a++)
        {
            // Each loop uses the length of its own dimension, so the whole array is scanned.
            for (short b = 0; b < shipBlockIntArray.GetLength(1); b++)
            {
                if ((shipBlockIntArray[a, b] / 10 == BlockSettings.weaponSlot_sideMounted_left_topLeft_main) || (shipBlockIntArray[a, b] / 10 == BlockSettings.weaponSlot_sideMounted_right_topLeft_main) || (shipBlockIntArray[a, b] / 10 == BlockSettings.weaponSlot_topMounted_topLeft_main))
                {
                    list_weaponBlocksPrefferedWeapons.Add(new WeaponBlockPrefferedWeapon(a, b, no_weapon_ID_const, shipBlockIntArray[a, b]));
                }
            }
        }
    }

    /// <summary>
    /// Returns 0 and logs an error when no slot sits at this position.
    /// </summary>
    public short getPreferredWeaponIDInWeaponSlot(short shipIntArrayIndex_i, short shipIntArrayIndex_j)
    {
        for (int a = 0; a < list_weaponBlocksPrefferedWeapons.Count; a++)
        {
            if (list_weaponBlocksPrefferedWeapons[a].weaponBlockIndexInShipArray_i == shipIntArrayIndex_i && list_weaponBlocksPrefferedWeapons[a].weaponBlockIndexInShipArray_j == shipIntArrayIndex_j)
            {
                return list_weaponBlocksPrefferedWeapons[a].preferredWeaponID;
            }
        }
        Debug.LogError("ERROR: ShipStorage_ShipWeaponLayout.getPreferredWeaponIDInWeaponSlot() - cant get preferred weapon from weapon slot");
        return 0;
    }
    /// <summary>
    /// Only the first entry at this position is changed; an unknown position only logs an error.
    /// </summary>
    public void setNewPreferredWeaponToWeaponSlot(short weaponID, short shipIntArrayIndex_i, short shipIntArrayIndex_j)
    {
        for (int a = 0; a < list_weaponBlocksPrefferedWeapons.Count; a++)
        {
            if (list_weaponBlocksPrefferedWeapons[a].weaponBlockIndexInShipArray_i == shipIntArrayIndex_i && list_weaponBlocksPrefferedWeapons[a].weaponBlockIndexInShipArray_j == shipIntArrayIndex_j)
            {
                list_weaponBlocksPrefferedWeapons[a].preferredWeaponID = weaponID;
                return;
            }
        }
        Debug.LogError("ERROR: ShipStorage_ShipWeaponLayout.setNewPreferredWeaponToWeaponSlot() - cant set new preferred weapon to weapon slot; " + weaponID + " - " + shipIntArrayIndex_i + ", " + shipIntArrayIndex_j);
    }

    /// <summary>
    /// Returns null and logs an error when no slot matches, so callers must handle null.
    /// </summary>
    public WeaponBlockPrefferedWeapon getWeaponBlockPrefferedWeaponData(short shipIntArrayIndex_i, short shipIntArrayIndex_j)
    {
        for (int a = 0; a < list_weaponBlocksPrefferedWeapons.Count; a++)
        {
            if (list_weaponBlocksPrefferedWeapons[a].weaponBlockIndexInShipArray_i == shipIntArrayIndex_i && list_weaponBlocksPrefferedWeapons[a].weaponBlockIndexInShipArray_j == shipIntArrayIndex_j)
            {
                return list_weaponBlocksPrefferedWeapons[a];
            }
        }
        Debug.LogError("ERROR: ShipStorage_ShipWeaponLayout.getWeaponBlockPrefferedWeaponData() - cant get preferred weapon data");
        return null;
    }
}

/// <summary>
/// per weapon block:
/// holds the ID of a preferred weapon that the selected ship spawns with.
/// if the weapon is not in the players inventory, then the weapon is set to the 'no weapon' ID (empty weapon slot).
/// </summary>
public class WeaponBlockPrefferedWeapon
{
    public short weaponBlockIndexInShipArray_i;
    public short weaponBlockIndexInShipArray_j;

    public short preferredWeaponID;
    public short weaponBlockInt;

    public WeaponBlockPrefferedWeapon(short weaponBlockIndexInShipArray_i, short weaponBlockIndexInShipArray_j, short preferredWeaponID, short weaponBlockInt)
    {
        this.weaponBlockIndexInShipArray_i = weaponBlockIndexInShipArray_i;
        this.weaponBlockIndexInShipArray_j = weaponBlockIndexInShipArray_j;
        this.preferredWeaponID = preferredWeaponID;
        this.weaponBlockInt = weaponBlockInt;
    }
}
