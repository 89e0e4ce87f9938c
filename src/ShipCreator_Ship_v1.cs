/*
 * Defines the saved-ship record SavedShip_v1, a serializable packet class with map-style fields,
 * and static helpers that create and store ship records. create_SavedShip_from_shipBlockIntArray
 * fills a record from a block grid: a fresh ID, a copy of the grid, the current build version, the
 * edit time, the preview type, zeroed optional values and a requirements flag.
 * create_new_SavedShip_v1_file chains those helpers for a new empty ship under a free
 * "CustomShipN" name and saves it through ShipStorageManager_ShipFileManager. Ships from other
 * players are written with BinaryFormatter into the downloads folder under a sanitized name,
 * renamed with a number suffix unless overwriting is requested.
 */
using UnityEngine;

using System.IO;
using System.Runtime.Serialization.Formatters.Binary;


[System.Serializable]
public class SavedShip_v1
{
    public ulong shipID;
    public string shipName;
    public string shipDescription;
    public int shipBuildVersionNumber;
    public string last_edited_by_playerName;
    public long unixTime_lastTimeEdited;
    public long unixTime_when_file_was_added_to_system;

    /// <summary>
    /// Set from getSupportedShipPreviewType, which currently returns the normal preview type for
    /// every ship.
    /// </summary>
    public byte supported_shipPreview_version;


    public int ship_optional_intValue1;
    public float ship_optional_floatValue1;

    /// <summary>
    /// Stored as the inverse of the requirements object's breaking-rules result, computed when the
    /// record is created.
    /// </summary>
    public bool isShipRequirementsMet; // dettermines if ship meets requirements

    public short[,] shipBlockIntArray;


    /// <summary>
    /// Set when a downloaded ship is saved. CopySavedShip_v1 does not copy this field.
    /// </summary>
    public string folderPath;

    public SavedShip_v1()
    {

    }

    public SavedShip_v1 CopySavedShip_v1()
    {
        SavedShip_v1 copySavedShip_v1 = new SavedShip_v1();
        copySavedShip_v1.shipID = shipID;
        copySavedShip_v1.shipName = shipName;
        copySavedShip_v1.shipDescription = shipDescription;
        copySavedShip_v1.shipBuildVersionNumber = shipBuildVersionNumber;
        copySavedShip_v1.last_edited_by_playerName = last_edited_by_playerName;
        copySavedShip_v1.unixTime_lastTimeEdited = unixTime_lastTimeEdited;
        copySavedShip_v1.unixTime_when_file_was_added_to_system = unixTime_when_file_was_added_to_system;
        copySavedShip_v1.supported_shipPreview_version = supported_shipPreview_version;
        copySavedShip_v1.ship_optional_intValue1 = ship_optional_intValue1;
        copySavedShip_v1.ship_optional_floatValue1 = ship_optional_floatValue1;
        copySavedShip_v1.isShipRequirementsMet = isShipRequirementsMet;
        // The grid is cloned so the copy does not share the source array; a null grid stays null
        // through the ?. operator.
        copySavedShip_v1.shipBlockIntArray = shipBlockIntArray?.Clone() as short[,];

        return copySavedShip_v1;
    }
}

/// <summary>
/// Serializable packet with map-style fields. Neither constructor assigns anything, so every field
/// starts at its default.
/// </summary>
[System.Serializable]
public class SavedShip_v1_packet
{
    public ulong mapID;
    public string mapName;
    public string mapDescription;
    public int mapBuildVersionNumber;
    public long unixTime_lastTimeEdited;
    public string last_edited_by_playerName;
    public byte supported_mapPreview_version;
    public byte numberOfTeam1SpawnPoints;
    public byte numberOfTeam2SpawnPoints;
    public Vector2_Serializable mapSize;
    public byte gameModeType;
    public int map_optional_intValue1;
    public float map_optional_floatValue1;

    public bool isMapPlayable;

    public SavedShip_v1_packet(SavedMap_v4 savedMap)
    {

    }

    public SavedShip_v1_packet()
    {

    }
}

public class ShipCreater_Ship_v1
{
    public static bool IS_PRINT_DEBUG_LOG = true;

    /// <summary>
    /// Written into each new record's shipBuildVersionNumber.
    /// </summary>
    public static int current_shipBuildVersionNumber = 1;

    /*
    version history

    ship_block_version_v1
        - the first version of SavedShip_v1
    */

    // create saved ship file

