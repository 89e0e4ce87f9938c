using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
// Helper script of MapPreview_SavedMap_v4
public class MapPreview_v4_OutsideMapBoundsArea : MonoBehaviour {
	// Takes the list of out of map area objects and creates a preview equivalent of them onto the map preview
	public void createOutOfMapBoundsAreas(MapPreview mapPreview, SavedMap_v4 savedMap, Transform transform_to_place_preview_on) {
		// Only the position, rotation, collider offset and collider size of each area are read.
		// Scale is not passed to the preview.
		List<MapData_v4> list_MapData_v4_OutsideMapBoundsArea = savedMap.get_list_containing_map_objects_in_category(MapSettings.MAP_OBJECT_CATEGORY_OUTSIDE_MAP_BOUNDS_AREA);

		if (list_MapData_v4_OutsideMapBoundsArea == null) { return; }

		Debug.Log($"[MapPreview_MapData_v4_OutsideMapBoundsArea] createOutOfMapBoundsAreas(). {list_MapData_v4_OutsideMapBoundsArea.Count} objects");
		// Loop through the out of map data objects and create each MapPreview content to display
		for (int i = 0; i < list_MapData_v4_OutsideMapBoundsArea.Count; i++) {
			List<Sprite> list_sprites = new List<Sprite>(); // List of sprites to be layered on top of each other
			// The sprite list is fetched again for every area, even though it does not depend on
			// the area.
			list_sprites = GameMaster.GM.getManager_Texture2D().getTexture2DManager_MapObjects().getSprite_OUT_OF_MAP_BOUNDS();

			// Get map data, which will be edited directly. Remember these map datas are copies of seperate objects
			MapData_v4_OutsideMapBoundsArea mapData_CreateShipArea = (MapData_v4_OutsideMapBoundsArea)list_MapData_v4_OutsideMapBoundsArea[i];

			// Loop through each sprite that will be displayed for this map object
			for (int j = 0; j < list_sprites.Count; j++) {
				// The area's geometry is passed once for each sprite layer, so every layer covers
				// the same rectangle.
				mapPreview.create_OutOfMapBoundsArea_OnPeviewMap(transform_to_place_preview_on,
				 new UnityEngine.Vector2(mapData_CreateShipArea.position.x, mapData_CreateShipArea.position.y), 
				 mapData_CreateShipArea.rotation, 
				 new UnityEngine.Vector2(mapData_CreateShipArea.colliderOffset.x, mapData_CreateShipArea.colliderOffset.y), 
				 new UnityEngine.Vector2(mapData_CreateShipArea.colliderSize.x, mapData_CreateShipArea.colliderSize.y), 
				 list_sprites[list_sprites.Count-1 - j]);

			}
		}
	}
}
