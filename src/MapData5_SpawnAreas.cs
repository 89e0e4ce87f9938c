/*
 * Serializable spawn-area records: each entry carries a type ID, position, rotation and team, plus
 * the sizes and counts that shape the area and its spawn-point sockets. A wrapper class keeps the
 * entries in one list that both map layout classes store. Every class offers a parameterless
 * constructor that leaves fields at their defaults, so an empty instance can be created and filled
 * afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MapData5_SpawnAreaData{
	public short spawnAreaTypeID;
	public Vector2_Serializable spawnAreaPosition;
	public float spawnAreaRotation;
	public short spawnAreaTeamNumber;
	public float spawnAreaWidth;
	public float spawnAreaWallsOutsideLength;
	public int numberOfSpawnPointsInSpawnArea; // Number of spawnpoints in the circle-equation type spawn areas
	public float spawnPointRadius;
	public float socketWallsDistanceFromSpawnPoints;
	public int numberOfCornerPointsInSpawnAreaCircle;
	public int numberOfCornerPointsInSpawnPointSocket;
	public MapData5_SpawnAreaData(short spawnAreaTypeID, Vector2_Serializable spawnAreaPosition, float spawnAreaRotation, short spawnAreaTeamNumber, float spawnAreaWidth, float spawnAreaWallsOutsideLength, int numberOfSpawnPointsInSpawnArea, float spawnPointRadius, float socketWallsDistanceFromSpawnPoints, int numberOfCornerPointsInSpawnAreaCircle, int numberOfCornerPointsInSpawnPointSocket){
		// A type ID of -1 is only logged as an error; every value is still assigned afterwards, so
		// the object is built either way.
		if(spawnAreaTypeID == -1){
			Debug.LogError("MapData5_SpawnAreaData spawnAreaTypeID NOT SET");
		}
		this.spawnAreaTypeID = spawnAreaTypeID;
		this.spawnAreaPosition = spawnAreaPosition;
		this.spawnAreaRotation = spawnAreaRotation;
		this.spawnAreaTeamNumber = spawnAreaTeamNumber;
		this.spawnAreaWidth = spawnAreaWidth;
		this.spawnAreaWallsOutsideLength = spawnAreaWallsOutsideLength;
		this.numberOfSpawnPointsInSpawnArea = numberOfSpawnPointsInSpawnArea;
		this.spawnPointRadius = spawnPointRadius;
		this.socketWallsDistanceFromSpawnPoints = socketWallsDistanceFromSpawnPoints;
		this.numberOfCornerPointsInSpawnAreaCircle = numberOfCornerPointsInSpawnAreaCircle;
		this.numberOfCornerPointsInSpawnPointSocket = numberOfCornerPointsInSpawnPointSocket;
	}
	// Empty
	public MapData5_SpawnAreaData(){}
}
    [System.Serializable]
public class MapData5_SpawnAreas{
	public List<MapData5_SpawnAreaData> list_spawnAreaDatas;
	/// <summary>
	/// Keeps the passed list reference itself; a null argument leaves the list null.
	/// </summary>
	public MapData5_SpawnAreas(List<MapData5_SpawnAreaData> list_spawnAreaDatas){
		this.list_spawnAreaDatas = list_spawnAreaDatas;
	}
	// Empty
	public MapData5_SpawnAreas(){}
}
