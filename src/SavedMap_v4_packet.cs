using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Flat, serializable copy of a SavedMap_v4 for transfer. Each map object category becomes its own
/// typed list, so the receiver needs no category lookup.
/// </summary>
[System.Serializable]
public class SavedMap_v4_packet
{
	public ulong mapID;
	public string mapName; // Name of map
	public string mapDescription; // Description of map
	public int mapBuildVersionNumber; // What the map was last saved/updated in ("NumberToCausePopup"), used for adding additional data
	public long unixTime_lastTimeEdited;
	public string last_edited_by_playerName;
	public byte supported_mapPreview_version; // What type of MapPreview_SavedMap script that support previewing this map
	public byte numberOfTeam1SpawnPoints; // The number of spawn points team 1 has on this map
	public byte numberOfTeam2SpawnPoints; // The number of spawn points team 2 has on this map
	public Vector2_Serializable mapSize; // Size of playable square area
	public byte gameModeType;
	public int map_optional_intValue1;
	public float map_optional_floatValue1;
	public bool isMapPlayable; // Applies to community maps that are not finished and cannot be played.


	public List<MapData_v4_CreateShipArea> list_MapData_v4_CreateShipArea;
	public List<MapData_v4_OuterMapBorder> list_MapData_v4_OuterMapBorder;
	public List<MapData_v4_MapBorder> list_MapData_v4_MapBorder;
	public List<MapData_v4_OutsideMapBoundsArea> list_MapData_v4_OutsideMapBoundsArea;

	public List<MapData_v4_SpawnArea> list_MapData_v4_SpawnArea;
	public List<MapData_v4_ShipSpawnPoint> list_MapData_v4_ShipSpawnPoint;

	public List<MapData_v4_TeamShield> list_MapData_v4_TeamShield;
	public List<MapData_v4_TerrainRedirector> list_MapData_v4_TerrainRedirector;
	public List<MapData_v4_DynamicTerrainObject> list_MapData_v4_DynamicTerrainObject;

	public List<MapData_v4_PowerupSpawnArea> list_MapData_v4_PowerupSpawnArea;

