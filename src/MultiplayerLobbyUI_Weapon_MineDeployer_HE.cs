/*
 * Binds the lobby's mine deployer settings panel to the networked settings struct for this weapon.
 * On Awake it reads the built-in defaults for the weapon and passes the shared base part to the
 * parent class. It then wires each toggle and input field with its default value, its callbacks
 * and a localization key. Edits go one way: a handler turns the input into a value, shows it,
 * copies the current synced struct, changes one field and writes the whole struct back through the
 * network master. Received synced values go the other way through
 * updateMultiplayerLobbyUI_Weapon_MineDeployer_HE, which only sets widget values.
 */
using Mirror;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;

public class MultiplayerLobbyUI_Weapon_MineDeployer_HE : MultiplayerLobbyUI_Weapon
{
    /// <summary>
    /// Default values for this weapon, captured once in Awake. Every OnValueChanged and OnEndEdit
    /// handler passes the matching member to StaticMethods together with the typed text, so it has
    /// to be filled before any widget callback can run.
    /// </summary>
    private Struct_Settings_Weapon_MineDeployer_HE default_Struct_Settings_Weapon_MineDeployer_HE;
    [Header("WEAPON SPECIFIC SETTINGS")]
    [SerializeField] private MultiplayerLobby_Setting_Toggle is_seek_and_pursue_friendlies;
    [SerializeField] private MultiplayerLobby_Setting_Toggle is_explode_when_colliding_with_friendlies;
    [SerializeField] private MultiplayerLobby_Setting_Toggle is_mine_ignoring_enemy_shield_generator_shields;
    /// <summary>
    /// Numeric options edited as text. Health and impulse power are backed by int settings and the
    /// other seven by short ones, which fixes the type each OnEndEdit handler parses into.
    /// </summary>
    [SerializeField] private MultiplayerLobby_Setting_InputField mine_health;
    [SerializeField] private MultiplayerLobby_Setting_InputField mine_time_before_activation;
    [SerializeField] private MultiplayerLobby_Setting_InputField mine_deploy_velocity;
    [SerializeField] private MultiplayerLobby_Setting_InputField mine_seeking_distance;
    [SerializeField] private MultiplayerLobby_Setting_InputField mine_seeking_velocity;
    [SerializeField] private MultiplayerLobby_Setting_InputField mine_explosion_damage;
    [SerializeField] private MultiplayerLobby_Setting_InputField mine_explosion_damage_radius;
    [SerializeField] private MultiplayerLobby_Setting_InputField mine_explosion_impulse_power;
    [SerializeField] private MultiplayerLobby_Setting_InputField mine_explosion_impulse_radius;


    /// <summary>
    /// The order matters. The defaults must be read before the parent is given the weapon type and
    /// base defaults. Both must happen before the widgets are wired, since wiring pushes those
    /// defaults into the widgets and registers callbacks that read the defaults field.
    /// </summary>
    private void Awake()
    {
        // Reads the static default settings, not the live synced struct. The widgets therefore
        // start from built-in defaults until updateMultiplayerLobbyUI_Weapon_MineDeployer_HE or a
        // handler sets them.
        default_Struct_Settings_Weapon_MineDeployer_HE = GameSettingsManager.defaultGameSettings.getGameSettings().weapon_MineDeployer_HE;
        Set_Weapon_Type_and_default_struct_Weapon_BaseSettings(Enum_Weapon_Type.MineDeployer_HE, default_Struct_Settings_Weapon_MineDeployer_HE.baseSettings);
        Set_default_setting_values_AND_set_listeners_to_settings();
    }

