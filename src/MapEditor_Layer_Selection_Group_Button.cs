/*
 * Labels a map editor layer group button with its group number and, on a left click, passes that
 * number to the layer selection manager.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

public class MapEditor_Layer_Selection_Group_Button : MonoBehaviour
{
    [SerializeField] TMP_Text tmp_text_layerID;

    private byte _layerGroupNumber;

    public void setLayerGroupNumber(byte layerGroupNumber)
    {
        _layerGroupNumber = layerGroupNumber;

        tmp_text_layerID.text = layerGroupNumber.ToString();
    }





    /// <summary>
    /// The event data is cast to PointerEventData, so the handler expects pointer events; right and
    /// middle clicks do nothing.
    /// </summary>
    public void OnClick_MapEditorLayer_Group_Button(BaseEventData data)
    {
        // Check if left click
        PointerEventData pointerData = (PointerEventData)data;
        if (pointerData.button == PointerEventData.InputButton.Left)
        {
            GameMaster.GM.getMapMakerManager().getMapMakerUIManager().getMapEditor_Layer_Selection_Manager().OnClick_LayerGroupButton(_layerGroupNumber);
        }
    }
}
