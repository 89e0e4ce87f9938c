using UnityEngine;

/// <summary>
/// Lobby panel for the black hole bomb. It adds five extra input fields to the shared weapon
/// settings and pushes every edit into the networked server settings.
/// </summary>
public class MultiplayerLobbyUI_Weapon_BlackHoleBomb : MultiplayerLobbyUI_Weapon
{
    // Default Game Settings.
    private Struct_Settings_Weapon_BlackHoleBomb default_Struct_Settings_Weapon_BlackHoleBomb;

    // WEAPON SPECIFIC SETTINGS.
    [Header("WEAPON SPECIFIC SETTINGS")]
    [SerializeField] MultiplayerLobby_Setting_InputField projectile_time_before_exploding_into_black_hole;
    /// <summary>
    /// Each field may be left unassigned in the inspector; every use goes through ?. so a missing
    /// field is skipped instead of throwing.
    /// </summary>
    [SerializeField] MultiplayerLobby_Setting_InputField blackHole_duration;
    [SerializeField] MultiplayerLobby_Setting_InputField blackHole_damage_radius;
    [SerializeField] MultiplayerLobby_Setting_InputField blackHole_pull_power;
    [SerializeField] MultiplayerLobby_Setting_InputField blackHole_pull_radius;




    /// <summary>
    /// Order matters here: the weapon type and base defaults must be set before the listeners are
    /// attached, because the base setup relies on them.
    /// </summary>
    private void Awake()
    {
        // Load default settings.
        default_Struct_Settings_Weapon_BlackHoleBomb = GameSettingsManager.defaultGameSettings.getGameSettings().weapon_BlackHoleBomb;

        // Call this to set a appriopriate values in the shared script Multiplayerlobby_Setting_Weapon.
        // also do disabling and enabling the correct fields.
        Set_Weapon_Type_and_default_struct_Weapon_BaseSettings(Enum_Weapon_Type.Black_Hole_Bomb, default_Struct_Settings_Weapon_BlackHoleBomb.baseSettings);
        // After Set_Weapon_Type_and_default_struct_Weapon_BaseSettings() 
        Set_default_setting_values_AND_set_listeners_to_settings();
    }

    /// <summary>
    /// If you have different settings to show/work_on. Add more fields here. 
    /// And then set/do default values and set on___Changed listeners in this function.
    /// </summary>
    private void Set_default_setting_values_AND_set_listeners_to_settings()
    {
        // Important call the parent function as well to also set default values/add default listeners for the inherited fields.
        base.Set_default_setting_values_AND_set_listeners_to_settings();

        // Do same for the new variables for this weapon as for the inherited ones above. 
        // Set default and set onChanged listeners.
        projectile_time_before_exploding_into_black_hole?.Set_default_value_and_listeners(default_Struct_Settings_Weapon_BlackHoleBomb.projectile_time_before_exploding_into_black_hole, OnValueChanged_projectile_time_before_exploding_into_black_hole, OnEndEdit_projectile_time_before_exploding_into_black_hole, StringSettings.MULTIPLAYERLOBBY_ADVANCED_WEAPON_SETTINGS_BASE_ACTIVATION_TIME);
        // Each field gets its default, its live and end-edit handlers and a localization key. The
        // activation-time, duration and other keys are shared base keys, not keys specific to this
        // bomb.
        blackHole_duration?.Set_default_value_and_listeners(default_Struct_Settings_Weapon_BlackHoleBomb.blackHole_duration, OnValueChanged_blackHole_duration, OnEndEdit_blackHole_duration, StringSettings.MULTIPLAYERLOBBY_ADVANCED_WEAPON_SETTINGS_BASE_DURATION);
        blackHole_damage_radius?.Set_default_value_and_listeners(default_Struct_Settings_Weapon_BlackHoleBomb.blackHole_damage_radius, OnValueChanged_blackHole_damage_radius, OnEndEdit_blackHole_damage_radius, StringSettings.MULTIPLAYERLOBBY_ADVANCED_WEAPON_SETTINGS_BASE_DAMAGE_RADIUS);
        blackHole_pull_power?.Set_default_value_and_listeners(default_Struct_Settings_Weapon_BlackHoleBomb.blackHole_pull_power, OnValueChanged_blackHole_pull_power, OnEndEdit_blackHole_pull_power, StringSettings.MULTIPLAYERLOBBY_ADVANCED_WEAPON_SETTINGS_BASE_PULL_POWER);
        blackHole_pull_radius?.Set_default_value_and_listeners(default_Struct_Settings_Weapon_BlackHoleBomb.blackHole_pull_radius, OnValueChanged_blackHole_pull_radius, OnEndEdit_blackHole_pull_radius, StringSettings.MULTIPLAYERLOBBY_ADVANCED_WEAPON_SETTINGS_BASE_PULL_RADIUS);
    }

