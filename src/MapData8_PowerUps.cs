/*
 * Two serializable forms of power-up spawn data: a fixed pair of positions used by MapLayout, and
 * a list of positioned areas with group numbers used by MapLayout2.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Unlike the other classes here it declares no parameterless constructor, so code can only build
/// it by passing both positions.
/// </summary>
[System.Serializable]
public class MapData8_PowerUpSpawns{
	public Vector2_Serializable powerUpSpawnPointPosition_1;
	public Vector2_Serializable powerUpSpawnPointPosition_2;
	public MapData8_PowerUpSpawns(Vector2_Serializable powerUpSpawnPointPosition_1, Vector2_Serializable powerUpSpawnPointPosition_2){
		this.powerUpSpawnPointPosition_1 = powerUpSpawnPointPosition_1;
		this.powerUpSpawnPointPosition_2 = powerUpSpawnPointPosition_2;
	}
}

[System.Serializable]
public class MapData8_PowerUpSpawnAreaData{
    public Vector2_Serializable position;
    /// <summary>
    /// Byte, so group numbers range from 0 to 255.
    /// </summary>
    public byte powerUpSpawnAreaGroupNumber;
    // Empty
    public MapData8_PowerUpSpawnAreaData(){}
	public MapData8_PowerUpSpawnAreaData(Vector2_Serializable position, byte powerUpSpawnAreaGroupNumber){
		this.position = position;
		this.powerUpSpawnAreaGroupNumber = powerUpSpawnAreaGroupNumber;
	}
}
    [System.Serializable]
public class MapData8_PowerUpSpawns2{
	public List<MapData8_PowerUpSpawnAreaData> list_spawnAreaDatas;
	// Empty
	public MapData8_PowerUpSpawns2(){}
	public MapData8_PowerUpSpawns2(List<MapData8_PowerUpSpawnAreaData> list_spawnAreaDatas){
		this.list_spawnAreaDatas = list_spawnAreaDatas;
	}
}
