/*
 * Walks the terrain manager's dynamic terrain object list and turns each entry into a
 * MapData_v4_DynamicTerrainObject appended to the saved map in list order. For each non-null
 * entry, the loop reads base data from its MapObjectData and skips the entry unless that data
 * carries the dynamic-terrain-object category. It then hands both to the factory. The factory
 * captures transform values, start-of-game velocities, capture-the-point settings, the redirector
 * layer and the optional value slots. The data class keeps these as plain serializable fields.
 */
using UnityEngine;



public static class MapDataSaver_v4_DynamicTerrainObject
{
	public static void add_MapData_DynamicTerrainObjects_to_SavedMap( MapManager mapManager, SavedMap_v4 savedMap )
	{
		for ( int i = 0; i < mapManager.getTerrainManager().getList_dynamicTerrainObjects().Count; i++ )
		{
			// Null slots in the list are skipped, so they leave no gap or empty record in the
			// saved map.
			if ( mapManager.getTerrainManager().getList_dynamicTerrainObjects()[i] == null ) { continue; }

			// Each kept entry needs a MapObjectData component; without one, GetComponent returns
			// null and the getMapData_v4 call throws.
			MapData_v4 mapData_v4 = mapManager.getTerrainManager().getList_dynamicTerrainObjects()[i].transform.GetComponent<MapObjectData>().getMapData_v4();

			// Objects in this list whose base data carries any other category are left out of the
			// save entirely.
			if ( mapData_v4.mapObject_prefab_category_ID != MapSettings.MAP_OBJECT_CATEGORY_DYNAMIC_TERRAIN_OBJECT ) { continue; }

			MapData_v4_DynamicTerrainObject mapData_v4_dynamicTerrainObject = create_MapData_v4_DynamicTerrainObject_from_DynamicTerrainObject( mapData_v4, mapManager.getTerrainManager().getList_dynamicTerrainObjects()[i] );

			savedMap.addMapData( mapData_v4_dynamicTerrainObject );
		}
	}

	public static MapData_v4_DynamicTerrainObject create_MapData_v4_DynamicTerrainObject_from_DynamicTerrainObject( MapData_v4 mapData_v4, DynamicTerrainObject dynamicTerrainObject )
	{
		// Position and scale keep only x and y. Rotation is the z Euler angle in degrees, which
		// Unity reports from 0 to 360, so an object turned -90 is saved as 270. Both velocities
		// come from the object's on-game-start values.
		MapData_v4_DynamicTerrainObject mapData_v4_dynamicTerrainObject = new MapData_v4_DynamicTerrainObject( mapData_v4,

						dynamicTerrainObject.getTERRAIN_TYPE(),
						dynamicTerrainObject.getIsCaptureThePoint_Point(),
						new Vector2_Serializable( dynamicTerrainObject.transform.position.x, dynamicTerrainObject.transform.position.y ),
						dynamicTerrainObject.transform.eulerAngles.z,
						new Vector2_Serializable( dynamicTerrainObject.transform.localScale.x, dynamicTerrainObject.transform.localScale.y ),
						dynamicTerrainObject.angularVelocity_onGameStart,
						new Vector2_Serializable( dynamicTerrainObject.linearVelocity_onGameStart.x, dynamicTerrainObject.linearVelocity_onGameStart.y ),
						dynamicTerrainObject.getCaptureThePoint_PointID(),
						dynamicTerrainObject.get_redirector_layerID(),
						dynamicTerrainObject.getOptionalByte_value1(),
						dynamicTerrainObject.getOptionalInt_value1(),
						dynamicTerrainObject.getOptionalFloat_value1(),
						dynamicTerrainObject.getOptionalFloat_value2() );

		return mapData_v4_dynamicTerrainObject;
	}
}



[System.Serializable]
public class MapData_v4_DynamicTerrainObject : MapData_v4
{
	public short TERRAIN_TYPE;
	public bool isCaptureThePoint_Point;
	public Vector2_Serializable position;
	public float rotation;
	public Vector2_Serializable scale;
	public float angularVelocity;
	public Vector2_Serializable velocity;
	public byte captureThePoint_PointID;
	public byte redirector_layerID;
	public byte optional_byte_value1;
	public int optional_int_value1;
	public float optional_float_value1;
	public float optional_float_value2;

	/// <summary>
	/// Every argument is stored unchanged in the field of the same name, after the base data is
	/// applied through setMapData_from_MapData.
	/// </summary>
	public MapData_v4_DynamicTerrainObject( MapData_v4 mapData_v4,

						short TERRAIN_TYPE,
						bool isCaptureThePoint_Point,
						Vector2_Serializable position,
						float rotation,
						Vector2_Serializable scale,
						float angularVelocity,
						Vector2_Serializable velocity,
						byte captureThePoint_PointID,
						byte redirector_layerID,
						byte optional_byte_value1,
						int optional_int_value1,
						float optional_float_value1,
						float optional_float_value2 )
	{
		setMapData_from_MapData( mapData_v4 );
		this.TERRAIN_TYPE = TERRAIN_TYPE;
		this.isCaptureThePoint_Point = isCaptureThePoint_Point;
		this.position = position;
		this.rotation = rotation;
		this.scale = scale;
		this.angularVelocity = angularVelocity;
		this.velocity = velocity;
		this.captureThePoint_PointID = captureThePoint_PointID;
		this.redirector_layerID = redirector_layerID;
		this.optional_byte_value1 = optional_byte_value1;
		this.optional_int_value1 = optional_int_value1;
		this.optional_float_value1 = optional_float_value1;
		this.optional_float_value2 = optional_float_value2;
	}

	// An empty constructor is needed for deserilization by Newtonsoft
	public MapData_v4_DynamicTerrainObject()
	{
	}
}
