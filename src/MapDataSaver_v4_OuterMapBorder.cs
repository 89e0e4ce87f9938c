/*
 * Saves each outer map border as a MapData_v4_OuterMapBorder holding its transform and the shape
 * of its EdgeCollider2D. The loop skips null list entries, takes base data from each border's
 * MapObjectData, builds the record through the factory and appends it in list order. It logs the
 * list size once and the point count of each record. The factory copies every collider point into
 * a new list and stores the collider's edge radius as borderWidth, along with its offset.
 */
using System.Collections.Generic;
using UnityEngine;



public static class MapDataSaver_v4_OuterMapBorder
{
	public static void add_MapData_OuterMapBorders_to_SavedMap( MapManager mapManager, SavedMap_v4 savedMap )
	{
		// This log and the per-border log below run on every save, whatever the value of
		// MapSaver_Map_v4.IS_PRINT_DEBUG_LOG.
		Debug.Log(  "MapDataSaver_v4_OuterMapBorder: " + mapManager.getTerrainManager().getList_outerMapBorders().Count );

		for ( int i = 0; i < mapManager.getTerrainManager().getList_outerMapBorders().Count; i++ )
		{
			if ( mapManager.getTerrainManager().getList_outerMapBorders()[i] == null ) { continue; }

			MapData_v4 mapData_v4 = mapManager.getTerrainManager().getList_outerMapBorders()[i].transform.GetComponent<MapObjectData>().getMapData_v4();

			MapData_v4_OuterMapBorder mapData_v4_outerMapBorder = create_MapData_v4_OuterMapBorder_from_Terrain_OuterMapBorder( mapData_v4, mapManager.getTerrainManager().getList_outerMapBorders()[i] );

			Debug.Log(  "MapDataSaver_v4_OuterMapBorder: " + i + ", collider points: " + mapData_v4_outerMapBorder.list_colliderPoints.Count );

			savedMap.addMapData( mapData_v4_outerMapBorder );
		}
	}

	public static MapData_v4_OuterMapBorder create_MapData_v4_OuterMapBorder_from_Terrain_OuterMapBorder( MapData_v4 mapData_v4, Terrain_OuterMapBorder terrain_OuterMapBorder )
	{
		List<Vector2_Serializable> list_colliderPoints = new List<Vector2_Serializable>();
		// Each border needs an EdgeCollider2D; if GetComponent finds none it returns null, and
		// reading pointCount throws.
		EdgeCollider2D edgeCollider2D = terrain_OuterMapBorder.transform.GetComponent<EdgeCollider2D>();
		for ( int i = 0; i < edgeCollider2D.pointCount; i++ )
		{
			// Points are in the collider's local space and its offset is saved on its own, so an
			// edge with three points yields a three-entry list plus one offset.
			list_colliderPoints.Add( new Vector2_Serializable( edgeCollider2D.points[i].x, edgeCollider2D.points[i].y ) );
		}
		MapData_v4_OuterMapBorder mapData_v4_outerMapBorder = new MapData_v4_OuterMapBorder( mapData_v4,

						new Vector2_Serializable( terrain_OuterMapBorder.transform.position.x, terrain_OuterMapBorder.transform.position.y ),
						terrain_OuterMapBorder.transform.rotation.eulerAngles.z,
						edgeCollider2D.edgeRadius,
						new Vector2_Serializable( edgeCollider2D.offset.x, edgeCollider2D.offset.y ),
						list_colliderPoints );

		return mapData_v4_outerMapBorder;
	}
}



[System.Serializable]
public class MapData_v4_OuterMapBorder : MapData_v4
{
	public Vector2_Serializable position;
	public float rotation;
	public float borderWidth;
	public Vector2_Serializable offset;
	public List<Vector2_Serializable> list_colliderPoints;

	public MapData_v4_OuterMapBorder( MapData_v4 mapData_v4,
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
	public MapData_v4_OuterMapBorder()
	{
	}
}
