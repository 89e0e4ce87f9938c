using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
// Helper script of MapPreview_SavedMap_v4
public class MapPreview_v4_GameObjective_CaptureThePoint : MonoBehaviour {
	// Spawns the Objective Circle on the Map Preview of an objective Circle
	public void createCaptureThePointObjectiveCircle(MapPreview mapPreview, SavedMap_v4 savedMap, Transform transform_to_place_preview_on) {
		// CTP point spawn locations are stored inside the dynamic terrain objects
		List<MapData_v4> list_containingDynamicMapObject = savedMap.get_list_containing_map_objects_in_category(MapSettings.MAP_OBJECT_CATEGORY_DYNAMIC_TERRAIN_OBJECT);

		// A missing category means there is nothing to draw. The loop below only runs on a
		// non-null list.
		if (list_containingDynamicMapObject == null) { return; }

		Debug.Log($"[MapPreview_v4_GameObjective_CaptureThePoint] createCaptureThePointObjectiveCircle(). {list_containingDynamicMapObject.Count} objects");
		// Loop through the dynamic terrain data objects and create each MapPreview content to display
		for (int i = 0; i < list_containingDynamicMapObject.Count; i++) {
			MapData_v4_DynamicTerrainObject dynamicMapObject = (MapData_v4_DynamicTerrainObject)list_containingDynamicMapObject[i];

			// Ordinary terrain objects in the same category are skipped here, because the terrain
			// helper draws them.
			if (dynamicMapObject.isCaptureThePoint_Point == false) { continue; }

			List<Sprite> list_sprites = new List<Sprite>(); // List of sprites to be layered on top of each other
			list_sprites = GameMaster.GM.getManager_Texture2D().getTexture2DManager_MapObjects().getSprite_ObjectiveCircle();

			// Must use a vector so it supports rotation!
			Vector2 posOffsetOfObject = new Vector2(0f,0f);
			// The offset is always zero, so the circle sits exactly on the object's stored
			// position.
			Vector2 unRotatedPos = new Vector2(dynamicMapObject.position.x + posOffsetOfObject.x, dynamicMapObject.position.y + posOffsetOfObject.y); // Item position as unrotated is the norm

			// Example: an object scale of 2 gives a 9 by 9 preview circle.
			float extraSizeMultiplier = 4.5f; // Because the radius is that of the circle range, but the circle sprite is larger than the objective

			// Scale the objective circle preview size by the object's scale
			UnityEngine.Vector2 unRotatedSize = new UnityEngine.Vector2((dynamicMapObject.scale.x*extraSizeMultiplier), (dynamicMapObject.scale.y*extraSizeMultiplier));

			Color newColor = new Color((60f/255f), (255f/255f), (60f/255f), (220f/255f)); // The color of the dynamic object to set it as

			// Loop through each sprite that will be displayed for this map object
			for (int j = 0; j < list_sprites.Count; j++) {
				// The sprite list is walked from its last entry to its first. Later calls
				// presumably draw on top, so index 0 ends up as the top layer. The same reverse
				// indexing is used in every helper.
				mapPreview.createMapObjectOnPeviewMap(transform_to_place_preview_on, unRotatedPos, dynamicMapObject.rotation, unRotatedSize, list_sprites[list_sprites.Count-1 - j], true, newColor);

			}
		}


	}
}
