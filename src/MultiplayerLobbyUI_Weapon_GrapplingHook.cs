/*
 * Lobby controls for the grappling hook's own settings, added on top of the shared weapon controls
 * that MultiplayerLobbyUI_Weapon handles, with two toggles and six number input fields. On Awake
 * it loads the default grappling-hook settings, passes the weapon type and base defaults to the
 * base class, then gives each widget its default value and listeners. User edits go outward: a
 * toggle change or a finished text edit is written into a copy of the synced grappling-hook
 * struct, which is sent back through the network master. Server values come the other way through
 * updateMultiplayerLobbyUI_Weapon_GrapplingHook into the Set_ methods, which only update the
 * widgets.
 */
using UnityEngine;
public class MultiplayerLobbyUI_Weapon_GrapplingHook : MultiplayerLobbyUI_Weapon
{
    /// <summary>
    /// Default grappling-hook settings, filled in Awake from the default game settings. They are
    /// each widget's starting value, and they are the reference passed to the StaticMethods
    /// helpers, whose result is stored as a short or a float depending on the field.
    /// </summary>
    private Struct_Settings_Weapon_GrapplingHook default_Struct_Settings_Weapon_GrapplingHook;

    [HeaderAttribute("WEAPON SPECIFIC SETTINGS")]
    // Settings
    [SerializeField] private MultiplayerLobby_Setting_Toggle can_hook_ships = null;
    [SerializeField] private MultiplayerLobby_Setting_Toggle is_penetrate_enemy_shields = null;
    [SerializeField] private MultiplayerLobby_Setting_InputField grappling_hook_projectile_velocity = null;
    [SerializeField] private MultiplayerLobby_Setting_InputField max_projectile_time_alive_before_hitting_something = null;
    [SerializeField] private MultiplayerLobby_Setting_InputField max_grappling_hook_hold_time_after_hitting_something = null;
    [SerializeField] private MultiplayerLobby_Setting_InputField grappling_line_max_distance = null;
    [SerializeField] private MultiplayerLobby_Setting_InputField grappling_line_pull_power = null;
    [SerializeField] private MultiplayerLobby_Setting_InputField grappling_line_break_force = null;



    /// <summary>
    /// Order matters: the defaults must be stored first, because the next call takes their
    /// baseSettings and the wiring call reads every default field; wiring before the assignment
    /// would give each widget the field's unassigned contents.
    /// </summary>
    private void Awake()
    {
        default_Struct_Settings_Weapon_GrapplingHook = GameSettingsManager.defaultGameSettings.getGameSettings().weapon_GrapplingHook;
        Set_Weapon_Type_and_default_struct_Weapon_BaseSettings(Enum_Weapon_Type.Grappling_Hook, default_Struct_Settings_Weapon_GrapplingHook.baseSettings);
        Set_default_setting_values_AND_set_listeners_to_settings();
    }
    /// <summary>
    /// Has the same name as a base method, so Awake's unqualified call resolves to this version. It
    /// runs the base version first for the shared weapon widgets, then wires the grappling-hook
    /// ones.
    /// </summary>
    private void Set_default_setting_values_AND_set_listeners_to_settings()
    {
        base.Set_default_setting_values_AND_set_listeners_to_settings();

        // Toggles get one change handler; each input field below gets two, a value-changed handler
        // and an end-edit handler, plus its default value and a StringSettings key.
        can_hook_ships?.Set_default_value_and_listeners(default_Struct_Settings_Weapon_GrapplingHook.can_hook_ships, OnToggle_can_hook_ships, StringSettings.MULTIPLAYERLOBBY_ADVANCED_WEAPON_SETTINGS_GRAPPLING_HOOK_CAN_HOOK_SHIPS);
        is_penetrate_enemy_shields?.Set_default_value_and_listeners(default_Struct_Settings_Weapon_GrapplingHook.is_penetrate_enemy_shields, OnToggle_is_penetrate_enemy_shields, StringSettings.MULTIPLAYERLOBBY_ADVANCED_WEAPON_SETTINGS_GRAPPLING_HOOK_IS_PENETRATE_ENEMY_SHIELDS);
        grappling_hook_projectile_velocity?.Set_default_value_and_listeners(default_Struct_Settings_Weapon_GrapplingHook.grappling_hook_projectile_velocity, OnValueChanged_grappling_hook_projectile_velocity, OnEndEdit_grappling_hook_projectile_velocity, StringSettings.MULTIPLAYERLOBBY_ADVANCED_WEAPON_SETTINGS_BASE_VELOCITY);
        max_projectile_time_alive_before_hitting_something?.Set_default_value_and_listeners(default_Struct_Settings_Weapon_GrapplingHook.max_projectile_time_alive_before_hitting_something, OnValueChanged_max_projectile_time_alive_before_hitting_something, OnEndEdit_max_projectile_time_alive_before_hitting_something, StringSettings.MULTIPLAYERLOBBY_ADVANCED_WEAPON_SETTINGS_GRAPPLING_HOOK_MAX_UNCONNECTED_TIME);
        max_grappling_hook_hold_time_after_hitting_something?.Set_default_value_and_listeners(default_Struct_Settings_Weapon_GrapplingHook.max_grappling_hook_hold_time_after_hitting_something, OnValueChanged_max_grappling_hook_hold_time_after_hitting_something, OnEndEdit_max_grappling_hook_hold_time_after_hitting_something, StringSettings.MULTIPLAYERLOBBY_ADVANCED_WEAPON_SETTINGS_GRAPPLING_HOOK_HOLD_TIME_AFTER_HITTING_SOMETHING);
        grappling_line_max_distance?.Set_default_value_and_listeners(default_Struct_Settings_Weapon_GrapplingHook.grappling_line_max_distance, OnValueChanged_grappling_line_max_distance, OnEndEdit_grappling_line_max_distance, StringSettings.MULTIPLAYERLOBBY_ADVANCED_WEAPON_SETTINGS_BASE_MAX_DISTANCE);
        grappling_line_pull_power?.Set_default_value_and_listeners(default_Struct_Settings_Weapon_GrapplingHook.grappling_line_pull_power, OnValueChanged_grappling_line_pull_power, OnEndEdit_grappling_line_pull_power, StringSettings.MULTIPLAYERLOBBY_ADVANCED_WEAPON_SETTINGS_BASE_PULL_POWER);
        grappling_line_break_force?.Set_default_value_and_listeners(default_Struct_Settings_Weapon_GrapplingHook.grappling_line_break_force, OnValueChanged_grappling_line_break_force, OnEndEdit_grappling_line_break_force, StringSettings.MULTIPLAYERLOBBY_ADVANCED_WEAPON_SETTINGS_BASE_BREAK_FORCE);
    }


