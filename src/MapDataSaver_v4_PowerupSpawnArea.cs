/*
 * Saves every powerup spawn area as a MapData_v4_PowerupSpawnArea appended to the saved map in
 * list order. Entries of the terrain manager's powerup spawn area list are passed to the factory
 * as ItemPickupCaptureArea. The pickup area type and group number become powerUpSpawnArea_type and
 * powerUpSpawnAreaGroupNumber. The loop skips null entries and takes base data from each entry's
 * MapObjectData. The factory adds the transform position, z rotation and scale, the on-game-start
 * velocities, the redirector layer and the optional value slots.
 */
using UnityEngine;



public static class MapDataSaver_v4_PowerupSpawnArea
{
	public static void add_MapData_PowerupSpawnAreas_to_SavedMap( MapManager mapManager, SavedMap_v4 savedMap )
	{
		for ( int i = 0; i < mapManager.getTerrainManager().getList_powerupSpawnArea().Count; i++ )
		{
			if ( mapManager.getTerrainManager().getList_powerupSpawnArea()[i] == null ) { continue; }

			// Each entry needs a MapObjectData component, or GetComponent returns null and the
			// call on it throws.
			MapData_v4 mapData_v4 = mapManager.getTerrainManager().getList_powerupSpawnArea()[i].transform.GetComponent<MapObjectData>().getMapData_v4();

			MapData_v4_PowerupSpawnArea mapData_v4_PowerupSpawnArea = create_MapData_v4_PowerupSpawnArea_from_ItemPickupCaptureArea( mapData_v4, mapManager.getTerrainManager().getList_powerupSpawnArea()[i] );

			savedMap.addMapData( mapData_v4_PowerupSpawnArea );
		}
	}

	public static MapData_v4_PowerupSpawnArea create_MapData_v4_PowerupSpawnArea_from_ItemPickupCaptureArea( MapData_v4 mapData_v4, ItemPickupCaptureArea itemPickupCaptureArea )
	{
		// Getters supply the type, group number and velocities, while the redirector layer and
		// optional values are read straight from public members of the area. Position and scale
		// keep x and y only, and rotation is the z Euler angle in degrees from 0 to 360.
		MapData_v4_PowerupSpawnArea mapData_v4_PowerupSpawnArea = new MapData_v4_PowerupSpawnArea( mapData_v4,
						itemPickupCaptureArea.getItemPickupArea_type(),
						new Vector2_Serializable( itemPickupCaptureArea.transform.position.x, itemPickupCaptureArea.transform.position.y ),
						itemPickupCaptureArea.transform.eulerAngles.z,
						new Vector2_Serializable( itemPickupCaptureArea.transform.localScale.x, itemPickupCaptureArea.transform.localScale.y ),
						itemPickupCaptureArea.getItemPickupArea_groupNumber(),
						itemPickupCaptureArea.getAngularVelocity_onGameStart(),
						new Vector2_Serializable( itemPickupCaptureArea.getLinearVelocity_onGameStart().x, itemPickupCaptureArea.getLinearVelocity_onGameStart().y ),
						itemPickupCaptureArea.redirector_layer_ID,
						itemPickupCaptureArea.optional_byteValue1,
						itemPickupCaptureArea.optional_intValue1,
						itemPickupCaptureArea.optional_floatValue1,
						itemPickupCaptureArea.optional_floatValue2 );

		return mapData_v4_PowerupSpawnArea;
	}
}



[System.Serializable]
public class MapData_v4_PowerupSpawnArea : MapData_v4
{
	/// <summary>
	/// Type and group number are single bytes, so each holds only values from 0 to 255.
	/// </summary>
	public byte powerUpSpawnArea_type;
	public Vector2_Serializable position;
	public float rotation;
	public Vector2_Serializable scale;
	public byte powerUpSpawnAreaGroupNumber;
	public float angularVelocity;
	public Vector2_Serializable linearVelocity;
	public byte redirector_layerID;
	public byte optional_byte_value1;
	public int optional_int_value1;
	public float optional_float_value1;
	public float optional_float_value2;

	public MapData_v4_PowerupSpawnArea( MapData_v4 mapData_v4,
						byte powerUpSpawnArea_type,
						Vector2_Serializable position,
						float rotation,
						Vector2_Serializable scale,
						byte powerUpSpawnAreaGroupNumber,
						float angularVelocity,
						Vector2_Serializable linearVelocity,
						byte redirector_layerID,
						byte optional_byte_value1,
						int optional_int_value1,
						float optional_float_value1,
						float optional_float_value2 )
	{
		setMapData_from_MapData( mapData_v4 );
		this.powerUpSpawnArea_type = powerUpSpawnArea_type;
		this.position = position;
		this.rotation = rotation;
		this.scale = scale;
		this.powerUpSpawnAreaGroupNumber = powerUpSpawnAreaGroupNumber;
		this.angularVelocity = angularVelocity;
		this.linearVelocity = linearVelocity;
		this.redirector_layerID = redirector_layerID;
		this.optional_byte_value1 = optional_byte_value1;
		this.optional_int_value1 = optional_int_value1;
		this.optional_float_value1 = optional_float_value1;
		this.optional_float_value2 = optional_float_value2;
	}

	// An empty constructor is needed for deserilization by Newtonsoft
	public MapData_v4_PowerupSpawnArea()
	{
	}
}
