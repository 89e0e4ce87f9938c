using System.Collections.Generic;
using UnityEngine;
using AeLa.EasyFeedback.APIs;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System;
using System.Linq;

public class MapSaver_Map_v4
{
    public static bool IS_PRINT_DEBUG_LOG = true;

    public static int current_mapBuildVersionNumber = 1;

    /// <summary>
    /// Create and save map to file. Returns true if map is successfully saved to file.
    /// </summary>
    /// <param name="mapManager"></param>
    /// <param name="mapName"></param>
    /// <param name="mapDescription"></param>
    /// <param name="folderPath">File Path to the folder .../AppData/LocalLow/MyCompany/SpaceTeam3D/UserMaps</param>
    /// <param name="isOverwriteExistingMap"></param> 
    public static bool create_and_save_SavedMap_v4(MapManager mapManager, string mapName, string mapDescription, string folderPath, bool isOverwriteExistingMap)
    {
        SavedMap_v4 savedMap_v4 = create_SavedMap_from_objects_in_MapManager(mapManager, mapName, mapDescription);
        return save_SavedMap_to_file(savedMap_v4, folderPath, isOverwriteExistingMap);
    }

    /// <summary>
    /// Returns true if map is successfully saved to file.
    /// </summary>
    public static bool save_SavedMap_to_file(SavedMap_v4 savedMap, string folderPath, bool isOverwriteExistingMap)
    {
        // The sanitized name is written back into savedMap, so the serialized name always matches
        // the file name.
        savedMap.mapName = StaticMethods.string_GetSafeFilename(savedMap.mapName);

        string filePath = folderPath + Path.DirectorySeparatorChar + savedMap.mapName + FinalSettings.fileExtension_SavedMap_v4;

        UnityEngine.Debug.Log("[MapSaver_Map_v4] save_SavedMap_to_file() " + filePath);

        /* Check if there already exist a map with the same name*/
        if (!isOverwriteExistingMap && File.Exists(filePath))
        {
            UnityEngine.Debug.Log("FAILED saving map to file. Map name already exist at this location. " + filePath);
            return false;
        }

        BinaryFormatter bf_SaveFile = new BinaryFormatter();
        // File.Create truncates an existing file, so with overwriting on the old map is replaced.
        FileStream file_To_Be_Saved = File.Create(filePath);

        SavedMap_v4 tempSavedMap = savedMap;
        bf_SaveFile.Serialize(file_To_Be_Saved, tempSavedMap);

        file_To_Be_Saved.Close();

        return true;
    }

    /// <summary>
    /// The name is checked as given, without sanitizing. Pass the sanitized name to test the same
    /// path that save_SavedMap_to_file writes.
    /// </summary>
    public static bool does_map_with_the_same_name_already_exist(string mapName, string folderPath)
    {
        string filePath = folderPath + Path.DirectorySeparatorChar + mapName + FinalSettings.fileExtension_SavedMap_v4;

        if (File.Exists(filePath))
        {
            return true;
        }

        return false;
    }


    /// <summary>
    /// This never refuses because a name is taken. With overwriting off it picks a numbered free
    /// name instead, and it always returns true.
    /// </summary>
    public static bool save_SavedMap_from_MultiplayerLobby_to_downloads_folder(SavedMap_v4 savedMap, bool isOverwriteExistingMap)
    {
        string folderPath = MapStorageManager.filePath_mapFolder_downloads_folder;

        /* Make sure folder exist */
        StaticMethods.Check_If_Folder_Exist_Create_If_Not(folderPath);

        /* Get safe map name */
        savedMap.mapName = StaticMethods.string_GetSafeFilename(savedMap.mapName);

        string filePath = folderPath + Path.DirectorySeparatorChar + savedMap.mapName + FinalSettings.fileExtension_SavedMap_v4;

        UnityEngine.Debug.Log("[MapSaver_Map_v4] save_SavedMap_to_file() " + filePath);

        // Change file name if there is already a existing map that would be overwritten
        if (!isOverwriteExistingMap)
        {
            // The numbered name is stored into savedMap too, so the file name and the stored map
            // name stay the same.
            savedMap.mapName = StaticMethods.Get_file_name_with_number_at_the_end_of_name_if_already_exist(folderPath, savedMap.mapName, FinalSettings.fileExtension_SavedMap_v4);
            filePath = folderPath + Path.DirectorySeparatorChar + savedMap.mapName + FinalSettings.fileExtension_SavedMap_v4;
        }

        BinaryFormatter bf_SaveFile = new BinaryFormatter();
        FileStream file_To_Be_Saved = File.Create(filePath);

        SavedMap_v4 tempSavedMap = savedMap;
        bf_SaveFile.Serialize(file_To_Be_Saved, tempSavedMap);

        file_To_Be_Saved.Close();

        return true;
    }