    /// <summary>
    /// Applies settings received from the server to the widgets, shared base fields first. Numbers
    /// are turned into text with ToString, e.g. a break force of 250 is shown as "250". The Set_
    /// methods called here do not themselves write to the synced struct.
    /// </summary>
    public void updateMultiplayerLobbyUI_Weapon_GrapplingHook(Struct_Networked_ServerSettings_Weapon_GrapplingHook struct_Networked_ServerSettings_Weapon_GrapplingHook)
    {
        updateMultiplayerLobbyUI_Weapon(struct_Networked_ServerSettings_Weapon_GrapplingHook.baseSettings);
        
        Set_can_hook_ships(struct_Networked_ServerSettings_Weapon_GrapplingHook.can_hook_ships);
        Set_is_penetrate_enemy_shields(struct_Networked_ServerSettings_Weapon_GrapplingHook.is_penetrate_enemy_shields);
        Set_grappling_hook_projectile_velocity(struct_Networked_ServerSettings_Weapon_GrapplingHook.grappling_hook_projectile_velocity.ToString());
        Set_max_projectile_time_alive_before_hitting_something(struct_Networked_ServerSettings_Weapon_GrapplingHook.max_projectile_time_alive_before_hitting_something.ToString());
        Set_max_grappling_hook_hold_time_after_hitting_something(struct_Networked_ServerSettings_Weapon_GrapplingHook.max_grappling_hook_hold_time_after_hitting_something.ToString());
        Set_grappling_line_max_distance(struct_Networked_ServerSettings_Weapon_GrapplingHook.grappling_line_max_distance.ToString());
        Set_grappling_line_pull_power(struct_Networked_ServerSettings_Weapon_GrapplingHook.grappling_line_pull_power.ToString());
        Set_grappling_line_break_force(struct_Networked_ServerSettings_Weapon_GrapplingHook.grappling_line_break_force.ToString());
    }
    /// <summary>
    /// Each Set_ method puts a value into its widget and does nothing when that widget is
    /// unassigned; both the server update above and the handlers below go through them.
    /// </summary>
    public void Set_can_hook_ships(bool input_bool) { can_hook_ships?.Set_new_current_value(input_bool); }
    public void Set_is_penetrate_enemy_shields(bool input_bool) { is_penetrate_enemy_shields?.Set_new_current_value(input_bool); }
    public void Set_grappling_hook_projectile_velocity(string input_string) { grappling_hook_projectile_velocity?.Set_new_current_value(input_string); }
    public void Set_max_projectile_time_alive_before_hitting_something(string input_string) { max_projectile_time_alive_before_hitting_something?.Set_new_current_value(input_string); }
    public void Set_max_grappling_hook_hold_time_after_hitting_something(string input_string) { max_grappling_hook_hold_time_after_hitting_something?.Set_new_current_value(input_string); }
    public void Set_grappling_line_max_distance(string input_string) { grappling_line_max_distance?.Set_new_current_value(input_string); }
    public void Set_grappling_line_pull_power(string input_string) { grappling_line_pull_power?.Set_new_current_value(input_string); }
    public void Set_grappling_line_break_force(string input_string) { grappling_line_break_force?.Set_new_current_value(input_string); }