    /// <summary>
    /// Has the same name as a parent method and, lacking override, hides it rather than overriding
    /// it. It calls the base version first, so the parent's setup runs before the mine-specific
    /// widgets are wired.
    /// </summary>
    private void Set_default_setting_values_AND_set_listeners_to_settings()
    {
        base.Set_default_setting_values_AND_set_listeners_to_settings();
        // Toggles take a default bool, one callback and a localization key. The input fields below
        // take an adjustable setting plus a value-changed and an end-edit callback. The labels
        // come from generic shared keys, such as the target-teammates key for the seek toggle.
        is_seek_and_pursue_friendlies?.Set_default_value_and_listeners(default_Struct_Settings_Weapon_MineDeployer_HE.is_seek_and_pursue_friendlies, OnToggle_is_seek_and_pursue_friendlies, StringSettings.MULTIPLAYERLOBBY_ADVANCED_WEAPON_SETTINGS_BASE_IS_TARGET_TEAMMATES);
        is_explode_when_colliding_with_friendlies?.Set_default_value_and_listeners(default_Struct_Settings_Weapon_MineDeployer_HE.is_explode_when_colliding_with_friendlies, OnToggle_is_explode_when_colliding_with_friendlies, StringSettings.MULTIPLAYERLOBBY_ADVANCED_WEAPON_SETTINGS_BASE_IS_ACTIVATE_ON_TEAMMATES);
        is_mine_ignoring_enemy_shield_generator_shields?.Set_default_value_and_listeners(default_Struct_Settings_Weapon_MineDeployer_HE.is_mine_ignoring_enemy_shield_generator_shields, OnToggle_is_mine_ignoring_enemy_shield_generator_shields, StringSettings.MULTIPLAYERLOBBY_ADVANCED_WEAPON_SETTINGS_BASE_IS_IGNORE_ENEMY_SHIELDS);

        // Each input field receives the whole adjustable setting, not just its number, so the
        // widget gets the same object the handlers later pass to StaticMethods.
        mine_health?.Set_default_value_and_listeners(default_Struct_Settings_Weapon_MineDeployer_HE.mine_health, OnValueChanged_mine_health, OnEndEdit_mine_health, StringSettings.MULTIPLAYERLOBBY_ADVANCED_WEAPON_SETTINGS_BASE_HEALTH);
        mine_time_before_activation?.Set_default_value_and_listeners(default_Struct_Settings_Weapon_MineDeployer_HE.mine_time_before_activation, OnValueChanged_mine_time_before_activation, OnEndEdit_mine_time_before_activation, StringSettings.MULTIPLAYERLOBBY_ADVANCED_WEAPON_SETTINGS_BASE_ACTIVATION_TIME);
        mine_deploy_velocity?.Set_default_value_and_listeners(default_Struct_Settings_Weapon_MineDeployer_HE.mine_deploy_velocity, OnValueChanged_mine_deploy_velocity, OnEndEdit_mine_deploy_velocity, StringSettings.MULTIPLAYERLOBBY_ADVANCED_WEAPON_SETTINGS_BASE_VELOCITY);
        mine_seeking_distance?.Set_default_value_and_listeners(default_Struct_Settings_Weapon_MineDeployer_HE.mine_seeking_distance, OnValueChanged_mine_seeking_distance, OnEndEdit_mine_seeking_distance, StringSettings.MULTIPLAYERLOBBY_ADVANCED_WEAPON_SETTINGS_BASE_TARGETING_DISTANCE);
        mine_seeking_velocity?.Set_default_value_and_listeners(default_Struct_Settings_Weapon_MineDeployer_HE.mine_seeking_velocity, OnValueChanged_mine_seeking_velocity, OnEndEdit_mine_seeking_velocity, StringSettings.MULTIPLAYERLOBBY_ADVANCED_WEAPON_SETTINGS_BASE_TARGETING_VELOCITY);
        mine_explosion_damage?.Set_default_value_and_listeners(default_Struct_Settings_Weapon_MineDeployer_HE.mine_explosion_damage, OnValueChanged_mine_explosion_damage, OnEndEdit_mine_explosion_damage, StringSettings.MULTIPLAYERLOBBY_ADVANCED_WEAPON_SETTINGS_BASE_DAMAGE);
        mine_explosion_damage_radius?.Set_default_value_and_listeners(default_Struct_Settings_Weapon_MineDeployer_HE.mine_explosion_damage_radius, OnValueChanged_mine_explosion_damage_radius, OnEndEdit_mine_explosion_damage_radius, StringSettings.MULTIPLAYERLOBBY_ADVANCED_WEAPON_SETTINGS_BASE_DAMAGE_RADIUS);
        mine_explosion_impulse_power?.Set_default_value_and_listeners(default_Struct_Settings_Weapon_MineDeployer_HE.mine_explosion_impulse_power, OnValueChanged_mine_explosion_impulse_power, OnEndEdit_mine_explosion_impulse_power, StringSettings.MULTIPLAYERLOBBY_ADVANCED_WEAPON_SETTINGS_BASE_PUSH_POWER);
        mine_explosion_impulse_radius?.Set_default_value_and_listeners(default_Struct_Settings_Weapon_MineDeployer_HE.mine_explosion_impulse_radius, OnValueChanged_mine_explosion_impulse_radius, OnEndEdit_mine_explosion_impulse_radius, StringSettings.MULTIPLAYERLOBBY_ADVANCED_WEAPON_SETTINGS_BASE_PUSH_RADIUS); 
    }