    public static bool save_SavedShip_from_another_player_to_downloads_folder(SavedShip_v1 savedShip, bool isOverwriteExistingMap)
    {
        // Mutates the passed record: the name is sanitized and possibly suffixed, and folderPath
        // is set, so the caller sees these changes.
        string filePath_shipFolder_downloads_folder = ShipStorageManager.filePath_shipFolder_downloads_folder;
        StaticMethods.Check_If_Folder_Exist_Create_If_Not(filePath_shipFolder_downloads_folder);
        if (!Directory.Exists(filePath_shipFolder_downloads_folder))
        {
            Debug.Log("[ShipSaver_Ship_v1] directory: ( " + filePath_shipFolder_downloads_folder + " ) does not exist. Creating directory.");
            Directory.CreateDirectory(filePath_shipFolder_downloads_folder);
        }

        // The name is sanitized before it becomes part of the file path.
        savedShip.shipName = StaticMethods.string_GetSafeFilename(savedShip.shipName);
        savedShip.folderPath = filePath_shipFolder_downloads_folder;

        string saveFileShipPath = filePath_shipFolder_downloads_folder + Path.DirectorySeparatorChar + savedShip.shipName + FinalSettings.fileExtension_SavedShip_v1;

        Debug.Log("[ShipSaver_Ship_v1] save_SavedShip_v1_to_file() " + saveFileShipPath);

        // Without overwriting, the name is replaced by a numbered variant that does not collide,
        // and the path is rebuilt from it. With overwriting, File.Create truncates any existing
        // file of that name.
        if (!isOverwriteExistingMap)
        {
            savedShip.shipName = StaticMethods.Get_file_name_with_number_at_the_end_of_name_if_already_exist(filePath_shipFolder_downloads_folder, savedShip.shipName, FinalSettings.fileExtension_SavedShip_v1);
            saveFileShipPath = filePath_shipFolder_downloads_folder + Path.DirectorySeparatorChar + savedShip.shipName + FinalSettings.fileExtension_SavedShip_v1;
        }

        // The whole record, including folderPath, is serialized. A failure in File.Create or
        // Serialize throws rather than returning false, so the method only ever returns true.
        BinaryFormatter binaryFormatter = new BinaryFormatter();
        FileStream stream_for_Ship_Save_file = File.Create(saveFileShipPath);
        SavedShip_v1 data = savedShip;
        binaryFormatter.Serialize(stream_for_Ship_Save_file, data);
        stream_for_Ship_Save_file.Close();

        return true;
    }

    public static SavedShip_v1 create_SavedShip_from_shipBlockIntArray(short[,] shipBlockIntArray, string shipName, string shipDescription)
    {
        Debug.Log("[SavedShip_v1] create_SavedShip_from_shipBlockIntArray() shipName: " + shipName + " - shipDescription: " + shipDescription);
        // Built from the grid up front so the requirements flag can be filled in once the rest of
        // the record is set.
        Ship_v1_ShipRequirementsObject shipInt2DArray = new Ship_v1_ShipRequirementsObject(shipBlockIntArray);

        SavedShip_v1 savedShip = new SavedShip_v1();
        savedShip.shipID = StaticMethods.generate_ShipID();
        savedShip.shipName = shipName;
        savedShip.shipDescription = shipDescription;
        // The record keeps its own copy of the grid, independent of the caller's array.
        savedShip.shipBlockIntArray = shipBlockIntArray.Clone() as short[,];
        savedShip.shipBuildVersionNumber = current_shipBuildVersionNumber;
        savedShip.unixTime_lastTimeEdited = StaticMethods.GetUnixTime_from_DateTimeNow();
        savedShip.supported_shipPreview_version = getSupportedShipPreviewType(savedShip);
        setOptionalShipValues(savedShip);
        savedShip.isShipRequirementsMet = checkIfShipRequirementsMet(shipInt2DArray);


        return savedShip;

    }

    /// <summary>
    /// Creates a new empty ship under a free name in the saved-ships folder. It returns both the
    /// record and the full path reported by the file manager. The description is left null, and the
    /// file is saved with index 0 as a NewShip.
    /// </summary>
    public static void create_new_SavedShip_v1_file(out SavedShip_v1 savedShip, out string file_full_path)
    {
        string folderPath = ShipStorageManager.filePath_shipFolder_savedShipBuilderShips_folder;
        StaticMethods.Check_If_Folder_Exist_Create_If_Not(folderPath);
        string newMapName = get_new_SavedShip_v1_ship_name(folderPath);
        SavedShip_v1 savedShip_v1 = create_SavedShip_from_shipBlockIntArray(ExampleShips.emptyShipIntArray, newMapName, null);
        savedShip_v1.unixTime_when_file_was_added_to_system = StaticMethods.GetUnixTime_from_DateTimeNow();
        file_full_path = ShipStorageManager_ShipFileManager.Save_SavedShip_v1_to_file(0, savedShip_v1, folderPath, SaveShipFile_Type.NewShip);
        savedShip = savedShip_v1;
    }

    /// <summary>
    /// Tries CustomShip1, CustomShip2 and so on, returning the first name with no matching file. If
    /// CustomShip1 and CustomShip2 exist, it returns CustomShip3. If only CustomShip2 exists, it
    /// returns CustomShip1.
    /// </summary>
    public static string get_new_SavedShip_v1_ship_name(string folderPath_to_save_ship_in)
    {
        string nameOfNewShip = "CustomShip";
        string suggested_fileName;
        int pos_sameFileNameNumber = 1;
        suggested_fileName = nameOfNewShip + pos_sameFileNameNumber.ToString();
        while (StaticMethods.Does_file_with_the_same_name_already_exist_in_folder(suggested_fileName + FinalSettings.fileExtension_SavedShip_v1, folderPath_to_save_ship_in))
        {
            pos_sameFileNameNumber++;
            suggested_fileName = nameOfNewShip + pos_sameFileNameNumber.ToString();
        }
        return suggested_fileName;
    }

    public static bool checkIfShipRequirementsMet(Ship_v1_ShipRequirementsObject shipInt2DArrayCondition)
    {
        return !shipInt2DArrayCondition.getIsBreakingConditionRules();
    }

    public static void setOptionalShipValues(SavedShip_v1 savedShip)
    {
        savedShip.ship_optional_intValue1 = 0;
        savedShip.ship_optional_floatValue1 = 0f;
    }

    public static byte getSupportedShipPreviewType(SavedShip_v1 savedShipp)
    {
        return FinalSettings.SHIP_shipPreview_supported_type_NORMAL;
    }
}
