/*
 * Tints a lobby setting control yellow when its value differs from a default and white when it
 * matches. Awake picks the control to watch, and the lobby manager is told to recompute its
 * overall advanced-settings state after every check. Start registers the component in the lobby
 * manager's list once that list exists. Defaults arrive through the Set_Default_Value overloads,
 * and each one re-runs the check.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Lobby_Setting_Modified_Methods : MonoBehaviour
{
    /// <summary>
    /// When set, the component destroys itself in Awake, and the public methods also return early
    /// on this flag.
    /// </summary>
    [SerializeField] private bool is_disable_modification_checking;
    private bool isInputField;
    private TMP_InputField tmp_inputField;
    private bool isToggle;
    private Toggle toggle;

    private bool isSideArrows;
    private MultiplayerLobby_UI_SideArrows multiplayerLobby_UI_SideArrows;

    private bool default_toggle_value;
    private string default_string_value;
    private int default_sideArrow_index_value;
    private bool isSettingModified = false;
    void Awake()
    {
        if (is_disable_modification_checking)
        {
            Destroy(this);
        }
        else
        {

            // The order sets priority: an input field in the children wins over a toggle, and side
            // arrows are looked for only on this object. If none is found, the check only notifies
            // the manager.
            if (GetComponentInChildren<TMP_InputField>() != null)
            {
                isInputField = true;
                tmp_inputField = GetComponentInChildren<TMP_InputField>();
            }
            else if (GetComponentInChildren<Toggle>() != null)
            {
                isToggle = true;
                toggle = GetComponentInChildren<Toggle>();

            }
            else if (GetComponent<MultiplayerLobby_UI_SideArrows>() != null)
            {
                isSideArrows = true;
                multiplayerLobby_UI_SideArrows = GetComponent<MultiplayerLobby_UI_SideArrows>();

            }
        }

        
    }

    private void Start()
    {
        StartCoroutine(Coroutine_add_self_to_MultiplayerLobbyManager_list());
    }

    IEnumerator Coroutine_add_self_to_MultiplayerLobbyManager_list()
    {
        bool has_added_self_to_MultiplayerLobbyManager_list = false;
        while (!has_added_self_to_MultiplayerLobbyManager_list)
        {
            // The coroutine yields first, so registration happens on the next frame at the
            // earliest. It keeps polling each frame until the manager and its list exist.
            yield return null;

            if (GameMaster.GM.getMultiplayerLobbyManager() != null && GameMaster.GM.getMultiplayerLobbyManager().list_Lobby_Setting_Modified_Methods != null)
            {
                GameMaster.GM.getMultiplayerLobbyManager().list_Lobby_Setting_Modified_Methods.Add(this);
                has_added_self_to_MultiplayerLobbyManager_list = true;
            }
        }
    }

    public void checkIfSettingIsModified()
    {
        {
            // This return also skips the manager notification at the end.
            if (is_disable_modification_checking) return;
            if (isInputField)
            {
                // The default string stays null until Set_Default_Value(string) has been called.
                if (tmp_inputField.text == default_string_value)
                {
                    // Colors the input field's own Image, its background, rather than the text.
                    tmp_inputField.transform.GetComponent<Image>().color = Color.white;

                    isSettingModified = false;
                }
                else
                {
                    tmp_inputField.transform.GetComponent<Image>().color = Color.yellow;
                    isSettingModified = true;
                }
            }
            else if (isToggle)
            {
                if (toggle.isOn == default_toggle_value)
                {
                    // This takes the first Image found on the toggle or its children.
                    toggle.transform.GetComponentInChildren<Image>().color = Color.white;
                    isSettingModified = false;
                }
                else
                {
                    toggle.transform.GetComponentInChildren<Image>().color = Color.yellow;
                    isSettingModified = true;
                }
            }
            else if (isSideArrows)
            {
                // The byte index widens to int for the comparison with the stored default.
                if (multiplayerLobby_UI_SideArrows.GetOption_selected() == default_sideArrow_index_value)
                {
                    multiplayerLobby_UI_SideArrows.getTmp_selected_option_text().color = Color.white;
                    isSettingModified = false;
                }
                else
                {
                    multiplayerLobby_UI_SideArrows.getTmp_selected_option_text().color = Color.yellow;
                    isSettingModified = true;
                }
            }
        }

        if (GameMaster.GM.getMultiplayerLobbyManager() != null)
        {
            // Runs after isSettingModified is updated, so the manager's recompute sees this
            // control's latest state.
            GameMaster.GM.getMultiplayerLobbyManager().checkIfAdvancedSettings_is_Modified();
        }
    }

    public bool getIsSettingModified()
    {
        return isSettingModified;
    }

    /// <summary>
    /// This overload is meant for input-field instances, since tmp_inputField is assigned only in
    /// that case. It also writes the default into the placeholder, so an empty field shows what it
    /// falls back to.
    /// </summary>
    public void Set_Default_Value(string default_string_value)
    {
        if (is_disable_modification_checking) return;
        this.default_string_value = default_string_value;

        tmp_inputField.placeholder.GetComponent<TMP_Text>().text = default_string_value;

        checkIfSettingIsModified();
    }

    public void Set_Default_Value(bool default_toggle_value)
    {
        if (is_disable_modification_checking) return;
        this.default_toggle_value = default_toggle_value;

        checkIfSettingIsModified();
    }

    /// <summary>
    /// Stored as int but compared against the byte index returned by the side arrows.
    /// </summary>
    public void Set_Default_Value(int default_sideArrow_index_value)
    {
        if (is_disable_modification_checking) return;
        this.default_sideArrow_index_value = default_sideArrow_index_value;

        checkIfSettingIsModified();
    }
}
