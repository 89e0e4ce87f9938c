/*
 * Drives the lobby panel for the ION mine deployer's weapon-specific settings: it binds three
 * toggles and seven numeric input fields to default values, and turns user edits into updates of
 * the networked server settings struct. On Awake it loads the defaults and hands the weapon type
 * and base settings to the base class before wiring the widgets. Each commit handler copies the
 * currently synced struct, changes the fields it owns, and writes the whole struct back, so other
 * fields keep their synced values. Server settings flow the other way through
 * updateMultiplayerLobbyUI_Weapon_MineDeployer_ION, which only refreshes the widgets.
 */
using UnityEngine;
using UnityEngine.UI;

public class MultiplayerLobbyUI_Weapon_MineDeployer_ION : MultiplayerLobbyUI_Weapon
{
    /// <summary>
    /// Filled once in Awake and then only read. The widgets get their defaults from it, and the
    /// StaticMethods input helpers receive it along with the typed text.
    /// </summary>
    Struct_Settings_Weapon_MineDeployer_ION default_Struct_Settings_Weapon_MineDeployer_ION;

    /////////////////////////////
    //WEAPON SPECIFIC SETTINGS/////
	///////////////////////////

    [Header("WEAPON SPECIFIC SETTINGS")]
    [SerializeField] MultiplayerLobby_Setting_Toggle is_seek_and_pursue_friendlies;
    /// <summary>
    /// Like every widget field here, this one may be left unassigned in the inspector. Every use
    /// goes through ?., so a null widget is skipped instead of throwing.
    /// </summary>
    [SerializeField] MultiplayerLobby_Setting_Toggle is_explode_when_colliding_with_friendlies;
    [SerializeField] MultiplayerLobby_Setting_Toggle is_mine_ignoring_enemy_shield_generator_shields;

    /// <summary>
    /// mine_health is the only int setting and the rest are short, which is why its end-edit
    /// handler holds the parsed number as an int.
    /// </summary>
    [SerializeField] MultiplayerLobby_Setting_InputField mine_health;

    [SerializeField] MultiplayerLobby_Setting_InputField mine_time_before_activation;
    [SerializeField] MultiplayerLobby_Setting_InputField mine_deploy_velocity;

    [SerializeField] MultiplayerLobby_Setting_InputField mine_seeking_distance;
    [SerializeField] MultiplayerLobby_Setting_InputField mine_seeking_velocity;

    [SerializeField] MultiplayerLobby_Setting_InputField mine_ION_explosion_damage;
    [SerializeField] MultiplayerLobby_Setting_InputField mine_ION_explosion_damage_radius;

    /////////////////////////////
    //END OF WEAPON SPECIFIC SETTINGS/////
	///////////////////////////


    /////////////////////////////
    //AWAKE START/////
	///////////////////////////

    void Awake()
    {
        // This must run before the two calls below, since both read the defaults. The struct is a
        // value type, so this field holds a copy, and changing it would not alter
        // GameSettingsManager's default settings.
        default_Struct_Settings_Weapon_MineDeployer_ION = GameSettingsManager.defaultGameSettings.getGameSettings().weapon_MineDeployer_ION;
        // Gives the base class the weapon type and the base part of the defaults before the shared
        // widgets are set up in the next call.
        Set_Weapon_Type_and_default_struct_Weapon_BaseSettings(Enum_Weapon_Type.MineDeployer_ION, default_Struct_Settings_Weapon_MineDeployer_ION.baseSettings);
        Set_default_setting_values_AND_set_listeners_to_settings();
    }

