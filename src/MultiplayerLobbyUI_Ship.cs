/*
 * Drives the ship section of the multiplayer lobby settings screen. It binds each on-screen
 * control to a ship setting and keeps the controls in step with the networked ship settings
 * struct. At startup it reads the default ship settings, fills every control with its default, and
 * wires each control's events to the handlers below. Typing in a field runs an OnValueChanged
 * handler, which only rewrites the displayed text. Finishing the edit, clicking a toggle or
 * pressing a radar arrow runs a commit handler: it parses the value, shows it, and writes a
 * modified copy of the synced ship struct back through ServerSettings_Networked.
 * updateMultiplayerLobbyUI_Ship goes the other way and pushes a received networked struct into the
 * controls.
 */
using Mirror;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The component needs its serialized control references set in the Inspector. A reference left
/// empty is skipped by every ?. call below instead of throwing.
/// </summary>
public class MultiplayerLobbyUI_Ship : MonoBehaviour
{
    /// <summary>
    /// Default ship settings, read once in Awake. Every OnValueChanged and OnEndEdit handler passes
    /// the matching field from here to StaticMethods along with the typed text, so it has to be
    /// filled before any listener can fire.
    /// </summary>
    private Struct_Settings_Ships default_Struct_Settings_Ships;

    [Header("SETTINGS")]

    [SerializeField] private MultiplayerLobby_Setting_InputField respawn_time;

    [SerializeField] private MultiplayerLobby_Setting_InputField thruster_power_percentage;

    /// <summary>
    /// Toggles carry a bool. The other settings use input fields whose values travel as strings and
    /// are parsed only on commit.
    /// </summary>
    [SerializeField] private MultiplayerLobby_Setting_Toggle is_enable_shield_generator_shields;
    /// <summary>
    /// This field is paired with shield_generator_shield_max_health in both the default struct and
    /// the networked struct, not with a field called shield_health.
    /// </summary>
    [SerializeField] private MultiplayerLobby_Setting_InputField shield_generator_shield_health;
    [SerializeField] private MultiplayerLobby_Setting_InputField shield_generator_shield_downtime_after_taking_damage;
    [SerializeField] private MultiplayerLobby_Setting_InputField shield_generator_shield_downtime_when_breaking;
    [SerializeField] private MultiplayerLobby_Setting_InputField shield_generator_shield_recharge_time;
    [SerializeField] private MultiplayerLobby_Setting_InputField shield_generator_shield_number_of_recharges_to_full_health;

    /// <summary>
    /// Radar mode is picked with previous/next arrows rather than typed, so it has its own control
    /// type and its own pair of handlers, which step an index.
    /// </summary>
    [SerializeField] private MultiplayerLobby_Setting_SideArrowSelection radar_mode;
    [SerializeField] private MultiplayerLobby_Setting_InputField radar_range_percentage;

    [SerializeField] private MultiplayerLobby_Setting_Toggle is_enable_friendly_fire;
    [SerializeField] private MultiplayerLobby_Setting_Toggle is_enable_Ship_Ship_collision_damage;

    /// <summary>
    /// Self-destruct settings follow the same input-field pattern as the rest. Their handlers parse
    /// into short, except impulse power, which is parsed into int.
    /// </summary>
    [SerializeField] private MultiplayerLobby_Setting_InputField ship_self_destruct_sequence_time;

    [SerializeField] private MultiplayerLobby_Setting_InputField ship_self_destruct_explosion_damage;
    [SerializeField] private MultiplayerLobby_Setting_InputField ship_self_destruct_explosion_damage_radius;

    [SerializeField] private MultiplayerLobby_Setting_InputField ship_self_destruct_explosion_impulse_power;
    [SerializeField] private MultiplayerLobby_Setting_InputField ship_self_destruct_explosion_impulse_radius;

    // *************************************************************************
    // *************************************************************************
    // STARTUP
    private void Awake()
    {
        // This has to run before the listener setup on the next line, because that setup passes
        // these defaults as each control's starting value.
        default_Struct_Settings_Ships = GameSettingsManager.defaultGameSettings.getGameSettings().settings_Ship;
        // Run from Awake so that the controls show defaults and have their handlers attached
        // before any networked update or user input reaches them.
        Set_default_setting_values_AND_set_listeners_to_settings();
    }

