/*
 * Scene component that builds a map from a saved v4 map. On Awake it registers itself with
 * GameMaster.GM and caches the TerrainManager on the same GameObject, and on destroy it clears
 * that registration. Spawning hands each object category of the saved map, in a fixed order, to a
 * serialized MapManager_SavedMap_v4 helper that performs the actual creation. The many prefab
 * fields are Inspector references grouped by headers.
 */
using UnityEngine;
using Mirror;

public class MapManager : MonoBehaviour
{
	/// <summary>
	/// Assigned in the Inspector; with the null default, every create step in
	/// create_and_Spawn_GameObjectsFrom_SavedMap_v4 would throw a NullReferenceException.
	/// </summary>
	[SerializeField] private MapManager_SavedMap_v4 mapManager_SavedMap_v4 = null;
	/// <summary>
	/// No code here changes it, so the map name is logged on each spawn call.
	/// </summary>
	private bool isPrintDebugLog = true;

	[Header("Managers")]
	public GameObject prefab_TerrainManager;
	[Header("Map pf: Misc")]
	public GameObject prefab_Terrain_OuterMapBorder;
	public GameObject prefab_Terrain_PortalEnclosure;
	public GameObject prefab_Terrain_StaticMapBorder;
	public GameObject prefab_OutsideMapBoundsArea;
	public GameObject prefab_CreateShipAreaStartPosition;
	public GameObject prefab_SpawnPoint;
	[Header("Map pf: Spawn areas")]
	public GameObject prefab_SPAWN_AREA_TYPE_RJB_5_SPAWN_POINTS;
	[Header("Map pf: Terrain Tor")]
	public GameObject prefab_Terrain_Asteroid_Small1;
	public GameObject prefab_Terrain_Asteroid_MediumHollow1;
	public GameObject prefab_Terrain_Asteroid_Medium2;
	public GameObject prefab_Terrain_Asteroid_Big1;
	public GameObject prefab_Terrain_Asteroid_Big_Hollow1;
	[Header("Map pf: Terrain Liz")]
	public GameObject prefab_Terrain_LIZ_ASTEROID_BIG_HOLLOW_1;
	[Header("Map pf: Terrain Wen")]
	public GameObject prefab_Terrain_WEN_ASTEROID_SMALL_1;
	public GameObject prefab_Terrain_WEN_ASTEROID_SMALL_2;
	public GameObject prefab_Terrain_WEN_ASTEROID_SMALL_3;
	public GameObject prefab_Terrain_WEN_ASTEROID_MEDIUM_2;
	public GameObject prefab_Terrain_WEN_ASTEROID_MEDIUM_3;
	public GameObject prefab_Terrain_WEN_ASTEROID_BIG_1;
	public GameObject prefab_Terrain_WEN_ASTEROID_BIG_2;
	public GameObject prefab_Terrain_WEN_ASTEROID_BIG_HOLLOW_1;
	public GameObject prefab_Terrain_WEN_ASTEROID_BIG_HOLLOW_1_LEFT;
	public GameObject prefab_Terrain_WEN_ASTEROID_BIG_HOLLOW_1_TOP;
	public GameObject prefab_Terrain_WEN_ASTEROID_BIG_HOLLOW_1_RIGHT;
	public GameObject prefab_Terrain_WEN_ASTEROID_BIG_HOLLOW_2;
	public GameObject prefab_Terrain_WEN_ASTEROID_BIG_HOLLOW_2_LEFT;
	public GameObject prefab_Terrain_WEN_ASTEROID_BIG_HOLLOW_2_RIGHT;
	[Header("Map pf: Redirectors")]
	public GameObject prefab_Redirector_Reverse_DynamicTerrain;
	public GameObject prefab_Redirector_Directional_DynamicTerrain;
	[Header("Map pf: Team shield")]
	public GameObject prefab_TeamShield_Line1;
	[Header("Map pf: Spawn area shields")]
	public GameObject prefab_Terrain_SpawnAreaShield;
	[Header("Map pf: Capture the point")]
	public GameObject prefab_Terrain_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_1;
	public GameObject prefab_Terrain_LIZ_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_1;
	public GameObject prefab_Terrain_WEN_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_1;
	public GameObject prefab_Terrain_WEN_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_2;
	public GameObject prefab_Terrain_CAPTURETHEPOINT_POINT_ONLY;
	[Header("Map pf: Powerups")]
	public GameObject prefab_ItemPickupCaptureArea;
	[Header("Map pf: Redirector collider")]
	public GameObject prefab_MapObject_RedirectorCollider;

