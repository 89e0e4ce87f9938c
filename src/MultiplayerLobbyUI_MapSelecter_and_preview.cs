/*
 * Sets up the lobby's map selecter area one way on the server and another on clients. Awake hides
 * the client-only save button and the saved text. Start then hides the auto-save toggle on the
 * server. On a client it disables the map selecter button, hides its dropdown arrow and wires up
 * the auto-save toggle. The toggle's state is kept in both PlayerPrefs and
 * ClientSettings.IS_AUTO_SAVE_MAP. Turning it on asks the lobby manager to save the selected map
 * if that map is not saved yet.
 */
using Mirror;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

public class MultiplayerLobbyUI_MapSelecter_and_preview : MonoBehaviour
{
    [SerializeField] RectTransform rt_mapSelecterButton = null;
    [SerializeField] RectTransform rt_mapPreviewBackground = null;
    [SerializeField] RectTransform rt_mapPreview = null;
    [SerializeField] UI_Button_ChangeColorOnPointerEnter UI_Button_ChangeColorOnPointerEnter_MapSelecter = null;
    [SerializeField] GameObject obj_MapSelecter_dropdownArrow = null;
    [SerializeField] public GameObject obj_button_SaveMap_ClientOnly = null;
    [SerializeField] public GameObject obj_text_MapSaved_ClientOnly = null;
    [SerializeField] public Toggle toggle_AutoSaveMap = null;
    [SerializeField] MultiplayerLobbyManager multiplayerLobbyManager = null;

    void Awake()
    {
        obj_button_SaveMap_ClientOnly.SetActive(false);
        obj_text_MapSaved_ClientOnly.SetActive(false);
    }

    void Start()
    {
        if (NetworkServer.active)
        {
            toggle_AutoSaveMap.gameObject.SetActive(false);
        }
        else
        {
            UI_Button_ChangeColorOnPointerEnter_MapSelecter.setDisableButton(true);
            obj_MapSelecter_dropdownArrow.SetActive(false);

            initToggle_AutoSaveMap();
        }
    }

    void initToggle_AutoSaveMap()
    {
        toggle_AutoSaveMap.onValueChanged.AddListener(SetToggle_AutoSaveMap);
        // If the key is missing the default is 1, so auto-save starts on; any stored value above 0
        // counts as on.
        toggle_AutoSaveMap.isOn = PlayerPrefs.GetInt(FinalSettings.PlayerPrefKey_MapManager_Toggle_AutoSaveMaps, 1) > 0 ? true : false;
        // This is called by hand because assigning isOn a value it already has does not fire
        // onValueChanged. Calling it here still applies the setting, the button state and the save
        // check once.
        SetToggle_AutoSaveMap(toggle_AutoSaveMap.isOn);
    }
    public void SetToggle_AutoSaveMap(bool isAutoSaveMap)
    {
        ClientSettings.IS_AUTO_SAVE_MAP = isAutoSaveMap;

        PlayerPrefs.SetInt(FinalSettings.PlayerPrefKey_MapManager_Toggle_AutoSaveMaps, isAutoSaveMap ? 1 : 0);

        Debug.Log("[MultiplayerLobbyUI] SetToggle_AutoSaveMap " + isAutoSaveMap);

        // While auto-save is on, the manual save button is disabled.
        obj_button_SaveMap_ClientOnly.GetComponent<UI_Button_ChangeColorOnPointerEnter>().setDisableButton(isAutoSaveMap);

        if (isAutoSaveMap)
        {
           // A map is only saved here if it is not already saved, so toggling on repeatedly does
           // not save it again.
           if (!multiplayerLobbyManager.getIsSelectedMapSaved_ClientOnly())
            {
                multiplayerLobbyManager.OnClick_SaveMap(null);
            }
        }
    }
}
