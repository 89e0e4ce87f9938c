/*
 * Saves ship spawn points that were not created by a spawn area as MapData_v4_ShipSpawnPoint
 * records, appended to the saved map in list order. The loop skips null entries and any point
 * flagged as created by a spawn area. It then takes base data from the point's MapObjectData and
 * passes both to the factory. The factory stores position, z rotation, priority number, team
 * number, the collider-and-visuals flag and the optional value slots.
 */
using UnityEngine;



public static class MapDataSaver_v4_ShipSpawnPoint
{
	public static void add_MapData_SpawnPoints_to_SavedMap( MapManager mapManager, SavedMap_v4 savedMap )
	{
		for ( int i = 0; i < mapManager.getTerrainManager().getList_ShipSpawnPoints().Count; i++ )
		{
			// Skip if null
			if ( mapManager.getTerrainManager().getList_ShipSpawnPoints()[i] == null ) { continue; }

			// Skip ones made from spawn areas
			if ( mapManager.getTerrainManager().getList_ShipSpawnPoints()[i].getIsShipSpawnPoint_created_by_SpawnArea() ) { continue; }

			// Each point kept needs a MapObjectData component, or GetComponent returns null and
			// the call on it throws.
			MapData_v4 mapData_v4 = mapManager.getTerrainManager().getList_ShipSpawnPoints()[i].transform.GetComponent<MapObjectData>().getMapData_v4();

			MapData_v4_ShipSpawnPoint mapData_v4_SpawnPoint = create_MapData_v4_ShipSpawnPoint_from_ShipSpawnPoint( mapData_v4, mapManager.getTerrainManager().getList_ShipSpawnPoints()[i] );

			savedMap.addMapData( mapData_v4_SpawnPoint );
		}
	}

	public static MapData_v4_ShipSpawnPoint create_MapData_v4_ShipSpawnPoint_from_ShipSpawnPoint( MapData_v4 mapData_v4, ShipSpawnPoint shipSpawnPoint )
	{
		// Position keeps x and y only. Rotation is the z Euler angle in degrees from 0 to 360, so
		// a point turned -90 is saved as 270.
		MapData_v4_ShipSpawnPoint mapData_v4_ShipSpawnPoint = new MapData_v4_ShipSpawnPoint( mapData_v4,
						new Vector2_Serializable( shipSpawnPoint.transform.position.x, shipSpawnPoint.transform.position.y ),
						shipSpawnPoint.transform.eulerAngles.z,
						shipSpawnPoint.getSpawnPointPriorityNumber(),
						shipSpawnPoint.getSpawnPointTeamNumber(),
						shipSpawnPoint.getIsDisableColliderAndVisuals(),
						shipSpawnPoint.get_optional_byte_value1(),
						shipSpawnPoint.get_optional_int_value1(),
						shipSpawnPoint.get_optional_float_value1());

		return mapData_v4_ShipSpawnPoint;
	}
}



[System.Serializable]
public class MapData_v4_ShipSpawnPoint : MapData_v4
{
	public Vector2_Serializable position;
	public float rotation;
	/// <summary>
	/// Holds the value from getSpawnPointPriorityNumber(), while teamNumber holds
	/// getSpawnPointTeamNumber().
	/// </summary>
	public short spawnPointNumber;
	public short teamNumber;
	public bool isDisableColliderAndVisuals;
	public byte optional_byte_value1;
	public int optional_int_value1;
	public float optional_float_value1;

	public MapData_v4_ShipSpawnPoint( MapData_v4 mapData_v4,
						Vector2_Serializable position,
						float rotation,
						short spawnPointNumber,
						short teamNumber,
						bool isDisableColliderAndVisuals,
						byte optional_byte_value1,
						int optional_int_value1,
						float optional_float_value1 )
	{
		setMapData_from_MapData( mapData_v4 );
		this.position = position;
		this.rotation = rotation;
		this.spawnPointNumber = spawnPointNumber;
		this.teamNumber = teamNumber;
		this.isDisableColliderAndVisuals = isDisableColliderAndVisuals;
		this.optional_byte_value1 = optional_byte_value1;
		this.optional_int_value1 = optional_int_value1;
		this.optional_float_value1 = optional_float_value1;
	}

	// An empty constructor is needed for deserilization by Newtonsoft
	public MapData_v4_ShipSpawnPoint()
	{
	}
}