    /// <summary>
    /// Pushes a received networked settings struct into the widgets. Base settings go through the
    /// parent, booleans are passed as they are, and numbers are passed as ToString text. Nothing in
    /// this method writes to the synced struct. Whether widget listeners react while it runs
    /// depends on the Get_is_*_available gates checked at the top of each handler.
    /// </summary>
    public void updateMultiplayerLobbyUI_Weapon_MineDeployer_HE(Struct_Networked_ServerSettings_Weapon_MineDeployer_HE struct_Networked_ServerSettings_Weapon_MineDeployer_HE)
    {
        // The parent handles the shared weapon fields, so this method only covers the
        // mine-specific ones.
        updateMultiplayerLobbyUI_Weapon(struct_Networked_ServerSettings_Weapon_MineDeployer_HE.baseSettings);
        Set_is_seek_and_pursue_friendlies(struct_Networked_ServerSettings_Weapon_MineDeployer_HE.is_seek_and_pursue_friendlies);
        Set_is_explode_when_colliding_with_friendlies(struct_Networked_ServerSettings_Weapon_MineDeployer_HE.is_explode_when_colliding_with_friendlies);
        Set_is_mine_ignoring_enemy_shield_generator_shields(struct_Networked_ServerSettings_Weapon_MineDeployer_HE.is_mine_ignoring_enemy_shield_generator_shields);
        // Numbers reach the input fields as plain ToString text, so a mine_health of 500 is shown
        // as "500".
        Set_mine_health(struct_Networked_ServerSettings_Weapon_MineDeployer_HE.mine_health.ToString());
        Set_mine_time_before_activation(struct_Networked_ServerSettings_Weapon_MineDeployer_HE.mine_time_before_activation.ToString());
        Set_mine_deploy_velocity(struct_Networked_ServerSettings_Weapon_MineDeployer_HE.mine_deploy_velocity.ToString());
        Set_mine_seeking_distance(struct_Networked_ServerSettings_Weapon_MineDeployer_HE.mine_seeking_distance.ToString());
        Set_mine_seeking_velocity(struct_Networked_ServerSettings_Weapon_MineDeployer_HE.mine_seeking_velocity.ToString());
        Set_mine_explosion_damage(struct_Networked_ServerSettings_Weapon_MineDeployer_HE.mine_explosion_damage.ToString());
        Set_mine_explosion_damage_radius(struct_Networked_ServerSettings_Weapon_MineDeployer_HE.mine_explosion_damage_radius.ToString());
        Set_mine_explosion_impulse_power(struct_Networked_ServerSettings_Weapon_MineDeployer_HE.mine_explosion_impulse_power.ToString());
        Set_mine_explosion_impulse_radius(struct_Networked_ServerSettings_Weapon_MineDeployer_HE.mine_explosion_impulse_radius.ToString());


    }

