/*
 * Keeps the player's chosen combat ships as an ordered list of ship IDs in a binary file beside
 * the ship files, with a dictionary from those IDs to their loaded ship data. Loading reads the
 * file or seeds it from the first ships found, drops IDs whose ship files no longer exist, trims
 * the list to the configured maximum, then fills the dictionary. Add, remove and replace edits
 * change the list and the dictionary together and then request a save through GameMaster.GM.
 * Create_ShipStorageMultiplayer_from_ships_selected_for_combat turns the loaded selection into a
 * multiplayer ship storage owned by the local Steam user.
 */
using HeathenEngineering.SteamworksIntegration;
using Mirror;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class ShipsSelectedForCombatManager
{
    /// <summary>
    /// Combined with fileExtension and the ships folder path at the start of the load method to
    /// build the path of the selection file.
    /// </summary>
    public static string fileName = "ShipsSelectedForCombat";
    public static string fileExtension = ".selectedShips1";

    /// <summary>
    /// Order matters: it sets the order in which ships are added to the multiplayer storage. It
    /// stays null until the load method runs.
    /// </summary>
    public static List<ulong> STATIC_LIST_SHIP_IDS_SELECTED_FOR_COMBAT = null;
    /// <summary>
    /// Keyed by ship ID and filled from the list at the end of loading. The add, remove and replace
    /// methods keep it holding the same IDs as the list.
    /// </summary>
    public static Dictionary<ulong, SavedShip_v1> STATIC_DICTIONARY_SHIPS_SELECTED_FOR_COMBAT = null;

    public static ShipsSelectedForCombatManager_SavedFile shipsSelectedForCombatManager_SavedFile;
    /// <summary>
    /// Set only by the load method, so the save method relies on a load having run first.
    /// </summary>
    public static string ShipsSelectedForCombatManager_SavedFile_filePath;

    /// <summary>
    /// Replaced with a fresh storage on each call to
    /// Create_ShipStorageMultiplayer_from_ships_selected_for_combat.
    /// </summary>
    public static ShipStorage_Multiplayer STATIC_LOCAL_SHIPSTORAGE_MULTIPLAYER = null;

    public static SavedShip_v1 Try_Get_SavedShip_v1_by_ship_ID_can_return_null(ulong shipID)
    {
        SavedShip_v1 savedShip;
        // Looks only in the dictionary, so the result reflects the last load or edit, not the file
        // on disk.
        if (STATIC_DICTIONARY_SHIPS_SELECTED_FOR_COMBAT.TryGetValue(shipID, out savedShip)) //will return false if the shipID is not in the dictionary
        {
            return savedShip;
        }
        else
        {
            return null;
        }
    }

    public static void Create_ShipStorageMultiplayer_from_ships_selected_for_combat(bool isEntering_TestShipScene)
    {
        // The owner is the local Steam user's 64-bit ID from the Heathen Steamworks UserData.
        ShipStorage_Multiplayer shipStorageMultiplayer = new ShipStorage_Multiplayer(UserData.Me.id.m_SteamID);
        Debug.Log("Create_ShipStorageMultiplayer_from_ships_selected_for_combat() playerID: " + shipStorageMultiplayer.getOwner_playerID() + ", playerName: " + shipStorageMultiplayer.getOwner_playerName());

        //load the ship in the TestShipScene on top of the list
        if (isEntering_TestShipScene == true)
        {
            SavedShip_v1 savedShip;
            // If the test ship is already selected, the loop below adds it only when its
            // requirements are met. The branch below adds an unselected test ship with no
            // requirements check.
            if (STATIC_DICTIONARY_SHIPS_SELECTED_FOR_COMBAT.TryGetValue(ClientSettings.selected_SavedShip_v1_when_entering_TestShipScene.shipID, out savedShip)) //will return false if the shipID is not in the dictionary
            {
                //already selected for combat - it is added by the loop below
            }
            else //if the the shipID is not in the dictionary - add it. Like when the TestShipScene was entered from the EditorScene. It doesn't have it in the dictionary yet
            {
                // Added before the loop, so it ends up first. For example, with selected list [A,
                // B] and unselected test ship C, the storage holds C, A, B when A and B meet their
                // requirements.
                shipStorageMultiplayer.addShipToList(
                        new ShipStorageSavedShip_Multiplayer(
                            ClientSettings.selected_SavedShip_v1_when_entering_TestShipScene.shipID,
                            ClientSettings.selected_SavedShip_v1_when_entering_TestShipScene.shipBlockIntArray,
                            ClientSettings.selected_SavedShip_v1_when_entering_TestShipScene.shipName,
                            ClientSettings.selected_SavedShip_v1_when_entering_TestShipScene.shipDescription,
                            ClientSettings.selected_SavedShip_v1_when_entering_TestShipScene.ship_optional_intValue1,
                            ClientSettings.selected_SavedShip_v1_when_entering_TestShipScene.ship_optional_floatValue1,
                            false
                            )
                    );
            }
        }

        for (int i = 0; i < STATIC_LIST_SHIP_IDS_SELECTED_FOR_COMBAT.Count; i++)
        {
            SavedShip_v1 savedShip;
            // Walks the list rather than the dictionary so the storage follows the player's chosen
            // order.
            if (STATIC_DICTIONARY_SHIPS_SELECTED_FOR_COMBAT.TryGetValue(STATIC_LIST_SHIP_IDS_SELECTED_FOR_COMBAT[i], out savedShip)) //will return false if the shipID is not in the dictionary
            {
                //check the ship requirements
                if (savedShip.isShipRequirementsMet)
                {
                    //create ShipStorageMultiplayer
                    ShipStorageSavedShip_Multiplayer tempShipStorageMultiplayer = new ShipStorageSavedShip_Multiplayer(
                        savedShip.shipID,
                        savedShip.shipBlockIntArray,
                        savedShip.shipName,
                        savedShip.shipDescription,
                        savedShip.ship_optional_intValue1,
                        savedShip.ship_optional_floatValue1,
                        false
                        );

                    //add ShipStorageSavedShip_Multiplayer to ShipStorageMultiplayer
                    shipStorageMultiplayer.addShipToList(tempShipStorageMultiplayer);
                }
            }
        }

        STATIC_LOCAL_SHIPSTORAGE_MULTIPLAYER = shipStorageMultiplayer;

        Debug.Log("Create_ShipStorageMultiplayer_from_ships_selected_for_combat() DONE: " + STATIC_LOCAL_SHIPSTORAGE_MULTIPLAYER.getShipList().Count + " ships added.");
    }



    private static void set_first_ships_found_as_selected_for_combat_when_file_is_created()
    {
        //use the first ships found as "the ships selected for combat" if a file with ship ids has not been created
        Debug.Log("[ShipsSelectedForCombatManager] STATIC_FIRST_SAVED_SHIPS_FOUND_used_when_selected_ship_list_is_empty.Count: " + ShipStorageManager_ShipFileManager.STATIC_FIRST_SAVED_SHIPS_FOUND_used_when_selected_ship_list_is_empty.Count);
        // Appends the IDs in the helper list's order. It needs both the helper list and
        // STATIC_LIST_SHIP_IDS_SELECTED_FOR_COMBAT to be non-null, so it may only run during
        // loading, before the helper list is cleared.
        for (int i = 0; i < ShipStorageManager_ShipFileManager.STATIC_FIRST_SAVED_SHIPS_FOUND_used_when_selected_ship_list_is_empty.Count; i++)
        {
            Debug.Log("[ShipsSelectedForCombatManager] STATIC_LIST_SHIP_IDS_SELECTED_FOR_COMBAT.Add: " + ShipStorageManager_ShipFileManager.STATIC_FIRST_SAVED_SHIPS_FOUND_used_when_selected_ship_list_is_empty[i].shipID);
            STATIC_LIST_SHIP_IDS_SELECTED_FOR_COMBAT.Add(ShipStorageManager_ShipFileManager.STATIC_FIRST_SAVED_SHIPS_FOUND_used_when_selected_ship_list_is_empty[i].shipID);
        }
    }

    public static void Load_SHIP_IDS_SELECTED_FOR_COMBAT_from_file_createNewIfDoesNotExist()
    {
        // Path.DirectorySeparatorChar gives the right separator on each platform.
        ShipsSelectedForCombatManager_SavedFile_filePath = ShipStorageManager.filePath_shipsFolder + Path.DirectorySeparatorChar + fileName + fileExtension;

        if (File.Exists(ShipsSelectedForCombatManager_SavedFile_filePath))
        {
            Debug.Log("Load_SHIP_IDS_SELECTED_FOR_COMBAT_from_file_createNewIfDoesNotExist() - File already exists: loading file");

            FileStream stream = File.Open(ShipsSelectedForCombatManager_SavedFile_filePath, FileMode.Open);
            BinaryReader reader = new BinaryReader(stream);

            List<ulong> data = new List<ulong>();
            // Reads whole 8-byte IDs only. A 20-byte file yields two IDs, and its last 4 bytes are
            // ignored.
            while (stream.Position + sizeof(ulong) <= stream.Length)
            {
                data.Add(reader.ReadUInt64());
            }
            stream.Close();

            STATIC_LIST_SHIP_IDS_SELECTED_FOR_COMBAT = data;
        }
        else
        {
            Debug.Log("Load_SHIP_IDS_SELECTED_FOR_COMBAT_from_file_createNewIfDoesNotExist() - File does NOT exist: creating new file");
            STATIC_LIST_SHIP_IDS_SELECTED_FOR_COMBAT = new List<ulong>();

            set_first_ships_found_as_selected_for_combat_when_file_is_created();

            // A new file is saved right away, holding the seeded IDs. It is saved again below if
            // pruning changes the list.
            GameMaster.GM.ShipsSelectedForCombatManager_Save_SHIP_IDS_SELECTED_FOR_COMBAT_to_file();
        }


        Debug.Log("[ShipsSelectedForCombatManager] STATIC_LIST_SHIP_IDS_SELECTED_FOR_COMBAT before removing - count: " + STATIC_LIST_SHIP_IDS_SELECTED_FOR_COMBAT.Count);

        bool shouldSave = false;
        // Walks backwards so RemoveAt(i) does not shift entries still to be checked. Missing ships
        // are dropped in a first pass; the limit check then runs on the pruned list, so with a
        // limit of 3 and 5 valid IDs, indexes 4 and 3 go and 0 to 2 stay.
        for (int i = STATIC_LIST_SHIP_IDS_SELECTED_FOR_COMBAT.Count - 1; i >= 0; i--)
        {
            //check if ship id exists in DICTIONARY_SHIP_IDs
            if (ShipStorageManager_ShipFileManager.DICTIONARY_ALL_SHIP_IDs_FULL_FILE_PATH.ContainsKey(STATIC_LIST_SHIP_IDS_SELECTED_FOR_COMBAT[i]) == false)
            {
                Debug.Log("[ShipsSelectedForCombatManager] Could not find ship ID: " + STATIC_LIST_SHIP_IDS_SELECTED_FOR_COMBAT[i] + "; removing ship id from selected ships list.");
                STATIC_LIST_SHIP_IDS_SELECTED_FOR_COMBAT.RemoveAt(i);

                shouldSave = true;
                continue;
            }
        }
        // The limit pass runs only after missing ships are removed, so it counts valid IDs only.
        for (int i = STATIC_LIST_SHIP_IDS_SELECTED_FOR_COMBAT.Count - 1; i >= 0; i--)
        {
            //check if there are too many ships in the STATIC_LIST
            if (i >= FinalSettings.Max_Number_of_Ships_selected_for_combat)
            {
                Debug.Log("[ShipsSelectedForCombatManager] Removing ship at index: " + i + ", shipID: " + STATIC_LIST_SHIP_IDS_SELECTED_FOR_COMBAT[i] + ". Reason: Too many ships selected for combat.");
                STATIC_LIST_SHIP_IDS_SELECTED_FOR_COMBAT.RemoveAt(i);

                shouldSave = true;
                continue;
            }
            else
            {
                continue;
            }
        }

        Debug.Log("[ShipsSelectedForCombatManager] STATIC_LIST_SHIP_IDS_SELECTED_FOR_COMBAT after removing - count: " + STATIC_LIST_SHIP_IDS_SELECTED_FOR_COMBAT.Count);



        // Covers both a file that held no valid IDs and a fresh file when no ships were found. In
        // the second case the helper list may add nothing and the list stays empty.
        if (STATIC_LIST_SHIP_IDS_SELECTED_FOR_COMBAT.Count == 0)
        {
            Debug.Log("[ShipsSelectedForCombatManager] all ships has been removed from STATIC_LIST_SHIP_IDS_SELECTED_FOR_COMBAT. adding first ships found to list.");
            //add the first ships found to list
            set_first_ships_found_as_selected_for_combat_when_file_is_created();

            shouldSave = true;
        }


        // Writes only when pruning or reseeding changed the list, so an unchanged file is not
        // rewritten on each load.
        if (shouldSave == true)
        {
            GameMaster.GM.ShipsSelectedForCombatManager_Save_SHIP_IDS_SELECTED_FOR_COMBAT_to_file();
        }


        // A new dictionary is built on each load. Dictionary.Add throws on a repeated key, so the
        // list must not hold the same ID twice at this point.
        STATIC_DICTIONARY_SHIPS_SELECTED_FOR_COMBAT = new Dictionary<ulong, SavedShip_v1>();
        //get SavedShip_v1 based on ship id and add it to STATIC_DICTIONARY_SHIPS_SELECTED_FOR_COMBAT
        for (int i = 0; i < STATIC_LIST_SHIP_IDS_SELECTED_FOR_COMBAT.Count; i++)
        {
            SavedShip_v1 savedShip_v1 = ShipStorageManager_ShipFileManager.Get_SavedShip_v1_from_ShipID(STATIC_LIST_SHIP_IDS_SELECTED_FOR_COMBAT[i]);
            STATIC_DICTIONARY_SHIPS_SELECTED_FOR_COMBAT.Add(STATIC_LIST_SHIP_IDS_SELECTED_FOR_COMBAT[i], savedShip_v1);
        }

        //clear the helper list
        ShipStorageManager_ShipFileManager.STATIC_FIRST_SAVED_SHIPS_FOUND_used_when_selected_ship_list_is_empty = null;

        
    }

    public static bool Save_SHIP_IDS_SELECTED_FOR_COMBAT_to_file()
    {
        Debug.Log("try Save_SHIP_IDS_SELECTED_FOR_COMBAT_to_file() - Saved file: " + ShipsSelectedForCombatManager_SavedFile_filePath);

        bool wasSaving_a_success = false;
        try
        {
            // File.Create truncates any existing file, so the file always holds exactly the
            // current list. Each ID is written as 8 bytes by BinaryWriter, the same layout the
            // load loop reads with ReadUInt64.
            using (FileStream stream = File.Create(ShipsSelectedForCombatManager_SavedFile_filePath))
            {
                BinaryWriter writer = new BinaryWriter(stream);

                List<ulong> data = STATIC_LIST_SHIP_IDS_SELECTED_FOR_COMBAT;
                // A null list produces an empty file, which later loads as no IDs and triggers
                // reseeding.
                if (data != null)
                {
                    for (int i = 0; i < data.Count; i++)
                    {
                        writer.Write(data[i]);
                    }
                }
                writer.Flush();

                stream.Close();
            }

            wasSaving_a_success = true;
        }
        catch (IOException e)
        {
            Debug.Log("ERROR Save_SHIP_IDS_SELECTED_FOR_COMBAT_to_file(): " + e.ToString());
        }


        return wasSaving_a_success;
    }

    public static bool Add_Ship_to_SELECTED_FOR_COMBAT_list(ulong shipID, SavedShip_v1 savedShip)
    {
        // Rejecting duplicates keeps each ID unique, which the dictionary needs for its Add calls.
        if (STATIC_LIST_SHIP_IDS_SELECTED_FOR_COMBAT.Contains(shipID) == true)
        {
            return false;
        }

        // With a limit of 3 and 3 ships already selected, the ship is refused and false is
        // returned, with no save.
        if (STATIC_LIST_SHIP_IDS_SELECTED_FOR_COMBAT.Count >= FinalSettings.Max_Number_of_Ships_selected_for_combat)
        {
            return false;
        }

        Debug.Log("[ShipsSelectedForCombatManager] Add_Ship_to_SELECTED_FOR_COMBAT_list() - Ship ID: " + shipID);
        STATIC_LIST_SHIP_IDS_SELECTED_FOR_COMBAT.Add(shipID);
        STATIC_DICTIONARY_SHIPS_SELECTED_FOR_COMBAT.Add(shipID, savedShip);
        // The save is requested only after both collections are updated, so the file matches the
        // in-memory list.
        GameMaster.GM.ShipsSelectedForCombatManager_Save_SHIP_IDS_SELECTED_FOR_COMBAT_to_file();


        return true;
    }
    public static void Remove_Ship_from_SELECTED_FOR_COMBAT_list(ulong shipID)
    {
        Debug.Log("[ShipsSelectedForCombatManager] Remove_Ship_from_SELECTED_FOR_COMBAT_list() - Ship ID: " + shipID);
        // List.Remove drops only the first match and does nothing when the ID is absent. A save is
        // still requested in that case.
        STATIC_LIST_SHIP_IDS_SELECTED_FOR_COMBAT.Remove(shipID);
        STATIC_DICTIONARY_SHIPS_SELECTED_FOR_COMBAT.Remove(shipID);
        GameMaster.GM.ShipsSelectedForCombatManager_Save_SHIP_IDS_SELECTED_FOR_COMBAT_to_file();
    }

    public static void Change_ShipID_In_List_Index(ulong old_shipID, SavedShip_v1 new_savedShip_v1)
    {
        // Writes the new ID into the old one's index, so the edited ship keeps its place in the
        // combat order.
        STATIC_LIST_SHIP_IDS_SELECTED_FOR_COMBAT[STATIC_LIST_SHIP_IDS_SELECTED_FOR_COMBAT.IndexOf(old_shipID)] = new_savedShip_v1.shipID;

        // The old entry is removed before the new one is added, so an edit that keeps the same
        // ship ID does not hit a duplicate key in Add.
        STATIC_DICTIONARY_SHIPS_SELECTED_FOR_COMBAT.Remove(old_shipID);
        STATIC_DICTIONARY_SHIPS_SELECTED_FOR_COMBAT.Add(new_savedShip_v1.shipID, new_savedShip_v1);

        GameMaster.GM.ShipsSelectedForCombatManager_Save_SHIP_IDS_SELECTED_FOR_COMBAT_to_file();
    }

    public static void Save_changes_to_SHIP_SELECTED_FOR_COMBAT(ulong old_shipID, SavedShip_v1 new_savedShip_v1, string ship_file_full_path)
    {
        // Edits to ships that are not selected for combat leave the selection and its file
        // untouched.
        if (STATIC_LIST_SHIP_IDS_SELECTED_FOR_COMBAT.Contains(old_shipID) == false)
        {
            return;
        }

        Debug.Log("Change_ShipID_of_SHIP_SELECTED_FOR_COMBAT() - old_shipID: " + old_shipID + ", new shipID: " + new_savedShip_v1.shipID);
        Change_ShipID_In_List_Index(old_shipID, new_savedShip_v1);
    }

}

public class ShipsSelectedForCombatManager_SavedFile
{


}
