/*
 * Saves each terrain redirector as a MapData_v4_TerrainRedirector appended to the saved map in
 * list order. The loop skips null entries, takes base data from each redirector's MapObjectData
 * and passes both to the factory. The factory stores position, z rotation, local scale, the
 * redirector layer ID and the optional value slots. Dynamic terrain objects, outside-map-bounds
 * areas, powerup spawn areas and team shields also save a redirector layer byte, so records of
 * different types can hold the same layer value.
 */
using UnityEngine;



public static class MapDataSaver_v4_TerrainRedirector
{
	public static void add_MapData_TerrainRedirectors_to_SavedMap( MapManager mapManager, SavedMap_v4 savedMap )
	{
		for ( int i = 0; i < mapManager.getTerrainManager().getList_TerrainRedirector().Count; i++ )
		{
			if ( mapManager.getTerrainManager().getList_TerrainRedirector()[i] == null ) { continue; }

			// Each redirector needs a MapObjectData component, or GetComponent returns null and
			// the call on it throws.
			MapData_v4 mapData_v4 = mapManager.getTerrainManager().getList_TerrainRedirector()[i].transform.GetComponent<MapObjectData>().getMapData_v4();

			MapData_v4_TerrainRedirector mapData_v4_terrainRedirector = create_MapData_v4_TerrainRedirector_from_TerrainRedirector( mapData_v4, mapManager.getTerrainManager().getList_TerrainRedirector()[i] );

			savedMap.addMapData( mapData_v4_terrainRedirector );
		}
	}

	public static MapData_v4_TerrainRedirector create_MapData_v4_TerrainRedirector_from_TerrainRedirector( MapData_v4 mapData_v4, TerrainRedirector terrainRedirector )
	{
		// Position and scale keep only x and y; rotation is the z Euler angle in degrees, so -90
		// becomes 270.
		MapData_v4_TerrainRedirector mapData_v4_terrainRedirector = new MapData_v4_TerrainRedirector( mapData_v4,
						new Vector2_Serializable( terrainRedirector.transform.position.x, terrainRedirector.transform.position.y ),
						terrainRedirector.transform.eulerAngles.z,
						new Vector2_Serializable( terrainRedirector.transform.localScale.x, terrainRedirector.transform.localScale.y ),
						terrainRedirector.get_redirector_layerID(),
						terrainRedirector.getOptionalByte_value1(),
						terrainRedirector.getOptionalInt_value1(),
						terrainRedirector.getOptionalFloat_value1());

		return mapData_v4_terrainRedirector;
	}
}



[System.Serializable]
public class MapData_v4_TerrainRedirector : MapData_v4
{
	public Vector2_Serializable position;
	public float rotation;
	public Vector2_Serializable scale;
	public float width;
	public float height;
	public byte redirector_layerID;
	public byte optional_byte_value1;
	public int optional_int_value1;
	public float optional_float_value1;

	public MapData_v4_TerrainRedirector( MapData_v4 mapData_v4,
						Vector2_Serializable position,
						float rotation,
						Vector2_Serializable scale,
						byte redirector_layerID,
						byte optional_byte_value1,
						int optional_int_value1,
						float optional_float_value1 )
	{
		setMapData_from_MapData( mapData_v4 );
		this.position = position;
		this.rotation = rotation;
		this.scale = scale;
		this.redirector_layerID = redirector_layerID;
		this.optional_byte_value1 = optional_byte_value1;
		this.optional_int_value1 = optional_int_value1;
		this.optional_float_value1 = optional_float_value1;
	}

	// An empty constructor is needed for deserilization by Newtonsoft
	public MapData_v4_TerrainRedirector()
	{
	}
}
