using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
// Helper script of MapPreview_SavedMap_v4
public class MapPreview_v4_PowerupSpawnArea : MonoBehaviour {
	// Takes the list of powerup spawn area objects and creates a preview equivalent of them onto the map preview
	public void createPowerUpSpawnAreaCircles(MapPreview mapPreview, SavedMap_v4 savedMap, Transform transform_to_place_preview_on) {
		List<MapData_v4> list_MapData_v4_PowerupSpawnArea = savedMap.get_list_containing_map_objects_in_category(MapSettings.MAP_OBJECT_CATEGORY_POWERUP_SPAWN_AREA);

		if (list_MapData_v4_PowerupSpawnArea == null) { return; }

		Debug.Log($"[MapPreview_v4_PowerupSpawnArea] createPowerUpSpawnAreaCircles(). {list_MapData_v4_PowerupSpawnArea.Count} objects");
		
		// Get list of item sprites that will be spawned
		List<Sprite> list_sprites = new List<Sprite>(); // List of sprites to be layered on top of each other
		// Uses the same objective circle sprites as capture the point, but tinted yellow instead
		// of green.
		list_sprites = GameMaster.GM.getManager_Texture2D().getTexture2DManager_MapObjects().getSprite_ObjectiveCircle();

		// Circle Color
		Color circleColor = new Color((255f/255f), (255f/255f), (60f/255f), (220f/255f)); // The color of the object to set it as

		// The base circle size, without modifications
		Vector2 baseCircleSize = new Vector2(5f, 5f);

		// Loop through the powerup spawn area data objects and create each MapPreview content to display
		for (int i = 0; i < list_MapData_v4_PowerupSpawnArea.Count; i++) {
			// Place each sprite over the item
			for (int j = 0; j < list_sprites.Count; j++) {
				// The cast is repeated for every sprite layer. It depends only on i.
				MapData_v4_PowerupSpawnArea mapData = (MapData_v4_PowerupSpawnArea)list_MapData_v4_PowerupSpawnArea[i];

				mapPreview.createMapObjectOnPeviewMap(transform_to_place_preview_on,
				 new UnityEngine.Vector2(mapData.position.x, mapData.position.y), // position
				 mapData.rotation, // rotation
				 new Vector2((baseCircleSize.x * mapData.scale.x), (baseCircleSize.y * mapData.scale.y)), // size
				 list_sprites[list_sprites.Count-1 - j], // sprite
				 true, // is color
				 circleColor); // color

			}
		}
	}
}
