/*
 * Keeps a static map from ship ID to saved-ship file path, and reads, writes and deletes the
 * binary ship files behind it. DO_ON_GAME_START rebuilds the map by walking the ships folder
 * recursively and deserializing each file. Any ship whose ID is already taken gets a fresh ID, and
 * each loaded ship is written back to disk. Saves go through Save_SavedShip_v1_to_file, whose
 * SaveShipFile_Type decides whether an existing file may be overwritten and whether the map and
 * combat-selection lists are updated afterwards. The map is null until the load has run, so the
 * methods that look up or change it depend on that call coming first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;

public class ShipStorageManager_ShipFileManager
{
    /// <summary>
    /// Prefix put in front of this class's log messages.
    /// </summary>
    private static string _class_debug_tag = "[ShipStorageManager_ShipFileManager] ";

    /// key = shipID, value = full file path
    public static Dictionary<ulong, string> DICTIONARY_ALL_SHIP_IDs_FULL_FILE_PATH;

    /// <summary>
    /// The ships that will get added to "selected ship list for combat" the first time the player opens the game client and have no previous selected ships.
    /// </summary>
    public static List<SavedShip_v1> STATIC_FIRST_SAVED_SHIPS_FOUND_used_when_selected_ship_list_is_empty;



    #region Add/Remove to dictionary asd

    /// <summary>
    /// Registers a ship already read from disk and writes it back, so the file holds the ID and
    /// requirement flag that the map uses; a missing file leaves everything unchanged.
    /// </summary>
    public static void Add_Ship_to_Dictionary(SavedShip_v1 savedShip_v1, string shipFile_full_path)
    {
        if (!File.Exists(shipFile_full_path))
        {
            Debug.LogError(_class_debug_tag + "Could not find saved ship " + shipFile_full_path);
            return;
        }

        // The file path wins over the serialized name and folder, so a renamed or moved file keeps
        // its new name.
        savedShip_v1.shipName = Path.GetFileNameWithoutExtension(shipFile_full_path);
        savedShip_v1.folderPath = Path.GetDirectoryName(shipFile_full_path);

        // Only one regeneration is tried; the new ID is not checked against the map here.
        if (DICTIONARY_ALL_SHIP_IDs_FULL_FILE_PATH.ContainsKey(savedShip_v1.shipID))
        {
            ulong old_shipID = savedShip_v1.shipID;
            savedShip_v1.shipID = StaticMethods.generate_ShipID();
            Debug.Log(_class_debug_tag + "Add_Ship_to_Dictionary() - duplicate shipID found, generating new shipID: " + old_shipID.ToString() + " -> " + savedShip_v1.shipID.ToString() + ". File name: " + shipFile_full_path);
        }

        // The result is stored on the object as well as written, so callers holding the same
        // instance, such as the folder load, see the flag.
        Ship_v1_ShipRequirementsObject ship_v1_ShipRequirementsObject = new Ship_v1_ShipRequirementsObject(savedShip_v1.shipBlockIntArray);
        savedShip_v1.isShipRequirementsMet = ShipCreater_Ship_v1.checkIfShipRequirementsMet(ship_v1_ShipRequirementsObject);
        // This type overwrites the same file without renaming and skips Do_when_ShipID_changes,
        // which would call this method again; the returned path, not the input path, goes into the
        // map.
        string saved_ship_full_file_path = Save_SavedShip_v1_to_file(0, savedShip_v1, savedShip_v1.folderPath, SaveShipFile_Type.Save_after_checking_for_duplicate_shipID_and_ship_requirements);
        DICTIONARY_ALL_SHIP_IDs_FULL_FILE_PATH.Add(savedShip_v1.shipID, saved_ship_full_file_path);
    }

    /// <summary>
    /// Registers by ID and path without reading the file unless the ID is already taken. In that
    /// case the file is deserialized, given a new ID and rewritten with
    /// Duplicate_ShipID_Changed_On_Game_Start so the change persists, and the map gets the new ID.
    /// </summary>
    public static void Add_Ship_to_Dictionary(ulong shipID, string shipFile_full_path)
    {
        if (DICTIONARY_ALL_SHIP_IDs_FULL_FILE_PATH.ContainsKey(shipID))
        {
            if (File.Exists(shipFile_full_path))
            {
                BinaryFormatter formatter = new BinaryFormatter();
                FileStream stream = File.Open(shipFile_full_path, FileMode.Open);

                SavedShip_v1 saved_ship = null;

                try
                {
                    saved_ship = (SavedShip_v1)formatter.Deserialize(stream);
                    saved_ship.shipName = Path.GetFileNameWithoutExtension(shipFile_full_path);
                    saved_ship.folderPath = Path.GetDirectoryName(shipFile_full_path);

                    // change shipID
                    saved_ship.shipID = StaticMethods.generate_ShipID();
                    Debug.Log(_class_debug_tag + "Add_Ship_to_Dictionary() - duplicate shipID found, generating new shipID: " + shipID.ToString() + " -> " + saved_ship.shipID.ToString() + ". File name: " + shipFile_full_path);
                    // Reassigned so the final Add uses the new ID instead of the clashing one.
                    shipID = saved_ship.shipID;

                }
                catch (System.Exception e)
                {
                    Debug.LogWarning(_class_debug_tag + "Error casting ship " + shipFile_full_path + ". Error: " + e);
                    // Logged and rethrown, so nothing is added to the map.
                    throw;
                }
                finally
                {
                    stream.Close();
                    // Runs only when deserialization succeeded; the stream is closed first so the
                    // file can be recreated.
                    if (saved_ship != null)
                        Save_SavedShip_v1_to_file(0, saved_ship, saved_ship.folderPath, SaveShipFile_Type.Duplicate_ShipID_Changed_On_Game_Start);
                }
            }
            else
            {
                Debug.LogError(_class_debug_tag + "Could not find saved ship " + shipFile_full_path);
            }
        }
        DICTIONARY_ALL_SHIP_IDs_FULL_FILE_PATH.Add(shipID, shipFile_full_path);
    }

    /// <summary>
    /// Unknown IDs are ignored, so callers may pass an ID that was never registered.
    /// </summary>
    public static void Remove_Ship_from_Dictionary(ulong shipID)
    {
        if (DICTIONARY_ALL_SHIP_IDs_FULL_FILE_PATH.ContainsKey(shipID))
        {
            Debug.Log(_class_debug_tag + "Remove_Ship_from_Dictionary() shipID: " + shipID.ToString());
            DICTIONARY_ALL_SHIP_IDs_FULL_FILE_PATH.Remove(shipID);
        }
    }

    #endregion

    #region edit asd
    public static void Edit_SavedShip_v1_file(ulong old_shipID, SavedShip_v1 edited_SavedShip_v1)
    {
    }
    #endregion

    #region delete asd

    /// <summary>
    /// Returns true only when the ID is in the map and its file existed and was deleted; otherwise
    /// nothing on disk changes. A successful delete then updates the UI through
    /// Do_when_Ship_file_is_deleted.
    /// </summary>
    public static bool Delete_SavedShip_v1_file(ulong shipID)
    {
        Debug.Log(_class_debug_tag + "Delete_SavedShip_v1_file() shipID: " + shipID.ToString());
        bool delete_ship_was_successful = false;
        string file_path;
        if (DICTIONARY_ALL_SHIP_IDs_FULL_FILE_PATH.TryGetValue(shipID, out file_path))
        {
            if (File.Exists(file_path))
            {
                File.Delete(file_path);
                Debug.Log(_class_debug_tag + "ship deleted successfully: " + file_path);
                Remove_Ship_from_Dictionary(shipID);
                delete_ship_was_successful = true;
            }
            else
            {
                Debug.Log(_class_debug_tag + "ship NOT deleted. could not find ship in path: " + file_path);
            }
        }
        else
        {
            Debug.Log(_class_debug_tag + "ship NOT deleted. Dictionary does not contain shipID: " + shipID.ToString());
        }

        if (delete_ship_was_successful)
        {
            // file_path is always set here, because success requires TryGetValue to have found the
            // ID.
            Do_when_Ship_file_is_deleted(shipID, file_path);
        }

        return delete_ship_was_successful;
    }

    static void Do_when_Ship_file_is_deleted(ulong shipID_that_got_deleted, string full_file_path)
    {
        // remove ship from "DICTIONARY_ALL_SHIP_IDs_FULL_FILE_PATH"
        Remove_Ship_from_Dictionary(shipID_that_got_deleted);

        // reload folders and ships
        if (GameMaster.GM.getShipStorageManager() != null)
        {
            // Reloads only the folder that held the deleted file, then clears the current
            // selection so it no longer points at a file that is gone.
            GameMaster.GM.getShipStorageManager().loadFoldersAndShipsInPath(Path.GetDirectoryName(full_file_path));
            GameMaster.GM.getShipStorageManager().set_selected_ShipSelecter_ShipObject(null, "");
            // remove from "SelectedForCombat" section

            GameMaster.GM.getShipStorageManager().getShipStorageManager_ShipsSelectedForCombat().removeShipSelectedForCombat(shipID_that_got_deleted);
        }
    }
    #endregion




    #region variour asd - public static string Save_SavedShip_v1_to_file(ulong old_shipID, SavedShip_v1 savedShip, string folderPath, SaveShipFile_Type saveShipFile_Type)

    /// <param name="old_shipID"> may be 0 </param>
    /// <param name="savedShip"></param>
    /// <param name="folderPath"></param>
    /// <param name="saveShipFile_Type"> Duplicate_ShipID_Changed_On_Game_Start can occur when 2 SavedShip_v1 files are found with the same shipID. In this case we change one shipID and overwrite the old file for the SavedShip_v1 that have been changed. </param>
    public static string Save_SavedShip_v1_to_file(ulong old_shipID, SavedShip_v1 savedShip, string folderPath, SaveShipFile_Type saveShipFile_Type)
    {
        // The name is cleaned for use as a file name before the path is built, and the cleaned
        // name is kept on the ship. For a ship named Falcon in folder Ships on a system using / as
        // separator, the path is Ships/Falcon followed by
        // FinalSettings.fileExtension_SavedShip_v1.
        savedShip.shipName = StaticMethods.string_GetSafeFilename(savedShip.shipName);
        savedShip.folderPath = folderPath;
        string filePath = folderPath + Path.DirectorySeparatorChar + savedShip.shipName + FinalSettings.fileExtension_SavedShip_v1;

        //do not change the shipName if normal file overwrite
        bool do_not_change_shipName = false;
        // These three types always write to the computed path, replacing any file already there.
        if (saveShipFile_Type == SaveShipFile_Type.Normal_Overwrite_Existing_File || saveShipFile_Type == SaveShipFile_Type.Duplicate_ShipID_Changed_On_Game_Start || saveShipFile_Type == SaveShipFile_Type.Save_after_checking_for_duplicate_shipID_and_ship_requirements)
        {
            do_not_change_shipName = true;
        }

        // For every other type an existing file blocks the save, except when copying another
        // player's ship, where a numbered name is generated instead.
        if (do_not_change_shipName == false)
        {
            if (File.Exists(filePath))
            {
                if (saveShipFile_Type == SaveShipFile_Type.CopyShipFromAnotherPlayer)
                {
                    Debug.Log(_class_debug_tag + "Save_SavedShip_v1_to_file() - saving ship to file. Ship name already exist at this location. " + filePath);
                    string new_savedShip_name = StaticMethods.Get_file_name_with_number_at_the_end_of_name_if_already_exist(savedShip.folderPath, savedShip.shipName, FinalSettings.fileExtension_SavedShip_v1);

                    savedShip.shipName = new_savedShip_name;
                    filePath = folderPath + Path.DirectorySeparatorChar + savedShip.shipName + FinalSettings.fileExtension_SavedShip_v1;
                    Debug.Log(_class_debug_tag + "Save_SavedShip_v1_to_file() - generated new file name: " + filePath);

                }
                else
                {
                    Debug.Log(_class_debug_tag + "FAILED saving ship to file. Ship name already exist at this location. " + filePath);
                    // Returns null without writing, which is how callers learn nothing was saved.
                    return null;
                }
            }
        }

        BinaryFormatter formatter = new BinaryFormatter();
        // File.Create truncates an existing file, which is what lets the overwrite types replace
        // the previous contents.
        FileStream stream = File.Create(filePath);

        SavedShip_v1 data = savedShip;
        formatter.Serialize(stream, data);
        stream.Close();

        // These two types come from Add_Ship_to_Dictionary itself; calling Do_when_ShipID_changes
        // for them would loop back into Add_Ship_to_Dictionary and save again.
        if (saveShipFile_Type != SaveShipFile_Type.Duplicate_ShipID_Changed_On_Game_Start && saveShipFile_Type != SaveShipFile_Type.Save_after_checking_for_duplicate_shipID_and_ship_requirements)
        {
            Do_when_ShipID_changes(old_shipID, savedShip, filePath);
        }

        return filePath;
    }
    #endregion

    #region Do when things happen related to a saved ship asd

/// <summary>
/// Must run before any map lookup, since the dictionary is null until this load creates it.
/// </summary>
public static void DO_ON_GAME_START()
    {
        Load_All_ShipIDs_and_file_paths_to_dictionary();
    }

    /// <summary>
    /// Moves a ship to its new ID in the map and in the combat selections. The old entry is removed
    /// first so that, when the ID did not change, Add_Ship_to_Dictionary does not treat it as a
    /// duplicate and assign another ID.
    /// </summary>
    static void Do_when_ShipID_changes(ulong old_shipID, SavedShip_v1 savedShip, string full_file_path)
    {
        Debug.Log(_class_debug_tag + $"Do_when_ShipID_changes() old ID: {old_shipID}, new ID: {savedShip.shipID}");
        Remove_Ship_from_Dictionary(old_shipID);
        // This also rewrites the file just written and refreshes its requirement flag.
        Add_Ship_to_Dictionary(savedShip, full_file_path);

        // change SHIP_SELECTED_FOR_COMBAT
        ShipsSelectedForCombatManager.Save_changes_to_SHIP_SELECTED_FOR_COMBAT(old_shipID, savedShip, full_file_path);

        // change changes in "Ship Selecter" list
        if(GameMaster.GM.getShipStorageManager() != null && GameMaster.GM.getShipStorageManager().getShipStorageManager_ShipsSelectedForCombat() != null)
        {
            // The UI list is updated, in addition to the static selection data, only when the
            // storage screen and its combat section exist.
            GameMaster.GM.getShipStorageManager().getShipStorageManager_ShipsSelectedForCombat().Save_changes_to_SHIP_SELECTED_FOR_COMBAT(old_shipID, savedShip, full_file_path);
        }
    }
    #endregion

    #region get saved ships and save general ships asd
    /// <summary>
    /// Returns null for an unknown ID; a known ID follows the rules of the path overload.
    /// </summary>
    public static SavedShip_v1 Get_SavedShip_v1_from_ShipID(ulong shipID)
    {
        string full_file_path;
        if (DICTIONARY_ALL_SHIP_IDs_FULL_FILE_PATH.TryGetValue(shipID, out full_file_path))
        {
            return Get_SavedShip_v1_from_full_file_path(full_file_path);
        }
        return null;
    }

    /// <summary>
    /// Returns null when the file is missing; a file that fails to deserialize is logged and the
    /// exception is rethrown. The name and folder come from the path, as in Add_Ship_to_Dictionary.
    /// </summary>
    public static SavedShip_v1 Get_SavedShip_v1_from_full_file_path(string full_file_path)
    {
        SavedShip_v1 saved_ship = null;

        if (File.Exists(full_file_path))
        {
            BinaryFormatter formatter = new BinaryFormatter();
            FileStream stream = File.Open(full_file_path, FileMode.Open);

            try
            {
                saved_ship = (SavedShip_v1)formatter.Deserialize(stream);
                saved_ship.shipName = Path.GetFileNameWithoutExtension(full_file_path);
                saved_ship.folderPath = Path.GetDirectoryName(full_file_path);

            }
            catch (System.Exception e)
            {
                Debug.LogError(_class_debug_tag + "Error casting ship " + full_file_path + ". Error: " + e);
                throw;
            }
            finally
            {
                stream.Close();
            }
        }
        else
        {
            Debug.LogError(_class_debug_tag + "Could not find saved ship " + full_file_path);
        }

        return saved_ship;
    }

    #endregion


    /// <summary>
    /// Copies a ship from another player's multiplayer storage into the local downloads folder.
    /// Nothing is saved when that player's storage is unknown or the ship ID is already in the
    /// local map; the latter also shows an "already exists" message. The CopyShipFromAnotherPlayer
    /// type gives a clashing name a number, and the save then registers the ID through
    /// Do_when_ShipID_changes.
    /// </summary>
    public static void SaveShipFromAnotherPlayer(ulong playerID, ulong shipID)
    {
        Debug.Log("[ShipStorageManager_ShipFileManager] SaveShipFromAnotherPlayer() playerID: " + playerID.ToString() + ", shipID: " + shipID.ToString());
        if (GameMaster.GM.getGameManager().multiplayer_shipStorageManager.getShipStorageByPlayerID(playerID) == null)
        {
            Debug.LogError("[ShipStorageManager_ShipFileManager] getShipStorageByPlayerID(playerID) == null. RETURNING.");
            return;
        }

        if (DICTIONARY_ALL_SHIP_IDs_FULL_FILE_PATH.ContainsKey(shipID))
        {
            Debug.Log("[ShipStorageManager_ShipFileManager] DICTIONARY_ALL_SHIP_IDs_FULL_FILE_PATH.ContainsKey(shipID) == true. RETURNING.");
            GameMaster.GM.getScreenMessagesUIManager().addSreenMessage(ScreenMessageType.ShipSelecter_CopyShip_ShipAlreadyExist, null);
            return;
        }

        // convert ShipStorageSavedShip_Multiplayer > SavedShip_v1
        Debug.Log("[ShipStorageManager_ShipFileManager] SAVING SHIP TO FILE.");
        ShipStorageSavedShip_Multiplayer ss_ss_multi = GameMaster.GM.getGameManager().multiplayer_shipStorageManager.getShipStorageByPlayerID(playerID).getShipByShipID(shipID);
        SavedShip_v1 savedShip = ss_ss_multi.Convert_to_SavedShip_v1();

        // save ship file
        Save_SavedShip_v1_to_file(0, savedShip, ShipStorageManager.filePath_shipFolder_downloads_folder, SaveShipFile_Type.CopyShipFromAnotherPlayer);
        GameMaster.GM.getScreenMessagesUIManager().addSreenMessage(ScreenMessageType.ShipSelecter_CopyShip_ShipCopiedSuccessfully, null);
    }

    #region asd - LOAD - Load_All_ShipIDs_and_file_paths_to_dictionary
    /// <summary>
    /// Replaces both static collections with new empty ones, so a reload forgets earlier entries.
    /// It then walks the ships folder and logs the elapsed milliseconds and the number of IDs
    /// added.
    /// </summary>
    public static void Load_All_ShipIDs_and_file_paths_to_dictionary()
    {
        DICTIONARY_ALL_SHIP_IDs_FULL_FILE_PATH = new Dictionary<ulong, string>();
        STATIC_FIRST_SAVED_SHIPS_FOUND_used_when_selected_ship_list_is_empty = new List<SavedShip_v1>();

        System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();
        stopwatch.Start();
        float elapsedTime_RealTime = Time.time;


        Debug.Log("AAA1 Load_All_Ship_files_from_all_folders_in_folder_to_dictionary START");
        Load_All_Ship_files_from_all_folders_in_folder_to_dictionary(ShipStorageManager.filePath_shipsFolder);
        stopwatch.Stop();
        Debug.Log("AAA2 Load_All_Ship_files_from_all_folders_in_folder_to_dictionary END. time elapsed: " + stopwatch.ElapsedMilliseconds);

        Debug.Log(_class_debug_tag + "Load_All_ShipIDs_and_file_paths_to_dictionary() DONE - " + DICTIONARY_ALL_SHIP_IDs_FULL_FILE_PATH.Count + " number of ships added.");
    }

    public static void Load_All_Ship_files_from_folder_to_dictionary(string folder_path)
    {
        DirectoryInfo dir = new DirectoryInfo(folder_path);
        // Lists only files in this folder, not its subfolders; the exact extension is compared
        // again below before deserializing.
        FileInfo[] files = dir.GetFiles("*" + FinalSettings.fileExtension_SavedShip_v1);  // Filter files by extension



        Debug.Log(_class_debug_tag + "Get_all_SavedShip_v1_file_paths_in_directory_path: " + folder_path + ", number of files: " + files.Length);

        for (int i = 0; i < files.Length; i++)
        {
            if (File.Exists(files[i].FullName))
            {
                BinaryFormatter formatter = new BinaryFormatter();
                FileStream stream = File.Open(files[i].FullName, FileMode.Open);

                SavedShip_v1 saved_ship = null;

                try
                {
                    if (files[i].Extension == FinalSettings.fileExtension_SavedShip_v1)
                    {
                        // A file that fails to deserialize is logged as a warning and skipped, so
                        // one bad file does not stop the load.
                        saved_ship = (SavedShip_v1)formatter.Deserialize(stream);

                    }
                    else
                    {
                        Debug.LogError(_class_debug_tag + "Load_All_Ship_files_from_folder_to_dictionary(). Extension name not found.");
                    }
                }
                catch (Exception e)
                {
                    Debug.LogWarning(_class_debug_tag + "Error casting ship " + files[i].FullName + ". Error: " + e);
                }
                finally
                {
                    stream.Close();
                    // Add_Ship_to_Dictionary runs before the first-ships check because it sets
                    // isShipRequirementsMet on this same object.
                    if (saved_ship != null)
                        Add_Ship_to_Dictionary(saved_ship, files[i].FullName);

                    // If the maximum were 5, the first five ships found that meet their
                    // requirements are kept and later ones are ignored.
                    if (STATIC_FIRST_SAVED_SHIPS_FOUND_used_when_selected_ship_list_is_empty.Count < FinalSettings.Max_Number_of_Ships_selected_for_combat)
                    {
                        if (saved_ship != null && saved_ship.isShipRequirementsMet)
                        {
                            STATIC_FIRST_SAVED_SHIPS_FOUND_used_when_selected_ship_list_is_empty.Add(saved_ship);
                        }
                    }
                }
            }
            else
            {
                Debug.LogError(_class_debug_tag + "Could not find saved ship " + files[i].FullName);
            }
        }
    }

    void check_if_ship_requirements_are_met_when_loading_ship_for_the_first_time(SavedShip_v1 savedShip_v1, string shipFile_full_path)
    {

    }

    /// <summary>
    /// Loads the files directly in folder_path first, then repeats this for each directory path
    /// returned for it. The walk is therefore depth-first, and a folder's own ships come before its
    /// subfolders' ships.
    /// </summary>
    public static void Load_All_Ship_files_from_all_folders_in_folder_to_dictionary(string folder_path)
    {
        string[] get_list_of_directoryPath = StaticMethods.Get_all_Directories_paths_in_directory_path(folder_path);

        Load_All_Ship_files_from_folder_to_dictionary(folder_path);


        for (int i = 0; i < get_list_of_directoryPath.Length; i++)
        {
            Load_All_Ship_files_from_all_folders_in_folder_to_dictionary(get_list_of_directoryPath[i]);
        }
    }
    #endregion

}