    /// <summary>
    /// Thin setters that forward one value to one widget. The update path and the handlers both use
    /// them, so a value is displayed the same way whether it was received or typed.
    /// </summary>
    public void Set_is_seek_and_pursue_friendlies(bool input_bool)
    {
        is_seek_and_pursue_friendlies?.Set_new_current_value(input_bool);
    }
    public void Set_is_explode_when_colliding_with_friendlies(bool input_bool)
    {
        is_explode_when_colliding_with_friendlies?.Set_new_current_value(input_bool);
    }
    public void Set_is_mine_ignoring_enemy_shield_generator_shields(bool input_bool)
    {
        is_mine_ignoring_enemy_shield_generator_shields?.Set_new_current_value(input_bool);
    }
    /// <summary>
    /// The string setters take text, so callers convert numbers first, as both the update method
    /// and the OnEndEdit handlers do.
    /// </summary>
    public void Set_mine_health(string input_string)
    {
        mine_health?.Set_new_current_value(input_string);
    }
    public void Set_mine_time_before_activation(string input_string)
    {
        mine_time_before_activation?.Set_new_current_value(input_string);
    }
    public void Set_mine_deploy_velocity(string input_string)
    {
        mine_deploy_velocity?.Set_new_current_value(input_string);
    }
    public void Set_mine_seeking_distance(string input_string)
    {
        mine_seeking_distance?.Set_new_current_value(input_string);
    }
    public void Set_mine_seeking_velocity(string input_string)
    {
        mine_seeking_velocity?.Set_new_current_value(input_string);
    }

    public void Set_mine_explosion_damage(string input_string)
    {
        mine_explosion_damage?.Set_new_current_value(input_string);
    }
    public void Set_mine_explosion_damage_radius(string input_string)
    {
        mine_explosion_damage_radius?.Set_new_current_value(input_string);
    }
    public void Set_mine_explosion_impulse_power(string input_string)
    {
        mine_explosion_impulse_power?.Set_new_current_value(input_string);
    }
    public void Set_mine_explosion_impulse_radius(string input_string)
    {
        mine_explosion_impulse_radius?.Set_new_current_value(input_string);
    }

