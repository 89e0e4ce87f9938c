/*
 * Saves each spawn area as a MapData_v4_SpawnArea appended to the saved map in list order. The
 * loop skips null entries, takes base data from each area's MapObjectData and passes both to the
 * factory. The factory stores position, z rotation, team number and the optional value slots, and
 * writes 0 into spawnAreaSize for every area.
 */
using UnityEngine;



public static class MapDataSaver_v4_SpawnArea
{
	public static void add_MapData_SpawnAreas_to_SavedMap( MapManager mapManager, SavedMap_v4 savedMap )
	{
		for ( int i = 0; i < mapManager.getTerrainManager().getList_SpawnAreas().Count; i++ )
		{
			if ( mapManager.getTerrainManager().getList_SpawnAreas()[i] == null ) { continue; }

			MapData_v4 mapData_v4 = mapManager.getTerrainManager().getList_SpawnAreas()[i].transform.GetComponent<MapObjectData>().getMapData_v4();

			MapData_v4_SpawnArea mapData_v4_SpawnArea = create_MapData_v4_SpawnArea_from_SpawnArea( mapData_v4, mapManager.getTerrainManager().getList_SpawnAreas()[i] );

			savedMap.addMapData( mapData_v4_SpawnArea );
		}
	}

	public static MapData_v4_SpawnArea create_MapData_v4_SpawnArea_from_SpawnArea( MapData_v4 mapData_v4, SpawnArea spawnArea )
	{
		// A spawnAreaTypeID of -1 only logs an error; the record is still built and returned, and
		// the type ID itself is not stored in it.
		if ( spawnArea.spawnAreaTypeID == -1 )
		{
			Debug.LogError( "MapData5_SpawnAreaData spawnAreaTypeID NOT SET" );
		}

		// spawnAreaSize is given the literal (short)0, and rotation is the z Euler angle in
		// degrees from 0 to 360.
		MapData_v4_SpawnArea mapData_v4_SpawnArea = new MapData_v4_SpawnArea( mapData_v4,
						new Vector2_Serializable( spawnArea.transform.position.x, spawnArea.transform.position.y ),
						spawnArea.transform.eulerAngles.z,
						spawnArea.getSpawnArea_teamNumber(),
						(short)0,
						spawnArea.getOptionalByte_value1(),
						spawnArea.getOptionalInt_value1(),
						spawnArea.getOptionalFloat_value1() );

		return mapData_v4_SpawnArea;
	}
}



[System.Serializable]
public class MapData_v4_SpawnArea : MapData_v4
{
	public Vector2_Serializable spawnAreaPosition;
	public float spawnAreaRotation;
	public short spawnAreaTeamNumber;
	public short spawnAreaSize;
	public byte optional_byte_value1;
	public int optional_int_value1;
	public float optional_float_value1;

	public MapData_v4_SpawnArea( MapData_v4 mapData_v4,
										Vector2_Serializable spawnAreaPosition,
										float spawnAreaRotation,
										short spawnAreaTeamNumber,
										short spawnAreaSize,
										byte optional_byte_value1,
										int optional_int_value1,
										float optional_float_value1 )
	{
		setMapData_from_MapData( mapData_v4 );
		this.spawnAreaPosition = spawnAreaPosition;
		this.spawnAreaRotation = spawnAreaRotation;
		this.spawnAreaTeamNumber = spawnAreaTeamNumber;
		this.spawnAreaSize = spawnAreaSize;
		this.optional_byte_value1 = optional_byte_value1;
		this.optional_int_value1 = optional_int_value1;
		this.optional_float_value1 = optional_float_value1;
	}

	// An empty constructor is needed for deserilization by Newtonsoft
	public MapData_v4_SpawnArea()
	{
	}
}
