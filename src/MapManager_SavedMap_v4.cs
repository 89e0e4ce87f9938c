/*
 * Builds the scene objects of a saved map from lists of MapData_v4 records, with one pair of
 * public methods for each kind of object. Most list methods return early on a null list, cast each
 * entry to its concrete record type and pass it to a per-item method. The per-item method picks a
 * prefab from the serialized MapManager by the record's prefab ID, instantiates it at the stored
 * position and angle, and copies the record's fields onto the prefab's components. Outside the map
 * maker scene, the result is handed to Mirror's NetworkServer.Spawn when a server is running.
 * Per-item methods return the created object, or null when the ID matches no branch, so they can
 * also be called on their own to create single objects.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Mirror;
using System.Linq;

/// <summary>
/// CURRENT VERSION 4 - 17 Mar 2023
/// NOTE: This class will only spawn the pre-determined map objects from the map data lists.
/// </summary>
public class MapManager_SavedMap_v4 : MonoBehaviour
{
    /// <summary>
    /// Source of every prefab instantiated here. It must be assigned in the Inspector, because each
    /// per-item method reads a prefab field from it whenever a prefab ID matches.
    /// </summary>
    [SerializeField] private MapManager mapManager;

    /// <summary>
    /// Twice the largest absolute collider-point coordinate of the last normal outer border built
    /// in the map maker scene. Nothing else in this class writes it, so other scenes and portal
    /// enclosures leave the previous value in place.
    /// </summary>
    public static float STATIC_OUTER_MAPBORDER_MAP_SIZE;

    /// <summary>
    /// Gates only the bracketed log lines. The log calls inside the outer-border per-item method
    /// print whatever this flag holds.
    /// </summary>
    private bool isPrintDebugLog = true;

    /// <summary>
    /// Reads only the first entry, so the list needs at least one record, and that record must be a
    /// MapData_v4_CreateShipArea or the explicit cast throws InvalidCastException. Any later
    /// entries are ignored.
    /// </summary>
    public void create_CreateShipsArea_from_MapData_v4(List<MapData_v4> list_MapData_v4)
    {
        if (isPrintDebugLog) { UnityEngine.Debug.Log("[MapManager_SavedMap_v4] create_CreateShipsArea_from_MapData_v4()"); }

        if (list_MapData_v4 == null)
        {
            if (isPrintDebugLog) { UnityEngine.Debug.Log("[MapManager_SavedMap_v4] CreateShipsArea list is NULL"); }
            return;
        }

        MapData_v4_CreateShipArea mapData_v4_CreateShipArea = (MapData_v4_CreateShipArea)list_MapData_v4[0];
        create_CreateShipsArea_from_MapData_v4_CreateShipArea(mapData_v4_CreateShipArea);
    }

    /// <summary>
    /// Places the create-ship-area marker at its start position with no rotation, unlike the other
    /// kinds, which store an angle. An ID other than the normal type leaves go null.
    /// </summary>
    public GameObject create_CreateShipsArea_from_MapData_v4_CreateShipArea(
        MapData_v4_CreateShipArea mapData_v4_CreateShipArea)
    {
        GameObject go = null;


        if (mapData_v4_CreateShipArea.mapObject_prefab_ID == MapSettings.MAP_OBJECT_ID_CREATING_SHIP_AREA_TYPE_NORMAL)
        {
            // The Vector2 position converts implicitly to a Vector3 with z = 0, so every object
            // built here sits on the z = 0 plane.
            go = Instantiate(mapManager.prefab_CreateShipAreaStartPosition,
                new Vector2(
                    mapData_v4_CreateShipArea.createShipAreaStartPosition.x,
                    mapData_v4_CreateShipArea.createShipAreaStartPosition.y),
                Quaternion.identity);
        }

        // The map maker scene returns before the network check, so the object stays a local
        // instance there even if a server happens to be active.
        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_mapMakerScene)
        {
            // Dont network spawn on the map maker screen (client-side)
            return go;
        }

        // Spawn is attempted only while NetworkServer.active is true. On a client without a
        // server, the instantiated object simply remains local.
        if (NetworkServer.active == true)
        {
            NetworkServer.Spawn(go);
        }

        return go;
    }

    /// <summary>
    /// Each entry must be a MapData_v4_OuterMapBorder, or the cast throws. An empty list logs a
    /// count of 0 and creates nothing.
    /// </summary>
    public void create_OuterMapBorders_from_MapData_v4(List<MapData_v4> list_MapData_v4)
    {
        if (isPrintDebugLog) { UnityEngine.Debug.Log("[MapManager_SavedMap_v4] create_OuterMapBorders_from_MapData_v4()"); }

        if (list_MapData_v4 == null)
        {
            if (isPrintDebugLog) { UnityEngine.Debug.Log("[MapManager_SavedMap_v4] OuterMapBorders list is NULL"); }
            return;
        }

        if (isPrintDebugLog) { UnityEngine.Debug.Log("[MapManager_SavedMap_v4] OuterMapBorders list count: " + list_MapData_v4.Count); }

        for (int i = 0; i < list_MapData_v4.Count; i++)
        {
            MapData_v4_OuterMapBorder mapData_v4_OuterMapBorder = (MapData_v4_OuterMapBorder)list_MapData_v4[i];
            create_OuterMapBorders_from_MapData_v4_OuterMapBorder(mapData_v4_OuterMapBorder);
        }
    }


    /// <summary>
    /// Has two prefab branches, normal border and portal enclosure, which share the same collider
    /// setup. Unlike the other per-item methods, it has no early return for the map maker scene.
    /// Its final spawn check depends only on a running server and a non-null object, and its map
    /// maker handling registers the component with the map maker manager instead.
    /// </summary>
    public GameObject create_OuterMapBorders_from_MapData_v4_OuterMapBorder(
        MapData_v4_OuterMapBorder mapData_v4_OuterMapBorder)
    {
        GameObject go = null;
        // Prints the prefab ID for every border processed, independent of isPrintDebugLog.
        UnityEngine.Debug.Log("create_OuterMapBorders_from_MapData_v4_OuterMapBorder: " + mapData_v4_OuterMapBorder.mapObject_prefab_ID);

        // Determine the prefab type to Instantiate

        // MAP_OBJECT_ID_OUTER_MAP_BORDER_TYPE_NORMAL
        if (mapData_v4_OuterMapBorder.mapObject_prefab_ID == MapSettings.MAP_OBJECT_ID_OUTER_MAP_BORDER_TYPE_NORMAL)
        {
            UnityEngine.Debug.Log("Instantiate prefab_Terrain_OuterMapBorder");
            // Quaternion.AngleAxis about Vector3.forward turns the prefab by the stored angle in
            // degrees around Z. For example, a rotation of 90 turns the object's local right axis
            // to point along world up.
            go = Instantiate(mapManager.prefab_Terrain_OuterMapBorder,
                new Vector2(
                    mapData_v4_OuterMapBorder.position.x,
                    mapData_v4_OuterMapBorder.position.y),
                Quaternion.AngleAxis(mapData_v4_OuterMapBorder.rotation, Vector3.forward));

            // Both components are expected on the prefab. GetComponent yields null if either is
            // missing, and the property writes below would then throw.
            EdgeCollider2D edgeCollider2D = go.GetComponent<EdgeCollider2D>();
            Terrain_OuterMapBorder terrain_ot = go.GetComponent<Terrain_OuterMapBorder>();

            // edgeRadius rounds and thickens the edge chain by borderWidth on every side, so a
            // borderWidth of 2 gives a wall 4 units thick.
            edgeCollider2D.edgeRadius = mapData_v4_OuterMapBorder.borderWidth;
            edgeCollider2D.offset = new Vector2(mapData_v4_OuterMapBorder.offset.x, mapData_v4_OuterMapBorder.offset.y);

            // The stored serializable points are converted to a Vector2 list and then to the array
            // that EdgeCollider2D.points takes. They are in the object's local space, so the
            // transform's position and rotation, plus the collider offset, still move them.
            edgeCollider2D.points = StaticMethods.Vector2_SerializableList_to_Vector2List(
                mapData_v4_OuterMapBorder.list_colliderPoints).ToArray();


            // Get bounds of overall map
            if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_mapMakerScene)
            {
                // The sentinels start far outside normal coordinates so the first point replaces
                // each of them. With an empty point list they survive, and the stored size becomes
                // 200000000.
                float minX = 100000000;
                float maxX = -100000000;
                float minY = 100000000;
                float maxY = -100000000;

                // Scans the raw stored points, so the bounds ignore the border's position,
                // rotation and collider offset.
                for (int i = 0; i < mapData_v4_OuterMapBorder.list_colliderPoints.Count; i++)
                {
                    if (mapData_v4_OuterMapBorder.list_colliderPoints[i].x < minX)
                    {
                        minX = mapData_v4_OuterMapBorder.list_colliderPoints[i].x;
                    }

                    if (mapData_v4_OuterMapBorder.list_colliderPoints[i].x > maxX)
                    {
                        maxX = mapData_v4_OuterMapBorder.list_colliderPoints[i].x;
                    }

                    if (mapData_v4_OuterMapBorder.list_colliderPoints[i].y < minY)
                    {
                        minY = mapData_v4_OuterMapBorder.list_colliderPoints[i].y;
                    }

                    if (mapData_v4_OuterMapBorder.list_colliderPoints[i].y > maxY)
                    {
                        maxY = mapData_v4_OuterMapBorder.list_colliderPoints[i].y;
                    }
                }

                // Takes the largest distance from the local origin along either axis. For example,
                // points (-30, 10) and (25, -40) give minX -30, maxX 25, minY -40 and maxY 10, so
                // mapSize is 40 and the stored size is 80: the side of an origin-centred square
                // that holds every point.
                float mapSize = Mathf.Max(Mathf.Abs(minX), Mathf.Abs(maxX), Mathf.Abs(minY), Mathf.Abs(maxY));
                STATIC_OUTER_MAPBORDER_MAP_SIZE = mapSize * 2;
                // Registers this border's Terrain_OuterMapBorder component with the map maker
                // manager, reached through the GameMaster.GM singleton.
                GameMaster.GM.getMapMakerManager().setTerrain_OuterMapBorder(terrain_ot);
            }
        }
        // MAP_OBJECT_ID_OUTER_MAP_BORDER_TYPE_PORTAL_ENCLOSURE
        else if (mapData_v4_OuterMapBorder.mapObject_prefab_ID
            == MapSettings.MAP_OBJECT_ID_OUTER_MAP_BORDER_TYPE_PORTAL_ENCLOSURE)
        {
            // Portal enclosures get the same edge-collider setup as the normal border but no
            // bounds scan, so they never change STATIC_OUTER_MAPBORDER_MAP_SIZE.
            UnityEngine.Debug.Log("Instantiate prefab_Terrain_PortalEnclosure");
            go = Instantiate(mapManager.prefab_Terrain_PortalEnclosure,
                new Vector2(
                    mapData_v4_OuterMapBorder.position.x,
                    mapData_v4_OuterMapBorder.position.y),
                Quaternion.AngleAxis(mapData_v4_OuterMapBorder.rotation, Vector3.forward));

            EdgeCollider2D edgeCollider2D = go.GetComponent<EdgeCollider2D>();
            // The enclosure prefab is read through the same Terrain_OuterMapBorder component type
            // the normal border uses.
            Terrain_OuterMapBorder terrain_ot = go.GetComponent<Terrain_OuterMapBorder>();

            edgeCollider2D.edgeRadius = mapData_v4_OuterMapBorder.borderWidth;
            edgeCollider2D.offset = new Vector2(mapData_v4_OuterMapBorder.offset.x, mapData_v4_OuterMapBorder.offset.y);

            edgeCollider2D.points = StaticMethods.Vector2_SerializableList_to_Vector2List(
                mapData_v4_OuterMapBorder.list_colliderPoints).ToArray();

            // Store reference
            if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_mapMakerScene)
            {
                // Registered through a separate setter, so the map maker manager keeps the normal
                // border and the enclosure apart.
                GameMaster.GM.getMapMakerManager().setTerrain_PortalEnclosure(terrain_ot);
            }
        }


        // Spawn the network object if on server
        if (NetworkServer.active && go != null)
        {
            // The null check keeps an unmatched prefab ID from reaching Spawn. Because there is no
            // scene check, this spawn also runs in the map maker scene whenever a server is active
            // there.
            NetworkServer.Spawn(go);
        }

        return go;
    }

    public void create_MapBorders_from_MapData_v4(List<MapData_v4> list_MapData_v4)
    {
        if (isPrintDebugLog) { UnityEngine.Debug.Log("[MapManager_SavedMap_v4] create_MapBorders_from_MapData_v4()"); }
        // Manage lists
        if (list_MapData_v4 == null)
        {
            if (isPrintDebugLog) { UnityEngine.Debug.Log("[MapManager_SavedMap_v4] MapBorders list is NULL"); }
            return;
        }

        if (isPrintDebugLog) { UnityEngine.Debug.Log("[MapManager_SavedMap_v4] MapBorders list count: " + list_MapData_v4.Count); }
    }

    /// <summary>
    /// Each entry must be a MapData_v4_OutsideMapBoundsArea. The local variable's name says outer
    /// border, but it holds the outside-bounds record.
    /// </summary>
    public void create_OutsideMapBoundsAreas_from_MapData_v4(List<MapData_v4> list_MapData_v4)
    {
        if (isPrintDebugLog) { UnityEngine.Debug.Log("[MapManager_SavedMap_v4] create_OutsideMapBoundsAreas_from_MapData_v4()"); }

        if (list_MapData_v4 == null)
        {
            if (isPrintDebugLog) { UnityEngine.Debug.Log("[MapManager_SavedMap_v4] OutsideMapBoundsAreas list is NULL"); }
            return;
        }

        if (isPrintDebugLog) { UnityEngine.Debug.Log("[MapManager_SavedMap_v4] OutsideMapBoundsAreas list count: " + list_MapData_v4.Count); }

        for (int i = 0; i < list_MapData_v4.Count; i++)
        {
            MapData_v4_OutsideMapBoundsArea mapData_v4_OuterMapBorder 
                = (MapData_v4_OutsideMapBoundsArea)list_MapData_v4[i];
            create_OutsideMapBoundsAreas_from_MapData_v4_OutsideMapBoundsArea(mapData_v4_OuterMapBorder);
        }
    }

    /// <summary>
    /// Only the RECTANGLE1 ID builds an object. All setup and the spawn decision sit inside that
    /// branch, so any other ID returns null without logging anything.
    /// </summary>
    public GameObject create_OutsideMapBoundsAreas_from_MapData_v4_OutsideMapBoundsArea(
        MapData_v4_OutsideMapBoundsArea mapData_v4_OuterMapBorder)
    {
        GameObject go = null;

        if (mapData_v4_OuterMapBorder.mapObject_prefab_ID == MapSettings.MAP_OBJECT_ID_OUTSIDE_MAP_BOUNDS_AREA_RECTANGLE1)
        {
            go = Instantiate(mapManager.prefab_OutsideMapBoundsArea,
                new Vector2(
                    mapData_v4_OuterMapBorder.position.x,
                    mapData_v4_OuterMapBorder.position.y),
                Quaternion.AngleAxis(mapData_v4_OuterMapBorder.rotation, Vector3.forward));

            // MapObjectData receives the whole record before the type-specific setup. The prefab
            // must carry that component, or the call throws on the null GetComponent result.
            go.GetComponent<MapObjectData>().setData_from_MapData_v4(mapData_v4_OuterMapBorder);

            BoxCollider2D boxCollider2D = go.GetComponent<BoxCollider2D>();
            // Offset and size are in the collider's local units, so the rotation passed to
            // Instantiate also turns the box. For example, size (10, 2) at rotation 90 covers 2
            // units along world X and 10 along world Y.
            boxCollider2D.offset = new Vector2(mapData_v4_OuterMapBorder.colliderOffset.x, mapData_v4_OuterMapBorder.colliderOffset.y);
            boxCollider2D.size = new Vector2(mapData_v4_OuterMapBorder.colliderSize.x, mapData_v4_OuterMapBorder.colliderSize.y);

            // Settings
            OutsideMapBoundsArea omba = go.GetComponent<OutsideMapBoundsArea>();
            // The redirector layer ID and the three optional values are passed through unchanged.
            // How they are interpreted is up to OutsideMapBoundsArea.
            omba.set_redirector_layerID(mapData_v4_OuterMapBorder.redirector_layerID);
            omba.set_optional_byte_value1(mapData_v4_OuterMapBorder.optional_byte_value1);
            omba.set_optional_int_value1(mapData_v4_OuterMapBorder.optional_int_value1);
            omba.set_optional_float_value1(mapData_v4_OuterMapBorder.optional_float_value1);


            if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_mapMakerScene)
            {
                // Dont network spawn on the map maker screen (client-side)
                return go;
            }

            if (NetworkServer.active == true)
            {
                NetworkServer.Spawn(go);
            }
        }

        return go;
    }

    /// <summary>
    /// Each entry must be a MapData_v4_SpawnArea. An empty list creates nothing.
    /// </summary>
    public void create_SpawnAreas_from_MapData_v4(List<MapData_v4> list_MapData_v4)
    {
        if (isPrintDebugLog) { UnityEngine.Debug.Log("[MapManager_SavedMap_v4] create_SpawnAreas_from_MapData_v4()"); }
        // Manage lists

        if (list_MapData_v4 == null)
        {
            if (isPrintDebugLog) { UnityEngine.Debug.Log("[MapManager_SavedMap_v4] SpawnAreas list is NULL"); }
            return;
        }

        if (isPrintDebugLog) { UnityEngine.Debug.Log("[MapManager_SavedMap_v4] SpawnAreas list count: " + list_MapData_v4.Count); }

        for (int i = 0; i < list_MapData_v4.Count; i++)
        {
            MapData_v4_SpawnArea mapData_v4_SpawnArea = (MapData_v4_SpawnArea)list_MapData_v4[i];
            create_SpawnAreas_from_MapData_v4_SpawnArea(mapData_v4_SpawnArea);
        }
    }

    /// <summary>
    /// Only the RJB_5_SPAWN_POINTS ID builds an object. This record type stores its placement in
    /// spawnAreaPosition and spawnAreaRotation rather than in position and rotation.
    /// </summary>
    public GameObject create_SpawnAreas_from_MapData_v4_SpawnArea(
        MapData_v4_SpawnArea mapData_v4_SpawnArea)
    {
        GameObject go = null;

        if (mapData_v4_SpawnArea.mapObject_prefab_ID == MapSettings.MAP_OBJECT_ID_SPAWN_AREA_TYPE_RJB_5_SPAWN_POINTS)
        {
            go = Instantiate(mapManager.prefab_SPAWN_AREA_TYPE_RJB_5_SPAWN_POINTS,
                new Vector2(
                    mapData_v4_SpawnArea.spawnAreaPosition.x,
                    mapData_v4_SpawnArea.spawnAreaPosition.y),
                Quaternion.AngleAxis(mapData_v4_SpawnArea.spawnAreaRotation, Vector3.forward));

            go.GetComponent<MapObjectData>().setData_from_MapData_v4(mapData_v4_SpawnArea);

            SpawnArea spa = go.GetComponent<SpawnArea>();

            // The team number is set before the optional values and before any network spawn, so
            // it is in place when Spawn runs.
            spa.setSpawnArea_teamNumber(mapData_v4_SpawnArea.spawnAreaTeamNumber);

            // Settings
            spa.set_optional_byte_value1(mapData_v4_SpawnArea.optional_byte_value1);
            spa.set_optional_int_value1(mapData_v4_SpawnArea.optional_int_value1);
            spa.set_optional_float_value1(mapData_v4_SpawnArea.optional_float_value1);

            if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_mapMakerScene)
            {
                // Dont network spawn on the map maker screen (client-side)
                return go;
            }

            if (NetworkServer.active == true)
            {
                NetworkServer.Spawn(go);
            }
        }

        return go;
    }

    /// <summary>
    /// Each entry must be a MapData_v4_ShipSpawnPoint. The log messages here reuse the
    /// CreateShipsArea wording.
    /// </summary>
    public void create_ShipSpawnPoints_from_MapData_v4(List<MapData_v4> list_MapData_v4)
    {
        if (isPrintDebugLog) { UnityEngine.Debug.Log("[MapManager_SavedMap_v4] create_ShipSpawnPoints_from_MapData_v4()"); }
        // Manage lists

        if (list_MapData_v4 == null)
        {
            if (isPrintDebugLog) { UnityEngine.Debug.Log("[MapManager_SavedMap_v4] CreateShipsArea list is NULL"); }
            return;
        }

        if (isPrintDebugLog) { UnityEngine.Debug.Log("[MapManager_SavedMap_v4] CreateShipsArea list count: " + list_MapData_v4.Count); }

        for (int i = 0; i < list_MapData_v4.Count; i++)
        {
            MapData_v4_ShipSpawnPoint mapData_v4_ShipSpawnPoint = (MapData_v4_ShipSpawnPoint)list_MapData_v4[i];
            create_ShipSpawnPoints_from_MapData_v4_ShipSpawnPoint(mapData_v4_ShipSpawnPoint);
        }
    }

    /// <summary>
    /// Only the NORMAL1 ID builds an object. The ShipSpawnPoint priority, team and disable flag are
    /// all set before the spawn decision.
    /// </summary>
    public GameObject create_ShipSpawnPoints_from_MapData_v4_ShipSpawnPoint(
        MapData_v4_ShipSpawnPoint mapData_v4_ShipSpawnPoint)
    {
        GameObject go = null;

        if (mapData_v4_ShipSpawnPoint.mapObject_prefab_ID == MapSettings.MAP_OBJECT_ID_SPAWN_POINT_NORMAL1)
        {
            go = Instantiate(mapManager.prefab_SpawnPoint,
                new Vector2(
                    mapData_v4_ShipSpawnPoint.position.x,
                    mapData_v4_ShipSpawnPoint.position.y),
                Quaternion.AngleAxis(mapData_v4_ShipSpawnPoint.rotation, Vector3.forward));

            go.GetComponent<MapObjectData>().setData_from_MapData_v4(mapData_v4_ShipSpawnPoint);

            ShipSpawnPoint ssp = go.GetComponent<ShipSpawnPoint>();
            ssp.setSpawnPointPriorityNumber(mapData_v4_ShipSpawnPoint.spawnPointNumber);
            ssp.setSpawnPointTeamNumber(mapData_v4_ShipSpawnPoint.teamNumber);
            // The record's isDisableColliderAndVisuals flag is handed straight to the component.
            // What disabling means is decided inside ShipSpawnPoint.
            ssp.setDisableColliderAndVisuals(mapData_v4_ShipSpawnPoint.isDisableColliderAndVisuals);

            if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_mapMakerScene)
            {
                // Dont network spawn on the map maker screen (client-side)
                return go;
            }

            if (NetworkServer.active == true)
            {
                NetworkServer.Spawn(go);
            }
        }

        return go;
    }

    /// <summary>
    /// Each entry must be a MapData_v4_TeamShield. The log text calls these shields.
    /// </summary>
    public void create_TeamShields_from_MapData_v4(List<MapData_v4> list_MapData_v4)
    {
        if (isPrintDebugLog) { UnityEngine.Debug.Log("[MapManager_SavedMap_v4] create_Shields_from_MapData_v4()"); }
        // Manage lists

        if (list_MapData_v4 == null)
        {
            if (isPrintDebugLog) { UnityEngine.Debug.Log("[MapManager_SavedMap_v4] Shields list is NULL"); }
            return;
        }

        if (isPrintDebugLog) { UnityEngine.Debug.Log("[MapManager_SavedMap_v4] Shields list count: " + list_MapData_v4.Count); }

        for (int i = 0; i < list_MapData_v4.Count; i++)
        {
            MapData_v4_TeamShield mapData_v4_Shield = (MapData_v4_TeamShield)list_MapData_v4[i];
            create_TeamShield_from_MapData_v4_TeamShield(mapData_v4_Shield);
        }
    }

    /// <summary>
    /// Only the LINE1 ID builds a shield. Its size comes from widthOrRadius and height, its motion
    /// from angularVelocity and velocity, and all of these are set on Terrain_TeamShield before any
    /// spawn.
    /// </summary>
    public GameObject create_TeamShield_from_MapData_v4_TeamShield(
       MapData_v4_TeamShield mapData_v4_teamShield)
    {
        GameObject go = null;

        // Determine the prefab type to Instantiate

        if (mapData_v4_teamShield.mapObject_prefab_ID
            == MapSettings.MAP_OBJECT_ID_TEAM_SHIELD_LINE1)
        {
            go = Instantiate(mapManager.prefab_TeamShield_Line1,
                new Vector2(
                    mapData_v4_teamShield.position.x,
                    mapData_v4_teamShield.position.y),
                Quaternion.AngleAxis(mapData_v4_teamShield.rotation, Vector3.forward));

            go.GetComponent<MapObjectData>().setData_from_MapData_v4(mapData_v4_teamShield);

            Terrain_TeamShield ts = go.GetComponent<Terrain_TeamShield>();
            ts.setWidthOrRadius(mapData_v4_teamShield.widthOrRadius);
            ts.set_height(mapData_v4_teamShield.height);
            ts.setTeamNumber(mapData_v4_teamShield.teamNumber);
            ts.set_angularVelocity(mapData_v4_teamShield.angularVelocity);
            ts.set_velocity(mapData_v4_teamShield.velocity);

            // Besides the geometry and motion above, the shield takes the same four pass-through
            // settings as redirectors and dynamic terrain: the layer ID and the byte, int and
            // float optional values.
            ts.set_redirector_layerID(mapData_v4_teamShield.redirector_layerID);
            ts.set_optional_byte_value1(mapData_v4_teamShield.optional_byte_value1);
            ts.set_optional_int_value1(mapData_v4_teamShield.optional_int_value1);
            ts.set_optional_float_value1(mapData_v4_teamShield.optional_float_value1);

            if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_mapMakerScene)
            {
                // Dont network spawn on the map maker screen (client-side)
                return go;
            }

            if (NetworkServer.active == true)
            {
                NetworkServer.Spawn(go);
            }
        }

        return go;
    }

    /// <summary>
    /// Each entry must be a MapData_v4_TerrainRedirector, even though the local variable is named
    /// as a shield.
    /// </summary>
    public void create_TerrainRedirectors_from_MapData_v4(List<MapData_v4> list_MapData_v4)
    {
        if (isPrintDebugLog) { UnityEngine.Debug.Log("[MapManager_SavedMap_v4] create_TerrainRedirectors_from_MapData_v4()"); }
        // Manage lists

        if (list_MapData_v4 == null)
        {
            if (isPrintDebugLog) { UnityEngine.Debug.Log("[MapManager_SavedMap_v4] TerrainRedirectors list is NULL"); }
            return;
        }

        if (isPrintDebugLog) { UnityEngine.Debug.Log("[MapManager_SavedMap_v4] TerrainRedirectors list count: " + list_MapData_v4.Count); }

        for (int i = 0; i < list_MapData_v4.Count; i++)
        {
            MapData_v4_TerrainRedirector mapData_v4_Shield = (MapData_v4_TerrainRedirector)list_MapData_v4[i];
            create_TerrainRedirectors_from_MapData_v4_TerrainRedirector(mapData_v4_Shield);
        }
    }

    /// <summary>
    /// Reads position, angle and scale once, then picks between the directional and reverse
    /// redirector prefabs. Unlike the single-prefab methods, an unmatched ID is logged as an error
    /// before null is returned.
    /// </summary>
    public GameObject create_TerrainRedirectors_from_MapData_v4_TerrainRedirector(
       MapData_v4_TerrainRedirector mapData_v4_TerrainRedirector)
    {
        GameObject go = null;
        Vector2 position = new Vector2(mapData_v4_TerrainRedirector.position.x, mapData_v4_TerrainRedirector.position.y);
        float rotation = mapData_v4_TerrainRedirector.rotation;
        Vector2 scale = new Vector2(mapData_v4_TerrainRedirector.scale.x, mapData_v4_TerrainRedirector.scale.y);


        // Determine the prefab type to Instantiate

        if (mapData_v4_TerrainRedirector.mapObject_prefab_ID
            == MapSettings.MAP_OBJECT_ID_REDIRECTOR_DIRECTIONAL_DYNAMIC_TERRAIN)
        {
            go = Instantiate(mapManager.prefab_Redirector_Directional_DynamicTerrain,
                position,
                Quaternion.AngleAxis(rotation, Vector3.forward));
        }
        else if (mapData_v4_TerrainRedirector.mapObject_prefab_ID
            == MapSettings.MAP_OBJECT_ID_REDIRECTOR_REVERSE_DYNAMIC_TERRAIN)
        {
            go = Instantiate(mapManager.prefab_Redirector_Reverse_DynamicTerrain,
                position,
                Quaternion.AngleAxis(rotation, Vector3.forward));
        }

        if (go == null)
        {
            // The error names both the category ID and the prefab ID, so an unknown entry in a
            // saved map can be traced back to its record.
            UnityEngine.Debug.LogError("ERROR spawning map object. Category ID: " + mapData_v4_TerrainRedirector.mapObject_prefab_category_ID
                         + ", prefabID: " + mapData_v4_TerrainRedirector.mapObject_prefab_ID);
            return go;
        }

        // This runs only after a prefab matched. MapObjectData gets the whole record first, then
        // the scale and the redirector settings are applied.
        go.GetComponent<MapObjectData>().setData_from_MapData_v4(mapData_v4_TerrainRedirector);
        // Scale is applied after instantiation, because Instantiate takes no scale. The Vector2
        // converts to a Vector3 with z = 0.
        go.transform.localScale = scale;

        // TerrainRedirector must be on both redirector prefabs, since either branch can reach this
        // line.
        TerrainRedirector td = go.GetComponent<TerrainRedirector>();
        td.set_redirector_layerID(mapData_v4_TerrainRedirector.redirector_layerID);
        td.set_optional_byte_value1(mapData_v4_TerrainRedirector.optional_byte_value1);
        td.set_optional_int_value1(mapData_v4_TerrainRedirector.optional_int_value1);
        td.set_optional_float_value1(mapData_v4_TerrainRedirector.optional_float_value1);

        // Same map maker rule as the other kinds: the object is fully configured but never
        // network-spawned in that scene.
        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_mapMakerScene)
        {
            // Dont network spawn on the map maker screen (client-side)
            return go;
        }

        if (NetworkServer.active == true)
        {
            NetworkServer.Spawn(go);
        }

        return go;
    }

    /// <summary>
    /// Each entry must be a MapData_v4_DynamicTerrainObject. An empty list creates nothing.
    /// </summary>
    public void create_DynamicTerrainObjects_from_MapData_v4(List<MapData_v4> list_MapData_v4)
    {
        if (isPrintDebugLog) { UnityEngine.Debug.Log("[MapManager_SavedMap_v4] create_DynamicTerrainObjects_from_MapData_v4()"); }
        // Manage lists
        if (list_MapData_v4 == null)
        {
            if (isPrintDebugLog) { UnityEngine.Debug.Log("[MapManager_SavedMap_v4] DynamicTerrainObjects list is NULL"); }
            return;
        }

        if (isPrintDebugLog) { UnityEngine.Debug.Log("[MapManager_SavedMap_v4] DynamicTerrainObjects list count: " + list_MapData_v4.Count); }

        for (int i = 0; i < list_MapData_v4.Count; i++)
        {
            MapData_v4_DynamicTerrainObject mapData_v4_TerrainObject 
                = (MapData_v4_DynamicTerrainObject)list_MapData_v4[i];
            create_DynamicTerrainObjects_from_MapData_v4_DynamicTerrainObject(mapData_v4_TerrainObject);
        }
    }

    public GameObject create_DynamicTerrainObjects_from_MapData_v4_DynamicTerrainObject(
        MapData_v4_DynamicTerrainObject mapData_v4_DynamicTerrainObject)
    {
        GameObject go = null;
        // Dispatch has two levels. TERRAIN_TYPE (a short) selects the family, then the prefab ID
        // (a ushort) selects the prefab within it. A type matching neither family leaves go null.
        short TERRAIN_TYPE = mapData_v4_DynamicTerrainObject.TERRAIN_TYPE;
        ushort TERRAIN_OBJECT_ID = mapData_v4_DynamicTerrainObject.mapObject_prefab_ID;
        Vector2 position = new Vector2(mapData_v4_DynamicTerrainObject.position.x, mapData_v4_DynamicTerrainObject.position.y);
        float rotation = mapData_v4_DynamicTerrainObject.rotation;
        Vector2 scale = new Vector2(mapData_v4_DynamicTerrainObject.scale.x, mapData_v4_DynamicTerrainObject.scale.y);

        // The capture-the-point family accepts a single ID. Any other ID under this type falls
        // through to the error below.
        if (TERRAIN_TYPE == TerrainObjectType.ENUM_TYPE_CAPTURE_THE_POINT__POINT)
        {
            // This POINT_ONLY ID is also accepted inside the asteroid family further down, and
            // both branches instantiate the same prefab.
            if (TERRAIN_OBJECT_ID == TerrainObjectType.ENUM_TERRAIN_OBJECT_TYPE_CAPTURETHEPOINT_POINT_ONLY)
            {
                go = Instantiate(mapManager.prefab_Terrain_CAPTURETHEPOINT_POINT_ONLY,
                    position,
                    Quaternion.AngleAxis(rotation, Vector3.forward));
            }
        }
        else if (TERRAIN_TYPE == TerrainObjectType.ENUM_TYPE_ASTEROID)
        {
            // In the asteroid family, each ID maps to exactly one MapManager prefab. The chain is
            // tested in order, and the first equal ID wins.
            if (TERRAIN_OBJECT_ID == TerrainObjectType.ENUM_TERRAIN_OBJECT_TYPE_ASTEROID_SMALL_1)
            {
                go = Instantiate(mapManager.prefab_Terrain_Asteroid_Small1,
                position,
                Quaternion.AngleAxis(rotation, Vector3.forward));
            }
            else if (TERRAIN_OBJECT_ID == TerrainObjectType.ENUM_TERRAIN_OBJECT_TYPE_ASTEROID_MEDIUMHOLLOW_1)
            {
                go = Instantiate(mapManager.prefab_Terrain_Asteroid_MediumHollow1,
                position,
                Quaternion.AngleAxis(rotation, Vector3.forward));
            }
            else if (TERRAIN_OBJECT_ID == TerrainObjectType.ENUM_TERRAIN_OBJECT_TYPE_ASTEROID_MEDIUM_2)
            {
                go = Instantiate(mapManager.prefab_Terrain_Asteroid_Medium2,
                position,
                Quaternion.AngleAxis(rotation, Vector3.forward));
            }
            else if (TERRAIN_OBJECT_ID == TerrainObjectType.ENUM_TERRAIN_OBJECT_TYPE_ASTEROID_BIG_1)
            {
                go = Instantiate(mapManager.prefab_Terrain_Asteroid_Big1,
                position,
                Quaternion.AngleAxis(rotation, Vector3.forward));
            }
            else if (TERRAIN_OBJECT_ID == TerrainObjectType.ENUM_TERRAIN_OBJECT_TYPE_ASTEROID_BIG_HOLLOW_1)
            {
                go = Instantiate(mapManager.prefab_Terrain_Asteroid_Big_Hollow1,
                position,
                Quaternion.AngleAxis(rotation, Vector3.forward));
            }
            else if (TERRAIN_OBJECT_ID == TerrainObjectType.ENUM_TERRAIN_OBJECT_TYPE_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_1)
            {
                // From here on, IDs also select capture-the-point and event variants of the
                // asteroid prefabs. Each still needs its own matching MapManager prefab field to
                // be assigned.
                go = Instantiate(mapManager.prefab_Terrain_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_1,
                position,
                Quaternion.AngleAxis(rotation, Vector3.forward));
            }
            else if (TERRAIN_OBJECT_ID == TerrainObjectType.ENUM_TERRAIN_OBJECT_TYPE_EVENT_1031_LIZ_ASTEROID_BIG_HOLLOW_1)
            {
                go = Instantiate(mapManager.prefab_Terrain_LIZ_ASTEROID_BIG_HOLLOW_1,
                position,
                Quaternion.AngleAxis(rotation, Vector3.forward));
            }
            else if (TERRAIN_OBJECT_ID == TerrainObjectType.ENUM_TERRAIN_OBJECT_TYPE_EVENT_1100_LIZ_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_1)
            {
                go = Instantiate(mapManager.prefab_Terrain_LIZ_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_1,
                position,
                Quaternion.AngleAxis(rotation, Vector3.forward));
            }
            else if (TERRAIN_OBJECT_ID == TerrainObjectType.ENUM_TERRAIN_OBJECT_TYPE_EVENT_2010_WEN_ASTEROID_SMALL_1)
            {
                go = Instantiate(mapManager.prefab_Terrain_WEN_ASTEROID_SMALL_1,
                position,
                Quaternion.AngleAxis(rotation, Vector3.forward));
            }
            else if (TERRAIN_OBJECT_ID == TerrainObjectType.ENUM_TERRAIN_OBJECT_TYPE_EVENT_2011_WEN_ASTEROID_SMALL_2)
            {
                go = Instantiate(mapManager.prefab_Terrain_WEN_ASTEROID_SMALL_2,
                position,
                Quaternion.AngleAxis(rotation, Vector3.forward));
            }
            else if (TERRAIN_OBJECT_ID == TerrainObjectType.ENUM_TERRAIN_OBJECT_TYPE_EVENT_2012_WEN_ASTEROID_SMALL_3)
            {
                go = Instantiate(mapManager.prefab_Terrain_WEN_ASTEROID_SMALL_3,
                position,
                Quaternion.AngleAxis(rotation, Vector3.forward));
            }
            else if (TERRAIN_OBJECT_ID == TerrainObjectType.ENUM_TERRAIN_OBJECT_TYPE_EVENT_2021_WEN_ASTEROID_MEDIUM_2)
            {
                go = Instantiate(mapManager.prefab_Terrain_WEN_ASTEROID_MEDIUM_2,
                position,
                Quaternion.AngleAxis(rotation, Vector3.forward));
            }
            else if (TERRAIN_OBJECT_ID == TerrainObjectType.ENUM_TERRAIN_OBJECT_TYPE_EVENT_2022_WEN_ASTEROID_MEDIUM_3)
            {
                go = Instantiate(mapManager.prefab_Terrain_WEN_ASTEROID_MEDIUM_3,
                position,
                Quaternion.AngleAxis(rotation, Vector3.forward));
            }
            else if (TERRAIN_OBJECT_ID == TerrainObjectType.ENUM_TERRAIN_OBJECT_TYPE_EVENT_2030_WEN_ASTEROID_BIG_1)
            {
                go = Instantiate(mapManager.prefab_Terrain_WEN_ASTEROID_BIG_1,
                position,
                Quaternion.AngleAxis(rotation, Vector3.forward));
            }
            else if (TERRAIN_OBJECT_ID == TerrainObjectType.ENUM_TERRAIN_OBJECT_TYPE_EVENT_2031_WEN_ASTEROID_BIG_2)
            {
                go = Instantiate(mapManager.prefab_Terrain_WEN_ASTEROID_BIG_2,
                position,
                Quaternion.AngleAxis(rotation, Vector3.forward));
            }
            else if (TERRAIN_OBJECT_ID == TerrainObjectType.ENUM_TERRAIN_OBJECT_TYPE_EVENT_2040_WEN_ASTEROID_BIG_HOLLOW_1)
            {
                go = Instantiate(mapManager.prefab_Terrain_WEN_ASTEROID_BIG_HOLLOW_1,
                position,
                Quaternion.AngleAxis(rotation, Vector3.forward));
            }
            else if (TERRAIN_OBJECT_ID == TerrainObjectType.ENUM_TERRAIN_OBJECT_TYPE_EVENT_2041_WEN_ASTEROID_BIG_HOLLOW_1_LEFT)
            {
                go = Instantiate(mapManager.prefab_Terrain_WEN_ASTEROID_BIG_HOLLOW_1_LEFT,
                position,
                Quaternion.AngleAxis(rotation, Vector3.forward));
            }
            else if (TERRAIN_OBJECT_ID == TerrainObjectType.ENUM_TERRAIN_OBJECT_TYPE_EVENT_2042_WEN_ASTEROID_BIG_HOLLOW_1_TOP)
            {
                go = Instantiate(mapManager.prefab_Terrain_WEN_ASTEROID_BIG_HOLLOW_1_TOP,
                position,
                Quaternion.AngleAxis(rotation, Vector3.forward));
            }
            else if (TERRAIN_OBJECT_ID == TerrainObjectType.ENUM_TERRAIN_OBJECT_TYPE_EVENT_2043_WEN_ASTEROID_BIG_HOLLOW_1_RIGHT)
            {
                go = Instantiate(mapManager.prefab_Terrain_WEN_ASTEROID_BIG_HOLLOW_1_RIGHT,
                position,
                Quaternion.AngleAxis(rotation, Vector3.forward));
            }
            else if (TERRAIN_OBJECT_ID == TerrainObjectType.ENUM_TERRAIN_OBJECT_TYPE_EVENT_2050_WEN_ASTEROID_BIG_HOLLOW_2)
            {
                go = Instantiate(mapManager.prefab_Terrain_WEN_ASTEROID_BIG_HOLLOW_2,
                position,
                Quaternion.AngleAxis(rotation, Vector3.forward));
            }
            else if (TERRAIN_OBJECT_ID == TerrainObjectType.ENUM_TERRAIN_OBJECT_TYPE_EVENT_2051_WEN_ASTEROID_BIG_HOLLOW_2_LEFT)
            {
                go = Instantiate(mapManager.prefab_Terrain_WEN_ASTEROID_BIG_HOLLOW_2_LEFT,
                position,
                Quaternion.AngleAxis(rotation, Vector3.forward));
            }
            else if (TERRAIN_OBJECT_ID == TerrainObjectType.ENUM_TERRAIN_OBJECT_TYPE_EVENT_2052_WEN_ASTEROID_BIG_HOLLOW_2_RIGHT)
            {
                go = Instantiate(mapManager.prefab_Terrain_WEN_ASTEROID_BIG_HOLLOW_2_RIGHT,
                position,
                Quaternion.AngleAxis(rotation, Vector3.forward));
            }
            else if (TERRAIN_OBJECT_ID == TerrainObjectType.ENUM_TERRAIN_OBJECT_TYPE_EVENT_2100_WEN_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_1)
            {
                go = Instantiate(mapManager.prefab_Terrain_WEN_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_1,
                position,
                Quaternion.AngleAxis(rotation, Vector3.forward));
            }
            else if (TERRAIN_OBJECT_ID == TerrainObjectType.ENUM_TERRAIN_OBJECT_TYPE_EVENT_2101_WEN_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_2)
            {
                go = Instantiate(mapManager.prefab_Terrain_WEN_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_2,
                position,
                Quaternion.AngleAxis(rotation, Vector3.forward));
            }
            else if (TERRAIN_OBJECT_ID == TerrainObjectType.ENUM_TERRAIN_OBJECT_TYPE_CAPTURETHEPOINT_POINT_ONLY)
            {
                // Lets a POINT_ONLY object stored under the asteroid type still resolve to its
                // prefab instead of failing.
                go = Instantiate(mapManager.prefab_Terrain_CAPTURETHEPOINT_POINT_ONLY,
                position,
                Quaternion.AngleAxis(rotation, Vector3.forward));
            }
        }

        // Any unknown type and ID combination is logged with both values and returns null before
        // any component is touched, so callers must expect null.
        if (go == null)
        {
            UnityEngine.Debug.LogError("ERROR spawning TerrainObject. TERRAIN_TYPE: " + TERRAIN_TYPE
                         + ", TERRAIN_OBJECT_ID: " + TERRAIN_OBJECT_ID);
            return go;
        }

        // Everything below assumes the chosen prefab carries both MapObjectData and
        // DynamicTerrainObject.
        go.GetComponent<MapObjectData>().setData_from_MapData_v4(mapData_v4_DynamicTerrainObject);
        // Scale is set after instantiation, with z = 0 from the Vector2-to-Vector3 conversion.
        go.transform.localScale = scale;

        DynamicTerrainObject dto = go.GetComponent<DynamicTerrainObject>();
        dto.setIsCaptureThePoint_Point(mapData_v4_DynamicTerrainObject.isCaptureThePoint_Point);
        // The two velocities are written straight into public fields of the component rather than
        // through setters, and the linear one is rebuilt as a Vector2 from the record's x and y.
        dto.angularVelocity_onGameStart = mapData_v4_DynamicTerrainObject.angularVelocity;
        dto.linearVelocity_onGameStart = new Vector2(
            mapData_v4_DynamicTerrainObject.velocity.x,
            mapData_v4_DynamicTerrainObject.velocity.y);
        // The capture-point ID is copied whether or not the capture-the-point flag above is set.
        dto.setCaptureThePoint_PointID(mapData_v4_DynamicTerrainObject.captureThePoint_PointID);

        dto.set_redirector_layerID(mapData_v4_DynamicTerrainObject.redirector_layerID);
        dto.set_optional_byte_value1(mapData_v4_DynamicTerrainObject.optional_byte_value1);
        dto.set_optional_int_value1(mapData_v4_DynamicTerrainObject.optional_int_value1);
        dto.set_optional_float_value1(mapData_v4_DynamicTerrainObject.optional_float_value1);
        // This kind and powerup areas are the only ones here that pass a second optional float.
        dto.set_optional_float_value2(mapData_v4_DynamicTerrainObject.optional_float_value2);

        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_mapMakerScene)
        {
            // Dont network spawn on the map maker screen (client-side)
            return go;
        }

        if (NetworkServer.active == true)
        {
            NetworkServer.Spawn(go);
        }

        return go;
    }

    /// <summary>
    /// In the multiplayer in-game scene, the whole list is skipped, before even the null check,
    /// when the server reports no active powerup items or its networked settings disable powerup
    /// spawning. In any other scene, including the map maker, processing always continues.
    /// </summary>
    public void create_PowerupSpawnAreas_from_MapData_v4(List<MapData_v4> list_MapData_v4)
    {
        // Skip if disabled
        if(SceneManager.GetActiveScene().name == FinalSettings.sceneName_multiplayerInGame)
        {
            // Because of the short-circuit OR, the settings struct is read only when
            // is_any_powerup_items_active_SERVER_ONLY returns true.
            if (!GameMaster.GM.getNetworkMaster().is_any_powerup_items_active_SERVER_ONLY()
                || !GameMaster.GM.getNetworkMaster().getServerSettings_Networked().
                Get_syncVar_Struct_Networked_ServerSettings_PowerupArea().is_enable_powerup_spawning)
            {
                return;
            }
        }

        // Past the gate, the usual pattern applies: log, return on a null list, then cast and
        // build each entry.
        if (isPrintDebugLog) { UnityEngine.Debug.Log("[MapManager_SavedMap_v4] create_PowerupSpawnAreas_from_MapData_v4()"); }
        // Manage lists

        if (list_MapData_v4 == null)
        {
            if (isPrintDebugLog) { UnityEngine.Debug.Log("[MapManager_SavedMap_v4] PowerupSpawnAreas list is NULL"); }
            return;
        }

        if (isPrintDebugLog) { UnityEngine.Debug.Log("[MapManager_SavedMap_v4] PowerupSpawnAreas list count: " + list_MapData_v4.Count); }

        for (int i = 0; i < list_MapData_v4.Count; i++)
        {
            // Each entry must be a MapData_v4_PowerupSpawnArea, or the cast throws.
            MapData_v4_PowerupSpawnArea mapData_v4_PowerupSpawnArea = (MapData_v4_PowerupSpawnArea)list_MapData_v4[i];
            create_PowerupSpawnAreas_from_MapData_v4_PowerupSpawnArea(mapData_v4_PowerupSpawnArea);
        }
    }

    /// <summary>
    /// Only the CIRCLE_1 ID builds an area. Position, angle and scale are read inside that branch,
    /// so other IDs return null with no log.
    /// </summary>
    public GameObject create_PowerupSpawnAreas_from_MapData_v4_PowerupSpawnArea(
        MapData_v4_PowerupSpawnArea mapData_v4_PowerupSpawnArea)
    {
        GameObject go = null;
        if (mapData_v4_PowerupSpawnArea.mapObject_prefab_ID == MapSettings.MAP_OBJECT_ID_POWERUP_SPAWN_AREA_TYPE_CIRCLE_1)
        {
            Vector2 position = new Vector2(mapData_v4_PowerupSpawnArea.position.x, mapData_v4_PowerupSpawnArea.position.y);
            float rotation = mapData_v4_PowerupSpawnArea.rotation;
            Vector2 scale = new Vector2(mapData_v4_PowerupSpawnArea.scale.x, mapData_v4_PowerupSpawnArea.scale.y);
            // The prefab used is prefab_ItemPickupCaptureArea, so a powerup spawn area is built as
            // an ItemPickupCaptureArea component.
            go = Instantiate(mapManager.prefab_ItemPickupCaptureArea,
                position,
                Quaternion.AngleAxis(rotation, Vector3.forward));

            go.GetComponent<MapObjectData>().setData_from_MapData_v4(mapData_v4_PowerupSpawnArea);

            ItemPickupCaptureArea go_pickupArea = go.GetComponent<ItemPickupCaptureArea>();
            // Scale is applied after the component lookup but before any setter runs, with z = 0
            // from the Vector2 conversion.
            go.transform.localScale = scale;

            // The group number comes from powerUpSpawnAreaGroupNumber in the record.
            go_pickupArea.setItemPickupArea_groupNumber(mapData_v4_PowerupSpawnArea.powerUpSpawnAreaGroupNumber);
            go_pickupArea.setAngularVelocity_onGameStart(mapData_v4_PowerupSpawnArea.angularVelocity);
            // The velocities go through setters for game-start values here, whereas dynamic
            // terrain writes its fields directly.
            go_pickupArea.setLinearVelocity_onGameStart(new Vector2(
                mapData_v4_PowerupSpawnArea.linearVelocity.x,
                mapData_v4_PowerupSpawnArea.linearVelocity.y));
            go_pickupArea.set_redirector_layerID(mapData_v4_PowerupSpawnArea.redirector_layerID);
            // These optional setters use a capitalised Optional prefix, unlike the lowercase
            // set_optional names on the other components.
            go_pickupArea.setOptional_byte_value1(mapData_v4_PowerupSpawnArea.optional_byte_value1);
            go_pickupArea.setOptional_int_value1(mapData_v4_PowerupSpawnArea.optional_int_value1);
            go_pickupArea.setOptional_float_value1(mapData_v4_PowerupSpawnArea.optional_float_value1);
            go_pickupArea.setOptional_float_value2(mapData_v4_PowerupSpawnArea.optional_float_value2);

            // Map maker objects stay local. Elsewhere, Spawn runs only while NetworkServer.active
            // is true.
            if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_mapMakerScene)
            {
                // Dont network spawn on the map maker screen (client-side)
                return go;
            }

            if (NetworkServer.active == true)
            {
                NetworkServer.Spawn(go);
            }
        }

        return go;
    }
}
