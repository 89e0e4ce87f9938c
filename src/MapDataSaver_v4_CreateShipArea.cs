/*
 * Turns the terrain manager's create-ship-area start position into one MapData_v4_CreateShipArea
 * record and appends it to the saved map. If a start position exists, its MapObjectData supplies
 * the base data. Otherwise the method builds base data with the creating-ship-area category and
 * the normal prefab ID. The factory then adds the position, using (20000, 20000) when there is no
 * start position. Exactly one record is appended per call, even when no start position is present.
 */
using UnityEngine;



public static class MapDataSaver_v4_CreateShipArea
{
	public static void add_MapDataSaver_v4_CreateShipArea_to_SavedMap( MapManager mapManager, SavedMap_v4 savedMap )
	{
		MapData_v4 mapData_v4;
		if ( mapManager.getTerrainManager().getCreateShipAreaStartPosition() != null )
		{
			mapData_v4 = mapManager.getTerrainManager().getCreateShipAreaStartPosition().transform.GetComponent<MapObjectData>().getMapData_v4();
		}
		else // Make my own MapData_v4 for the create ship area
		{
			mapData_v4 = new MapData_v4();
			mapData_v4.mapObject_prefab_category_ID = MapSettings.MAP_OBJECT_CATEGORY_CREATING_SHIP_AREA;
			mapData_v4.mapObject_prefab_ID = MapSettings.MAP_OBJECT_ID_CREATING_SHIP_AREA_TYPE_NORMAL;
		}

		// When the start position is null, that same null reaches the factory, which then stores
		// (20000, 20000) instead of a transform position.
		MapData_v4_CreateShipArea mapData_v4_createShipArea = create_MapData_v4_CreateShipArea_from_CreateShipAreaStartPosition( mapData_v4, mapManager.getTerrainManager().getCreateShipAreaStartPosition() );

		savedMap.addMapData( mapData_v4_createShipArea );
	}

	public static MapData_v4_CreateShipArea create_MapData_v4_CreateShipArea_from_CreateShipAreaStartPosition( MapData_v4 mapData_v4,  CreateShipAreaStartPosition createShipAreaStartPosition )
	{
		Vector2_Serializable createShipAreaStartPosition_Serializable;

		if ( createShipAreaStartPosition != null )
		{
			createShipAreaStartPosition_Serializable = new Vector2_Serializable( createShipAreaStartPosition.transform.position.x, createShipAreaStartPosition.transform.position.y );
		}
		else
		{
			createShipAreaStartPosition_Serializable = new Vector2_Serializable( 20000f, 20000f );
		}

		MapData_v4_CreateShipArea mapData_v4_createShipArea = new MapData_v4_CreateShipArea( mapData_v4, createShipAreaStartPosition_Serializable );

		return mapData_v4_createShipArea;
	}
}


[System.Serializable]
public class MapData_v4_CreateShipArea : MapData_v4
{
	/// <summary>
	/// Keeps only x and y of the world position; z is not saved.
	/// </summary>
	public Vector2_Serializable createShipAreaStartPosition;

	public MapData_v4_CreateShipArea( MapData_v4 mapData_v4, Vector2_Serializable createShipAreaStartPosition )
	{
		setMapData_from_MapData( mapData_v4 );
		this.createShipAreaStartPosition = createShipAreaStartPosition;
	}

	// An empty constructor is needed for deserilization by Newtonsoft
	public MapData_v4_CreateShipArea()
	{
	}
}
