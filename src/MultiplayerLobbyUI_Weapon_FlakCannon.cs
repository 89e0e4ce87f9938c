using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Flak cannon lobby panel: it binds only the shared base settings. Its serialized fields are never
/// wired to listeners or values.
/// </summary>
public class MultiplayerLobbyUI_Weapon_FlakCannon : MultiplayerLobbyUI_Weapon
{
    Struct_Settings_Weapon_FlakCannon default_Struct_Settings_Weapon_FlakCannon;

    [Header("WEAPON SPECIFIC SETTINGS")]
    [SerializeField] MultiplayerLobby_Setting_InputField projectile_damage_before_detonating;
    [SerializeField] MultiplayerLobby_Setting_InputField projectile_detonation_distance;
    [SerializeField] MultiplayerLobby_Setting_InputField projectile_number_of_fragments;
    [SerializeField] MultiplayerLobby_Setting_InputField projectile_fragment_damage;
    [SerializeField] MultiplayerLobby_Setting_InputField projectile_fragments_spread_angle;

    void Awake()
    {
        //Set default settings from the GameSettings manager
        default_Struct_Settings_Weapon_FlakCannon = GameSettingsManager.defaultGameSettings.getGameSettings().weapon_FlakCannon;
        //also set weapon type, which is required to set the weapon sprites
        Set_Weapon_Type_and_default_struct_Weapon_BaseSettings(Enum_Weapon_Type.FlakCannon, default_Struct_Settings_Weapon_FlakCannon.baseSettings);

        //Set default settings to the UI input fields, and also add event listeners to them
        Set_default_setting_values_AND_set_listeners_to_settings();
    }

    /// <summary>
    /// Calls only the base setup; the flak-specific input fields are left without defaults or
    /// listeners.
    /// </summary>
    private void Set_default_setting_values_AND_set_listeners_to_settings()
    {
        base.Set_default_setting_values_AND_set_listeners_to_settings();
    }

    /// <summary>
    /// Only base settings are applied from the network; flak-specific values are not shown here.
    /// </summary>
    public void updateMultiplayerLobbyUI_Weapon_FlakCannon(Struct_Networked_ServerSettings_Weapon_FlakCannon struct_Networked_ServerSettings_Weapon_FlakCannon)
    {
        updateMultiplayerLobbyUI_Weapon(struct_Networked_ServerSettings_Weapon_FlakCannon.baseSettings);
    }
}