    /// <summary>
    /// When we create the UI we need to update it with our Struct_Networked_ServerSettings_Weapon_BlackHoleBomb.
    /// So that it reflects the server settings. 
    /// </summary>
    /// <param name="struct_Networked_ServerSettings_Weapon_BlackHoleBomb"></param>
    public void updateMultiplayerLobbyUI_Weapon_BlackHoleBomb(Struct_Networked_ServerSettings_Weapon_BlackHoleBomb struct_Networked_ServerSettings_Weapon_BlackHoleBomb)
    {
        // Update UI for setting fields the main Multiplayerlobby_Setting_Weapon script.
        updateMultiplayerLobbyUI_Weapon(struct_Networked_ServerSettings_Weapon_BlackHoleBomb.baseSettings);

        // Set new GUI values. 
        Set_projectile_time_before_exploding_into_black_hole(struct_Networked_ServerSettings_Weapon_BlackHoleBomb.projectile_time_before_exploding_into_black_hole.ToString());
        // Server values are pushed as strings through the same setters the input fields use, so
        // the shown text always matches the synced settings.
        Set_blackHole_duration(struct_Networked_ServerSettings_Weapon_BlackHoleBomb.blackHole_duration.ToString());
        Set_blackHole_damage_radius(struct_Networked_ServerSettings_Weapon_BlackHoleBomb.blackHole_damage_radius.ToString());
        Set_blackHole_pull_power(struct_Networked_ServerSettings_Weapon_BlackHoleBomb.blackHole_pull_power.ToString());
        Set_blackHole_pull_radius(struct_Networked_ServerSettings_Weapon_BlackHoleBomb.blackHole_pull_radius.ToString());
    }



    /// <summary>
    /// Set new string input and also set the corresponding inputField.
    /// </summary>
    /// <param name="input_string"></param>
    public void Set_projectile_time_before_exploding_into_black_hole(string input_string) { projectile_time_before_exploding_into_black_hole?.Set_new_current_value(input_string); }
    /// <summary>
    /// These setters only update the input field's current value; they do not write to the server.
    /// Only the OnEndEdit handlers do that.
    /// </summary>
    public void Set_blackHole_duration(string input_string) { blackHole_duration?.Set_new_current_value(input_string); }
    public void Set_blackHole_damage_radius(string input_string) { blackHole_damage_radius?.Set_new_current_value(input_string); }
    public void Set_blackHole_pull_power(string input_string) { blackHole_pull_power?.Set_new_current_value(input_string); }
    public void Set_blackHole_pull_radius(string input_string) { blackHole_pull_radius?.Set_new_current_value(input_string); }


    /* #################################################################################################
     * #################################################################################################
     * The code between here and the ### is duplicate for all settings of this script.
     * #################################################################################################
    */