    /// <summary>
    /// Return created SavedMap_v4 from all objects in MapManager.
    /// Will not save SavedMap_v4 to file.
    /// </summary>
    /// <param name="mapManager"></param>
    /// <param name="mapName"></param>
    /// <param name="mapDescription"></param>
    public static SavedMap_v4 create_SavedMap_from_objects_in_MapManager(MapManager mapManager, string mapName, string mapDescription)
    {
        UnityEngine.Debug.Log("[MapSaver_Map_v4] create_SavedMap_from_objects_in_MapManager() name: " + mapName + " - description: " + mapDescription);

        /*
         * In here we can detect if a map was playable before saving map to file.
         */
        Map_v4_MapRequirementsObject map_Requirements = new Map_v4_MapRequirementsObject(mapManager);

        SavedMap_v4 savedMap = new SavedMap_v4();

        MapDataSaver_v4_CreateShipArea.add_MapDataSaver_v4_CreateShipArea_to_SavedMap(mapManager, savedMap);
        MapDataSaver_v4_OuterMapBorder.add_MapData_OuterMapBorders_to_SavedMap(mapManager, savedMap);
        MapDataSaver_v4_MapBorder.add_MapData_MapBorders_to_SavedMap(mapManager, savedMap);
        MapDataSaver_v4_OutsideMapBoundsArea.add_MapData_OutsideMapBoundsAreas_to_SavedMap(mapManager, savedMap);
        MapDataSaver_v4_SpawnArea.add_MapData_SpawnAreas_to_SavedMap(mapManager, savedMap);
        MapDataSaver_v4_ShipSpawnPoint.add_MapData_SpawnPoints_to_SavedMap(mapManager, savedMap);
        MapDataSaver_v4_TeamShield.add_MapData_Terrain_TeamShields_to_SavedMap(mapManager, savedMap);
        MapDataSaver_v4_TerrainRedirector.add_MapData_TerrainRedirectors_to_SavedMap(mapManager, savedMap);
        MapDataSaver_v4_DynamicTerrainObject.add_MapData_DynamicTerrainObjects_to_SavedMap(mapManager, savedMap);
        MapDataSaver_v4_PowerupSpawnArea.add_MapData_PowerupSpawnAreas_to_SavedMap(mapManager, savedMap);

        // A new random ID is given on every save, so the same content saved twice gets two IDs.
        savedMap.mapID = StaticMethods.generate_MapID(new System.Random()); // Generate a random map ID to keep track of if multiple users upload the same map.

        UnityEngine.Debug.Log("[MapSaver_Map_v4] Random map ID: " + savedMap.mapID.ToString());

        // The name is stored as given. Sanitizing happens only when the map is saved to a file.
        savedMap.mapName = mapName;
        savedMap.mapDescription = mapDescription;
        savedMap.mapBuildVersionNumber = current_mapBuildVersionNumber;
        savedMap.unixTime_lastTimeEdited = StaticMethods.GetUnixTime_from_DateTimeNow();

        savedMap.supported_mapPreview_version = getDoesSupportMapPreview(savedMap);
        // Must come after the spawn area and spawn point adders, because it counts what they added
        // to savedMap.
        setNumberOfShipSpawnPointsForEachTeam(savedMap);

        savedMap.mapSize = new Vector2_Serializable(mapManager.getTerrainManager().getMapSize().x, mapManager.getTerrainManager().getMapSize().y);
        // Must come after the adders above, because the game mode is read from the dynamic terrain
        // objects that the adders put into savedMap.
        savedMap.gameModeType = setGameMode_to_Map(savedMap);

        setOptionalMapValues(savedMap);

        // Runs last because the requirements object was built from mapManager before anything was
        // written into savedMap. Only its final verdict is stored here.
        savedMap.isMapPlayable = checkIfMapIsPlayable(map_Requirements); // This should always be at the bottom of this method.

        return savedMap;
    }

    public static bool checkIfMapIsPlayable(Map_v4_MapRequirementsObject map_v4_MapRequirementsObject)
    {
        return map_v4_MapRequirementsObject.getIsAllMapRequirementsMet();
    }

    public static void setOptionalMapValues(SavedMap_v4 savedMap)
    {
        // Both optional values are always reset to zero on every save.
        savedMap.map_optional_intValue1 = 0;
        savedMap.map_optional_floatValue1 = 0f;
    }

