/*
 * Bundles a stored map's ID, name, build version number and MapLayout behind getters; only the
 * name can change after construction, through setMapName.
 */
using UnityEngine;

[System.Serializable]
public class MapStorageSavedMap
{
	private int mapID;
	private string mapName;
	private int mapBuildVersionNumber; // Indicates what map version it was saved in
	private MapLayout mapLayout;

	public MapStorageSavedMap(int mapID, string mapName, int mapBuildVersionNumber, MapLayout mapLayout)
	{
		this.mapID = mapID;
		this.mapName = mapName;
		this.mapBuildVersionNumber = mapBuildVersionNumber;
		this.mapLayout = mapLayout;
	}

	public int getMapID()
	{
		return mapID;
	}

	public string getMapName()
	{
		return mapName;
	}

	/// <summary>
	/// Renaming leaves mapID unchanged, so the map keeps the same ID.
	/// </summary>
	public void setMapName( string mapName )
	{
		this.mapName = mapName;
	}

	public int getMapBuildVersionNumber()
	{
		return mapBuildVersionNumber;
	}

	public MapLayout getMapLayout()
	{
		return mapLayout;
	}
}
