/*
 * Acts as one entry in the map selector that stands for a saved map. It shows the map name and
 * shows a warning sign when the map is not playable. On click it passes itself to the map storage
 * manager, which can read the path and map back through the getters.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class MapSelecter_MapObject : MonoBehaviour
{
    [SerializeField] private string mapPath;
    [SerializeField] private TMP_Text tmp_mapName;
    [SerializeField] private Image img_warningSign;

    private SavedMap_v4 savedMap_v4;

    public void setMap(SavedMap_v4 savedMap, string mapPath) {
        this.savedMap_v4 = savedMap;
        this.mapPath = mapPath;
        tmp_mapName.text = savedMap.mapName;

        // This uses the map's isMapPlayable flag, so the sign is visible only when that flag is
        // false.
        setDoesMapMeetRequirements(savedMap_v4.isMapPlayable);
    }

    public void OnPointerClick(UnityEngine.EventSystems.BaseEventData baseEventData) {
        GameMaster.GM.GetMapStorageManager().OnClick_MapObject(this);
    }

    public void OnScroll(UnityEngine.EventSystems.BaseEventData baseEventData) {
        // Scrolling over this entry is forwarded the same way as on folder entries.
        GameMaster.GM.GetMapStorageManager().OnScroll_when_pointer_is_over_map_or_folder_object(baseEventData.currentInputModule.input.mouseScrollDelta.y);
    }

    public string getMapPath() {
        return mapPath;
    }

    public SavedMap_v4 getSavedMap_v4() {
        return savedMap_v4;
    }

    public void setDoesMapMeetRequirements(bool doesMapMeetRequirements) {
        img_warningSign.enabled = !doesMapMeetRequirements;
    }
}
