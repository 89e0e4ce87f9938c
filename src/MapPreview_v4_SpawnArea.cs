using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
// Helper script of MapPreview_SavedMap_v4
public class MapPreview_v4_SpawnArea : MonoBehaviour {
	// Takes the list of spawn area objects and creates a preview equivalent of them onto the map preview
	public void createSpawnAreaObjects(MapPreview mapPreview, SavedMap_v4 savedMap, Transform transform_to_place_preview_on, MapPreview_v4_ShipSpawnPoint mapPreview_v4_ShipSpawnPoint) {
		List<MapData_v4> list_MapData_v4_spawnArea = savedMap.get_list_containing_map_objects_in_category(MapSettings.MAP_OBJECT_CATEGORY_SPAWN_AREA);

		if (list_MapData_v4_spawnArea == null) { return; }

		Debug.Log($"[MapPreview_v4_SpawnArea] createSpawnAreaObjects(). {list_MapData_v4_spawnArea.Count} objects");
		// Loop through the spawn area data objects and create each MapPreview content to display
		for (int i = 0; i < list_MapData_v4_spawnArea.Count; i++) {
			// These values stay at zero for any spawn area variant other than the five-point one.
			// The layers are then drawn with zero size at the area's position.
			UnityEngine.Vector2 sizeOfSpawnReadyText = new UnityEngine.Vector2(0,0); // Declare scope, will be created if variant valid
			UnityEngine.Vector2 positionTeamSpawnTextOffset = new UnityEngine.Vector2(0,0); // Declare scope, will be created if variant valid
			UnityEngine.Vector2 positionShipReadyText = new UnityEngine.Vector2(0,0); // Declare scope, will be created if variant valid
			// Create variant specific variables
			if (list_MapData_v4_spawnArea[i].mapObject_prefab_ID == MapSettings.MAP_OBJECT_ID_SPAWN_AREA_TYPE_VALMETRO_5_SPAWN_POINTS) {
				// Size of the txt
				sizeOfSpawnReadyText = new UnityEngine.Vector2(6.522f, 6.522f);
				
				// Vector needed to move the txt away from javelin prefab position, but rotated to align with it
				positionTeamSpawnTextOffset = new UnityEngine.Vector2(-5.83f, -127);
				// The offset is rotated by the area's rotation, so the text stays in the same
				// place relative to the area however it is turned.
				positionTeamSpawnTextOffset = StaticMethods.rotateVector(positionTeamSpawnTextOffset, ((MapData_v4_SpawnArea)list_MapData_v4_spawnArea[i]).spawnAreaRotation);

				// Vector needed to move the txt away from javelin prefab position, but rotated to align with it
				positionShipReadyText = new UnityEngine.Vector2(0,16);
				positionShipReadyText = StaticMethods.rotateVector(positionShipReadyText, ((MapData_v4_SpawnArea)list_MapData_v4_spawnArea[i]).spawnAreaRotation);
			}

			List<Sprite> list_sprites = new List<Sprite>(); // List of sprites to be layered on top of each other
			list_sprites = GameMaster.GM.getManager_Texture2D().getTexture2DManager_MapObjects().getSprite_SpawnArea(list_MapData_v4_spawnArea[i].mapObject_prefab_ID);
			
			MapData_v4_SpawnArea mapData_spawnArea = (MapData_v4_SpawnArea)list_MapData_v4_spawnArea[i];

			// Loop through each sprite that will be displayed for this map object
			for (int j = 0; j < list_sprites.Count; j++) {
				// Figure out sprite color, just so we dont need a bunch of seperate statements to check sprite#
				Color newColor = new Color(); // Reset
				// Layers 0, 2 and 3 use fixed colours. Layer 1 is the team text and is coloured by
				// team further down. Any layer from index 4 up matches no branch and is not drawn.
				switch (j) {
					case (0): newColor = new Color((53f/255f), (53f/255f), (53f/255f), 1); break; // Shadow
					case (2): newColor = new Color((255f/255f), (255f/255f), (255f/255f), 1); break; // Background, white is base color
					case (3): newColor = new Color((255f/255f), (255f/255f), (255f/255f), 1); break; // Outline
					default: newColor = new Color(); break; // Team text, colored by team below
				}

				// Display the sprite over the map object
				if (j == 0 || j == 2 || j == 3) {
				// The shadow, background and outline layers share the team-spawn text offset. Only
				// the team text uses the ship-ready offset.
				mapPreview.createMapObjectOnPeviewMap(transform_to_place_preview_on,
				 new UnityEngine.Vector2((mapData_spawnArea.spawnAreaPosition.x + positionTeamSpawnTextOffset.x), (mapData_spawnArea.spawnAreaPosition.y + positionTeamSpawnTextOffset.y)), 
				 mapData_spawnArea.spawnAreaRotation, 
				 sizeOfSpawnReadyText, 
				 list_sprites[list_sprites.Count-1 - j], true, newColor);
				 } else if (j == 1) { // Team Text
					// Override position to offset the sprite so anchoring pivot at midTop keeps the sprite always on top horizontally
					if (mapData_spawnArea.spawnAreaTeamNumber == FinalSettings.team1Number) { // Ship spawn team 1 
						newColor = new Color(StaticColorVariables.color_shipSpawnPoint_friendly_mapPreview.r, StaticColorVariables.color_shipSpawnPoint_friendly_mapPreview.g, StaticColorVariables.color_shipSpawnPoint_friendly_mapPreview.b, (220f/255f)); // The color of the square
					} else if (mapData_spawnArea.spawnAreaTeamNumber == FinalSettings.team2Number) { // Ship spawn team 2
						newColor = new Color(StaticColorVariables.color_shipSpawnPoint_enemy_mapPreview.r, StaticColorVariables.color_shipSpawnPoint_enemy_mapPreview.g, StaticColorVariables.color_shipSpawnPoint_enemy_mapPreview.b, (220f/255f)); // The color of the square

					}
				// The returned RectTransform is adjusted straight after creation. This relies on
				// the created object having an Image component.
				RectTransform newRectTransform =  mapPreview.createMapObjectOnPeviewMap(transform_to_place_preview_on,
				 new UnityEngine.Vector2((mapData_spawnArea.spawnAreaPosition.x + positionShipReadyText.x), (mapData_spawnArea.spawnAreaPosition.y + positionShipReadyText.y)),
				 mapData_spawnArea.spawnAreaRotation,
				  sizeOfSpawnReadyText,
				   list_sprites[list_sprites.Count-1 - j], true, newColor);
					// Change anchoring pivot to middle Top
					newRectTransform.pivot = new UnityEngine.Vector2(0.5f,1);
					// Lineup with pivot by horizontal nudge
					newRectTransform.gameObject.GetComponent<UnityEngine.UI.Image>().preserveAspect = false; // Must be disabled to make the image become scalable in height and width
					// Turning off preserveAspect lets the width stretch independently. Multiplying
					// by 20 widens the text strip; example: a width of 6.522 becomes 130.44.
					newRectTransform.sizeDelta = new UnityEngine.Vector2((newRectTransform.sizeDelta.x)*20f, newRectTransform.sizeDelta.y);
				 }
			}

			// if the preview spawn area points to create ship spawn points over, then do so now
			if (list_MapData_v4_spawnArea[i].mapObject_prefab_ID == MapSettings.MAP_OBJECT_ID_SPAWN_AREA_TYPE_VALMETRO_5_SPAWN_POINTS) {
				// Rotate the local ship spawn point object relative to the world position
				// Hardcoded in 5 ship spawn points!
				UnityEngine.Vector2 shipSpawnPointPos = new UnityEngine.Vector2(mapData_spawnArea.spawnAreaPosition.x, mapData_spawnArea.spawnAreaPosition.y);
				// The five hardcoded local offsets form an arc below the area's centre and are
				// rotated by the area's rotation. Each point's own rotation is passed as 0, so the
				// markers themselves are not turned.
				mapPreview_v4_ShipSpawnPoint.createShipSpawnPoint_on_mapPreview(mapPreview, savedMap, transform_to_place_preview_on, mapData_spawnArea.spawnAreaTeamNumber, shipSpawnPointPos + StaticMethods.rotateVector(new UnityEngine.Vector2(-85.2f, -49.2f), mapData_spawnArea.spawnAreaRotation), 0);
				mapPreview_v4_ShipSpawnPoint.createShipSpawnPoint_on_mapPreview(mapPreview, savedMap, transform_to_place_preview_on, mapData_spawnArea.spawnAreaTeamNumber, shipSpawnPointPos + StaticMethods.rotateVector(new UnityEngine.Vector2(-49.2f, -85.3f), mapData_spawnArea.spawnAreaRotation), 0);
				mapPreview_v4_ShipSpawnPoint.createShipSpawnPoint_on_mapPreview(mapPreview, savedMap, transform_to_place_preview_on, mapData_spawnArea.spawnAreaTeamNumber, shipSpawnPointPos + StaticMethods.rotateVector(new UnityEngine.Vector2(0, -99.2f), mapData_spawnArea.spawnAreaRotation), 0);
				mapPreview_v4_ShipSpawnPoint.createShipSpawnPoint_on_mapPreview(mapPreview, savedMap, transform_to_place_preview_on, mapData_spawnArea.spawnAreaTeamNumber, shipSpawnPointPos + StaticMethods.rotateVector(new UnityEngine.Vector2(49.2f, -85.3f), mapData_spawnArea.spawnAreaRotation), 0);
				mapPreview_v4_ShipSpawnPoint.createShipSpawnPoint_on_mapPreview(mapPreview, savedMap, transform_to_place_preview_on, mapData_spawnArea.spawnAreaTeamNumber, shipSpawnPointPos + StaticMethods.rotateVector(new UnityEngine.Vector2(85.2f, -49.2f), mapData_spawnArea.spawnAreaRotation), 0);
			}
 		}
	}
}