    /// <summary>
    /// Gives each control its default value and the callbacks it reports to. Input fields get an
    /// OnValueChanged and an OnEndEdit handler, toggles get one handler, and the radar arrows get a
    /// previous and a next handler. The last argument is null in every call.
    /// </summary>
    private void Set_default_setting_values_AND_set_listeners_to_settings()
    {
        // SET DEFAULT VALUES

        // Set default value (AND THE LISTENERS)
        respawn_time?.Set_default_value_and_listeners(default_Struct_Settings_Ships.respawn_time, OnValueChanged_respawn_time, OnEndEdit_respawn_time, null);
        // Thruster power is a percentage setting with the same string/short round trip as respawn
        // time.
        thruster_power_percentage?.Set_default_value_and_listeners(default_Struct_Settings_Ships.thruster_power_percentage, OnValueChanged_thruster_power_percentage, OnEndEdit_thruster_power_percentage, null);

        // A toggle has no separate typing and committing phases, so only one handler is
        // registered. That handler commits straight away.
        is_enable_shield_generator_shields?.Set_default_value_and_listeners(default_Struct_Settings_Ships.is_enable_shield_generator_shields, OnToggle_is_enable_shield_generator_shields, null);
        // The default comes from shield_generator_shield_max_health, which keeps this control and
        // its handlers on the max-health field of both structs.
        shield_generator_shield_health?.Set_default_value_and_listeners(default_Struct_Settings_Ships.shield_generator_shield_max_health, OnValueChanged_shield_generator_shield_health, OnEndEdit_shield_generator_shield_health, null);
        shield_generator_shield_downtime_after_taking_damage?.Set_default_value_and_listeners(default_Struct_Settings_Ships.shield_generator_shield_downtime_after_taking_damage, OnValueChanged_shield_generator_shield_downtime_after_taking_damage, OnEndEdit_shield_generator_shield_downtime_after_taking_damage, null);
        shield_generator_shield_downtime_when_breaking?.Set_default_value_and_listeners(default_Struct_Settings_Ships.shield_generator_shield_downtime_when_breaking, OnValueChanged_shield_generator_shield_downtime_when_breaking, OnEndEdit_shield_generator_shield_downtime_when_breaking, null);
        shield_generator_shield_recharge_time?.Set_default_value_and_listeners(default_Struct_Settings_Ships.shield_generator_shield_recharge_time, OnValueChanged_shield_generator_shield_recharge_time, OnEndEdit_shield_generator_shield_recharge_time, null);
        shield_generator_shield_number_of_recharges_to_full_health?.Set_default_value_and_listeners(default_Struct_Settings_Ships.shield_generator_shield_number_of_recharges_to_full_health, OnValueChanged_shield_generator_shield_number_of_recharges_to_full_health, OnEndEdit_shield_generator_shield_number_of_recharges_to_full_health, null);

        // The two handlers are given in previous-then-next order. The starting value is the
        // default radar_mode index, not a display string.
        radar_mode?.Set_default_value_and_listeners(default_Struct_Settings_Ships.radar_mode, OnValueChanged_radar_mode_Previous, OnValueChanged_radar_mode_Next, null);
        radar_range_percentage?.Set_default_value_and_listeners(default_Struct_Settings_Ships.radar_range_percentage, OnValueChanged_radar_range_percentage, OnEndEdit_radar_range_percentage, null);

        is_enable_friendly_fire?.Set_default_value_and_listeners(default_Struct_Settings_Ships.is_enable_friendly_fire, OnToggle_is_enable_friendly_fire, null);
        is_enable_Ship_Ship_collision_damage?.Set_default_value_and_listeners(default_Struct_Settings_Ships.is_enable_Ship_Ship_collision_damage, OnToggle_is_enable_Ship_Ship_collision_damage, null);

        ship_self_destruct_sequence_time?.Set_default_value_and_listeners(default_Struct_Settings_Ships.ship_self_destruct_sequence_time, OnValueChanged_ship_self_destruct_sequence_time, OnEndEdit_ship_self_destruct_sequence_time, null);

        ship_self_destruct_explosion_damage?.Set_default_value_and_listeners(default_Struct_Settings_Ships.ship_self_destruct_explosion_damage, OnValueChanged_ship_self_destruct_explosion_damage, OnEndEdit_ship_self_destruct_explosion_damage, null);
        ship_self_destruct_explosion_damage_radius?.Set_default_value_and_listeners(default_Struct_Settings_Ships.ship_self_destruct_explosion_damage_radius, OnValueChanged_ship_self_destruct_explosion_damage_radius, OnEndEdit_ship_self_destruct_explosion_damage_radius, null);

        ship_self_destruct_explosion_impulse_power?.Set_default_value_and_listeners(default_Struct_Settings_Ships.ship_self_destruct_explosion_impulse_power, OnValueChanged_ship_self_destruct_explosion_impulse_power, OnEndEdit_ship_self_destruct_explosion_impulse_power, null);
        ship_self_destruct_explosion_impulse_radius?.Set_default_value_and_listeners(default_Struct_Settings_Ships.ship_self_destruct_explosion_impulse_radius, OnValueChanged_ship_self_destruct_explosion_impulse_radius, OnEndEdit_ship_self_destruct_explosion_impulse_radius, null);
    }

    // *************************************************************************
    // *************************************************************************

