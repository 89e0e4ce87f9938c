/*
 * Saves each team shield as a MapData_v4_TeamShield appended to the saved map in list order. The
 * loop skips null entries, takes base data from each shield's MapObjectData and hands both to the
 * factory. The factory records the transform position, z rotation and scale. It also records the
 * shield's width-or-radius, height, team number, angular velocity, velocity, redirector layer and
 * optional value slots.
 */
using UnityEngine;



public static class MapDataSaver_v4_TeamShield
{
	public static void add_MapData_Terrain_TeamShields_to_SavedMap( MapManager mapManager, SavedMap_v4 savedMap )
	{
		for ( int i = 0; i < mapManager.getTerrainManager().getList_TeamShields().Count; i++ )
		{
			if ( mapManager.getTerrainManager().getList_TeamShields()[i] == null ) { continue; }

			// Each shield needs a MapObjectData component; a missing one makes GetComponent return
			// null and the call on it throw.
			MapData_v4 mapData_v4 = mapManager.getTerrainManager().getList_TeamShields()[i].transform.GetComponent<MapObjectData>().getMapData_v4();

			MapData_v4_TeamShield mapData_v4_teamShield = create_MapData_v4_TeamShield_from_Terrain_TeamShield( mapData_v4, mapManager.getTerrainManager().getList_TeamShields()[i] );

			savedMap.addMapData( mapData_v4_teamShield );
		}
	}

	public static MapData_v4_TeamShield create_MapData_v4_TeamShield_from_Terrain_TeamShield( MapData_v4 mapData_v4, Terrain_TeamShield teamShield )
	{
		// The transform's local scale and the shield's own width-or-radius and height are saved as
		// separate values; none is computed from the others here.
		MapData_v4_TeamShield mapData_v4_TeamShield = new MapData_v4_TeamShield( mapData_v4,
						new Vector2_Serializable( teamShield.transform.position.x, teamShield.transform.position.y ),
						teamShield.transform.eulerAngles.z,
						new Vector2_Serializable( teamShield.transform.localScale.x, teamShield.transform.localScale.y ),
						teamShield.getWidthOrRadius(),
						teamShield.get_height(),
						teamShield.getTeamNumber(),
						teamShield.get_angularVelocity(),
						teamShield.get_velocity(),
						teamShield.get_redirector_layerID(),
						teamShield.getOptionalByte_value1(),
						teamShield.getOptionalInt_value1(),
						teamShield.getOptionalFloat_value1());

		return mapData_v4_TeamShield;
	}
}



[System.Serializable]
public class MapData_v4_TeamShield : MapData_v4
{
	/// <summary>
	/// Position and scale keep x and y only; rotation is the z Euler angle in degrees, from 0 to
	/// 360.
	/// </summary>
	public Vector2_Serializable position;
	public float rotation;
	public Vector2_Serializable scale;
	public float widthOrRadius;
	public float height;
	public short teamNumber;
	public float angularVelocity;
	public Vector2_Serializable velocity;
	public byte redirector_layerID;
	public byte optional_byte_value1;
	public int optional_int_value1;
	public float optional_float_value1;

	public MapData_v4_TeamShield( MapData_v4 mapData_v4,
						Vector2_Serializable position,
						float rotation,
						Vector2_Serializable scale,
						float widthOrRadius,
						float height,
						short teamNumber,
						float angularVelocity,
						Vector2_Serializable velocity,
						byte redirector_layerID,
						byte optional_byte_value1,
						int optional_int_value1,
						float optional_float_value1 )
	{
		setMapData_from_MapData( mapData_v4 );
		this.position = position;
		this.rotation = rotation;
		this.scale = scale;
		this.widthOrRadius = widthOrRadius;
		this.height = height;
		this.teamNumber = teamNumber;
		this.angularVelocity = angularVelocity;
		this.velocity = velocity;
		this.redirector_layerID = redirector_layerID;
		this.optional_byte_value1 = optional_byte_value1;
		this.optional_int_value1 = optional_int_value1;
		this.optional_float_value1 = optional_float_value1;
	}

	// An empty constructor is needed for deserilization by Newtonsoft
	public MapData_v4_TeamShield()
	{
	}
}