    /// <summary>
    /// Has no override keyword, so it hides rather than overrides the base method of the same name
    /// and is reached by the direct call in Awake. It runs the base setup for the shared widgets
    /// first, then binds each weapon-specific widget to its default, its handlers and a
    /// StringSettings label key.
    /// </summary>
    void Set_default_setting_values_AND_set_listeners_to_settings()
    {
        base.Set_default_setting_values_AND_set_listeners_to_settings();

        // Each toggle takes a default bool and one change handler. Each input field below takes
        // its default setting plus separate value-changed and end-edit handlers.
        is_seek_and_pursue_friendlies?.Set_default_value_and_listeners(default_Struct_Settings_Weapon_MineDeployer_ION.is_seek_and_pursue_friendlies, OnToggle_is_seek_and_pursue_friendlies, StringSettings.MULTIPLAYERLOBBY_ADVANCED_WEAPON_SETTINGS_BASE_IS_TARGET_TEAMMATES);
        is_explode_when_colliding_with_friendlies?.Set_default_value_and_listeners(default_Struct_Settings_Weapon_MineDeployer_ION.is_explode_when_colliding_with_friendlies, OnToggle_is_explode_when_colliding_with_friendlies, StringSettings.MULTIPLAYERLOBBY_ADVANCED_WEAPON_SETTINGS_BASE_IS_ACTIVATE_ON_TEAMMATES);
        is_mine_ignoring_enemy_shield_generator_shields?.Set_default_value_and_listeners(default_Struct_Settings_Weapon_MineDeployer_ION.is_mine_ignoring_enemy_shield_generator_shields, OnToggle_is_mine_ignoring_enemy_shield_generator_shields, StringSettings.MULTIPLAYERLOBBY_ADVANCED_WEAPON_SETTINGS_BASE_IS_IGNORE_ENEMY_SHIELDS);

        mine_health?.Set_default_value_and_listeners(default_Struct_Settings_Weapon_MineDeployer_ION.mine_health, OnValueChanged_mine_health, OnEndEdit_mine_health, StringSettings.MULTIPLAYERLOBBY_ADVANCED_WEAPON_SETTINGS_BASE_HEALTH);

        mine_time_before_activation?.Set_default_value_and_listeners(default_Struct_Settings_Weapon_MineDeployer_ION.mine_time_before_activation, OnValueChanged_mine_time_before_activation, OnEndEdit_mine_time_before_activation, StringSettings.MULTIPLAYERLOBBY_ADVANCED_WEAPON_SETTINGS_BASE_ACTIVATION_TIME);
        mine_deploy_velocity?.Set_default_value_and_listeners(default_Struct_Settings_Weapon_MineDeployer_ION.mine_deploy_velocity, OnValueChanged_mine_deploy_velocity, OnEndEdit_mine_deploy_velocity, StringSettings.MULTIPLAYERLOBBY_ADVANCED_WEAPON_SETTINGS_BASE_VELOCITY);

        mine_seeking_distance?.Set_default_value_and_listeners(default_Struct_Settings_Weapon_MineDeployer_ION.mine_seeking_distance, OnValueChanged_mine_seeking_distance, OnEndEdit_mine_seeking_distance, StringSettings.MULTIPLAYERLOBBY_ADVANCED_WEAPON_SETTINGS_BASE_TARGETING_DISTANCE);
        mine_seeking_velocity?.Set_default_value_and_listeners(default_Struct_Settings_Weapon_MineDeployer_ION.mine_seeking_velocity, OnValueChanged_mine_seeking_velocity, OnEndEdit_mine_seeking_velocity, StringSettings.MULTIPLAYERLOBBY_ADVANCED_WEAPON_SETTINGS_BASE_TARGETING_VELOCITY);

        mine_ION_explosion_damage?.Set_default_value_and_listeners(default_Struct_Settings_Weapon_MineDeployer_ION.mine_ION_explosion_damage, OnValueChanged_mine_ION_explosion_damage, OnEndEdit_mine_ION_explosion_damage, StringSettings.MULTIPLAYERLOBBY_ADVANCED_WEAPON_SETTINGS_BASE_DAMAGE);
        mine_ION_explosion_damage_radius?.Set_default_value_and_listeners(default_Struct_Settings_Weapon_MineDeployer_ION.mine_ION_explosion_damage_radius, OnValueChanged_mine_ION_explosion_damage_radius, OnEndEdit_mine_ION_explosion_damage_radius, StringSettings.MULTIPLAYERLOBBY_ADVANCED_WEAPON_SETTINGS_BASE_DAMAGE_RADIUS);
    }

