/*
 * Sits on one entry of the ship list and passes its pointer events (enter, exit, click and scroll)
 * to the in-game ship selector. Enter and exit send the stored player and ship IDs so the selector
 * knows which stored ship the pointer is over, and click sends this component itself.
 */
using UnityEngine;
using TMPro;
using UnityEngine.EventSystems;

public class ShipInShipListButtonData : MonoBehaviour
{
    [SerializeField]
    private GameObject selectedArea;

    public TMP_Text tmp_shipName;
    /// <summary>
    /// Together with shipStorageShipID, this identifies which stored ship this entry stands for.
    /// </summary>
    public ulong shipStoragePlayerID;
    public ulong shipStorageShipID;

    /// <summary>
    /// Shows or hides the highlight object that marks this entry as selected.
    /// </summary>
    public void setSelected(bool isSelected)
    {
        selectedArea.SetActive(isSelected);
    }

    public void OnPointerEnter(BaseEventData data) 
    {
        GameMaster.GM.getGameManager().inGameUIManager.getShipSelector().OnPointerEnterShipInShipList(shipStoragePlayerID, shipStorageShipID, gameObject);
    }

    public void OnPointerExit(BaseEventData data) 
    {
        GameMaster.GM.getGameManager().inGameUIManager.getShipSelector().OnPointerExitShipInShipList(shipStoragePlayerID, shipStorageShipID, gameObject);
    }

    public void OnPointerClick(BaseEventData data) 
    {
        GameMaster.GM.getGameManager().inGameUIManager.getShipSelector().OnClickShipInShipList(this);
    }

    public void OnScroll(BaseEventData data) 
    {
        // Only the vertical scroll delta is passed on, so horizontal scrolling over an entry has
        // no effect.
        GameMaster.GM.getGameManager().inGameUIManager.getShipSelector().OnScroll_when_pointer_is_over_ship_in_shipList(data.currentInputModule.input.mouseScrollDelta.y);
    }

}