    public void updateMultiplayerLobbyUI_Ship(Struct_Networked_ServerSettings_Ship struct_Networked_ServerSettings_Ship)
    {
        // Called with a networked struct so the controls mirror it. Numeric values are turned into
        // strings with ToString because the input-field setters take text. Bools and the radar
        // index are passed as they are.
        Set_respawn_time(struct_Networked_ServerSettings_Ship.respawn_time.ToString());
        Set_thruster_power_percentage(struct_Networked_ServerSettings_Ship.thruster_power_percentage.ToString());

        // The toggle setters take the bool directly, so nothing is converted here.
        Set_is_enable_shield_generator_shields(struct_Networked_ServerSettings_Ship.is_enable_shield_generator_shields);
        Set_shield_generator_shield_health(struct_Networked_ServerSettings_Ship.shield_generator_shield_max_health.ToString());
        Set_shield_generator_shield_downtime_after_taking_damage(struct_Networked_ServerSettings_Ship.shield_generator_shield_downtime_after_taking_damage.ToString());
        Set_shield_generator_shield_downtime_when_breaking(struct_Networked_ServerSettings_Ship.shield_generator_shield_downtime_when_breaking.ToString());
        Set_shield_generator_shield_recharge_time(struct_Networked_ServerSettings_Ship.shield_generator_shield_recharge_time.ToString());
        Set_shield_generator_shield_number_of_recharges_to_full_health(struct_Networked_ServerSettings_Ship.shield_generator_shield_number_of_recharges_to_full_health.ToString());

        // radar_mode is a byte index. Set_radar_mode turns it into the matching display string.
        Set_radar_mode(struct_Networked_ServerSettings_Ship.radar_mode);
        Set_radar_range_percentage(struct_Networked_ServerSettings_Ship.radar_range_percentage.ToString());

        Set_is_enable_friendly_fire(struct_Networked_ServerSettings_Ship.is_enable_friendly_fire);
        Set_is_enable_Ship_Ship_collision_damage(struct_Networked_ServerSettings_Ship.is_enable_Ship_Ship_collision_damage);

        Set_ship_self_destruct_sequence_time(struct_Networked_ServerSettings_Ship.ship_self_destruct_sequence_time.ToString());

        Set_ship_self_destruct_explosion_damage(struct_Networked_ServerSettings_Ship.ship_self_destruct_explosion_damage.ToString());
        Set_ship_self_destruct_explosion_damage_radius(struct_Networked_ServerSettings_Ship.ship_self_destruct_explosion_damage_radius.ToString());

        Set_ship_self_destruct_explosion_impulse_power(struct_Networked_ServerSettings_Ship.ship_self_destruct_explosion_impulse_power.ToString());
        Set_ship_self_destruct_explosion_impulse_radius(struct_Networked_ServerSettings_Ship.ship_self_destruct_explosion_impulse_radius.ToString());
    }

    // ================================================================================
    // SETTING_VALUE

    public void Set_respawn_time(string input_string) { respawn_time?.Set_new_current_value(input_string); }
    /// <summary>
    /// The Set_ methods here are thin wrappers that only change what a control shows. The network
    /// refresh above and the handlers below both call them. None of them touches the networked
    /// struct.
    /// </summary>
    public void Set_thruster_power_percentage(string input_string) { thruster_power_percentage?.Set_new_current_value(input_string); }

    /// <summary>
    /// Bool settings go through the toggle's Set_new_current_value overload rather than the string
    /// one.
    /// </summary>
    public void Set_is_enable_shield_generator_shields(bool input_bool) { is_enable_shield_generator_shields?.Set_new_current_value(input_bool); }
    public void Set_shield_generator_shield_health(string input_string) { shield_generator_shield_health?.Set_new_current_value(input_string); }
    public void Set_shield_generator_shield_downtime_after_taking_damage(string input_string) { shield_generator_shield_downtime_after_taking_damage?.Set_new_current_value(input_string); }
    public void Set_shield_generator_shield_downtime_when_breaking(string input_string) { shield_generator_shield_downtime_when_breaking?.Set_new_current_value(input_string); }
    public void Set_shield_generator_shield_recharge_time(string input_string) { shield_generator_shield_recharge_time?.Set_new_current_value(input_string); }
    public void Set_shield_generator_shield_number_of_recharges_to_full_health(string input_string) { shield_generator_shield_number_of_recharges_to_full_health?.Set_new_current_value(input_string); }

    /// <summary>
    /// Pairs an index with the label the arrow control displays. Both are handed to the control
    /// together, so the shown text matches the stored index.
    /// </summary>
    public void Set_radar_mode(byte input_index)
    {
        // Starts as null. An index that matches none of the four cases below keeps it null, and
        // the index is still passed on with that null label.
        string input_string = null;
        // Each branch compares against the enum value cast to byte, because the networked
        // radar_mode is stored as a byte.
        if (input_index == (byte)Enum_ShipRadarMode.Normal) input_string = StringSettings.MULTIPLAYERLOBBY_SETTINGS_SPACECRAFT_RADAR_MODE_NORMAL;
        else if (input_index == (byte)Enum_ShipRadarMode.Hide_enemies) input_string = StringSettings.MULTIPLAYERLOBBY_SETTINGS_SPACECRAFT_RADAR_MODE_HIDE_ENEMIES;
        else if (input_index == (byte)Enum_ShipRadarMode.Hide_enemies_and_friends) input_string = StringSettings.MULTIPLAYERLOBBY_SETTINGS_SPACECRAFT_RADAR_MODE_HIDE_EVERYONE;
        else if (input_index == (byte)Enum_ShipRadarMode.Show_everyone_permanently) input_string = StringSettings.MULTIPLAYERLOBBY_SETTINGS_SPACECRAFT_RADAR_MODE_DISPLAY_EVERYONE_PERMANENTLY;
        // Gives the control both the numeric index, which the arrow handlers read back through
        // GetOption_selected, and the text to display.
        radar_mode?.Set_selected_value(input_index, input_string);
    }