	/// <summary>
	/// Copies the scalar fields one by one, then fills each typed list from the matching category.
	/// A category that returns null still yields an empty list, never a null one.
	/// </summary>
	public SavedMap_v4_packet(SavedMap_v4 savedMap) {
		mapID = savedMap.mapID;
		mapName = savedMap.mapName;
		mapDescription = savedMap.mapDescription;
		mapBuildVersionNumber = savedMap.mapBuildVersionNumber;
		unixTime_lastTimeEdited = savedMap.unixTime_lastTimeEdited;
		last_edited_by_playerName = savedMap.last_edited_by_playerName;
		supported_mapPreview_version = savedMap.supported_mapPreview_version;
		numberOfTeam1SpawnPoints = savedMap.numberOfTeam1SpawnPoints;
		numberOfTeam2SpawnPoints = savedMap.numberOfTeam2SpawnPoints;
		mapSize = savedMap.mapSize;
		gameModeType = savedMap.gameModeType;
		map_optional_intValue1 = savedMap.map_optional_intValue1;
		map_optional_floatValue1 = savedMap.map_optional_floatValue1;
		isMapPlayable = savedMap.isMapPlayable;

		// List of Ship_Create_Area objects
		list_MapData_v4_CreateShipArea = new List<MapData_v4_CreateShipArea>();
		// The category list is fetched again for the null check, for every Count test and for
		// every element. It is never held in a local, so each category is looked up about 2 + 2n
		// times for n objects.
		if (savedMap.get_list_containing_map_objects_in_category(MapSettings.MAP_OBJECT_CATEGORY_CREATING_SHIP_AREA) != null) {
			for (int i = 0; i < savedMap.get_list_containing_map_objects_in_category(MapSettings.MAP_OBJECT_CATEGORY_CREATING_SHIP_AREA).Count; i++) { // Loop through list of saved ship areas
				// The cast assumes every entry in this category is a MapData_v4_CreateShipArea.
				// Any other subtype throws InvalidCastException and aborts the whole packet.
				list_MapData_v4_CreateShipArea.Add((MapData_v4_CreateShipArea)savedMap.get_list_containing_map_objects_in_category(MapSettings.MAP_OBJECT_CATEGORY_CREATING_SHIP_AREA)[i]);
			}
		}


		// List of Outer_Map_Border objects
		list_MapData_v4_OuterMapBorder = new List<MapData_v4_OuterMapBorder>();
		if (savedMap.get_list_containing_map_objects_in_category(MapSettings.MAP_OBJECT_CATEGORY_OUTER_MAP_BORDER) != null) {
			for (int i = 0; i < savedMap.get_list_containing_map_objects_in_category(MapSettings.MAP_OBJECT_CATEGORY_OUTER_MAP_BORDER).Count; i++) { // Loop through list of border objects
				// As with the other categories, the elements are added by reference. The packet
				// lists share the same MapData objects as the saved map.
				list_MapData_v4_OuterMapBorder.Add((MapData_v4_OuterMapBorder)savedMap.get_list_containing_map_objects_in_category(MapSettings.MAP_OBJECT_CATEGORY_OUTER_MAP_BORDER)[i]);
			}
		}
		

		// List of Border objects
		list_MapData_v4_MapBorder = new List<MapData_v4_MapBorder>();
		if (savedMap.get_list_containing_map_objects_in_category(MapSettings.MAP_OBJECT_CATEGORY_MAP_BORDER) != null) {
			for (int i = 0; i < savedMap.get_list_containing_map_objects_in_category(MapSettings.MAP_OBJECT_CATEGORY_MAP_BORDER).Count; i++) { // Loop through list of border objects
				list_MapData_v4_MapBorder.Add((MapData_v4_MapBorder)savedMap.get_list_containing_map_objects_in_category(MapSettings.MAP_OBJECT_CATEGORY_MAP_BORDER)[i]);
			}
		}
		

		// List of Out_Of_Map_Bounds_Area objects
		list_MapData_v4_OutsideMapBoundsArea = new List<MapData_v4_OutsideMapBoundsArea>();
		if (savedMap.get_list_containing_map_objects_in_category(MapSettings.MAP_OBJECT_CATEGORY_OUTSIDE_MAP_BOUNDS_AREA) != null) {
			for (int i = 0; i < savedMap.get_list_containing_map_objects_in_category(MapSettings.MAP_OBJECT_CATEGORY_OUTSIDE_MAP_BOUNDS_AREA).Count; i++) { // Loop through list of out of map areas
				list_MapData_v4_OutsideMapBoundsArea.Add((MapData_v4_OutsideMapBoundsArea)savedMap.get_list_containing_map_objects_in_category(MapSettings.MAP_OBJECT_CATEGORY_OUTSIDE_MAP_BOUNDS_AREA)[i]);
			}
		}
		

		// List of Spawn_Area objects
		list_MapData_v4_SpawnArea = new List<MapData_v4_SpawnArea>();
		if (savedMap.get_list_containing_map_objects_in_category(MapSettings.MAP_OBJECT_CATEGORY_SPAWN_AREA) != null) {
			for (int i = 0; i < savedMap.get_list_containing_map_objects_in_category(MapSettings.MAP_OBJECT_CATEGORY_SPAWN_AREA).Count; i++) { // Loop through list of spawnArea objects
				list_MapData_v4_SpawnArea.Add((MapData_v4_SpawnArea)savedMap.get_list_containing_map_objects_in_category(MapSettings.MAP_OBJECT_CATEGORY_SPAWN_AREA)[i]);
			}
		}
		

		// List of Ship_Spawn_Point objects
		list_MapData_v4_ShipSpawnPoint = new List<MapData_v4_ShipSpawnPoint>();
		// Holds only the standalone spawn points. The five points drawn for each five-point spawn
		// area come from the area itself and are not stored here.
		if (savedMap.get_list_containing_map_objects_in_category(MapSettings.MAP_OBJECT_CATEGORY_SPAWN_POINT) != null) {
			for (int i = 0; i < savedMap.get_list_containing_map_objects_in_category(MapSettings.MAP_OBJECT_CATEGORY_SPAWN_POINT).Count; i++) { // Loop through list of ship_spawn_point objects
				list_MapData_v4_ShipSpawnPoint.Add((MapData_v4_ShipSpawnPoint)savedMap.get_list_containing_map_objects_in_category(MapSettings.MAP_OBJECT_CATEGORY_SPAWN_POINT)[i]);
			}
		}
		

		// List of Team_Shield objects
		list_MapData_v4_TeamShield = new List<MapData_v4_TeamShield>();
		if (savedMap.get_list_containing_map_objects_in_category(MapSettings.MAP_OBJECT_CATEGORY_TEAM_SHIELD) != null) {
			for (int i = 0; i < savedMap.get_list_containing_map_objects_in_category(MapSettings.MAP_OBJECT_CATEGORY_TEAM_SHIELD).Count; i++) { // Loop through list of team_shield objects
				list_MapData_v4_TeamShield.Add((MapData_v4_TeamShield)savedMap.get_list_containing_map_objects_in_category(MapSettings.MAP_OBJECT_CATEGORY_TEAM_SHIELD)[i]);
			}
		}
		

		// List of Terrain_Redirector objects
		list_MapData_v4_TerrainRedirector = new List<MapData_v4_TerrainRedirector>();
		if (savedMap.get_list_containing_map_objects_in_category(MapSettings.MAP_OBJECT_CATEGORY_TERRAIN_REDIRECTOR) != null) {
			for (int i = 0; i < savedMap.get_list_containing_map_objects_in_category(MapSettings.MAP_OBJECT_CATEGORY_TERRAIN_REDIRECTOR).Count; i++) { // Loop through list of terrain_redirector objects
				list_MapData_v4_TerrainRedirector.Add((MapData_v4_TerrainRedirector)savedMap.get_list_containing_map_objects_in_category(MapSettings.MAP_OBJECT_CATEGORY_TERRAIN_REDIRECTOR)[i]);
			}
		}
		

		// List of Dynamic_Terrain_Object objects
		list_MapData_v4_DynamicTerrainObject = new List<MapData_v4_DynamicTerrainObject>();
		// Capture the point markers live inside this category, flagged by isCaptureThePoint_Point.
		// They travel with the terrain objects and have no list of their own.
		if (savedMap.get_list_containing_map_objects_in_category(MapSettings.MAP_OBJECT_CATEGORY_DYNAMIC_TERRAIN_OBJECT) != null) {
			for (int i = 0; i < savedMap.get_list_containing_map_objects_in_category(MapSettings.MAP_OBJECT_CATEGORY_DYNAMIC_TERRAIN_OBJECT).Count; i++) { // Loop through list of dynamic_terrain_object objects
				list_MapData_v4_DynamicTerrainObject.Add((MapData_v4_DynamicTerrainObject)savedMap.get_list_containing_map_objects_in_category(MapSettings.MAP_OBJECT_CATEGORY_DYNAMIC_TERRAIN_OBJECT)[i]);
			}
		}
		

		// List of PowerupSpawn_Area objects
		list_MapData_v4_PowerupSpawnArea = new List<MapData_v4_PowerupSpawnArea>();
		if (savedMap.get_list_containing_map_objects_in_category(MapSettings.MAP_OBJECT_CATEGORY_POWERUP_SPAWN_AREA) != null) {
			for (int i = 0; i < savedMap.get_list_containing_map_objects_in_category(MapSettings.MAP_OBJECT_CATEGORY_POWERUP_SPAWN_AREA).Count; i++) { // Loop through list of powerup_spawn_area objects
				list_MapData_v4_PowerupSpawnArea.Add((MapData_v4_PowerupSpawnArea)savedMap.get_list_containing_map_objects_in_category(MapSettings.MAP_OBJECT_CATEGORY_POWERUP_SPAWN_AREA)[i]);
			}
		}
		

	}

	/// <summary>
	/// Parameterless constructor for serializers that create the object first and fill the fields
	/// afterwards. Every list stays null until it is assigned.
	/// </summary>
	public SavedMap_v4_packet() {
	}
}
