/*
 * Serializable wrapper holding a list of outside-map-bounds area entries, stored as one field of
 * both map layout classes.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MapData3_OutsideMapBoundsAreas{
	public List<MapData3_OutsideMapBoundsAreaData> list_outsideMapBoundsAreaDatas;
	public MapData3_OutsideMapBoundsAreas(List<MapData3_OutsideMapBoundsAreaData> list_outsideMapBoundsAreaDatas){
		this.list_outsideMapBoundsAreaDatas = list_outsideMapBoundsAreaDatas;
	}
	// Empty
	public MapData3_OutsideMapBoundsAreas(){}
}