    [Header("Other")]
	private TerrainManager terrainManager;

	private void Awake(){
		GameMaster.GM.setMapManager(this);
		// GetComponent searches only this GameObject, so the TerrainManager must sit beside
		// MapManager or the cached reference stays null.
		terrainManager = this.transform.GetComponent<TerrainManager>();
	}
	private void OnDestroy(){
		// Passes null so the registration made in Awake is undone when this object is destroyed.
		GameMaster.GM.setMapManager(null);
	}

	/// <summary>
	/// Returns the reference cached in Awake, which is null before Awake runs or when no
	/// TerrainManager was found.
	/// </summary>
	public TerrainManager getTerrainManager(){
		return terrainManager;
	}
	/// <summary>
	/// savedMap must not be null: its mapName is read for the log and its list method for every
	/// step. Each call receives the list that get_list_containing_map_objects_in_category returns
	/// for one MapSettings category constant. The categories run in a fixed order, ship-creation
	/// area first and powerup spawn areas last, so reordering changes which objects already exist
	/// when a later step runs.
	/// </summary>
	public void create_and_Spawn_GameObjectsFrom_SavedMap_v4(SavedMap_v4 savedMap){
		if(isPrintDebugLog) Debug.Log("[MapManager] create_and_Spawn_GameObjectsFrom_SavedMap_v4() map name: " + savedMap.mapName);
		
		// Instantiate everything.
		mapManager_SavedMap_v4.create_CreateShipsArea_from_MapData_v4(savedMap.get_list_containing_map_objects_in_category(MapSettings.MAP_OBJECT_CATEGORY_CREATING_SHIP_AREA));
	    mapManager_SavedMap_v4.create_OuterMapBorders_from_MapData_v4(savedMap.get_list_containing_map_objects_in_category(MapSettings.MAP_OBJECT_CATEGORY_OUTER_MAP_BORDER));
		mapManager_SavedMap_v4.create_MapBorders_from_MapData_v4(savedMap.get_list_containing_map_objects_in_category(MapSettings.MAP_OBJECT_CATEGORY_MAP_BORDER));
		mapManager_SavedMap_v4.create_OutsideMapBoundsAreas_from_MapData_v4(savedMap.get_list_containing_map_objects_in_category(MapSettings.MAP_OBJECT_CATEGORY_OUTSIDE_MAP_BOUNDS_AREA));
		mapManager_SavedMap_v4.create_SpawnAreas_from_MapData_v4(savedMap.get_list_containing_map_objects_in_category(MapSettings.MAP_OBJECT_CATEGORY_SPAWN_AREA));
		mapManager_SavedMap_v4.create_ShipSpawnPoints_from_MapData_v4(savedMap.get_list_containing_map_objects_in_category(MapSettings.MAP_OBJECT_CATEGORY_SPAWN_POINT));
		mapManager_SavedMap_v4.create_TeamShields_from_MapData_v4(savedMap.get_list_containing_map_objects_in_category(MapSettings.MAP_OBJECT_CATEGORY_TEAM_SHIELD));
		mapManager_SavedMap_v4.create_TerrainRedirectors_from_MapData_v4(savedMap.get_list_containing_map_objects_in_category(MapSettings.MAP_OBJECT_CATEGORY_TERRAIN_REDIRECTOR));
		mapManager_SavedMap_v4.create_DynamicTerrainObjects_from_MapData_v4(savedMap.get_list_containing_map_objects_in_category(MapSettings.MAP_OBJECT_CATEGORY_DYNAMIC_TERRAIN_OBJECT));
		mapManager_SavedMap_v4.create_PowerupSpawnAreas_from_MapData_v4(savedMap.get_list_containing_map_objects_in_category(MapSettings.MAP_OBJECT_CATEGORY_POWERUP_SPAWN_AREA));
	}
	
	/// <summary>
	/// Gives other code the same helper instance so it can call the v4 creators without going
	/// through the full spawn method.
	/// </summary>
	public MapManager_SavedMap_v4 getMapManager_SavedMap_v4(){
		return mapManager_SavedMap_v4;
	}
}