    /// <summary>
    /// Commits the seek-friendlies toggle. It shows the new state, then rebuilds the synced struct
    /// from a copy of its current value, so every other field keeps what the network master
    /// currently holds.
    /// </summary>
    public void OnToggle_is_seek_and_pursue_friendlies(bool input_bool)
    {
        // When the gate is closed the click is ignored entirely: neither the widget echo nor the
        // synced struct is touched.
        if (!Get_is_OnEndEdit_available()) return;
        Set_is_seek_and_pursue_friendlies(input_bool);
        // Every handler starts from Copy_Settings of the current synced struct. Changing only the
        // one field and writing the whole struct back leaves all other settings as they are synced
        // at that moment.
        Struct_Networked_ServerSettings_Weapon_MineDeployer_HE new_Struct_Networked_ServerSettings = Struct_Networked_ServerSettings_Weapon_MineDeployer_HE.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_HE());
        new_Struct_Networked_ServerSettings.is_seek_and_pursue_friendlies = input_bool;
        // Keeps the rule that seeking friendlies implies exploding on them, so turning seek on
        // forces explode on in both the struct and the toggle. For example, with seek off and
        // explode off, ticking seek sets both seek and explode to true and ticks the explode
        // toggle. Turning seek off leaves explode at its current value.
        if (new_Struct_Networked_ServerSettings.is_seek_and_pursue_friendlies)
        {
            new_Struct_Networked_ServerSettings.is_explode_when_colliding_with_friendlies = true;
            Set_is_explode_when_colliding_with_friendlies(new_Struct_Networked_ServerSettings.is_explode_when_colliding_with_friendlies);
        }
        // The write comes last, after the dependent flag is settled, so one struct carrying both
        // changes is sent.
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Set_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_HE(new_Struct_Networked_ServerSettings);
    }
    /// <summary>
    /// Unlike the other toggles, it does not echo input_bool first. The value shown is decided by
    /// the rule below and set afterwards.
    /// </summary>
    public void OnToggle_is_explode_when_colliding_with_friendlies(bool input_bool)
    {
        if (!Get_is_OnEndEdit_available()) return;
        Struct_Networked_ServerSettings_Weapon_MineDeployer_HE new_Struct_Networked_ServerSettings = Struct_Networked_ServerSettings_Weapon_MineDeployer_HE.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_HE());
        // The seek state is read from the synced struct, not from the seek toggle widget. While
        // seek is on, explode is pinned to true whatever was clicked. For example, with seek true,
        // unticking explode (input_bool false) keeps explode true and sets the toggle back to
        // ticked. With seek off, the click is taken as it is.
        if (new_Struct_Networked_ServerSettings.is_seek_and_pursue_friendlies) new_Struct_Networked_ServerSettings.is_explode_when_colliding_with_friendlies = true;
        else new_Struct_Networked_ServerSettings.is_explode_when_colliding_with_friendlies = input_bool;
        // Re-setting the widget from the struct makes the toggle match what is actually sent,
        // including the forced case.
        Set_is_explode_when_colliding_with_friendlies(new_Struct_Networked_ServerSettings.is_explode_when_colliding_with_friendlies);
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Set_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_HE(new_Struct_Networked_ServerSettings);
    }
    /// <summary>
    /// A plain toggle with no linked rule: echo the click, copy the struct, set one field and write
    /// it back.
    /// </summary>
    public void OnToggle_is_mine_ignoring_enemy_shield_generator_shields(bool input_bool)
    {
        if (!Get_is_OnEndEdit_available()) return;
        Set_is_mine_ignoring_enemy_shield_generator_shields(input_bool);
        Struct_Networked_ServerSettings_Weapon_MineDeployer_HE new_Struct_Networked_ServerSettings = Struct_Networked_ServerSettings_Weapon_MineDeployer_HE.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_HE());
        new_Struct_Networked_ServerSettings.is_mine_ignoring_enemy_shield_generator_shields = input_bool;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Set_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_HE(new_Struct_Networked_ServerSettings);
    }


    /// <summary>
    /// Runs as the text changes when the value-changed gate is open. It passes the text and the
    /// default setting to StaticMethods and puts the returned string back into the field, but sends
    /// nothing over the network; only OnEndEdit commits.
    /// </summary>
    public void OnValueChanged_mine_health(string _string)
    {
        if (!Get_is_OnValueChanged_available()) return;
        Set_mine_health(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_Weapon_MineDeployer_HE.mine_health));
    }
    /// <summary>
    /// Commit point for health. The text is turned into a number, with the default setting passed
    /// as reference, shown back as that number and stored in the synced struct's int field.
    /// </summary>
    public void OnEndEdit_mine_health(string _string)
    {
        if (!Get_is_OnEndEdit_available()) return;
        // Parsed as int because mine_health is an AdjustableGameSetting_Int. The seven
        // short-backed fields below parse into short instead.
        int new_value = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_Struct_Settings_Weapon_MineDeployer_HE.mine_health);
        // Writing the parsed number back makes the field show exactly what is sent, not the raw
        // text that was typed.
        Set_mine_health(new_value.ToString());
        Struct_Networked_ServerSettings_Weapon_MineDeployer_HE new_Struct_Networked_ServerSettings = Struct_Networked_ServerSettings_Weapon_MineDeployer_HE.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_HE());
        new_Struct_Networked_ServerSettings.mine_health = new_value;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Set_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_HE(new_Struct_Networked_ServerSettings);
    }

    /// <summary>
    /// Same two-stage pattern as health: OnValueChanged only reshapes the text, and OnEndEdit
    /// parses, echoes and commits.
    /// </summary>
    public void OnValueChanged_mine_time_before_activation(string _string)
    {
        if (!Get_is_OnValueChanged_available()) return;
        Set_mine_time_before_activation(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_Weapon_MineDeployer_HE.mine_time_before_activation));
    }
    public void OnEndEdit_mine_time_before_activation(string _string)
    {
        if (!Get_is_OnEndEdit_available()) return;
        // Parsed as short to match the networked field. The same default setting used by
        // OnValueChanged is passed here.
        short new_value = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_Struct_Settings_Weapon_MineDeployer_HE.mine_time_before_activation);
        Set_mine_time_before_activation(new_value.ToString());
        Struct_Networked_ServerSettings_Weapon_MineDeployer_HE new_Struct_Networked_ServerSettings = Struct_Networked_ServerSettings_Weapon_MineDeployer_HE.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_HE());
        new_Struct_Networked_ServerSettings.mine_time_before_activation = new_value;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Set_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_HE(new_Struct_Networked_ServerSettings);
    }

    public void OnValueChanged_mine_deploy_velocity(string _string)
    {
        if (!Get_is_OnValueChanged_available()) return;
        Set_mine_deploy_velocity(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_Weapon_MineDeployer_HE.mine_deploy_velocity));
    }
    public void OnEndEdit_mine_deploy_velocity(string _string)
    {
        if (!Get_is_OnEndEdit_available()) return;
        // Same parse, echo, copy and write-back order as the other short-backed fields.
        short new_value = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_Struct_Settings_Weapon_MineDeployer_HE.mine_deploy_velocity);
        Set_mine_deploy_velocity(new_value.ToString());
        Struct_Networked_ServerSettings_Weapon_MineDeployer_HE new_Struct_Networked_ServerSettings = Struct_Networked_ServerSettings_Weapon_MineDeployer_HE.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_HE());
        new_Struct_Networked_ServerSettings.mine_deploy_velocity = new_value;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Set_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_HE(new_Struct_Networked_ServerSettings);
    }

    public void OnValueChanged_mine_seeking_distance(string _string)
    {
        if (!Get_is_OnValueChanged_available()) return;
        Set_mine_seeking_distance(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_Weapon_MineDeployer_HE.mine_seeking_distance));
    }
    public void OnEndEdit_mine_seeking_distance(string _string)
    {
        if (!Get_is_OnEndEdit_available()) return;
        short new_value = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_Struct_Settings_Weapon_MineDeployer_HE.mine_seeking_distance);
        Set_mine_seeking_distance(new_value.ToString());
        Struct_Networked_ServerSettings_Weapon_MineDeployer_HE new_Struct_Networked_ServerSettings = Struct_Networked_ServerSettings_Weapon_MineDeployer_HE.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_HE());
        new_Struct_Networked_ServerSettings.mine_seeking_distance = new_value;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Set_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_HE(new_Struct_Networked_ServerSettings);
    }

    public void OnValueChanged_mine_seeking_velocity(string _string)
    {
        if (!Get_is_OnValueChanged_available()) return;
        Set_mine_seeking_velocity(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_Weapon_MineDeployer_HE.mine_seeking_velocity));
    }
    public void OnEndEdit_mine_seeking_velocity(string _string)
    {
        if (!Get_is_OnEndEdit_available()) return;
        short new_value = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_Struct_Settings_Weapon_MineDeployer_HE.mine_seeking_velocity);
        Set_mine_seeking_velocity(new_value.ToString());
        Struct_Networked_ServerSettings_Weapon_MineDeployer_HE new_Struct_Networked_ServerSettings = Struct_Networked_ServerSettings_Weapon_MineDeployer_HE.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_HE());
        new_Struct_Networked_ServerSettings.mine_seeking_velocity = new_value;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Set_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_HE(new_Struct_Networked_ServerSettings);
    }

    public void OnValueChanged_mine_explosion_damage(string _string)
    {
        if (!Get_is_OnValueChanged_available()) return;
        Set_mine_explosion_damage(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_Weapon_MineDeployer_HE.mine_explosion_damage));
    }
    public void OnEndEdit_mine_explosion_damage(string _string)
    {
        if (!Get_is_OnEndEdit_available()) return;
        // Damage follows the short path. The number shown after editing is the parsed short, not
        // the typed text.
        short new_value = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_Struct_Settings_Weapon_MineDeployer_HE.mine_explosion_damage);
        Set_mine_explosion_damage(new_value.ToString());
        Struct_Networked_ServerSettings_Weapon_MineDeployer_HE new_Struct_Networked_ServerSettings = Struct_Networked_ServerSettings_Weapon_MineDeployer_HE.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_HE());
        new_Struct_Networked_ServerSettings.mine_explosion_damage = new_value;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Set_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_HE(new_Struct_Networked_ServerSettings);
    }

    public void OnValueChanged_mine_explosion_damage_radius(string _string)
    {
        if (!Get_is_OnValueChanged_available()) return;
        Set_mine_explosion_damage_radius(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_Weapon_MineDeployer_HE.mine_explosion_damage_radius));
    }
    public void OnEndEdit_mine_explosion_damage_radius(string _string)
    {
        if (!Get_is_OnEndEdit_available()) return;
        short new_value = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_Struct_Settings_Weapon_MineDeployer_HE.mine_explosion_damage_radius);
        Set_mine_explosion_damage_radius(new_value.ToString());
        Struct_Networked_ServerSettings_Weapon_MineDeployer_HE new_Struct_Networked_ServerSettings = Struct_Networked_ServerSettings_Weapon_MineDeployer_HE.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_HE());
        new_Struct_Networked_ServerSettings.mine_explosion_damage_radius = new_value;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Set_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_HE(new_Struct_Networked_ServerSettings);
    }

    public void OnValueChanged_mine_explosion_impulse_power(string _string)
    {
        if (!Get_is_OnValueChanged_available()) return;
        Set_mine_explosion_impulse_power(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_Weapon_MineDeployer_HE.mine_explosion_impulse_power));
    }
    public void OnEndEdit_mine_explosion_impulse_power(string _string)
    {
        if (!Get_is_OnEndEdit_available()) return;
        // Parsed as int, like mine_health, because impulse power is an AdjustableGameSetting_Int.
        int new_value = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_Struct_Settings_Weapon_MineDeployer_HE.mine_explosion_impulse_power);
        Set_mine_explosion_impulse_power(new_value.ToString());
        Struct_Networked_ServerSettings_Weapon_MineDeployer_HE new_Struct_Networked_ServerSettings = Struct_Networked_ServerSettings_Weapon_MineDeployer_HE.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_HE());
        new_Struct_Networked_ServerSettings.mine_explosion_impulse_power = new_value;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Set_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_HE(new_Struct_Networked_ServerSettings);
    }

    public void OnValueChanged_mine_explosion_impulse_radius(string _string)
    {
        if (!Get_is_OnValueChanged_available()) return;
        Set_mine_explosion_impulse_radius(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_Weapon_MineDeployer_HE.mine_explosion_impulse_radius));
    }
    public void OnEndEdit_mine_explosion_impulse_radius(string _string)
    {
        if (!Get_is_OnEndEdit_available()) return;
        // The last field uses the same order. A new setting following this pattern needs a struct
        // field, a widget, a Set_ helper, both handlers, a wiring line and an update line.
        short new_value = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_Struct_Settings_Weapon_MineDeployer_HE.mine_explosion_impulse_radius);
        Set_mine_explosion_impulse_radius(new_value.ToString());
        Struct_Networked_ServerSettings_Weapon_MineDeployer_HE new_Struct_Networked_ServerSettings = Struct_Networked_ServerSettings_Weapon_MineDeployer_HE.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_HE());
        new_Struct_Networked_ServerSettings.mine_explosion_impulse_radius = new_value;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Set_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_HE(new_Struct_Networked_ServerSettings);
    }
}
