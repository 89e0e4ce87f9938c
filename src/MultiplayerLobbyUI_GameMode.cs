/*
 * Lobby panel for the game-mode settings: mode, match time and overtime. Start gives each widget
 * its default from the default game settings and wires its callbacks. User edits pass only when
 * the lobby allows changes on an active server. They then copy the networked game-mode struct,
 * change one field and write it back. Incoming networked values reach the widgets only through
 * updateMultiplayerLobbyUI_GameMode and the Set_ methods, which update the display without writing
 * to the network.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using I2.Loc;
using Mirror;

public class MultiplayerLobbyUI_GameMode : MonoBehaviour
{
    Struct_Settings_GameMode default_Struct_Settings_GameMode;

    [Header("SETTINGS")]
    [SerializeField] MultiplayerLobby_Setting_SideArrowSelection game_mode;
    [SerializeField] MultiplayerLobby_Setting_InputField match_time;
    [SerializeField] MultiplayerLobby_Setting_Toggle is_enable_overtime;

    private void Awake() {
        // The defaults are cached in Awake so they exist before Start and before any callback
        // reads them.
        default_Struct_Settings_GameMode = GameSettingsManager.defaultGameSettings.getGameSettings().settings_GameMode;
    }

    private void Start()
    {
        Set_default_setting_values_AND_set_listeners_to_settings();
    }

    private void Set_default_setting_values_AND_set_listeners_to_settings()
    {
        // The null-conditional calls skip any widget left unassigned, both here and in the Set_
        // methods.
        game_mode?.Set_default_value_and_listeners(
            default_Struct_Settings_GameMode.game_mode,
            OnValueChanged_PREVIOUS_game_mode,
            OnValueChanged_NEXT_game_mode,
            null
        );

        match_time?.Set_default_value_and_listeners(
            default_Struct_Settings_GameMode.match_time,
            OnValueChanged_match_time,
            OnEndEdit_match_time,
            (string)null
        );

        is_enable_overtime?.Set_default_value_and_listeners(
            default_Struct_Settings_GameMode.is_enable_overtime,
            OnToggle_is_enable_overtime,
            null
        );
    }

    public void updateMultiplayerLobbyUI_GameMode(Struct_Networked_ServerSettings_GameMode struct_Networked_ServerSettings_GameMode)
    {
        // This only updates the widgets; nothing is written back to the server settings.
        Set_game_mode(struct_Networked_ServerSettings_GameMode.game_mode);
        Set_match_time(struct_Networked_ServerSettings_GameMode.match_time.ToString());
        Set_is_enable_overtime(struct_Networked_ServerSettings_GameMode.is_enable_overtime);
    }

    //Set input into UI
    public void Set_game_mode(byte input_index) {
        string input_string = null;
        // Only the two listed modes get a display string; any other index is passed on with a null
        // string.
        if (input_index == (byte)Enum_GameMode.CAPTURE_THE_POINT) input_string = StringSettings.GAMEMODE_CAPTURE_THE_POINT;
        else if (input_index == (byte)Enum_GameMode.TESTING_SHIP) input_string = StringSettings.GAMEMODE_TEST_SHIP_SCENE;
        else input_string = null;

        game_mode?.Set_selected_value(
            input_index,
            input_string
        );
    }

    public void Set_match_time(string input_string) {
        match_time?.Set_new_current_value(input_string);
    }

    public void Set_is_enable_overtime(bool input_bool) {
        is_enable_overtime?.Set_new_current_value(input_bool);
    }

    public void OnValueChanged_PREVIOUS_game_mode() {
        if (!Get_is_OnEndEdit_available()) return;

        // This wraps over the count of the enum's names, which assumes its values run from 0 to
        // N-1; for example, with three names, stepping back from 0 gives 2.
        int prev_game_mode = game_mode.Get_SideArrows().GetOption_selected() - 1;
        if (prev_game_mode < 0) prev_game_mode = System.Enum.GetNames(typeof(Enum_GameMode)).Length - 1;
        Set_game_mode((byte)prev_game_mode);

        // Copying the current networked struct and changing one field keeps the other game-mode
        // settings as they are when the whole struct is written back.
        Struct_Networked_ServerSettings_GameMode new_struct = Struct_Networked_ServerSettings_GameMode.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Get_syncVar_Struct_Networked_ServerSettings_GameMode());
        new_struct.game_mode = (byte)prev_game_mode;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Set_syncVar_Struct_Networked_ServerSettings_GameMode(new_struct);
    }

    public void OnValueChanged_NEXT_game_mode() {
        if (!Get_is_OnEndEdit_available()) return;

        int next_game_mode = game_mode.Get_SideArrows().GetOption_selected() + 1;
        // Stepping forward from the last index, N-1, wraps to 0.
        if (next_game_mode > System.Enum.GetNames(typeof(Enum_GameMode)).Length - 1) next_game_mode = 0;
        Set_game_mode((byte)next_game_mode);

        Struct_Networked_ServerSettings_GameMode new_struct = Struct_Networked_ServerSettings_GameMode.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Get_syncVar_Struct_Networked_ServerSettings_GameMode());
        new_struct.game_mode = (byte)next_game_mode;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Set_syncVar_Struct_Networked_ServerSettings_GameMode(new_struct);
    }

    public void OnValueChanged_match_time(string _string) {
        // This check is looser than the OnEndEdit one, since it needs only an active server.
        if (!Get_is_OnValueChanged_available()) return;

        // This only rewrites the visible text with the helper's result, with the default match
        // time also passed in; the networked value changes only in OnEndEdit.
        Set_match_time(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_GameMode.match_time));
    }

    public void OnEndEdit_match_time(string _string) {
        if (!Get_is_OnEndEdit_available()) return;

        // The typed text becomes a short, with the default match time also passed to the helper.
        short number_value = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_Struct_Settings_GameMode.match_time);

        // The field is rewritten with the number, so it shows exactly the value that is sent.
        Set_match_time(number_value.ToString());
        Struct_Networked_ServerSettings_GameMode new_struct = Struct_Networked_ServerSettings_GameMode.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Get_syncVar_Struct_Networked_ServerSettings_GameMode());
        new_struct.match_time = number_value;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Set_syncVar_Struct_Networked_ServerSettings_GameMode(new_struct);
    }

    public void OnToggle_is_enable_overtime(bool input_bool) {
        // Toggle changes go through the stricter OnEndEdit check, the same as the arrow buttons.
        if (!Get_is_OnEndEdit_available()) return;

        Set_is_enable_overtime(input_bool);
        Struct_Networked_ServerSettings_GameMode new_struct = Struct_Networked_ServerSettings_GameMode.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Get_syncVar_Struct_Networked_ServerSettings_GameMode());
        new_struct.is_enable_overtime = input_bool;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Set_syncVar_Struct_Networked_ServerSettings_GameMode(new_struct);
    }

    public bool Get_is_OnValueChanged_available() {
        // NetworkServer.active is false on a client that is not hosting, so edits made there are
        // ignored.
        if (!NetworkServer.active) return false;
        else return true;
    }

    public bool Get_is_OnEndEdit_available() {
        // The checks run in order, so the lobby manager is known to be non-null before
        // isCanChangeLobbySetting is called on it, and the server-settings object is checked
        // before callers use it.
        if (GameMaster.GM.getMultiplayerLobbyManager() == null) return false;
        else if (!GameMaster.GM.getMultiplayerLobbyManager().isCanChangeLobbySetting()) return false;
        else if (!NetworkServer.active) return false;
        else if (GameMaster.GM.getNetworkMaster().getServerSettings_Networked() == null) return false;
        else return true;
    }
}