    public void Set_radar_range_percentage(string input_string) { radar_range_percentage?.Set_new_current_value(input_string); }

    public void Set_is_enable_friendly_fire(bool input_bool) { is_enable_friendly_fire?.Set_new_current_value(input_bool); }
    public void Set_is_enable_Ship_Ship_collision_damage(bool input_bool) { is_enable_Ship_Ship_collision_damage?.Set_new_current_value(input_bool); }

    public void Set_ship_self_destruct_sequence_time(string input_string) { ship_self_destruct_sequence_time?.Set_new_current_value(input_string); }

    public void Set_ship_self_destruct_explosion_damage(string input_string) { ship_self_destruct_explosion_damage?.Set_new_current_value(input_string); }
    public void Set_ship_self_destruct_explosion_damage_radius(string input_string) { ship_self_destruct_explosion_damage_radius?.Set_new_current_value(input_string); }

    public void Set_ship_self_destruct_explosion_impulse_power(string input_string) { ship_self_destruct_explosion_impulse_power?.Set_new_current_value(input_string); }
    public void Set_ship_self_destruct_explosion_impulse_radius(string input_string) { ship_self_destruct_explosion_impulse_radius?.Set_new_current_value(input_string); }


    // ================================================================================
    // ONVALUECHANGED

    public void OnValueChanged_respawn_time(string _string)
    {
        // Typing is handled only where a server is running. On a pure client this returns at once
        // and the field keeps whatever was typed.
        if (!Get_is_OnValueChanged_available()) return;

        // The raw text and the default go to StaticMethods, and the returned string is written
        // back into the same field. Nothing is sent over the network until OnEndEdit.
        Set_respawn_time(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_Ships.respawn_time));
    }
    /// <summary>
    /// Commit step for respawn time. It runs when editing of the field ends, and only if the fuller
    /// host checks in Get_is_OnEndEdit_available pass.
    /// </summary>
    public void OnEndEdit_respawn_time(string _string)
    {
        // Stops here unless a lobby manager exists, it allows lobby changes, the server is active
        // and the networked settings object exists.
        if (!Get_is_OnEndEdit_available()) return;

        // Adjust values and set value
        short value = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_Struct_Settings_Ships.respawn_time);
        // The parsed number is written back as text, so the field shows the value that will be
        // sent rather than the raw typed string.
        Set_respawn_time(value.ToString());

        // Set Network value
        Struct_Networked_ServerSettings_Ship struct_Networked_ServerSettings_Ship = Struct_Networked_ServerSettings_Ship.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Get_syncVar_Struct_Networked_ServerSettings_Ship());
        // Starts from the current synced ship struct, passed through Copy_Settings, and changes
        // one field only. Every other ship setting keeps its current synced value.
        struct_Networked_ServerSettings_Ship.respawn_time = value;
        // The whole struct goes back through the setter. Sending only the changed field is not
        // possible with this API.
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Set_syncVar_Struct_Networked_ServerSettings_Ship(struct_Networked_ServerSettings_Ship);
    }

    // --------------------------------------------------------------------------------

    public void OnValueChanged_thruster_power_percentage(string _string)
    {
        // Same server-only gate as every other typing handler.
        if (!Get_is_OnValueChanged_available()) return;

        // Rewrites the displayed thruster text from the StaticMethods result. The value is parsed
        // and sent only in OnEndEdit.
        Set_thruster_power_percentage(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_Ships.thruster_power_percentage));
    }
    public void OnEndEdit_thruster_power_percentage(string _string)
    {
        if (!Get_is_OnEndEdit_available()) return;

        // Adjust values and set value
        short value = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_Struct_Settings_Ships.thruster_power_percentage);
        // Shows the parsed short as text before the value is copied into the networked struct.
        Set_thruster_power_percentage(value.ToString());

        // Set Network value
        Struct_Networked_ServerSettings_Ship struct_Networked_ServerSettings_Ship = Struct_Networked_ServerSettings_Ship.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Get_syncVar_Struct_Networked_ServerSettings_Ship());
        struct_Networked_ServerSettings_Ship.thruster_power_percentage = value;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Set_syncVar_Struct_Networked_ServerSettings_Ship(struct_Networked_ServerSettings_Ship);
    }

    // --------------------------------------------------------------------------------

    public void OnToggle_is_enable_shield_generator_shields(bool input_bool)
    {
        // A toggle click is a commit, so it uses the commit check, not the lighter typing check.
        if (!Get_is_OnEndEdit_available()) return;

        // Adjust values and set value
        Set_is_enable_shield_generator_shields(input_bool);

        // Set Network value
        Struct_Networked_ServerSettings_Ship struct_Networked_ServerSettings_Ship = Struct_Networked_ServerSettings_Ship.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Get_syncVar_Struct_Networked_ServerSettings_Ship());
        // Only this bool changes. The other fields come from the copied current struct.
        struct_Networked_ServerSettings_Ship.is_enable_shield_generator_shields = input_bool;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Set_syncVar_Struct_Networked_ServerSettings_Ship(struct_Networked_ServerSettings_Ship);
    }

    // --------------------------------------------------------------------------------

    public void OnValueChanged_shield_generator_shield_health(string _string)
    {
        if (!Get_is_OnValueChanged_available()) return;

        // The max-health default is passed here, matching the field used on commit.
        Set_shield_generator_shield_health(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_Ships.shield_generator_shield_max_health));
    }
    public void OnEndEdit_shield_generator_shield_health(string _string)
    {
        if (!Get_is_OnEndEdit_available()) return;

        // Adjust values and set value
        int value = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_Struct_Settings_Ships.shield_generator_shield_max_health);
        // Shield health is parsed into int and shown back as text. For example, a parsed value of
        // 250 is shown as "250" and then stored in shield_generator_shield_max_health.
        Set_shield_generator_shield_health(value.ToString());

        // Set Network value
        Struct_Networked_ServerSettings_Ship struct_Networked_ServerSettings_Ship = Struct_Networked_ServerSettings_Ship.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Get_syncVar_Struct_Networked_ServerSettings_Ship());
        struct_Networked_ServerSettings_Ship.shield_generator_shield_max_health = value;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Set_syncVar_Struct_Networked_ServerSettings_Ship(struct_Networked_ServerSettings_Ship);
    }

    // --------------------------------------------------------------------------------

    public void OnValueChanged_shield_generator_shield_downtime_after_taking_damage(string _string)
    {
        if (!Get_is_OnValueChanged_available()) return;

        // Only updates the shown text. It does nothing unless the server is active.
        Set_shield_generator_shield_downtime_after_taking_damage(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_Ships.shield_generator_shield_downtime_after_taking_damage));
    }
    public void OnEndEdit_shield_generator_shield_downtime_after_taking_damage(string _string)
    {
        if (!Get_is_OnEndEdit_available()) return;

        // Adjust values and set value
        float value = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_Struct_Settings_Ships.shield_generator_shield_downtime_after_taking_damage);
        // This setting is parsed into float, so the text written back is float.ToString output
        // rather than the user's exact typing.
        Set_shield_generator_shield_downtime_after_taking_damage(value.ToString());

        // Set Network value
        Struct_Networked_ServerSettings_Ship struct_Networked_ServerSettings_Ship = Struct_Networked_ServerSettings_Ship.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Get_syncVar_Struct_Networked_ServerSettings_Ship());
        // Writes the float into the copied struct, leaving its other fields as they were.
        struct_Networked_ServerSettings_Ship.shield_generator_shield_downtime_after_taking_damage = value;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Set_syncVar_Struct_Networked_ServerSettings_Ship(struct_Networked_ServerSettings_Ship);
    }

    // --------------------------------------------------------------------------------

    public void OnValueChanged_shield_generator_shield_downtime_when_breaking(string _string)
    {
        if (!Get_is_OnValueChanged_available()) return;

        // Typing feedback for the breaking downtime, using that setting's default as the second
        // argument.
        Set_shield_generator_shield_downtime_when_breaking(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_Ships.shield_generator_shield_downtime_when_breaking));
    }
    public void OnEndEdit_shield_generator_shield_downtime_when_breaking(string _string)
    {
        if (!Get_is_OnEndEdit_available()) return;

        // Adjust values and set value
        float value = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_Struct_Settings_Ships.shield_generator_shield_downtime_when_breaking);
        // Float value, displayed back through ToString before it is sent.
        Set_shield_generator_shield_downtime_when_breaking(value.ToString());

        // Set Network value
        Struct_Networked_ServerSettings_Ship struct_Networked_ServerSettings_Ship = Struct_Networked_ServerSettings_Ship.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Get_syncVar_Struct_Networked_ServerSettings_Ship());
        struct_Networked_ServerSettings_Ship.shield_generator_shield_downtime_when_breaking = value;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Set_syncVar_Struct_Networked_ServerSettings_Ship(struct_Networked_ServerSettings_Ship);
    }

    // --------------------------------------------------------------------------------

    public void OnValueChanged_shield_generator_shield_recharge_time(string _string)
    {
        if (!Get_is_OnValueChanged_available()) return;

        // Same pattern: the returned string replaces the field's text, and nothing is sent yet.
        Set_shield_generator_shield_recharge_time(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_Ships.shield_generator_shield_recharge_time));
    }
    public void OnEndEdit_shield_generator_shield_recharge_time(string _string)
    {
        if (!Get_is_OnEndEdit_available()) return;

        // Adjust values and set value
        float value = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_Struct_Settings_Ships.shield_generator_shield_recharge_time);
        // The recharge time is a float, displayed back and then copied into the networked struct.
        Set_shield_generator_shield_recharge_time(value.ToString());

        // Set Network value
        Struct_Networked_ServerSettings_Ship struct_Networked_ServerSettings_Ship = Struct_Networked_ServerSettings_Ship.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Get_syncVar_Struct_Networked_ServerSettings_Ship());
        struct_Networked_ServerSettings_Ship.shield_generator_shield_recharge_time = value;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Set_syncVar_Struct_Networked_ServerSettings_Ship(struct_Networked_ServerSettings_Ship);
    }

    // --------------------------------------------------------------------------------

    public void OnValueChanged_shield_generator_shield_number_of_recharges_to_full_health(string _string)
    {
        if (!Get_is_OnValueChanged_available()) return;

        // Typing handler for the recharge count, passed its byte default.
        Set_shield_generator_shield_number_of_recharges_to_full_health(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_Ships.shield_generator_shield_number_of_recharges_to_full_health));
    }
    public void OnEndEdit_shield_generator_shield_number_of_recharges_to_full_health(string _string)
    {
        if (!Get_is_OnEndEdit_available()) return;

        // Adjust values and set value
        byte value = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_Struct_Settings_Ships.shield_generator_shield_number_of_recharges_to_full_health);
        // The recharge count is parsed into a byte, so the value sent can only lie between 0 and
        // 255.
        Set_shield_generator_shield_number_of_recharges_to_full_health(value.ToString());

        // Set Network value
        Struct_Networked_ServerSettings_Ship struct_Networked_ServerSettings_Ship = Struct_Networked_ServerSettings_Ship.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Get_syncVar_Struct_Networked_ServerSettings_Ship());
        // The byte goes straight into the networked struct without a cast, matching that field's
        // type.
        struct_Networked_ServerSettings_Ship.shield_generator_shield_number_of_recharges_to_full_health = value;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Set_syncVar_Struct_Networked_ServerSettings_Ship(struct_Networked_ServerSettings_Ship);
    }

    // --------------------------------------------------------------------------------

    public void OnValueChanged_radar_mode_Previous()
    {
        // Arrow clicks have no separate commit step, so this handler changes the value and sends
        // it to the network in one go. It uses the full check of a commit step.
        if (!Get_is_OnEndEdit_available()) return;

        // calc wanted index
        int input_index = radar_mode.Get_SideArrows().GetOption_selected() - 1;
        // Wraps below zero to the last enum position. With four names in Enum_ShipRadarMode,
        // pressing Previous at index 0 gives -1, which becomes 4 - 1 = 3.
        if (input_index < 0) input_index = System.Enum.GetNames(typeof(Enum_ShipRadarMode)).Length - 1;

        // Adjust values and set value
        Set_radar_mode((byte)input_index);

        // Set Network value
        Struct_Networked_ServerSettings_Ship struct_Networked_ServerSettings_Ship = Struct_Networked_ServerSettings_Ship.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Get_syncVar_Struct_Networked_ServerSettings_Ship());
        // The wrapped index is stored as a byte in the copied struct, the same value
        // Set_radar_mode was just given.
        struct_Networked_ServerSettings_Ship.radar_mode = (byte)input_index;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Set_syncVar_Struct_Networked_ServerSettings_Ship(struct_Networked_ServerSettings_Ship);
    }
    public void OnValueChanged_radar_mode_Next()
    {
        // A next-arrow click is also an immediate commit and passes the same full check as the
        // previous arrow.
        if (!Get_is_OnEndEdit_available()) return;

        // calc wanted index
        int input_index = radar_mode.Get_SideArrows().GetOption_selected() + 1;
        // Wraps past the last enum position back to 0. With four names, pressing Next at index 3
        // gives 4, which is greater than 3, so it becomes 0.
        if (input_index > System.Enum.GetNames(typeof(Enum_ShipRadarMode)).Length - 1) input_index = 0;

        // Adjust values and set value
        Set_radar_mode((byte)input_index);

        // Set Network value
        Struct_Networked_ServerSettings_Ship struct_Networked_ServerSettings_Ship = Struct_Networked_ServerSettings_Ship.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Get_syncVar_Struct_Networked_ServerSettings_Ship());
        // Sends the new index with every other ship field taken from the current synced struct.
        struct_Networked_ServerSettings_Ship.radar_mode = (byte)input_index;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Set_syncVar_Struct_Networked_ServerSettings_Ship(struct_Networked_ServerSettings_Ship);
    }

    // --------------------------------------------------------------------------------

    public void OnValueChanged_radar_range_percentage(string _string)
    {
        if (!Get_is_OnValueChanged_available()) return;

        // Radar range typing only reformats the displayed text on the server.
        Set_radar_range_percentage(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_Ships.radar_range_percentage));
    }
    public void OnEndEdit_radar_range_percentage(string _string)
    {
        if (!Get_is_OnEndEdit_available()) return;

        // Adjust values and set value
        float value = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_Struct_Settings_Ships.radar_range_percentage);
        // Radar range is parsed into a float, even though the thruster percentage is parsed into a
        // short.
        Set_radar_range_percentage(value.ToString());

        // Set Network value
        Struct_Networked_ServerSettings_Ship struct_Networked_ServerSettings_Ship = Struct_Networked_ServerSettings_Ship.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Get_syncVar_Struct_Networked_ServerSettings_Ship());
        struct_Networked_ServerSettings_Ship.radar_range_percentage = value;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Set_syncVar_Struct_Networked_ServerSettings_Ship(struct_Networked_ServerSettings_Ship);
    }

    // --------------------------------------------------------------------------------

    public void OnToggle_is_enable_friendly_fire(bool input_bool)
    {
        // Friendly fire commits at once on click, under the host checks.
        if (!Get_is_OnEndEdit_available()) return;

        // Adjust values and set value
        Set_is_enable_friendly_fire(input_bool);

        // Set Network value
        Struct_Networked_ServerSettings_Ship struct_Networked_ServerSettings_Ship = Struct_Networked_ServerSettings_Ship.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Get_syncVar_Struct_Networked_ServerSettings_Ship());
        // Changes only is_enable_friendly_fire in the copy before it is sent.
        struct_Networked_ServerSettings_Ship.is_enable_friendly_fire = input_bool;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Set_syncVar_Struct_Networked_ServerSettings_Ship(struct_Networked_ServerSettings_Ship);
    }
    public void OnToggle_is_enable_Ship_Ship_collision_damage(bool input_bool)
    {
        // Ship-to-ship collision damage follows the same immediate-commit path as the other
        // toggles.
        if (!Get_is_OnEndEdit_available()) return;

        // Adjust values and set value
        Set_is_enable_Ship_Ship_collision_damage(input_bool);

        // Set Network value
        Struct_Networked_ServerSettings_Ship struct_Networked_ServerSettings_Ship = Struct_Networked_ServerSettings_Ship.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Get_syncVar_Struct_Networked_ServerSettings_Ship());
        // The bool replaces only the collision-damage field of the copied struct.
        struct_Networked_ServerSettings_Ship.is_enable_Ship_Ship_collision_damage = input_bool;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Set_syncVar_Struct_Networked_ServerSettings_Ship(struct_Networked_ServerSettings_Ship);
    }

    // --------------------------------------------------------------------------------

    public void OnValueChanged_ship_self_destruct_sequence_time(string _string)
    {
        if (!Get_is_OnValueChanged_available()) return;

        // Typing handler for the self-destruct timer, fed its short default.
        Set_ship_self_destruct_sequence_time(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_Ships.ship_self_destruct_sequence_time));
    }
    public void OnEndEdit_ship_self_destruct_sequence_time(string _string)
    {
        if (!Get_is_OnEndEdit_available()) return;

        // Adjust values and set value
        short value = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_Struct_Settings_Ships.ship_self_destruct_sequence_time);
        Set_ship_self_destruct_sequence_time(value.ToString());

        // Set Network value
        Struct_Networked_ServerSettings_Ship struct_Networked_ServerSettings_Ship = Struct_Networked_ServerSettings_Ship.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Get_syncVar_Struct_Networked_ServerSettings_Ship());
        // The parsed short goes into the copied struct, and the full struct is then sent.
        struct_Networked_ServerSettings_Ship.ship_self_destruct_sequence_time = value;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Set_syncVar_Struct_Networked_ServerSettings_Ship(struct_Networked_ServerSettings_Ship);
    }

    // --------------------------------------------------------------------------------

    public void OnValueChanged_ship_self_destruct_explosion_damage(string _string)
    {
        if (!Get_is_OnValueChanged_available()) return;

        // Updates the explosion damage text only. The value is committed in the OnEndEdit handler
        // below.
        Set_ship_self_destruct_explosion_damage(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_Ships.ship_self_destruct_explosion_damage));
    }
    public void OnEndEdit_ship_self_destruct_explosion_damage(string _string)
    {
        if (!Get_is_OnEndEdit_available()) return;

        // Adjust values and set value
        short value = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_Struct_Settings_Ships.ship_self_destruct_explosion_damage);
        Set_ship_self_destruct_explosion_damage(value.ToString());

        // Set Network value
        Struct_Networked_ServerSettings_Ship struct_Networked_ServerSettings_Ship = Struct_Networked_ServerSettings_Ship.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Get_syncVar_Struct_Networked_ServerSettings_Ship());
        // Sets the explosion damage on the copy. Other fields keep their current synced values.
        struct_Networked_ServerSettings_Ship.ship_self_destruct_explosion_damage = value;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Set_syncVar_Struct_Networked_ServerSettings_Ship(struct_Networked_ServerSettings_Ship);
    }

    // --------------------------------------------------------------------------------

    public void OnValueChanged_ship_self_destruct_explosion_damage_radius(string _string)
    {
        if (!Get_is_OnValueChanged_available()) return;

        // Damage-radius typing feedback, gated on an active server.
        Set_ship_self_destruct_explosion_damage_radius(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_Ships.ship_self_destruct_explosion_damage_radius));
    }
    public void OnEndEdit_ship_self_destruct_explosion_damage_radius(string _string)
    {
        if (!Get_is_OnEndEdit_available()) return;

        // Adjust values and set value
        short value = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_Struct_Settings_Ships.ship_self_destruct_explosion_damage_radius);
        Set_ship_self_destruct_explosion_damage_radius(value.ToString());

        // Set Network value
        Struct_Networked_ServerSettings_Ship struct_Networked_ServerSettings_Ship = Struct_Networked_ServerSettings_Ship.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Get_syncVar_Struct_Networked_ServerSettings_Ship());
        // The parsed short radius is written into the copied struct.
        struct_Networked_ServerSettings_Ship.ship_self_destruct_explosion_damage_radius = value;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Set_syncVar_Struct_Networked_ServerSettings_Ship(struct_Networked_ServerSettings_Ship);
    }

    // --------------------------------------------------------------------------------

    public void OnValueChanged_ship_self_destruct_explosion_impulse_power(string _string)
    {
        if (!Get_is_OnValueChanged_available()) return;

        // Impulse power typing handler. Its default is what StaticMethods receives alongside the
        // text.
        Set_ship_self_destruct_explosion_impulse_power(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_Ships.ship_self_destruct_explosion_impulse_power));
    }
    public void OnEndEdit_ship_self_destruct_explosion_impulse_power(string _string)
    {
        if (!Get_is_OnEndEdit_available()) return;

        // Adjust values and set value
        int value = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_Struct_Settings_Ships.ship_self_destruct_explosion_impulse_power);
        // Unlike its neighbours, impulse power is parsed into an int, so the value can go beyond
        // the short range used for the radii.
        Set_ship_self_destruct_explosion_impulse_power(value.ToString());

        // Set Network value
        Struct_Networked_ServerSettings_Ship struct_Networked_ServerSettings_Ship = Struct_Networked_ServerSettings_Ship.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Get_syncVar_Struct_Networked_ServerSettings_Ship());
        struct_Networked_ServerSettings_Ship.ship_self_destruct_explosion_impulse_power = value;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Set_syncVar_Struct_Networked_ServerSettings_Ship(struct_Networked_ServerSettings_Ship);
    }

    // --------------------------------------------------------------------------------

    public void OnValueChanged_ship_self_destruct_explosion_impulse_radius(string _string)
    {
        if (!Get_is_OnValueChanged_available()) return;

        // Impulse radius typing handler, which only rewrites the field text.
        Set_ship_self_destruct_explosion_impulse_radius(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_Ships.ship_self_destruct_explosion_impulse_radius));
    }
    public void OnEndEdit_ship_self_destruct_explosion_impulse_radius(string _string)
    {
        if (!Get_is_OnEndEdit_available()) return;

        // Adjust values and set value
        short value = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_Struct_Settings_Ships.ship_self_destruct_explosion_impulse_radius);
        Set_ship_self_destruct_explosion_impulse_radius(value.ToString());

        // Set Network value
        Struct_Networked_ServerSettings_Ship struct_Networked_ServerSettings_Ship = Struct_Networked_ServerSettings_Ship.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Get_syncVar_Struct_Networked_ServerSettings_Ship());
        // Last of the commit handlers: it sets the impulse radius on the copy before the whole
        // struct is sent back.
        struct_Networked_ServerSettings_Ship.ship_self_destruct_explosion_impulse_radius = value;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Set_syncVar_Struct_Networked_ServerSettings_Ship(struct_Networked_ServerSettings_Ship);
    }


    // ================================================================================
    // GET TRUE/FALSE IF ONVALUECHANGED AND ONEDNEDIT IS AVAILABLE, used in all settings

    public bool Get_is_OnValueChanged_available()
    {
        // NetworkServer.active is Mirror's flag for a running server. This is the only condition
        // for the typing handlers.
        if (!NetworkServer.active) return false; // If we are not server, do nothing


        // Reached only on an active server. No lobby-manager or host-permission check is made for
        // typing.
        return true;
    }
    /// <summary>
    /// Checked by every commit handler: OnEndEdit, the toggles and the radar arrows. The conditions
    /// are an else-if chain, so a later check runs only if the earlier ones passed.
    /// </summary>
    public bool Get_is_OnEndEdit_available()
    {
        // The null check has to come before isCanChangeLobbySetting on the next line, because that
        // call is made on the object tested here.
        if (GameMaster.GM.getMultiplayerLobbyManager() == null) return false;
        else if (!GameMaster.GM.getMultiplayerLobbyManager().isCanChangeLobbySetting()) return false; // If we are NOT HOST, do nothing

        else if (!NetworkServer.active) return false; // If we are not server, do nothing

        else if (GameMaster.GM.getNetworkMaster().getServerSettings_Networked() == null) return false; // The networked settings live in ServerSettings_Networked, which should not be null here

        // Reached only when all four checks pass. The caller can then get the networked settings
        // object and write to it.
        return true;
    }
}
