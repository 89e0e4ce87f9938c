/*
 * Serializable spawn-point records, each with position, rotation, point number, team and a flag to
 * turn off collider and visuals, gathered into one list that both map layouts store.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MapData6_SpawnPointData{
	public Vector2_Serializable position;
	public float rotation;
	public short spawnPointNumber;
	public short teamNumber;
    // IF TRUE: disable collider and visuals.
    public bool isDisableColliderAndVisuals;
	public MapData6_SpawnPointData(Vector2_Serializable position, float rotation, short spawnPointNumber, short teamNumber, bool isDisableColliderAndVisuals){
		this.position = position;
		this.rotation = rotation;
		this.spawnPointNumber = spawnPointNumber;
		this.teamNumber = teamNumber;
        this.isDisableColliderAndVisuals = isDisableColliderAndVisuals;
	}
	// Empty
	public MapData6_SpawnPointData(){}
}
[System.Serializable]
public class MapData6_SpawnPoints{
	public List<MapData6_SpawnPointData> list_spawnPointData;
	/// <summary>
	/// The constructor keeps the passed list reference as is, so a null argument leaves the list
	/// null.
	/// </summary>
	public MapData6_SpawnPoints(List<MapData6_SpawnPointData> list_spawnPointData){
		this.list_spawnPointData = list_spawnPointData;
	}
	// Empty
	public MapData6_SpawnPoints(){}
}
