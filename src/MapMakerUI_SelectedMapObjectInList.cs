/*
 * Shows one map object as a named entry in a UI list and forwards pointer events on that entry to
 * the object or to the map maker manager reached through GameMaster.GM. setMapMaker_WorldMapObject
 * must run before any click, enter or exit event, since those handlers use the stored object.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

public class MapMakerUI_SelectedMapObjectInList : MonoBehaviour {
    [SerializeField]
    private TMP_Text tmp_objectName;
    MapMaker_WorldMapObject mapMaker_WorldMapObject;

    public void setMapMaker_WorldMapObject(MapMaker_WorldMapObject mapMaker_WorldMapObject) {
        this.mapMaker_WorldMapObject = mapMaker_WorldMapObject;
        tmp_objectName.text = mapMaker_WorldMapObject.getObjectName();
    }

    public MapMaker_WorldMapObject getMapMaker_WorldMapObject() {
        return mapMaker_WorldMapObject;
    }



    public void OnPointerClick(BaseEventData data) {
        // The cast throws InvalidCastException if the event system passes data that is not
        // PointerEventData.
        PointerEventData pointerData = (PointerEventData)data;
        // Only a left click acts; it clears every selection first, then selects this entry's
        // object.
        if(pointerData.button == PointerEventData.InputButton.Left) {
            GameMaster.GM.getMapMakerManager().deSelectAllMapObjects();
            GameMaster.GM.getMapMakerManager().setSelectMapObject(mapMaker_WorldMapObject);
        }
    }
    public void OnPointerEnter(BaseEventData data) {
        mapMaker_WorldMapObject.setHighlightSelectionBox(true);
    }
    public void OnPointerExit(BaseEventData data) {
        mapMaker_WorldMapObject.setHighlightSelectionBox(false);
    }
    /// <summary>
    /// Passes the mouse wheel's vertical delta on to the selected-objects list's scroll handler,
    /// without using this entry's object.
    /// </summary>
    public void OnScroll(BaseEventData data) {
        GameMaster.GM.getMapMakerManager().getMapMakerUIManager().getMapMakerUI_SelectedMapObjectsList().OnScroll_when_pointer_is_over_selected_mapObject_list(data.currentInputModule.input.mouseScrollDelta.y);
    }
}
