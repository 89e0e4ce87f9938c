/*
 * Serializable terrain-object records holding type and object IDs, placement, scale, velocities
 * and capture-the-point settings, plus a wrapper list that both map layouts store as their terrain
 * objects.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MapData7_TerrainObjectData{
	public short TERRAIN_TYPE;
	public short TERRAIN_OBJECT_ID;
	public bool isCaptureThePoint_Point;
	public Vector2_Serializable position;
	public float rotation;
	public Vector2_Serializable scale;
	public float angularVelocity;
	public Vector2_Serializable velocity;
	public byte captureThePoint_PointID;
	/// <summary>
	/// captureThePoint_PointID is stored whatever isCaptureThePoint_Point says; the constructor
	/// does not compare the two.
	/// </summary>
	public MapData7_TerrainObjectData(short TERRAIN_TYPE, short TERRAIN_OBJECT_ID, bool isCaptureThePoint_Point, Vector2_Serializable position, float rotation, Vector2_Serializable scale, float angularVelocity, Vector2_Serializable velocity, byte captureThePoint_PointID){
		this.TERRAIN_TYPE = TERRAIN_TYPE;
		this.TERRAIN_OBJECT_ID = TERRAIN_OBJECT_ID;
		this.isCaptureThePoint_Point = isCaptureThePoint_Point;
		this.position = position;
		this.rotation = rotation;
		this.scale = scale;
		this.angularVelocity = angularVelocity;
		this.velocity = velocity;
		this.captureThePoint_PointID = captureThePoint_PointID;
	}
	// Empty
	public MapData7_TerrainObjectData(){}
}
    [System.Serializable]
public class MapData7_TerrainObjects{
	/// <summary>
	/// Null unless set through the list constructor.
	/// </summary>
	public List<MapData7_TerrainObjectData> list_terrainObjectsData;
	// Empty
	public MapData7_TerrainObjects(){}
	public MapData7_TerrainObjects(List<MapData7_TerrainObjectData> list_terrainObjectsData){
		this.list_terrainObjectsData = list_terrainObjectsData;
	}
}