    /* #################################################################################################
     * Make a onValueChanged function for each instance field in current script.
     * #################################################################################################
    */
    public void OnValueChanged_projectile_time_before_exploding_into_black_hole(string _string) { if (!Get_is_OnValueChanged_available()) return; Set_projectile_time_before_exploding_into_black_hole(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_Weapon_BlackHoleBomb.projectile_time_before_exploding_into_black_hole)); }
    /// <summary>
    /// Called when editing ends on the activation-time field. The text is parsed against the
    /// default setting, the field is rewritten with the parsed number, and the new value is then
    /// sent to the server struct.
    /// </summary>
    public void OnEndEdit_projectile_time_before_exploding_into_black_hole(string _string)
    {
        // Skipped while end-edit handling is turned off, for example while the UI is being filled
        // from the server settings.
        if (!Get_is_OnEndEdit_available())
            return;

        AdjustableGameSetting_Float defaultValue = default_Struct_Settings_Weapon_BlackHoleBomb.projectile_time_before_exploding_into_black_hole; // The default value from standard inputfield.
        // The default's range and fallback decide the parsed number; for example, with the range 1
        // to 20, a typed 25 would be brought back inside that range if the helper clamps to it.
        float new_value = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, defaultValue);
        Set_projectile_time_before_exploding_into_black_hole(new_value.ToString());

        // The current synced struct is copied and only this one field is changed, so settings
        // other players set in the meantime are kept and the SyncVar gets a whole new value.
        Struct_Networked_ServerSettings_Weapon_BlackHoleBomb bas = Struct_Networked_ServerSettings_Weapon_BlackHoleBomb.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_BlackHoleBomb());
        bas.projectile_time_before_exploding_into_black_hole = new_value;
        // Update server settings syncvars. This will also update all other players GUI and settings over network when needed.
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Set_syncVar_Struct_Networked_ServerSettings_Weapon_BlackHoleBomb(bas);
    }

    /// <summary>
    /// Live edits are only filtered against the default setting and written back to the field;
    /// nothing is sent over the network until OnEndEdit.
    /// </summary>
    public void OnValueChanged_blackHole_duration(string _string) { if (!Get_is_OnValueChanged_available()) return; Set_blackHole_duration(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_Weapon_BlackHoleBomb.blackHole_duration)); }
    public void OnEndEdit_blackHole_duration(string _string)
    {
        if (!Get_is_OnEndEdit_available())
            return;

        AdjustableGameSetting_Short defaultValue = default_Struct_Settings_Weapon_BlackHoleBomb.blackHole_duration; // The default value from standard inputfield.
        // Duration is held as a short, within 5 to 60 by default, so it is parsed as a whole
        // number, not as a float.
        short new_value = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, defaultValue);
        Set_blackHole_duration(new_value.ToString());

        // Copy, change one field, then set: assigning a new struct is what makes the SyncVar
        // change visible to Mirror.
        Struct_Networked_ServerSettings_Weapon_BlackHoleBomb bas = Struct_Networked_ServerSettings_Weapon_BlackHoleBomb.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_BlackHoleBomb());
        bas.blackHole_duration = new_value;
        // Update server settings syncvars. This will also update all other players GUI and settings over network when needed.
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Set_syncVar_Struct_Networked_ServerSettings_Weapon_BlackHoleBomb(bas);
    }

    /// <summary>
    /// Same pattern as the other fields: the live edit only filters the text.
    /// </summary>
    public void OnValueChanged_blackHole_damage_radius(string _string) { if (!Get_is_OnValueChanged_available()) return; Set_blackHole_damage_radius(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_Weapon_BlackHoleBomb.blackHole_damage_radius)); }
    public void OnEndEdit_blackHole_damage_radius(string _string)
    {
        if (!Get_is_OnEndEdit_available())
            return;

        AdjustableGameSetting_Short defaultValue = default_Struct_Settings_Weapon_BlackHoleBomb.blackHole_damage_radius; // The default value from standard inputfield.
        // Damage radius is parsed as a short against its default range of 2 to 50.
        short new_value = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, defaultValue);
        Set_blackHole_damage_radius(new_value.ToString());

        Struct_Networked_ServerSettings_Weapon_BlackHoleBomb bas = Struct_Networked_ServerSettings_Weapon_BlackHoleBomb.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_BlackHoleBomb());
        bas.blackHole_damage_radius = new_value;
        // Update server settings syncvars. This will also update all other players GUI and settings over network when needed.
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Set_syncVar_Struct_Networked_ServerSettings_Weapon_BlackHoleBomb(bas);
    }

    /// <summary>
    /// Live edit of pull power; the text is only filtered here.
    /// </summary>
    public void OnValueChanged_blackHole_pull_power(string _string) { if (!Get_is_OnValueChanged_available()) return; Set_blackHole_pull_power(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_Weapon_BlackHoleBomb.blackHole_pull_power)); }
    public void OnEndEdit_blackHole_pull_power(string _string)
    {
        if (!Get_is_OnEndEdit_available())
            return;

        AdjustableGameSetting_Short defaultValue = default_Struct_Settings_Weapon_BlackHoleBomb.blackHole_pull_power; // The default value from standard inputfield.
        // Pull power is parsed as a short against its default range of 1 to 2000.
        short new_value = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, defaultValue);
        Set_blackHole_pull_power(new_value.ToString());

        Struct_Networked_ServerSettings_Weapon_BlackHoleBomb bas = Struct_Networked_ServerSettings_Weapon_BlackHoleBomb.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_BlackHoleBomb());
        bas.blackHole_pull_power = new_value;
        // Update server settings syncvars. This will also update all other players GUI and settings over network when needed.
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Set_syncVar_Struct_Networked_ServerSettings_Weapon_BlackHoleBomb(bas);
    }

    /// <summary>
    /// Live edit of pull radius; nothing is synced until the edit ends.
    /// </summary>
    public void OnValueChanged_blackHole_pull_radius(string _string) { if (!Get_is_OnValueChanged_available()) return; Set_blackHole_pull_radius(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_Weapon_BlackHoleBomb.blackHole_pull_radius)); }
    public void OnEndEdit_blackHole_pull_radius(string _string)
    {
        if (!Get_is_OnEndEdit_available())
            return;

        AdjustableGameSetting_Short defaultValue = default_Struct_Settings_Weapon_BlackHoleBomb.blackHole_pull_radius; // The default value from standard inputfield.
        // Pull radius is parsed as a short against its default range of 10 to 400.
        short new_value = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, defaultValue);
        Set_blackHole_pull_radius(new_value.ToString());

        Struct_Networked_ServerSettings_Weapon_BlackHoleBomb bas = Struct_Networked_ServerSettings_Weapon_BlackHoleBomb.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_BlackHoleBomb());
        bas.blackHole_pull_radius = new_value;
        // Update server settings syncvars. This will also update all other players GUI and settings over network when needed.
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Set_syncVar_Struct_Networked_ServerSettings_Weapon_BlackHoleBomb(bas);
    }
    /* #################################################################################################
     * #################################################################################################
     * End.
     * #################################################################################################
    */
}
