/*
 * Keeps saved maps in a list keyed by map ID, along with a selected index and a fixed build
 * version number.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MapStorage{
	private List<MapStorageSavedMap> list_savedMaps;
	private short selectedMapIndex;
	
	private int mapBuildVersionNumber = 1;
	
	public MapStorage(){
		list_savedMaps = new List<MapStorageSavedMap>();
		selectedMapIndex = 0;
	}
	public MapStorageSavedMap getMapByIndex(byte mapIndex){
		// The byte index reaches only the first 256 entries; an index at or past Count throws.
		return list_savedMaps[mapIndex];
	}
	public List<MapStorageSavedMap> getMapList(){
		return list_savedMaps;
	}
	public short getSelectedMapIndex(){
		return selectedMapIndex;
	}
	public void setSelectedMapIndex(short selectedMapIndex){
		this.selectedMapIndex = selectedMapIndex;
	}
	/// <summary>
	/// A map whose getMapID matches an entry replaces it in place and keeps that position;
	/// otherwise it is appended.
	/// </summary>
	public void addMapToList(MapStorageSavedMap map){
		bool isMapAlreadyInList = false;
		for(int i = 0; i < list_savedMaps.Count; i++){
			if(list_savedMaps[i].getMapID() == map.getMapID()){
				isMapAlreadyInList = true;
				Debug.Log("MapStorage already contains MapID. Overwriting previous map.");
				list_savedMaps[i] = map;
				break;
			}
		}
		if(isMapAlreadyInList){
			
		}
		else{
			list_savedMaps.Add(map);
		}
	}
	public int getVersionNumber(){
		return mapBuildVersionNumber;
	}
}