    /// <summary>
    /// Called with settings that came from the server. It only refreshes the widgets and never
    /// writes the synced struct itself. Numbers are converted with ToString because the input-field
    /// setters take text, so a mine_health of 500 is shown as "500".
    /// </summary>
    public void updateMultiplayerLobbyUI_Weapon_MineDeployer_ION(Struct_Networked_ServerSettings_Weapon_MineDeployer_ION struct_Networked_ServerSettings_Weapon_MineDeployer_ION)
    {
        // The base-weapon part of the received settings goes to the base class's refresh.
        updateMultiplayerLobbyUI_Weapon(struct_Networked_ServerSettings_Weapon_MineDeployer_ION.baseSettings);

        Set_is_seek_and_pursue_friendlies(struct_Networked_ServerSettings_Weapon_MineDeployer_ION.is_seek_and_pursue_friendlies);
        Set_is_explode_when_colliding_with_friendlies(struct_Networked_ServerSettings_Weapon_MineDeployer_ION.is_explode_when_colliding_with_friendlies);
        Set_is_mine_ignoring_enemy_shield_generator_shields(struct_Networked_ServerSettings_Weapon_MineDeployer_ION.is_mine_ignoring_enemy_shield_generator_shields);

        Set_mine_health(struct_Networked_ServerSettings_Weapon_MineDeployer_ION.mine_health.ToString());
        Set_mine_time_before_activation(struct_Networked_ServerSettings_Weapon_MineDeployer_ION.mine_time_before_activation.ToString());
        Set_mine_deploy_velocity(struct_Networked_ServerSettings_Weapon_MineDeployer_ION.mine_deploy_velocity.ToString());
        Set_mine_seeking_distance(struct_Networked_ServerSettings_Weapon_MineDeployer_ION.mine_seeking_distance.ToString());
        Set_mine_seeking_velocity(struct_Networked_ServerSettings_Weapon_MineDeployer_ION.mine_seeking_velocity.ToString());
        Set_mine_ION_explosion_damage(struct_Networked_ServerSettings_Weapon_MineDeployer_ION.mine_ION_explosion_damage.ToString());
        Set_mine_ION_explosion_damage_radius(struct_Networked_ServerSettings_Weapon_MineDeployer_ION.mine_ION_explosion_damage_radius.ToString());
    }

    /////////////////////////////
    //END OF AWAKE START/////
	///////////////////////////

    #region
    public void Set_is_seek_and_pursue_friendlies(bool input_bool)
    {
        // Each Set_ method only changes what its widget shows, and does nothing when the widget is
        // unassigned. None of them touch the synced server settings.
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
    public void Set_mine_ION_explosion_damage(string input_string)
    {
        mine_ION_explosion_damage?.Set_new_current_value(input_string);
    }
    public void Set_mine_ION_explosion_damage_radius(string input_string)
    {
        mine_ION_explosion_damage_radius?.Set_new_current_value(input_string);
    }
    #endregion


    /////////////////////////////
    //ON TOGGLES/////
	///////////////////////////

    public void OnToggle_is_seek_and_pursue_friendlies(bool input_bool)
    {
        // The toggle handlers check the same end-edit availability flag as the input-field commit
        // handlers. When the base class reports it unavailable, the toggle change is neither
        // stored nor sent.
        if (Get_is_OnEndEdit_available() == false) { return; }

        //set server setting
        Set_is_seek_and_pursue_friendlies(input_bool);
        // Read-modify-write: copy the struct held in the synced variable, so that when it is
        // written back only the fields changed below differ.
        Struct_Networked_ServerSettings_Weapon_MineDeployer_ION newSettings = Struct_Networked_ServerSettings_Weapon_MineDeployer_ION.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_ION());
        newSettings.is_seek_and_pursue_friendlies = input_bool;

        //if seek and pursue friendlies, explode when colliding with friendlies is also true
        if (newSettings.is_seek_and_pursue_friendlies)
        {
            // Keeps the rule that seeking friendlies implies exploding on them, by forcing explode
            // on in both the struct and its toggle. Turning seek off leaves explode untouched; for
            // example, seek false with explode true stays explode true.
            newSettings.is_explode_when_colliding_with_friendlies = true;
            Set_is_explode_when_colliding_with_friendlies(newSettings.is_explode_when_colliding_with_friendlies);
        }

        // Both flags are published together because the whole struct is replaced in one call.
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Set_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_ION(newSettings);
    }
    public void OnToggle_is_explode_when_colliding_with_friendlies(bool input_bool)
    {
        if (Get_is_OnEndEdit_available() == false) { return; }

        //set server setting
        Struct_Networked_ServerSettings_Weapon_MineDeployer_ION newSettings = Struct_Networked_ServerSettings_Weapon_MineDeployer_ION.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_ION());
        // Reads the synced seek flag, not its widget. While seek is on, the requested value is
        // ignored and explode stays true, so unticking explode with seek on sets the toggle back
        // to ticked.
        if (newSettings.is_seek_and_pursue_friendlies)
        {
            newSettings.is_explode_when_colliding_with_friendlies = true;
        }
        else
        {
            newSettings.is_explode_when_colliding_with_friendlies = input_bool;
        }
        // The widget is set from the resolved value rather than input_bool, so a refused change
        // appears undone.
        Set_is_explode_when_colliding_with_friendlies(newSettings.is_explode_when_colliding_with_friendlies);

        GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Set_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_ION(newSettings);
    }
    public void OnToggle_is_mine_ignoring_enemy_shield_generator_shields(bool input_bool)
    {
        if (Get_is_OnEndEdit_available() == false) { return; }

        //set server setting
        Set_is_mine_ignoring_enemy_shield_generator_shields(input_bool);
        // This flag has no link to the other two, so the input is stored exactly as given.
        Struct_Networked_ServerSettings_Weapon_MineDeployer_ION newSettings = Struct_Networked_ServerSettings_Weapon_MineDeployer_ION.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_ION());
        newSettings.is_mine_ignoring_enemy_shield_generator_shields = input_bool;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Set_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_ION(newSettings);
    }
    /////////////////////////////
    //ON TOGGLES/////
	///////////////////////////

    /////////////////////////////
    //ON VALUE CHANGED/////
	///////////////////////////

    #region
    public void OnValueChanged_mine_health(string _string)
    {
        // Runs on each change to the text while editing. The text and the default setting go to
        // StaticMethods.AdjustableGameSetting_OnValueChanged, and the returned text replaces what
        // the field shows. Nothing is sent to the server until end-edit.
        if (Get_is_OnValueChanged_available() == false) { return; }

        Set_mine_health(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_Weapon_MineDeployer_ION.mine_health));
    }

    public void OnValueChanged_mine_time_before_activation(string _string)
    {
        if (Get_is_OnValueChanged_available() == false) { return; }

        Set_mine_time_before_activation(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_Weapon_MineDeployer_ION.mine_time_before_activation));
    }

    public void OnValueChanged_mine_deploy_velocity(string _string)
    {
        if (Get_is_OnValueChanged_available() == false) { return; }

        Set_mine_deploy_velocity(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_Weapon_MineDeployer_ION.mine_deploy_velocity));
    }
    public void OnValueChanged_mine_seeking_distance(string _string)
    {
        if (Get_is_OnValueChanged_available() == false) { return; }

        Set_mine_seeking_distance(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_Weapon_MineDeployer_ION.mine_seeking_distance));
    }
    public void OnValueChanged_mine_seeking_velocity(string _string)
    {
        if (Get_is_OnValueChanged_available() == false) { return; }

        Set_mine_seeking_velocity(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_Weapon_MineDeployer_ION.mine_seeking_velocity));
    }
    public void OnValueChanged_mine_ION_explosion_damage(string _string)
    {
        if (Get_is_OnValueChanged_available() == false) { return; }

        Set_mine_ION_explosion_damage(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_Weapon_MineDeployer_ION.mine_ION_explosion_damage));
    }
    public void OnValueChanged_mine_ION_explosion_damage_radius(string _string)
    {
        if (Get_is_OnValueChanged_available() == false) { return; }

        Set_mine_ION_explosion_damage_radius(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_Weapon_MineDeployer_ION.mine_ION_explosion_damage_radius));
    }
    #endregion
    /////////////////////////////
    //END OF ON VALUE CHANGED/////
	///////////////////////////

    /////////////////////////////
    //ON END EDIT/////
	///////////////////////////

    #region
    public void OnEndEdit_mine_health(string _string)
    {
        if (Get_is_OnEndEdit_available() == false) { return; }

        // Converts the final text to a number with the default setting's help, then writes that
        // number back as text so the field shows exactly what gets sent. The int type matches the
        // int mine_health field of the networked struct.
        int _number = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_Struct_Settings_Weapon_MineDeployer_ION.mine_health);
        Set_mine_health(_number.ToString());

        //send to set server setting
        Struct_Networked_ServerSettings_Weapon_MineDeployer_ION newSettings = Struct_Networked_ServerSettings_Weapon_MineDeployer_ION.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_ION());
        newSettings.mine_health = _number;
        // Writing the copy back replaces the whole synced struct at once; only mine_health differs
        // from what was read.
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Set_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_ION(newSettings);
    }

    public void OnEndEdit_mine_time_before_activation(string _string)
    {
        if (Get_is_OnEndEdit_available() == false) { return; }

        // Same parse, show, copy and write steps as mine_health, but using short to match the
        // short fields of the networked struct.
        short _number = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_Struct_Settings_Weapon_MineDeployer_ION.mine_time_before_activation);
        Set_mine_time_before_activation(_number.ToString());


        //send to set server setting
        Struct_Networked_ServerSettings_Weapon_MineDeployer_ION newSettings = Struct_Networked_ServerSettings_Weapon_MineDeployer_ION.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_ION());
        newSettings.mine_time_before_activation = _number;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Set_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_ION(newSettings);
    }

    public void OnEndEdit_mine_deploy_velocity(string _string)
    {
        if (Get_is_OnEndEdit_available() == false) { return; }

        short _number = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_Struct_Settings_Weapon_MineDeployer_ION.mine_deploy_velocity);
        Set_mine_deploy_velocity(_number.ToString());


        //send to set server setting
        Struct_Networked_ServerSettings_Weapon_MineDeployer_ION newSettings = Struct_Networked_ServerSettings_Weapon_MineDeployer_ION.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_ION());
        newSettings.mine_deploy_velocity = _number;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Set_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_ION(newSettings);
    }

    public void OnEndEdit_mine_seeking_distance(string _string)
    {
        if (Get_is_OnEndEdit_available() == false) { return; }

        short _number = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_Struct_Settings_Weapon_MineDeployer_ION.mine_seeking_distance);
        Set_mine_seeking_distance(_number.ToString());


        //send to set server setting
        Struct_Networked_ServerSettings_Weapon_MineDeployer_ION newSettings = Struct_Networked_ServerSettings_Weapon_MineDeployer_ION.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_ION());
        newSettings.mine_seeking_distance = _number;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Set_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_ION(newSettings);
    }
    public void OnEndEdit_mine_seeking_velocity(string _string)
    {
        if (Get_is_OnEndEdit_available() == false) { return; }

        short _number = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_Struct_Settings_Weapon_MineDeployer_ION.mine_seeking_velocity);
        Set_mine_seeking_velocity(_number.ToString());


        //send to set server setting
        Struct_Networked_ServerSettings_Weapon_MineDeployer_ION newSettings = Struct_Networked_ServerSettings_Weapon_MineDeployer_ION.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_ION());
        newSettings.mine_seeking_velocity = _number;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Set_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_ION(newSettings);
    }
    public void OnEndEdit_mine_ION_explosion_damage(string _string)
    {
        if (Get_is_OnEndEdit_available() == false) { return; }

        short _number = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_Struct_Settings_Weapon_MineDeployer_ION.mine_ION_explosion_damage);
        Set_mine_ION_explosion_damage(_number.ToString());


        //send to set server setting
        Struct_Networked_ServerSettings_Weapon_MineDeployer_ION newSettings = Struct_Networked_ServerSettings_Weapon_MineDeployer_ION.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_ION());
        newSettings.mine_ION_explosion_damage = _number;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Set_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_ION(newSettings);
    }
    public void OnEndEdit_mine_ION_explosion_damage_radius(string _string)
    {
        if (Get_is_OnEndEdit_available() == false) { return; }

        // As in each end-edit handler, the display is updated with the parsed number before the
        // changed copy of the synced struct is written.
        short _number = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_Struct_Settings_Weapon_MineDeployer_ION.mine_ION_explosion_damage_radius);
        Set_mine_ION_explosion_damage_radius(_number.ToString());


        //send to set server setting
        Struct_Networked_ServerSettings_Weapon_MineDeployer_ION newSettings = Struct_Networked_ServerSettings_Weapon_MineDeployer_ION.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_ION());
        newSettings.mine_ION_explosion_damage_radius = _number;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Set_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_ION(newSettings);
    }
    #endregion
    /////////////////////////////
    //END OF ON END EDIT/////
	///////////////////////////

}