    /// <summary>
    /// Toggle handlers use the end-edit gate, the same gate as the input fields' sync path, because
    /// a toggle change is synced at once.
    /// </summary>
    public void OnToggle_can_hook_ships(bool input_bool)
    {
        // When the gate is closed the change is dropped: neither the widget nor the synced struct
        // is updated.
        if (!Get_is_OnEndEdit_available()) return;

        Set_can_hook_ships(input_bool);
        // Read-modify-write: start from the currently synced grappling-hook settings so that every
        // other field keeps its value, change only this field, then send the whole struct back
        // through the setter.
        Struct_Networked_ServerSettings_Weapon_GrapplingHook tempStruct = Struct_Networked_ServerSettings_Weapon_GrapplingHook.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_GrapplingHook());
        tempStruct.can_hook_ships = input_bool;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Set_syncVar_Struct_Networked_ServerSettings_Weapon_GrapplingHook(tempStruct);
    }
    /// <summary>
    /// Same flow as the ship-hooking toggle, for the shield setting.
    /// </summary>
    public void OnToggle_is_penetrate_enemy_shields(bool input_bool)
    {
        if (!Get_is_OnEndEdit_available()) return;

        Set_is_penetrate_enemy_shields(input_bool);
        Struct_Networked_ServerSettings_Weapon_GrapplingHook tempStruct = Struct_Networked_ServerSettings_Weapon_GrapplingHook.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_GrapplingHook());
        tempStruct.is_penetrate_enemy_shields = input_bool;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Set_syncVar_Struct_Networked_ServerSettings_Weapon_GrapplingHook(tempStruct);
    }
    /// <summary>
    /// Runs while the text is being edited. The raw string goes through
    /// AdjustableGameSetting_OnValueChanged with the default setting, and the returned string
    /// replaces the field's text. Nothing is synced here; the network only gets the value once the
    /// matching OnEndEdit runs.
    /// </summary>
    public void OnValueChanged_grappling_hook_projectile_velocity(string _string)
    {
        if (!Get_is_OnValueChanged_available()) return;

        Set_grappling_hook_projectile_velocity(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_Weapon_GrapplingHook.grappling_hook_projectile_velocity));
    }
    public void OnEndEdit_grappling_hook_projectile_velocity(string _string)
    {
        if (!Get_is_OnEndEdit_available()) return;

        // Parses the finished text into a short, using the default setting as reference. The
        // parsed number, not the typed text, is then shown and synced, so the widget and the
        // synced struct hold the same value.
        short _short = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_Struct_Settings_Weapon_GrapplingHook.grappling_hook_projectile_velocity);
        Set_grappling_hook_projectile_velocity(_short.ToString());
        Struct_Networked_ServerSettings_Weapon_GrapplingHook tempStruct = Struct_Networked_ServerSettings_Weapon_GrapplingHook.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_GrapplingHook());
        // Only the projectile velocity changes in the copy; the other fields stay as last synced.
        tempStruct.grappling_hook_projectile_velocity = _short;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Set_syncVar_Struct_Networked_ServerSettings_Weapon_GrapplingHook(tempStruct);
    }
    /// <summary>
    /// Same live-edit pass for the time-alive field, gated by the value-changed check.
    /// </summary>
    public void OnValueChanged_max_projectile_time_alive_before_hitting_something(string _string)
    {
        if (!Get_is_OnValueChanged_available()) return;

        Set_max_projectile_time_alive_before_hitting_something(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_Weapon_GrapplingHook.max_projectile_time_alive_before_hitting_something));
    }
    public void OnEndEdit_max_projectile_time_alive_before_hitting_something(string _string)
    {
        if (!Get_is_OnEndEdit_available()) return;

        // Unlike the short-valued fields, this setting is parsed as a float, so a fractional time
        // such as 1.5 can be kept from text to synced struct and back.
        float _float = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_Struct_Settings_Weapon_GrapplingHook.max_projectile_time_alive_before_hitting_something);
        Set_max_projectile_time_alive_before_hitting_something(_float.ToString());
        Struct_Networked_ServerSettings_Weapon_GrapplingHook tempStruct = Struct_Networked_ServerSettings_Weapon_GrapplingHook.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_GrapplingHook());
        tempStruct.max_projectile_time_alive_before_hitting_something = _float;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Set_syncVar_Struct_Networked_ServerSettings_Weapon_GrapplingHook(tempStruct);
    }
    /// <summary>
    /// Live-edit handler for the hold time after a hit.
    /// </summary>
    public void OnValueChanged_max_grappling_hook_hold_time_after_hitting_something(string _string)
    {
        if (!Get_is_OnValueChanged_available()) return;

        Set_max_grappling_hook_hold_time_after_hitting_something(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_Weapon_GrapplingHook.max_grappling_hook_hold_time_after_hitting_something));
    }
    public void OnEndEdit_max_grappling_hook_hold_time_after_hitting_something(string _string)
    {
        if (!Get_is_OnEndEdit_available()) return;

        // The hold time is parsed as a short, so, unlike the time-alive field, it is stored as a
        // whole number.
        short _short = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_Struct_Settings_Weapon_GrapplingHook.max_grappling_hook_hold_time_after_hitting_something);
        Set_max_grappling_hook_hold_time_after_hitting_something(_short.ToString());
        Struct_Networked_ServerSettings_Weapon_GrapplingHook tempStruct = Struct_Networked_ServerSettings_Weapon_GrapplingHook.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_GrapplingHook());
        tempStruct.max_grappling_hook_hold_time_after_hitting_something = _short;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Set_syncVar_Struct_Networked_ServerSettings_Weapon_GrapplingHook(tempStruct);
    }
    /// <summary>
    /// Live-edit handler for the line's maximum distance.
    /// </summary>
    public void OnValueChanged_grappling_line_max_distance(string _string)
    {
        if (!Get_is_OnValueChanged_available()) return;

        Set_grappling_line_max_distance(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_Weapon_GrapplingHook.grappling_line_max_distance));
    }
    public void OnEndEdit_grappling_line_max_distance(string _string)
    {
        if (!Get_is_OnEndEdit_available()) return;

        // The maximum distance also takes the short path; the parsed value replaces the typed text
        // before the copy is sent.
        short _short = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_Struct_Settings_Weapon_GrapplingHook.grappling_line_max_distance);
        Set_grappling_line_max_distance(_short.ToString());
        Struct_Networked_ServerSettings_Weapon_GrapplingHook tempStruct = Struct_Networked_ServerSettings_Weapon_GrapplingHook.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_GrapplingHook());
        tempStruct.grappling_line_max_distance = _short;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Set_syncVar_Struct_Networked_ServerSettings_Weapon_GrapplingHook(tempStruct);
    }
    /// <summary>
    /// Live-edit handler for pull power.
    /// </summary>
    public void OnValueChanged_grappling_line_pull_power(string _string)
    {
        if (!Get_is_OnValueChanged_available()) return;

        Set_grappling_line_pull_power(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_Weapon_GrapplingHook.grappling_line_pull_power));
    }
    public void OnEndEdit_grappling_line_pull_power(string _string)
    {
        if (!Get_is_OnEndEdit_available()) return;

        // Pull power follows the same steps: a short parse, a widget refresh, then a single-field
        // update of the synced struct.
        short _short = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_Struct_Settings_Weapon_GrapplingHook.grappling_line_pull_power);
        Set_grappling_line_pull_power(_short.ToString());
        Struct_Networked_ServerSettings_Weapon_GrapplingHook tempStruct = Struct_Networked_ServerSettings_Weapon_GrapplingHook.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_GrapplingHook());
        tempStruct.grappling_line_pull_power = _short;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Set_syncVar_Struct_Networked_ServerSettings_Weapon_GrapplingHook(tempStruct);
    }
    /// <summary>
    /// Live-edit handler for break force.
    /// </summary>
    public void OnValueChanged_grappling_line_break_force(string _string)
    {
        if (!Get_is_OnValueChanged_available()) return;

        Set_grappling_line_break_force(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_Weapon_GrapplingHook.grappling_line_break_force));
    }
    public void OnEndEdit_grappling_line_break_force(string _string)
    {
        if (!Get_is_OnEndEdit_available()) return;

        // Break force is the last short field and follows the same order: parse, refresh the
        // widget, then send the struct with only this field changed.
        short _short = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_Struct_Settings_Weapon_GrapplingHook.grappling_line_break_force);
        Set_grappling_line_break_force(_short.ToString());
        Struct_Networked_ServerSettings_Weapon_GrapplingHook tempStruct = Struct_Networked_ServerSettings_Weapon_GrapplingHook.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_GrapplingHook());
        tempStruct.grappling_line_break_force = _short;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Set_syncVar_Struct_Networked_ServerSettings_Weapon_GrapplingHook(tempStruct);
    }
}
