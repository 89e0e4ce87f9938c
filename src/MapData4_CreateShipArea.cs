/*
 * Serializable holder for the ship-creation area start position, one field of both map layouts.
 */
using UnityEngine;

[System.Serializable]
public class MapData4_CreateShipArea{
	public Vector2_Serializable createShipAreaStartPosition;
	public MapData4_CreateShipArea(Vector2_Serializable createShipAreaStartPosition){
		this.createShipAreaStartPosition = createShipAreaStartPosition;
	}
	// Empty
	public MapData4_CreateShipArea(){}
}
