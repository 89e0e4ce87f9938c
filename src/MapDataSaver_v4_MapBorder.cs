/*
 * Declares MapData_v4_MapBorder, a serializable record with a border's position, rotation, width,
 * collider offset and collider point list, shaped like the outer border record. The saver method
 * appends nothing to the saved map; its only effect is a warning log when
 * MapSaver_Map_v4.IS_PRINT_DEBUG_LOG is true.
 */
using System.Collections.Generic;
using UnityEngine;



public static class MapDataSaver_v4_MapBorder
{
	public static void add_MapData_MapBorders_to_SavedMap( MapManager mapManager, SavedMap_v4 savedMap )
	{
		if ( MapSaver_Map_v4.IS_PRINT_DEBUG_LOG ) Debug.LogWarning( "[MapDataSaver_v4_MapBorder] NOT IMPLEMENTED." );
	}
}


[System.Serializable]
public class MapData_v4_MapBorder : MapData_v4
{
	public Vector2_Serializable position;
	public float rotation;
	public float borderWidth;
	public Vector2_Serializable offset;
	public List<Vector2_Serializable> list_colliderPoints;

	public MapData_v4_MapBorder( MapData_v4 mapData_v4,
										Vector2_Serializable position,
										float rotation,
										float borderWidth,
										Vector2_Serializable offset,
										List<Vector2_Serializable> list_colliderPoints )
	{
		setMapData_from_MapData( mapData_v4 );
		this.position = position;
		this.rotation = rotation;
		this.borderWidth = borderWidth;
		this.offset = offset;
		this.list_colliderPoints = list_colliderPoints;
	}

	// An empty constructor is needed for deserilization by Newtonsoft
	public MapData_v4_MapBorder()
	{
	}
}
