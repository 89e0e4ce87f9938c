/*
 * Saves every outside-map-bounds area as a MapData_v4_OutsideMapBoundsArea appended to the saved
 * map in list order. The loop skips null list entries, reads base data from each area's
 * MapObjectData and passes it with the area to the factory. The factory records the transform
 * position and z rotation, the on-game-start angular and linear velocity, the redirector layer,
 * the team number and the optional value slots. It also records the offset and size of
 * boxCollider2D. Unlike the dynamic terrain saver, no category check filters this list.
 */
using UnityEngine;



public static class MapDataSaver_v4_OutsideMapBoundsArea
{
	public static void add_MapData_OutsideMapBoundsAreas_to_SavedMap( MapManager mapManager, SavedMap_v4 savedMap )
	{
		for ( int i = 0; i < mapManager.getTerrainManager().getList_outsideMapBoundsAreas().Count; i++ )
		{
			if ( mapManager.getTerrainManager().getList_outsideMapBoundsAreas()[i] == null ) { continue; }

			// Each area needs a MapObjectData component; a missing one makes GetComponent return
			// null and the call on it throw.
			MapData_v4 mapData_v4 = mapManager.getTerrainManager().getList_outsideMapBoundsAreas()[i].transform.GetComponent<MapObjectData>().getMapData_v4();

			MapData_v4_OutsideMapBoundsArea mapData_v4_OutsideMapBoundsArea = create_MapData_v4_OutsideMapBoundsArea_from_OutsideMapBoundsArea( mapData_v4, mapManager.getTerrainManager().getList_outsideMapBoundsAreas()[i] );

			savedMap.addMapData( mapData_v4_OutsideMapBoundsArea );
		}
	}

	public static MapData_v4_OutsideMapBoundsArea create_MapData_v4_OutsideMapBoundsArea_from_OutsideMapBoundsArea( MapData_v4 mapData_v4, OutsideMapBoundsArea outsideMapBoundsArea )
	{
		// Transform scale is not read here; the box collider's size and offset are saved instead,
		// as x and y pairs. Rotation is the z Euler angle in degrees, from 0 to 360.
		MapData_v4_OutsideMapBoundsArea mapData_v4_OutsideMapBoundsArea = new MapData_v4_OutsideMapBoundsArea( mapData_v4,

						new Vector2_Serializable( outsideMapBoundsArea.transform.position.x, outsideMapBoundsArea.transform.position.y ),
						outsideMapBoundsArea.transform.eulerAngles.z,
						outsideMapBoundsArea.getAngularVelocity_onGameStart(),
						new Vector2_Serializable( outsideMapBoundsArea.getLinearVelocity_onGameStart().x, outsideMapBoundsArea.getLinearVelocity_onGameStart().y ),
						outsideMapBoundsArea.get_redirector_layerID(),
						outsideMapBoundsArea.get_TeamNumber(),
						outsideMapBoundsArea.getOptionalByte_value1(),
						outsideMapBoundsArea.getOptionalInt_value1(),
						outsideMapBoundsArea.getOptionalFloat_value1(),
						new Vector2_Serializable( outsideMapBoundsArea.boxCollider2D.offset.x, outsideMapBoundsArea.boxCollider2D.offset.y ),
						new Vector2_Serializable( outsideMapBoundsArea.boxCollider2D.size.x, outsideMapBoundsArea.boxCollider2D.size.y ) );

		return mapData_v4_OutsideMapBoundsArea;
	}
}


[System.Serializable]
public class MapData_v4_OutsideMapBoundsArea : MapData_v4
{
	/// <summary>
	/// Each field receives the constructor argument of the same name unchanged, after the base data
	/// is applied.
	/// </summary>
	public Vector2_Serializable position;
	public float rotation;
	public float angularVelocity;
	public Vector2_Serializable linearVelocity;
	public byte redirector_layerID;
	public byte teamNumber;
	public byte optional_byte_value1;
	public int optional_int_value1;
	public float optional_float_value1;
	public Vector2_Serializable colliderOffset;
	public Vector2_Serializable colliderSize;

	public MapData_v4_OutsideMapBoundsArea( MapData_v4 mapData_v4,
										Vector2_Serializable position,
										float rotation,
										float angularVelocity,
										Vector2_Serializable linearVelocity,
										byte redirector_layerID,
										byte teamNumber,
										byte optional_byte_value1,
										int optional_int_value1,
										float optional_float_value1,
										Vector2_Serializable colliderOffset,
										Vector2_Serializable colliderSize )
	{
		setMapData_from_MapData( mapData_v4 );
		this.position = position;
		this.rotation = rotation;
		this.angularVelocity = angularVelocity;
		this.linearVelocity = linearVelocity;
		this.redirector_layerID = redirector_layerID;
		this.teamNumber = teamNumber;
		this.optional_byte_value1 = optional_byte_value1;
		this.optional_int_value1 = optional_int_value1;
		this.optional_float_value1 = optional_float_value1;
		this.colliderOffset = colliderOffset;
		this.colliderSize = colliderSize;
	}

	// An empty constructor is needed for deserilization by Newtonsoft
	public MapData_v4_OutsideMapBoundsArea()
	{
	}
}
