using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Entry point that lays out a saved map onto a preview. It hands each object category to its
/// helper component.
/// </summary>
public class MapPreview_SavedMap_v4 : MonoBehaviour
{
	[SerializeField] private MapPreview mapPreview; // Mid area  
	[SerializeField] private MapPreview_v4_OutsideMapBoundsArea mapPreview_v4_OutsideMapBoundsArea;
	[SerializeField] private MapPreview_v4_SpawnArea mapPreview_v4_SpawnArea;
	[SerializeField] private MapPreview_v4_ShipSpawnPoint mapPreview_v4_ShipSpawnPoint;
	[SerializeField] private MapPreview_v4_TeamShields mapPreview_v4_TeamShield;
	[SerializeField] private MapPreview_v4_TerrainObjects mapPreview_v4_TerrainObjects;
	[SerializeField] private MapPreview_v4_PowerupSpawnArea mapPreview_v4_PowerupSpawnArea;
	[SerializeField] private MapPreview_v4_GameObjective_CaptureThePoint mapPreview_v4_GameObjective_CaptureThePoint;
	// Creates the SavedMap_v4 content that was passed to this call
	public void setMapLayout(SavedMap_v4 savedMap, bool isCreateVisualsForObjectives, Transform transform_to_place_preview_on) {
		// The map size is set first, before any objects are placed. Maps with an unsupported
		// preview version still get a correctly sized empty board.
		mapPreview.setMapSize(savedMap.mapSize.x, savedMap.mapSize.y); // Sets mapWhiteBoard size // Sets whiteBoard
		// Loads mapDataPacket data into this MapPreview
		if (savedMap.supported_mapPreview_version == FinalSettings.MAP_mapPreview_supported_type_NORMAL) {

			// Loop through the different object types to graphcially layout the map preview
        	mapPreview_v4_OutsideMapBoundsArea.createOutOfMapBoundsAreas(mapPreview, savedMap, transform_to_place_preview_on); // Out of map square layouts
        	// Spawn areas need the spawn point helper because they draw their own five spawn
        	// points through it.
        	mapPreview_v4_SpawnArea.createSpawnAreaObjects(mapPreview, savedMap, transform_to_place_preview_on, mapPreview_v4_ShipSpawnPoint); // Team Spawn locations
        	// Runs after spawn areas, so standalone spawn points are layered above the spawn area
        	// sprites.
        	mapPreview_v4_ShipSpawnPoint.createSpawnPointObjects(mapPreview, savedMap, transform_to_place_preview_on); // Team Spawn locations
        	mapPreview_v4_TerrainObjects.createTerrainObjects(mapPreview, savedMap, transform_to_place_preview_on); // Map objects
        	mapPreview_v4_TeamShield.createTeamShieldObjects_on_mapPreview(mapPreview, savedMap, transform_to_place_preview_on);

			// Only create objective visuals if designated to do so, map_editor_mode in and out of game wouldnt display it
			if (isCreateVisualsForObjectives) {

				// Powerup circles and objectives are drawn last, above the terrain and shields.
				mapPreview_v4_PowerupSpawnArea.createPowerUpSpawnAreaCircles(mapPreview, savedMap, transform_to_place_preview_on);
				// Game objective modes
				if (savedMap.gameModeType == 1) { // Capture the point
		        	// Game mode 1 is the only mode that gets an objective overlay here.
		        	mapPreview_v4_GameObjective_CaptureThePoint.createCaptureThePointObjectiveCircle(mapPreview, savedMap, transform_to_place_preview_on);
				}
			}
		}

	}
}
