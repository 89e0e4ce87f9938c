using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
// Helper script of MapPreview_SavedMap_v4
public class MapPreview_v4_TeamShields : MonoBehaviour {
	// Takes the list of team shield objects and creates a preview equivalent of them onto the map preview
	public void createTeamShieldObjects_on_mapPreview(MapPreview mapPreview, SavedMap_v4 savedMap, Transform transform_to_place_preview_on) {
		// Team shields are drawn in the same pass order as the other helpers. Only sprite layer 0
		// is ever drawn for each shield.
		List<MapData_v4> list_MapData_v4_teamShield = savedMap.get_list_containing_map_objects_in_category(MapSettings.MAP_OBJECT_CATEGORY_TEAM_SHIELD);

		if (list_MapData_v4_teamShield == null) { return; }

		Debug.Log($"[MapPreview_v4_SpawnArea] createTeamShieldObjects_on_mapPreview(). {list_MapData_v4_teamShield.Count} objects");
		// Loop through the team shield data objects and create each MapPreview content to display
		for (int i = 0; i < list_MapData_v4_teamShield.Count; i++) {
			// Horizontal nudge
			UnityEngine.Vector2 positionTeamSpawnTextOffset = new UnityEngine.Vector2(0,0);

			MapData_v4_TeamShield mapData_TeamShield = (MapData_v4_TeamShield)list_MapData_v4_teamShield[i];

			// Preview Size, thickness is used to set the xScale
			UnityEngine.Vector2 sizeOfPreviewSize = new UnityEngine.Vector2(6.522f, 6.522f);
			// The shield's width in world units sets the preview width. Its height stays at the
			// base 6.522.
			float widthInworldUnits = mapData_TeamShield.widthOrRadius;
			// Get list of objects to be combined as single object
			List<Sprite> list_sprites = new List<Sprite>(); // List of sprites to be layered on top of each other
			list_sprites = GameMaster.GM.getManager_Texture2D().getTexture2DManager_MapObjects().getSprite_TeamShield(list_MapData_v4_teamShield[i].mapObject_prefab_ID);

			// For each of the sprite layers used for this map object
			for (int j = 0; j < list_sprites.Count; j++) {
				// Figure out sprite color, just so we dont need a bunch of seperate statements to check sprite#
				Color newColor = new Color(); // Reset
				// Layers other than 0 are only given a reset colour and are never drawn.
				switch (j) {
					case (0): { // Shadow
						// A team number that matches neither team leaves the colour as the default
						// Color(), which is fully transparent black.
						if (mapData_TeamShield.teamNumber == FinalSettings.team1Number) { // Ship spawn team 1 
							newColor = new Color(StaticColorVariables.color_shipSpawnPoint_friendly_mapPreview.r, StaticColorVariables.color_shipSpawnPoint_friendly_mapPreview.g, StaticColorVariables.color_shipSpawnPoint_friendly_mapPreview.b, (220f/255f)); // The color of the square
						} else if (mapData_TeamShield.teamNumber == FinalSettings.team2Number) { // Ship spawn team 2
							newColor = new Color(StaticColorVariables.color_shipSpawnPoint_enemy_mapPreview.r, StaticColorVariables.color_shipSpawnPoint_enemy_mapPreview.g, StaticColorVariables.color_shipSpawnPoint_enemy_mapPreview.b, (220f/255f)); // The color of the square
						}

						// Override position to offset the sprite so anchoring pivot at midTop keeps the sprite always on top horizontally
						RectTransform newRectTransform =  mapPreview.createMapObjectOnPeviewMap(transform_to_place_preview_on,
						 new UnityEngine.Vector2((mapData_TeamShield.position.x + positionTeamSpawnTextOffset.x), (mapData_TeamShield.position.y + positionTeamSpawnTextOffset.y)),
						 mapData_TeamShield.rotation,
						  sizeOfPreviewSize,
						   list_sprites[list_sprites.Count-1 - j], true, newColor);
							// Change anchoring pivot to middle Top
							newRectTransform.pivot = new UnityEngine.Vector2(0.5f,1);
							// Lineup with pivot by horizontal nudge
							newRectTransform.gameObject.GetComponent<UnityEngine.UI.Image>().preserveAspect = false; // Must be disabled to make the image become scalable in height and width
							// Width is widthOrRadius times 15.5. Example: a width of 10 gives a
							// sizeDelta.x of 155. The height is left as it was created.
							newRectTransform.sizeDelta = new UnityEngine.Vector2((widthInworldUnits*15.5f), newRectTransform.sizeDelta.y);
					} break; // Shadow
					default: newColor = new Color(); break; // Reset
				}
			}
 		}
	}
}
