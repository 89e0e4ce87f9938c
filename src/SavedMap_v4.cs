/*
 * Holds one map's save data: header fields such as name, size, game mode and team spawn counts,
 * plus every placed object grouped into lists keyed by category ID. addMapData and removeMapData
 * maintain that dictionary so that a category key exists only while its list holds at least one
 * entry. That is why get_list_containing_map_objects_in_category returns null instead of an empty
 * list for an unused category.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SavedMap_v4 {

    //---Map save Data---
    public ulong mapID;
    public string mapName;
    public string mapDescription;//descriptions for custom maps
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
    public bool isMapPlayable = false;
    //---Dictionary Data---
    public Dictionary<ushort, List<MapData_v4>> dictionary_MapData;

    public SavedMap_v4() {
        dictionary_MapData = new Dictionary<ushort, List<MapData_v4>>();
    }


    public List<MapData_v4> get_list_containing_map_objects_in_category(ushort categoryID) {
        List<MapData_v4> return_list;
        if (dictionary_MapData.TryGetValue(categoryID, out return_list)) {
            return return_list;
        } else
            return null;
    }

    public void addMapData(MapData_v4 mapData_v4) {
        // The list for a new category is created on first use, so callers never need to prepare
        // keys.
        if (!dictionary_MapData.ContainsKey(mapData_v4.mapObject_prefab_category_ID)) {
            dictionary_MapData.Add(mapData_v4.mapObject_prefab_category_ID, new List<MapData_v4>());
        }
        if (dictionary_MapData.TryGetValue(mapData_v4.mapObject_prefab_category_ID, out List<MapData_v4> list_mapData)) {
            list_mapData.Add(mapData_v4);
        }
    }
    public void removeMapData(MapData_v4 mapData_v4) {
        if (dictionary_MapData.TryGetValue(mapData_v4.mapObject_prefab_category_ID, out List<MapData_v4> list_mapData)) {
            list_mapData.Remove(mapData_v4);
            // Removing the key once the list is empty keeps the null-for-unused-category rule that
            // readers rely on.
            if (list_mapData.Count == 0) {
                dictionary_MapData.Remove(mapData_v4.mapObject_prefab_category_ID);
            }
        }
    }
}
