/*
 * An inventory entry in the map maker UI that switches between a hover frame and a selected frame
 * and reports drag and scroll gestures to the UI manager reached through GameMaster.GM. Beginning
 * a drag registers this entry as the UI manager's selected inventory object. Ending the drag
 * clears that selection and resets the world-area and selected-object drag flags, so OnBeginDrag
 * and OnEndDrag are expected to come in pairs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MapMaker_Inventory_Object : MonoBehaviour
{
    [SerializeField] GameObject prefab_mapObjectToSpawn;
    [SerializeField] Image img_frameMouseOver;
    [SerializeField] Image img_frameSelected;
    [SerializeField] GameObject obj_inventory_sprites;
    [SerializeField] Image img_inventory_sprite;

    [SerializeField] string mapObjectName;

    bool isSelected = false;

    // ↑ Variables ↑
    // --------------
    // ↓ Functions ↓

    public void setSelected(bool isSelected)
    {
        this.isSelected = isSelected;

        // Exactly one of the two frames is shown: selecting hides the hover frame, and deselecting
        // brings it back.
        if (isSelected)
        {
            img_frameMouseOver.enabled = false;
            img_frameSelected.enabled = true;
        }
        else
        {
            img_frameMouseOver.enabled = true;
            img_frameSelected.enabled = false;
        }
    }

    // ↑ Selection ↑
    // ↓ Drag ↓

    public void OnPointerEnter()
    {
        // Whenever we are currently hovering a draggable item, the item is
        // already selected, so we only activate the visual mouseover, when we
        // aren't dragging & selecting something.
        if (GameMaster.GM.getMapMakerManager().getMapMakerUIManager().get_selected_mapMaker_Inventory_Object() != null)
        {
            img_frameMouseOver.enabled = false;
        }
        else
        {
            img_frameMouseOver.enabled = true;
        }
    }

    public void OnPointerDown()
    {
    }

    public void OnPointerUp()
    {
    }

    public void OnBeginDrag()
    {
        Debug.Log("[MapMaker_Inventory_Object] OnBeginDrag()");
        // OnPointerEnter reads this selection, so while it is set no inventory entry shows its
        // hover frame.
        GameMaster.GM.getMapMakerManager().getMapMakerUIManager().set_selected_MapMaker_Inventory_Object(this);
    }

    public void OnEndDrag()
    {
        Debug.Log("[MapMaker_Inventory_Object] OnEndDrag()");
        // Clearing the selection and then both drag flags returns the map maker to its idle drag
        // state, whatever was being dragged.
        GameMaster.GM.getMapMakerManager().getMapMakerUIManager().set_selected_MapMaker_Inventory_Object(null);
        GameMaster.GM.getMapMakerManager().getMapMakerUIManager().setIsDraggingWorldArea(false);
        GameMaster.GM.getMapMakerManager().setIsDraggingSelectedMapObjects(false);
    }

    // ↑ Drag ↑
    // --------

    public void OnScroll(BaseEventData baseEventData)
    {
        // Only the vertical wheel delta is forwarded, so horizontal scrolling over an entry has no
        // effect here.
        GameMaster.GM.getMapMakerManager().getMapMakerUIManager().OnScroll_when_pointer_is_over_mapObject_in_inventory(baseEventData.currentInputModule.input.mouseScrollDelta.y);
    }

    // ↑ Functions ↑
    // ----------
    // ↓ Get / Set ↓

    public GameObject getObj_inventory_sprites()
    {
        return obj_inventory_sprites;
    }

    public Image getImage_Inventory_sprite()
    {
        return img_inventory_sprite;
    }

    public GameObject getPrefab_mapObjectToSpawn()
    {
        return prefab_mapObjectToSpawn;
    }

    // ↑ Get / Set ↑
}
