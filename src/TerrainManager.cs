/*
 * Keeps the map's registry of terrain objects by kind, plus the game mode ID, the map size and the
 * ship creation start position. Map objects add and remove themselves through the paired add and
 * remove methods, and other code reads the lists through the getters. The getters return the live
 * lists, not copies, so a caller's changes alter the registry itself. getSpawnArea_by_SpawnPoint
 * joins two of the lists to find which spawn area owns a given ship spawn point.
 */
using System.Collections.Generic;
using UnityEngine;

public class TerrainManager : MonoBehaviour
{
    private MapManager mapManager;

    /// <summary>
    /// setGameModeID stores this and getGameModeType returns it unchanged.
    /// </summary>
    private byte gameModeID;

    private Vector2 mapSize;

    private CreateShipAreaStartPosition createShipAreaStartPosition;

    private List<Terrain_OuterMapBorder> list_outerMapBorder;

    private List<Terrain_StaticMapBorder> list_mapBorders;

    private List<OutsideMapBoundsArea> list_outsideMapBoundsArea;

    private List<SpawnArea> list_SpawnAreas;

    private List<ShipSpawnPoint> list_ShipSpawnPoints;

    private List<Terrain_TeamShield> list_TeamShields;

    private List<TerrainRedirector> list_TerrainRedirectors;

    private List<DynamicTerrainObject> list_dynamicTerrainObjects;

    // powerup related
    private List<ItemPickupCaptureArea> list_powerupSpawnArea;

    private bool isUpdateDelete = false;

    private bool isUpdateDeleteDoubleCheck = false;


    /// <summary>
    /// The lists are created here, so an add that runs before Awake would hit a null list;
    /// TerrainRedirector waits for a non-null list before adding itself.
    /// </summary>
    void Awake()
    {

        mapManager = this.transform.GetComponent<MapManager>();

        list_outerMapBorder = new List<Terrain_OuterMapBorder>();

        list_mapBorders = new List<Terrain_StaticMapBorder>();


        list_outsideMapBoundsArea = new List<OutsideMapBoundsArea>();

        list_SpawnAreas = new List<SpawnArea>();

        list_ShipSpawnPoints = new List<ShipSpawnPoint>();

        list_TeamShields = new List<Terrain_TeamShield>();

        list_TerrainRedirectors = new List<TerrainRedirector>();

        list_dynamicTerrainObjects = new List<DynamicTerrainObject>();

        list_powerupSpawnArea = new List<ItemPickupCaptureArea>();
    }



    public void setGameModeID(byte gameModeID)
    {
        this.gameModeID = gameModeID;
    }
    public byte getGameModeType()
    {
        return gameModeID;
    }


    public void setMapSize(Vector2 mapSize)
    {
        this.mapSize = mapSize;
    }
    public Vector2 getMapSize()
    {
        return mapSize;
    }


    /// <summary>
    /// Returns the live list, so callers that add to it bypass addOuterMapBorder.
    /// </summary>
    public List<Terrain_OuterMapBorder> getList_outerMapBorders()
    {
        return list_outerMapBorder;
    }
    /// <summary>
    /// Add keeps duplicates. Remove drops only the first match and does nothing if the item is
    /// absent. Every other add and remove pair behaves the same way.
    /// </summary>
    public void addOuterMapBorder(Terrain_OuterMapBorder outerMapBorder)
    {
        list_outerMapBorder.Add(outerMapBorder);
    }
    public void removeOuterMapBorder(Terrain_OuterMapBorder outerMapBorder)
    {
        list_outerMapBorder.Remove(outerMapBorder);
    }

    public List<Terrain_StaticMapBorder> getList_mapBorders()
    {
        return list_mapBorders;
    }
    public void addStaticMapBorder(Terrain_StaticMapBorder mainMapBorder)
    {
        list_mapBorders.Add(mainMapBorder);
    }
    public void removeStaticMapBorder(Terrain_StaticMapBorder mainMapBorder)
    {
        list_mapBorders.Remove(mainMapBorder);
    }

