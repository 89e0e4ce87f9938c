/*
 * Two serializable aggregates that bundle every map data section into one object: the second adds
 * a version number, map size and two byte settings, and switches power-up data to the list form.
 */
using UnityEngine;

[System.Serializable]
public class MapLayout{
	public MapData1_OuterMapBorders mapData1_outerMapBorders;
	public MapData2_StaticMapBorders mapData2_staticMapBorders;
	public MapData3_OutsideMapBoundsAreas mapData3_outsideMapBoundsAreas;
	public MapData4_CreateShipArea mapData4_createShipArea;
	public MapData5_SpawnAreas mapData5_spawnAreas;
	public MapData6_SpawnPoints mapData6_spawnPoints;
	public MapData7_TerrainObjects mapData7_terrainObjects;
	public MapData8_PowerUpSpawns mapData8_powerUpSpawns;
	public MapData20_GameObjective_CaptureThePoint mapData20_gameObjectives;
}
[System.Serializable]
public class MapLayout2{
	public int mapLayoutVersionNumber;
	public MapData1_OuterMapBorders mapData1_outerMapBorders;
	public MapData2_StaticMapBorders mapData2_staticMapBorders;
	public MapData3_OutsideMapBoundsAreas mapData3_outsideMapBoundsAreas;
	public MapData4_CreateShipArea mapData4_createShipArea;
	public MapData5_SpawnAreas mapData5_spawnAreas;
	public MapData6_SpawnPoints mapData6_spawnPoints;
	public MapData7_TerrainObjects mapData7_terrainObjects;
	public MapData8_PowerUpSpawns2 mapData8_powerUpSpawns;
	public MapData20_GameObjective_CaptureThePoint mapData20_gameObjectives;
	/// <summary>
	/// Field initializers give a fresh instance a size of 1000 by 1000 and a value of 1 for both
	/// byte settings until something overwrites them.
	/// </summary>
	public int mapWidth = 1000;
	public int mapHeight = 1000;
	public byte gameModeType = 1;
	public byte doesSupportMapPreviewType = 1;
}
