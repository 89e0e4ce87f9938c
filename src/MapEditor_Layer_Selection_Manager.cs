using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MapEditor_Layer_Selection_Manager : MonoBehaviour {
    //Script responsible for managing the Group buttons or the MapEditorLayer selection window.
    [SerializeField] private GameObject pf_MapEditorLayerSelection_LayerGroupButton;
    [SerializeField] private GameObject obj_VerticalLayout_All;
    [SerializeField] private GameObject obj_GridLayout_LayerGroupButtons;
    [SerializeField] private Image img_Title_DropdownArrow_down;
    [SerializeField] private Image img_Title_DropdownArrow_up;
    private bool is_display_mapEditorLayer_window;
    /// <summary>
    /// The group buttons start expanded; this flag tracks the collapse state, separate from whether
    /// the whole window is shown.
    /// </summary>
    private bool is_display_mapEditorLayer_window_layerGroupButtons = true;

    private List<byte> list_previous_check_LayerIDs;

    void Awake() {
        list_previous_check_LayerIDs = new List<byte>();
    }


    /// <summary>
    /// Rebuilds the layer group buttons from the layer IDs used by the placed map objects, and
    /// hides the whole window during simulation or when no object has a layer above 0.
    /// </summary>
    public void Check_MapObjects_LayerID_And_Create_LayerID_Buttons() {

        //first disable the button menu if user is playing map simulation
        if (GameMaster.GM.getMapMakerManager().getIsPlayingMapSimulation()) {
            setDisplayMapEditorLayerWindow(false);

        } else { //if user is not playing map simulation, proceed with the function

            List<MapMaker_WorldMapObject> list_worldMapObjects = GameMaster.GM.getMapMakerManager().get_list_ALL_WorldMapObjects();
            List<byte> list_layerIDs_in_use = new List<byte>();
            //go through list of mapObjects
            for (int i = 0; i < list_worldMapObjects.Count; i++) {
                //skip to the next map object in list if the Map Object can't have a map editor layer ID applied to it
                if (list_worldMapObjects[i].getCanSetMapEditorLayer() == false) {
                    continue;
                }
                // Only proceed if the map object's mapEditor is above 0 (MUST BE 1 OR ABOVE), and if its ID is not already on the list. (check should be within loop)
                if (list_worldMapObjects[i].getMapEditorLayer() == 0) {
                    continue;
                }
                // Contains keeps each ID once; this set property is what the comparison with the
                // previous check relies on.
                if (!list_layerIDs_in_use.Contains(list_worldMapObjects[i].getMapEditorLayer())) {
                    list_layerIDs_in_use.Add(list_worldMapObjects[i].getMapEditorLayer());
                }
            }

            //now we have the list of layer IDs in use. (If no map objects have layer ID set to above 0, the list will have 0 items)
            //if there are no map editors layer IDs above 0 set to the map objects, we don't create any layer group buttons. the slider and other things remain
            if (list_layerIDs_in_use.Count == 0) {
                _destroyAllMapEditorLayerGroupButtons();
                // Clearing the remembered IDs makes the next non-empty check rebuild the buttons,
                // since those were just destroyed.
                list_previous_check_LayerIDs = new List<byte>();
                setDisplayMapEditorLayerWindow(false);

                //else if there's at least one layerGroup (1 or above) being used by the map objects...
            } else {
                //if this is the same list as last time we checked last time, simply return. no need to create group buttons.
                if (!_is_new_list_of_layer_IDs_different_from_previous_check(list_previous_check_LayerIDs, list_layerIDs_in_use)) {
                    setDisplayMapEditorLayerWindow(true);
                    // The IDs are unchanged, so the existing buttons are kept as they are and only
                    // the window is shown again.
                    return;
                }
                //before create buttons, sort from lowest to highest
                list_layerIDs_in_use.Sort();

                //destroy the existing mapEditorLayerGroupButtons
                _destroyAllMapEditorLayerGroupButtons();

                //create new layer group buttons, based off of the list
                _createAllMapEditorLayerGroupButtons(list_layerIDs_in_use);

                //when done, set the current list as the previous list
                list_previous_check_LayerIDs = list_layerIDs_in_use; ;

                //if this is not a map simulation, display the window
                setDisplayMapEditorLayerWindow(true);
            }
        }
    }

    /// <summary>
    /// Returns true when the set of IDs differs. An empty old list against a non-empty new one
    /// differs by count, so buttons are always built after a reset.
    /// </summary>
    private bool _is_new_list_of_layer_IDs_different_from_previous_check(List<byte> old_list, List<byte> new_list) {
        // Both lists are built without duplicates, so equal counts plus every old ID being found
        // in the new list means the same set of IDs. Order is ignored, so the sorted previous list
        // {1, 3} matches a new unsorted {3, 1}.
        if (old_list.Count != new_list.Count) { return true; }

        for (int i = 0; i < old_list.Count; i++) {
            if (!(new_list.Contains(old_list[i]))) {
                //if one item in the list isn't common with the new list, it's different.
                return true;
            }
        }

        //if the items match the new list exactly, return false
        return false;
    }
    private void _createAllMapEditorLayerGroupButtons(List<byte> list_layerIDs) {
        for (int i = 0; i < list_layerIDs.Count; i++) {
            GameObject newLayerGroupButton = Instantiate(pf_MapEditorLayerSelection_LayerGroupButton, obj_GridLayout_LayerGroupButtons.transform);
            MapEditor_Layer_Selection_Group_Button layerGroupScript = newLayerGroupButton.GetComponent<MapEditor_Layer_Selection_Group_Button>();
            layerGroupScript.setLayerGroupNumber(list_layerIDs[i]);
        }


        // Destroyed old buttons and new ones only settle by the end of the frame. Rebuilding
        // immediately would size the window from a stale set of children.
        StartCoroutine(Coroutine_ForceRebuildLayout_at_end_of_frame(obj_VerticalLayout_All));
    }

    IEnumerator Coroutine_ForceRebuildLayout_at_end_of_frame(GameObject obj_containing_Layout) {
        //wait until the end of the frame for all the buttons to be activated, then call the forceRebuildLayoutImmediate.
        //this is done to update the width of the window
        yield return new WaitForEndOfFrame();
        LayoutRebuilder.ForceRebuildLayoutImmediate(obj_containing_Layout.GetComponent<RectTransform>());
    }
    private void _destroyAllMapEditorLayerGroupButtons() {
        // Destroy is deferred until the end of the frame, so the child list is not changed while
        // it is being enumerated.
        foreach (Transform child in obj_GridLayout_LayerGroupButtons.transform) {
            Destroy(child.gameObject);
        }
    }




    public void setDisplayMapEditorLayerWindow(bool isShow) {
        is_display_mapEditorLayer_window = isShow;

        //turn off the game object
        obj_VerticalLayout_All.SetActive(isShow);
    }
    public void set_Display_MapEditorLayerWindow_LayerGroupButtons(bool isShow) {
        is_display_mapEditorLayer_window_layerGroupButtons = isShow;
        obj_GridLayout_LayerGroupButtons.SetActive(is_display_mapEditorLayer_window_layerGroupButtons);

        // The down arrow shows while the buttons are expanded and the up arrow while they are
        // collapsed; exactly one is enabled.
        img_Title_DropdownArrow_down.enabled = is_display_mapEditorLayer_window_layerGroupButtons;
        img_Title_DropdownArrow_up.enabled = (!is_display_mapEditorLayer_window_layerGroupButtons);
    }

    private void toggle_Display_MapEditorLayerWindow_LayerGroupButtons() {
        set_Display_MapEditorLayerWindow_LayerGroupButtons(!is_display_mapEditorLayer_window_layerGroupButtons);
    }







    //Button Event Triggers. Set to each respective button in Unity.
    public void OnClick_MapEditorLayer_Title_or_Dropdown_Arrow(BaseEventData data) {
        toggle_Display_MapEditorLayerWindow_LayerGroupButtons();
    }
    /// <summary>
    /// Toggles the group: if any matching object is unselected, all are selected; if every one is
    /// already selected, all are deselected.
    /// </summary>
    public void OnClick_LayerGroupButton(byte layerGroupNumber) {

        // Stays true when no object has this layer, in which case the loops below change nothing.
        bool are_all_selected = true;
        List<MapMaker_WorldMapObject> list_mapObject_with_associated_LayerID = new List<MapMaker_WorldMapObject>();

        //if MapMakerManager is not set to multi select, deselect everything for highlight purposes.
        if (GameMaster.GM.getMapMakerManager().getIsSelectMultipleMapObjects_modifier_pressed() == false) {
            GameMaster.GM.getMapMakerManager().deSelectAllMapObjects();
        }

        for (int i = 0; i < GameMaster.GM.getMapMakerManager().get_list_ALL_WorldMapObjects().Count; i++) {
            if (GameMaster.GM.getMapMakerManager().get_list_ALL_WorldMapObjects()[i].getCanSetMapEditorLayer() == false) {
                continue;
            }
            if (GameMaster.GM.getMapMakerManager().get_list_ALL_WorldMapObjects()[i].getMapEditorLayer() != layerGroupNumber) {
                continue;
            }
            //now we know this map object is associated with the layer ID this button represents. We add this map object to the list, and perform check to see if all selected.
            list_mapObject_with_associated_LayerID.Add(GameMaster.GM.getMapMakerManager().get_list_ALL_WorldMapObjects()[i]);

            //if this map object is not selected...
            if (GameMaster.GM.getMapMakerManager().get_list_ALL_WorldMapObjects()[i].getIsSelected() == false) {
                // The scan keeps going so that the list holds every object of this layer, not only
                // those before the first unselected one.
                are_all_selected = false;
                //do not break here, need complete list of MapObjects corresponding to this layer ID
            }
        }
        //now we have a list of map objects associated with this layer group number.
        //go through the list, and depending on if all are selected or not
        for (int i = 0; i < list_mapObject_with_associated_LayerID.Count; i++) {
            //if not all are selected, select all
            if (are_all_selected == false) {
                GameMaster.GM.getMapMakerManager().setSelectMapObject(list_mapObject_with_associated_LayerID[i]);
            } else {
                //if all are selected, deselect all
                GameMaster.GM.getMapMakerManager().setDeselectMapObject(list_mapObject_with_associated_LayerID[i]);
            }
        }
    }
}