    /// <summary>
    /// Sets the number of ship spawn points for each team inside SavedMap_v4.
    /// </summary>
    /// <param name="savedMap"></param>
    public static void setNumberOfShipSpawnPointsForEachTeam(SavedMap_v4 savedMap)
    {
        byte numberOfTeam1SpawnPoints = 0;
        byte numberOfTeam2SpawnPoints = 0;

        /* Check how many spawn points we have inside every spawn area */
        List<MapData_v4> mapData_SpawnAreas = savedMap.get_list_containing_map_objects_in_category(MapSettings.MAP_OBJECT_CATEGORY_SPAWN_AREA);
        if (mapData_SpawnAreas != null)
        {
            for (int i = 0; i < mapData_SpawnAreas.Count; i++)
            {
                MapData_v4_SpawnArea spawnArea = (MapData_v4_SpawnArea)mapData_SpawnAreas[i];

                // Only this spawn area type is counted, and each one adds 5 points. For example,
                // two team 1 areas and three loose team 1 points give 2*5 + 3 = 13.
                if (mapData_SpawnAreas[i].mapObject_prefab_ID == MapSettings.MAP_OBJECT_ID_SPAWN_AREA_TYPE_RJB_5_SPAWN_POINTS)
                {
                    // Areas whose team number matches neither team 1 nor team 2 are not counted
                    // for either team.
                    if (spawnArea.spawnAreaTeamNumber == FinalSettings.team1Number)
                    {
                        numberOfTeam1SpawnPoints += 5;
                    }
                    if (spawnArea.spawnAreaTeamNumber == FinalSettings.team2Number)
                    {
                        numberOfTeam2SpawnPoints += 5;
                    }
                }
            }
        }

        /* Check how many spawn points there are outside the spawn areas*/
        List<MapData_v4> mapData_SpawnPoints = savedMap.get_list_containing_map_objects_in_category(MapSettings.MAP_OBJECT_CATEGORY_SPAWN_POINT);
        if (mapData_SpawnPoints != null)
        {
            for (int i = 0; i < mapData_SpawnPoints.Count; i++)
            {
                MapData_v4_ShipSpawnPoint spawnPoint = (MapData_v4_ShipSpawnPoint)mapData_SpawnPoints[i];

                // Only this spawn point type counts, adding one each. Other spawn point types are
                // ignored.
                if (mapData_SpawnPoints[i].mapObject_prefab_ID == MapSettings.MAP_OBJECT_ID_SPAWN_POINT_NORMAL1)
                {
                    if (spawnPoint.teamNumber == FinalSettings.team1Number)
                    {
                        numberOfTeam1SpawnPoints++;
                    }
                    if (spawnPoint.teamNumber == FinalSettings.team2Number)
                    {
                        numberOfTeam2SpawnPoints++;
                    }
                }
            }
        }

        savedMap.numberOfTeam1SpawnPoints = numberOfTeam1SpawnPoints;
        savedMap.numberOfTeam2SpawnPoints = numberOfTeam2SpawnPoints;
    }

    /// <summary>
    /// Check the map for game mode and return it.
    /// </summary>
    public static byte setGameMode_to_Map(SavedMap_v4 savedMap)
    {
        List<MapData_v4> list_DynamicTerrainObjectData = savedMap.get_list_containing_map_objects_in_category(MapSettings.MAP_OBJECT_CATEGORY_DYNAMIC_TERRAIN_OBJECT);

        if (list_DynamicTerrainObjectData != null)
        {
            for (int i = 0; i < list_DynamicTerrainObjectData.Count; i++)
            {
                // Entries with a different category ID are skipped before the cast below.
                if (list_DynamicTerrainObjectData[i].mapObject_prefab_category_ID != MapSettings.MAP_OBJECT_CATEGORY_DYNAMIC_TERRAIN_OBJECT)
                {
                    // This is not a DynamicTerrainObject
                    continue;
                }

                MapData_v4_DynamicTerrainObject dynamicTerrain_DataObject = (MapData_v4_DynamicTerrainObject)list_DynamicTerrainObjectData[i];

                // Check if it is a Capture The Point
                if (dynamicTerrain_DataObject.isCaptureThePoint_Point == true) 
                {
                    // The first capture point found sets the mode to 1. Otherwise the mode stays
                    // 0.
                    return 1;
                }
            }
        }

        // No objects found that declare the game mode. Set the game mode to the default one
        return 0;
    }

    /// <summary>
    /// Always reports the normal preview type, whatever the map contains.
    /// </summary>
    public static byte getDoesSupportMapPreview(SavedMap_v4 savedMap)
    {
        return FinalSettings.MAP_mapPreview_supported_type_NORMAL; 
    }

}
