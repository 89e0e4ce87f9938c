/*
 * Binds the lobby's powerup-area setting widgets to the networked powerup-area server settings.
 * Awake loads the default powerup-area settings and gives each widget its default value and change
 * handlers. On the server, each keystroke in an input field passes through a helper. Finishing an
 * edit or flipping the toggle parses the value, shows it back and writes a changed copy of the
 * networked struct through its setter. updateMultiplayerLobbyUI_PowerupArea pushes received
 * networked values into the widgets through the same Set_ methods the handlers use.
 */
using Mirror;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MultiplayerLobbyUI_PowerupArea : MonoBehaviour
{
    /// <summary>
    /// Holds the defaults given to the widgets and passed as the default argument to the
    /// StaticMethods parsing helpers.
    /// </summary>
    Struct_Settings_PowerupArea default_Struct_Settings_PowerupArea;

    [Header("SETTINGS")]
    [SerializeField] MultiplayerLobby_Setting_Toggle is_enable_powerup_spawning = null;
    [SerializeField] MultiplayerLobby_Setting_InputField first_powerup_spawn_time = null;
    [SerializeField] MultiplayerLobby_Setting_InputField powerup_spawn_interval = null;
    [SerializeField] MultiplayerLobby_Setting_InputField time_it_takes_to_capture_powerup_area = null;

    void Awake()
    {
        default_Struct_Settings_PowerupArea = GameSettingsManager.defaultGameSettings.getGameSettings().settings_PowerupArea;
        // This runs in Awake, so the widgets have default values and listeners from the moment the
        // object wakes.
        Set_default_setting_values_AND_set_listeners_to_settings();
    }

    void Set_default_setting_values_AND_set_listeners_to_settings()
    {
        // Each widget is null-checked, so one left unassigned in the inspector is simply skipped.
        // The toggle takes one handler, while each input field takes a value-changed and an
        // end-edit handler.
        is_enable_powerup_spawning?.Set_default_value_and_listeners(default_Struct_Settings_PowerupArea.is_enable_powerup_spawning, OnToggle_is_enable_powerup_spawning);
        first_powerup_spawn_time?.Set_default_value_and_listeners(default_Struct_Settings_PowerupArea.first_powerup_spawn_time, OnValueChanged_first_powerup_spawn_time, OnEndEdit_first_powerup_spawn_time);
        powerup_spawn_interval?.Set_default_value_and_listeners(default_Struct_Settings_PowerupArea.powerup_spawn_interval, OnValueChanged_powerup_spawn_interval, OnEndEdit_powerup_spawn_interval);
        time_it_takes_to_capture_powerup_area?.Set_default_value_and_listeners(default_Struct_Settings_PowerupArea.time_it_takes_to_capture_powerup_area, OnValueChanged_time_it_takes_to_capture_powerup_area, OnEndEdit_time_it_takes_to_capture_powerup_area);
    }

    /// <summary>
    /// Numbers are converted with ToString, so the same string setters serve both incoming
    /// networked data and local edits.
    /// </summary>
    public void updateMultiplayerLobbyUI_PowerupArea(Struct_Networked_ServerSettings_PowerupArea struct_Networked_ServerSettings_PowerupArea)
    {
        Set_is_enable_powerup_spawning(struct_Networked_ServerSettings_PowerupArea.is_enable_powerup_spawning);
        Set_first_powerup_spawn_time(struct_Networked_ServerSettings_PowerupArea.first_powerup_spawn_time.ToString());
        Set_powerup_spawn_interval(struct_Networked_ServerSettings_PowerupArea.powerup_spawn_interval.ToString());
        Set_time_it_takes_to_capture_powerup_area(struct_Networked_ServerSettings_PowerupArea.time_it_takes_to_capture_powerup_area.ToString());
    }

    /// <summary>
    /// The Set_ methods change only what the widgets show; nothing here writes to the networked
    /// settings.
    /// </summary>
    public void Set_is_enable_powerup_spawning(bool input_bool)
    {
        is_enable_powerup_spawning?.Set_new_current_value(input_bool);
    }
    public void Set_first_powerup_spawn_time(string input_string)
    {
        first_powerup_spawn_time?.Set_new_current_value(input_string);
    }
    public void Set_powerup_spawn_interval(string input_string)
    {
        powerup_spawn_interval?.Set_new_current_value(input_string);
    }
    public void Set_time_it_takes_to_capture_powerup_area(string input_string)
    {
        time_it_takes_to_capture_powerup_area?.Set_new_current_value(input_string);
    }

    public void OnToggle_is_enable_powerup_spawning(bool input_bool)
    {
        // The toggle uses the end-edit gate because, like end-edit, it writes to the networked
        // settings.
        if (!Get_is_OnEndEdit_available())
            return;

        Set_is_enable_powerup_spawning(input_bool);

        // Copy_Settings gives a separate struct, so only this field changes before the whole
        // struct is written back through Set_syncVar_Struct_Networked_ServerSettings_PowerupArea.
        Struct_Networked_ServerSettings_PowerupArea struct_Networked_ServerSettings_PowerupArea = Struct_Networked_ServerSettings_PowerupArea.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Get_syncVar_Struct_Networked_ServerSettings_PowerupArea());
        struct_Networked_ServerSettings_PowerupArea.is_enable_powerup_spawning = input_bool;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Set_syncVar_Struct_Networked_ServerSettings_PowerupArea(struct_Networked_ServerSettings_PowerupArea);
    }
    public void OnValueChanged_first_powerup_spawn_time(string _string)
    {
        if (!Get_is_OnValueChanged_available())
            return;

        // A keystroke only rewrites the shown text through the helper, with the field's default
        // passed along; networked settings are written only on end edit.
        Set_first_powerup_spawn_time(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_PowerupArea.first_powerup_spawn_time));
    }
    public void OnEndEdit_first_powerup_spawn_time(string _string)
    {
        if (!Get_is_OnEndEdit_available())
            return;

        // The value is parsed as a short, and the shown text is replaced by that parsed number so
        // the field matches the value that gets stored.
        short first_powerup_spawn_time = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_Struct_Settings_PowerupArea.first_powerup_spawn_time);

        Set_first_powerup_spawn_time(first_powerup_spawn_time.ToString());

        Struct_Networked_ServerSettings_PowerupArea struct_Networked_ServerSettings_PowerupArea = Struct_Networked_ServerSettings_PowerupArea.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Get_syncVar_Struct_Networked_ServerSettings_PowerupArea());
        struct_Networked_ServerSettings_PowerupArea.first_powerup_spawn_time = first_powerup_spawn_time;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Set_syncVar_Struct_Networked_ServerSettings_PowerupArea(struct_Networked_ServerSettings_PowerupArea);
    }
    public void OnValueChanged_powerup_spawn_interval(string _string)
    {
        if (!Get_is_OnValueChanged_available())
            return;

        Set_powerup_spawn_interval(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_PowerupArea.powerup_spawn_interval));
    }
    public void OnEndEdit_powerup_spawn_interval(string _string)
    {
        if (!Get_is_OnEndEdit_available())
            return;

        short powerup_spawn_interval = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_Struct_Settings_PowerupArea.powerup_spawn_interval);

        Set_powerup_spawn_interval(powerup_spawn_interval.ToString());

        Struct_Networked_ServerSettings_PowerupArea struct_Networked_ServerSettings_PowerupArea = Struct_Networked_ServerSettings_PowerupArea.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Get_syncVar_Struct_Networked_ServerSettings_PowerupArea());
        struct_Networked_ServerSettings_PowerupArea.powerup_spawn_interval = powerup_spawn_interval;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Set_syncVar_Struct_Networked_ServerSettings_PowerupArea(struct_Networked_ServerSettings_PowerupArea);
    }
    public void OnValueChanged_time_it_takes_to_capture_powerup_area(string _string)
    {
        if (!Get_is_OnValueChanged_available())
            return;

        Set_time_it_takes_to_capture_powerup_area(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_PowerupArea.time_it_takes_to_capture_powerup_area));
    }
    public void OnEndEdit_time_it_takes_to_capture_powerup_area(string _string)
    {
        if (!Get_is_OnEndEdit_available())
            return;

        // This one is a float, unlike the two spawn times, which are shorts.
        float time_it_takes_to_capture_powerup_area = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_Struct_Settings_PowerupArea.time_it_takes_to_capture_powerup_area);

        Set_time_it_takes_to_capture_powerup_area(time_it_takes_to_capture_powerup_area.ToString());

        Struct_Networked_ServerSettings_PowerupArea struct_Networked_ServerSettings_PowerupArea = Struct_Networked_ServerSettings_PowerupArea.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Get_syncVar_Struct_Networked_ServerSettings_PowerupArea());
        struct_Networked_ServerSettings_PowerupArea.time_it_takes_to_capture_powerup_area = time_it_takes_to_capture_powerup_area;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Set_syncVar_Struct_Networked_ServerSettings_PowerupArea(struct_Networked_ServerSettings_PowerupArea);
    }

    /// <summary>
    /// This needs only an active server, which is lighter than the end-edit gate, because keystroke
    /// filtering writes nothing to the networked settings.
    /// </summary>
    public bool Get_is_OnValueChanged_available()
    {
        if (!NetworkServer.active)
            return false;

        return true;
    }
    /// <summary>
    /// All four conditions must hold. The lobby manager is checked for null before
    /// isCanChangeLobbySetting is called on it, so that order must be kept.
    /// </summary>
    public bool Get_is_OnEndEdit_available()
    {
        if (GameMaster.GM.getMultiplayerLobbyManager() == null)
            return false;

        if (!GameMaster.GM.getMultiplayerLobbyManager().isCanChangeLobbySetting())
            return false;

        if (!NetworkServer.active)
            return false;

        if (GameMaster.GM.getNetworkMaster().getServerSettings_Networked() == null)
            return false;

        return true;
    }
}
