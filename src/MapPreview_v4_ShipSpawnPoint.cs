using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
// Helper script of MapPreview_SavedMap_v4
public class MapPreview_v4_ShipSpawnPoint : MonoBehaviour {
	// Takes the list of spawn point objects and creates a preview equivalent of them onto the map preview
	public void createSpawnPointObjects(MapPreview mapPreview, SavedMap_v4 savedMap, Transform transform_to_place_preview_on) {
		List<MapData_v4> list_MapData_v4_shipSpawnPoint = savedMap.get_list_containing_map_objects_in_category(MapSettings.MAP_OBJECT_CATEGORY_SPAWN_POINT);

		if (list_MapData_v4_shipSpawnPoint == null) { return; }

		Debug.Log($"[MapPreview_v4_ShipSpawnPoint] createSpawnPointObjects(). {list_MapData_v4_shipSpawnPoint.Count} objects");
		// Loop through the spawn point data objects and create each MapPreview content to display
		for (int i = 0; i < list_MapData_v4_shipSpawnPoint.Count; i++) {
			// Get map data, which will be edited directly. Remember these map datas are copies of seperate objects
			MapData_v4_ShipSpawnPoint mapData_ShipSpawnPoint = (MapData_v4_ShipSpawnPoint)list_MapData_v4_shipSpawnPoint[i];
			
			// A spawn point's scale is not passed. Every spawn point is drawn at the same fixed
			// size.
			createShipSpawnPoint_on_mapPreview(mapPreview, savedMap, transform_to_place_preview_on, mapData_ShipSpawnPoint.teamNumber, new UnityEngine.Vector2(mapData_ShipSpawnPoint.position.x, mapData_ShipSpawnPoint.position.y), mapData_ShipSpawnPoint.rotation);
			
		}
	}

	// Just takes the info needed to spawn the ship spawn point, since Ship Spawn Point objects are created by spawn areas as well
	public void createShipSpawnPoint_on_mapPreview(MapPreview mapPreview, SavedMap_v4 savedMap, Transform transform_to_place_preview_on, short teamNumber, UnityEngine.Vector2 position, float rotation) {
		List<Sprite> list_sprites = new List<Sprite>(); // List of sprites to be layered on top of each other
		list_sprites = GameMaster.GM.getManager_Texture2D().getTexture2DManager_MapObjects().getSprite_SpawnPoint();

		// Adjust scale for Ship Spawn Point map preview size to match in game size
		UnityEngine.Vector2 unRotatedSize = new UnityEngine.Vector2(3.2f, 3.2f);

		// A team number that matches neither team keeps the white fallback colour.
		Color newColor = UnityEngine.Color.white; // Set a default color

		if (teamNumber == FinalSettings.team1Number) { // Ship spawn team 1 
			// Only the team colour's RGB is kept. Alpha is forced to 220/255 so the map underneath
			// shows through.
			newColor = new Color(StaticColorVariables.color_shipSpawnPoint_friendly_mapPreview.r, StaticColorVariables.color_shipSpawnPoint_friendly_mapPreview.g, StaticColorVariables.color_shipSpawnPoint_friendly_mapPreview.b, (220f/255f)); // The color of the square
		} else if (teamNumber == FinalSettings.team2Number) { // Ship spawn team 2
			newColor = new Color(StaticColorVariables.color_shipSpawnPoint_enemy_mapPreview.r, StaticColorVariables.color_shipSpawnPoint_enemy_mapPreview.g, StaticColorVariables.color_shipSpawnPoint_enemy_mapPreview.b, (220f/255f)); // The color of the square
		}
		
		// Loop through each sprite that will be displayed for this map object
		for (int j = 0; j < list_sprites.Count; j++) {
			mapPreview.createMapObjectOnPeviewMap(transform_to_place_preview_on, position, rotation, unRotatedSize, list_sprites[list_sprites.Count-1 - j], true, newColor);
		}
		
	}
}
