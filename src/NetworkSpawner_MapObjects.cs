/*
 * Holds the inspector-assigned prefabs for map content: borders, spawn areas and points, asteroid
 * terrain variants, capture-point terrain and manager, and item pickup pieces. It also offers
 * server-only entry points that create map-level objects. The two manager methods instantiate a
 * prefab and network-spawn it, so Mirror creates a copy on every client. Building a whole saved
 * map is handed on to the game's map manager. Mirror's Server attribute makes each method warn and
 * return without running when no server is active.
 */
using UnityEngine;
using Mirror;
using Pathfinding;
using pelverio;

public class NetworkSpawner_MapObjects : NetworkBehaviour {
    // CLIENT // SERVER // DEDICATED SERVER

    private bool isPrintDebugLog = true;

    // -----

    // TERRAIN

    public GameObject prefab_Terrain_OuterMapBorder; // TERRAIN

    public GameObject prefab_Terrain_StaticMapBorder; // TERRAIN

    public GameObject prefab_OutsideMapBoundsArea; // TERRAIN

    public GameObject prefab_CreateShipAreaStartPosition; // TERRAIN

    // ---

    public GameObject prefab_SpawnArea; // TERRAIN

    public GameObject prefab_SpawnPoint; // TERRAIN

    // ---

    public GameObject prefab_Terrain_Asteroid_Small1; // TERRAIN

    public GameObject prefab_Terrain_Asteroid_MediumHollow1; // TERRAIN

    public GameObject prefab_Terrain_Asteroid_Medium2; // TERRAIN

    public GameObject prefab_Terrain_Asteroid_Big1; // TERRAIN

    public GameObject prefab_Terrain_Asteroid_Big_Hollow1; // TERRAIN

    // ======

    // Vertical Maps

    public GameObject prefab_Terrain_LIZ_ASTEROID_BIG_HOLLOW_1; // TERRAIN

    public GameObject prefab_Terrain_WEN_ASTEROID_SMALL_1; // TERRAIN

    public GameObject prefab_Terrain_WEN_ASTEROID_SMALL_2; // TERRAIN

    public GameObject prefab_Terrain_WEN_ASTEROID_SMALL_3; // TERRAIN

    // ---

    public GameObject prefab_Terrain_WEN_ASTEROID_MEDIUM_2; // TERRAIN

    public GameObject prefab_Terrain_WEN_ASTEROID_MEDIUM_3; // TERRAIN

    // ---

    public GameObject prefab_Terrain_WEN_ASTEROID_BIG_1; // TERRAIN

    public GameObject prefab_Terrain_WEN_ASTEROID_BIG_2; // TERRAIN

    public GameObject prefab_Terrain_WEN_ASTEROID_BIG_HOLLOW_1; // TERRAIN

    public GameObject prefab_Terrain_WEN_ASTEROID_BIG_HOLLOW_1_LEFT; // TERRAIN

    public GameObject prefab_Terrain_WEN_ASTEROID_BIG_HOLLOW_1_TOP; // TERRAIN

    public GameObject prefab_Terrain_WEN_ASTEROID_BIG_HOLLOW_1_RIGHT; // TERRAIN

    public GameObject prefab_Terrain_WEN_ASTEROID_BIG_HOLLOW_2; // TERRAIN

    public GameObject prefab_Terrain_WEN_ASTEROID_BIG_HOLLOW_2_LEFT; // TERRAIN

    public GameObject prefab_Terrain_WEN_ASTEROID_BIG_HOLLOW_2_RIGHT; // TERRAIN

    // ======
    // Capture The Point
    public GameObject prefab_CaptureThePointManager; // CLIENT // SERVER // DEDICATED SERVER

    public GameObject prefab_Terrain_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_1; // TERRAIN

    public GameObject prefab_Terrain_LIZ_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_1; // TERRAIN

    public GameObject prefab_Terrain_WEN_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_1; // TERRAIN

    public GameObject prefab_Terrain_WEN_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_2; // TERRAIN

    public GameObject prefab_Terrain_CAPTURETHEPOINT_POINT_ONLY; // TERRAIN

    // ======
    // Item Pickups

    public GameObject prefab_ItemPickupManager; // CLIENT // SERVER // DEDICATED SERVER

    public GameObject prefab_ItemPickupCaptureArea; // CLIENT // SERVER // DEDICATED SERVER

    public GameObject prefab_PowerUpSpawnPoint; // CLIENT // SERVER // DEDICATED SERVER

    // -----

    [Server] // SERVER ONLY
    public void create_and_spawn_CaptureThePointManager()
    {
        GameObject CaptureThePointManager = Instantiate(prefab_CaptureThePointManager);
        CaptureThePointManager tempManager = CaptureThePointManager.GetComponent<CaptureThePointManager>();
        // Spawn must follow Instantiate on the server, because until then the object exists only
        // locally and clients never see it.
        NetworkServer.Spawn(CaptureThePointManager);
    }

    [Server] // SERVER ONLY
    public void create_and_spawn_ItemPickupManager()
    {
        GameObject ItemPickupManager = Instantiate(prefab_ItemPickupManager);
        ItemPickupManager tempManager = ItemPickupManager.GetComponent<ItemPickupManager>();
        // This follows the same create-then-spawn order as the capture-point manager. Each call
        // makes and spawns a further instance, and nothing here checks for an existing one.
        NetworkServer.Spawn(ItemPickupManager);
    }



    [Server] // SERVER ONLY
    public void create_and_Spawn_GameObjectsFrom_SavedMap_v4 (SavedMap_v4 savedMap)
    {
        if (isPrintDebugLog)
        {
            Debug.Log("[SERVER] create_and_Spawn_GameObjectsFromSavedMap() map name: " + savedMap.mapName);
        }

        // Only the log above happens in this method. Creating and spawning the map's objects is
        // done by the map manager reached through GameMaster.
        GameMaster.GM.getGameManager().mapManager.create_and_Spawn_GameObjectsFrom_SavedMap_v4(savedMap);
    }

    // -----------------------------
}