    public List<OutsideMapBoundsArea> getList_outsideMapBoundsAreas()
    {
        return list_outsideMapBoundsArea;
    }
    public void addOutsideMapBoundsArea(OutsideMapBoundsArea outsideMapBoundsArea)
    {
        list_outsideMapBoundsArea.Add(outsideMapBoundsArea);
    }
    public void removeOutsideMapBoundsArea(OutsideMapBoundsArea outsideMapBoundsArea)
    {
        list_outsideMapBoundsArea.Remove(outsideMapBoundsArea);
    }

    
    /// <summary>
    /// Holds a single start position; a later call replaces the earlier one.
    /// </summary>
    public void setCreateShipAreaStartPosition(CreateShipAreaStartPosition createShipAreaStartPosition)
    {
        this.createShipAreaStartPosition = createShipAreaStartPosition;
    }
    public CreateShipAreaStartPosition getCreateShipAreaStartPosition()
    {
        return createShipAreaStartPosition;
    }





    public void addSpawnArea(SpawnArea spawnArea)
    {
        list_SpawnAreas.Add(spawnArea);
    }
    public void removeSpawnArea(SpawnArea spawnArea)
    {
        list_SpawnAreas.Remove(spawnArea);
    }
    public List<SpawnArea> getList_SpawnAreas()
    {
        return list_SpawnAreas;
    }



    /// <summary>
    /// Ship spawn points are kept apart from spawn areas; the link between them lives in each
    /// SpawnArea's own list.
    /// </summary>
    public void addShipSpawnPoint(ShipSpawnPoint shipSpawnPoint)
    {
        list_ShipSpawnPoints.Add(shipSpawnPoint);
    }
    public void removeShipSpawnPoint(ShipSpawnPoint shipSpawnPoint)
    {
        list_ShipSpawnPoints.Remove(shipSpawnPoint);
    }
    public List<ShipSpawnPoint> getList_ShipSpawnPoints()
    {
        return list_ShipSpawnPoints;
    }



    public void addTeamShield(Terrain_TeamShield teamShields)
    {
        list_TeamShields.Add(teamShields);
    }
    public void removeTeamShield(Terrain_TeamShield teamShields)
    {
        list_TeamShields.Remove(teamShields);
    }
    public List<Terrain_TeamShield> getList_TeamShields()
    {
        return list_TeamShields;
    }


    /// <summary>
    /// Each TerrainRedirector calls this from its setup coroutine, and calls the matching remove
    /// when it is destroyed.
    /// </summary>
    public void addTerrainRedirector(TerrainRedirector redirector)
    {
        list_TerrainRedirectors.Add(redirector);
    }
    public void removeTerrainRedirector(TerrainRedirector redirector)
    {
        list_TerrainRedirectors.Remove(redirector);
    }
    public List<TerrainRedirector> getList_TerrainRedirector()
    {
        return list_TerrainRedirectors;
    }



    public void addDynamicTerrainObject(DynamicTerrainObject dynamicTerrainObject)
    {
        list_dynamicTerrainObjects.Add(dynamicTerrainObject);
    }
    public void removeDynamicTerrainObject(DynamicTerrainObject dynamicTerrainObject)
    {
        list_dynamicTerrainObjects.Remove(dynamicTerrainObject);
    }
    public List<DynamicTerrainObject> getList_dynamicTerrainObjects()
    {
        return list_dynamicTerrainObjects;
    }




    /// <summary>
    /// Scans the spawn areas in the order they registered and returns the first whose own spawn
    /// point list contains the point. It returns null when no area does or the list is empty. If
    /// two areas list the same point, the earlier one wins.
    /// </summary>
    public SpawnArea getSpawnArea_by_SpawnPoint(ShipSpawnPoint shipSpawnPoint)
    {
        for (int i = 0; i < list_SpawnAreas.Count; i++)
        {
            if (list_SpawnAreas[i].getList_belongingShipSpawnPoints().Contains(shipSpawnPoint))
            {
                return list_SpawnAreas[i];
            }
        }

        return null;
    }



    // powerup related


    public List<ItemPickupCaptureArea> getList_powerupSpawnArea()
    {
        return list_powerupSpawnArea;
    }
    /// <summary>
    /// Item pickup capture areas go into list_powerupSpawnArea, which getList_powerupSpawnArea
    /// returns.
    /// </summary>
    public void addItemPickupCaptureArea(ItemPickupCaptureArea itemPickupCaptureArea)
    {
        list_powerupSpawnArea.Add(itemPickupCaptureArea);
    }
    public void removeItemPickupCaptureArea(ItemPickupCaptureArea itemPickupCaptureArea)
    {
        list_powerupSpawnArea.Remove(itemPickupCaptureArea);
    }
}
