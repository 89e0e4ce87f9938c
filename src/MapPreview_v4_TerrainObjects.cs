using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
// Helper script of MapPreview_SavedMap_v4
public class MapPreview_v4_TerrainObjects : MonoBehaviour {
	// Takes the list of terrain objects and creates a preview equivalent of them onto the map preview
	public void createTerrainObjects(MapPreview mapPreview, SavedMap_v4 savedMap, Transform transform_to_place_preview_on) {
		// Reads the same category as capture the point, but draws every object, including those
		// flagged as points.
		List<MapData_v4> list_MapData_v4_terrainObject = savedMap.get_list_containing_map_objects_in_category(MapSettings.MAP_OBJECT_CATEGORY_DYNAMIC_TERRAIN_OBJECT);
		
		if (list_MapData_v4_terrainObject == null) { return; }

		Debug.Log($"[MapPreview_v4_TerrainObjects] createTerrainObjects(). {list_MapData_v4_terrainObject.Count} objects");
		// Loop through the terrain data objects and create each MapPreview content to display
		for (int i = 0; i < list_MapData_v4_terrainObject.Count; i++) {
			// Get list of objects to be combined as single object
			List<Sprite> list_sprites = new List<Sprite>(); // List of sprites to be layered on top of each other
			// The sprite layers are picked per object by both its prefab category ID and its
			// prefab ID.
			list_sprites = GameMaster.GM.getManager_Texture2D().getTexture2DManager_MapObjects().getSprite_MapObject(list_MapData_v4_terrainObject[i].mapObject_prefab_category_ID, list_MapData_v4_terrainObject[i].mapObject_prefab_ID);

			// For each of the sprite layers used for this map object
			MapData_v4_DynamicTerrainObject mapData_terrainObject = (MapData_v4_DynamicTerrainObject)list_MapData_v4_terrainObject[i];
			for (int j = 0; j < list_sprites.Count; j++) {
				// The terrain's own scale is used directly as the size, and tinting is turned off,
				// so the sprites keep their original colours.
				mapPreview.createMapObjectOnPeviewMap(transform_to_place_preview_on, new UnityEngine.Vector2(mapData_terrainObject.position.x, mapData_terrainObject.position.y), mapData_terrainObject.rotation, new UnityEngine.Vector2(mapData_terrainObject.scale.x, mapData_terrainObject.scale.y), list_sprites[list_sprites.Count-1 - j], false, new UnityEngine.Color());
			}
 		}
	}
}
