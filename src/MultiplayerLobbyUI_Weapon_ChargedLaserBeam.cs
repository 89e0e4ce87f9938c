using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Lobby panel for the charged laser beam: adds beam damage and max beam length fields to the
/// shared weapon settings, and writes edits into the networked settings struct.
/// </summary>
public class MultiplayerLobbyUI_Weapon_ChargedLaserBeam : MultiplayerLobbyUI_Weapon
{
    /// <summary>
    /// Defaults read once in Awake; they serve as the fallback and range source when parsing what
    /// the user types.
    /// </summary>
    Struct_Settings_Weapon_ChargedLaserBeam default_Struct_Settings_Weapon_ChargedLaserBeam;

    [Header("WEAPON SPECIFIC SETTINGS")]
    [SerializeField] MultiplayerLobby_Setting_InputField projectile_beam_damage;
    [SerializeField] MultiplayerLobby_Setting_InputField projectile_max_beam_length;

    void Awake()
    {
        //Set default settings from the GameSettings manager
        default_Struct_Settings_Weapon_ChargedLaserBeam = GameSettingsManager.defaultGameSettings.getGameSettings().weapon_ChargedLaserBeam;
        //also set weapon type, which is required to set the weapon sprites
        Set_Weapon_Type_and_default_struct_Weapon_BaseSettings(Enum_Weapon_Type.Charged_Laser_Beam, default_Struct_Settings_Weapon_ChargedLaserBeam.baseSettings);

        //Set default settings to the UI input fields, and also add event listeners to them
        Set_default_setting_values_AND_set_listeners_to_settings();
    }

    /// <summary>
    /// Hides the base method of the same name, so Awake reaches this version, which runs the base
    /// setup first and then adds the two laser fields.
    /// </summary>
    private void Set_default_setting_values_AND_set_listeners_to_settings()
    {
        base.Set_default_setting_values_AND_set_listeners_to_settings();

        // The null-conditional lets a prefab leave either field unassigned without throwing; that
        // setting is then simply not shown.
        projectile_beam_damage?.Set_default_value_and_listeners(default_Struct_Settings_Weapon_ChargedLaserBeam.projectile_beam_damage, OnValueChanged_projectile_beam_damage, OnEndEdit_projectile_beam_damage, StringSettings.MULTIPLAYERLOBBY_ADVANCED_WEAPON_SETTINGS_LASER_BEAM_DAMAGE);
        projectile_max_beam_length?.Set_default_value_and_listeners(default_Struct_Settings_Weapon_ChargedLaserBeam.projectile_max_beam_length, OnValueChanged_projectile_max_beam_length, OnEndEdit_projectile_max_beam_length, StringSettings.MULTIPLAYERLOBBY_ADVANCED_WEAPON_SETTINGS_LASER_BEAM_LENGTH);
    }

    /// <summary>
    /// Applies a networked settings snapshot to the UI. Values are passed as strings because the
    /// input fields take text.
    /// </summary>
    public void updateMultiplayerLobbyUI_Weapon_ChargedLaserBeam(Struct_Networked_ServerSettings_Weapon_ChargedLaserBeam struct_Networked_ServerSettings_Weapon_ChargedLaserBeam)
    {
        updateMultiplayerLobbyUI_Weapon(struct_Networked_ServerSettings_Weapon_ChargedLaserBeam.baseSettings);
        Set_projectile_beam_damage(struct_Networked_ServerSettings_Weapon_ChargedLaserBeam.projectile_beam_damage.ToString());
        Set_projectile_max_beam_length(struct_Networked_ServerSettings_Weapon_ChargedLaserBeam.projectile_max_beam_length.ToString());
    }

    public void Set_projectile_beam_damage(string input_string)
    {
        projectile_beam_damage?.Set_new_current_value(input_string);
    }
    public void Set_projectile_max_beam_length(string input_string)
    {
        projectile_max_beam_length?.Set_new_current_value(input_string);
    }

    public void OnValueChanged_projectile_beam_damage(string _string)
    {
        // The guard stops listener work while the base class has these callbacks disabled, for
        // example while values are set from code.
        if (!Get_is_OnValueChanged_available()) return;
        // While typing, the raw text is passed through the setting's OnValueChanged filter before
        // being written back, so the field holds the filtered text.
        Set_projectile_beam_damage(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_Weapon_ChargedLaserBeam.projectile_beam_damage));
    }
    public void OnEndEdit_projectile_beam_damage(string _string)
    {
        // End-of-edit handling commits a value; while it is blocked, nothing reaches the networked
        // struct.
        if (!Get_is_OnEndEdit_available()) return;
        //get integer value, and set input field to the value:
        int new_value = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_Struct_Settings_Weapon_ChargedLaserBeam.projectile_beam_damage);
        // Writing the parsed number back normalises the field text, so what is shown always
        // matches the value that is sent.
        Set_projectile_beam_damage(new_value.ToString());

        //Create a new Struct, overwrite the int values, and store it on the variable in the game settings. The Game settings will send it to the server in Network Manager
        Struct_Networked_ServerSettings_Weapon_ChargedLaserBeam temp_networkStruct = Struct_Networked_ServerSettings_Weapon_ChargedLaserBeam.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_ChargedLaserBeam());
        temp_networkStruct.projectile_beam_damage = new_value;
        // The setter needs a whole new struct; changing a member of the struct returned by the
        // getter would only change a copy.
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Set_syncVar_Struct_Networked_ServerSettings_Weapon_ChargedLaserBeam(temp_networkStruct);
    }

    public void OnValueChanged_projectile_max_beam_length(string _string)
    {
        if (!Get_is_OnValueChanged_available()) return;
        Set_projectile_max_beam_length(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_Weapon_ChargedLaserBeam.projectile_max_beam_length));
    }
    public void OnEndEdit_projectile_max_beam_length(string _string)
    {
        if (!Get_is_OnEndEdit_available()) return;
        //get integer value, and set input field to the value:
        short new_value = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_Struct_Settings_Weapon_ChargedLaserBeam.projectile_max_beam_length);
        Set_projectile_max_beam_length(new_value.ToString());

        //Create a new Struct, overwrite the int values, and store it on the variable in the game settings. The Game settings will send it to the server in Network Manager
        Struct_Networked_ServerSettings_Weapon_ChargedLaserBeam temp_networkStruct = Struct_Networked_ServerSettings_Weapon_ChargedLaserBeam.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_ChargedLaserBeam());
        temp_networkStruct.projectile_max_beam_length = new_value;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Set_syncVar_Struct_Networked_ServerSettings_Weapon_ChargedLaserBeam(temp_networkStruct);
    }

}
