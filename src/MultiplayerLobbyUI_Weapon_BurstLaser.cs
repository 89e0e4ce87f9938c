/*
 * Drives the lobby panel for the Burst_Laser weapon's advanced settings. At Awake it reads the
 * default settings, registers the weapon type and base defaults with the shared weapon panel, and
 * wires one extra input field for projectile damage. Networked server settings come in through
 * updateMultiplayerLobbyUI_Weapon_BurstLaser, which refreshes the base fields and then the damage
 * text. Edits go the other way: OnValueChanged rewrites the typed text against the default
 * setting. OnEndEdit turns it into a short, copies the current synced server struct, replaces only
 * the damage, and writes it back.
 */
using UnityEngine;
using Mirror;
using TMPro;
using UnityEngine.EventSystems;
using Heathen.SteamworksSDK.Matchmaking;
using UnityEngine.UI;

public class MultiplayerLobbyUI_Weapon_BurstLaser : MultiplayerLobbyUI_Weapon {
    /// <summary>
    /// Filled in Awake. It supplies the base-setting defaults and the damage setting that both edit
    /// helpers receive along with the typed text.
    /// </summary>
    private Struct_Settings_Weapon_BurstLaser default_Struct_Settings_Weapon_BurstLaser;

    [Header("WEAPON SPECIFIC SETTINGS")]
    [SerializeField] private MultiplayerLobby_Setting_InputField projectile_damage;
    
    private void Awake() {
        default_Struct_Settings_Weapon_BurstLaser = GameSettingsManager.defaultGameSettings.getGameSettings().weapon_BurstLaser;
        // Type and base defaults are registered before the default values and listeners are set in
        // the next call.
        Set_Weapon_Type_and_default_struct_Weapon_BaseSettings(Enum_Weapon_Type.Burst_Laser, default_Struct_Settings_Weapon_BurstLaser.baseSettings);
        Set_default_setting_values_AND_set_listeners_to_settings();
    }

    private void Set_default_setting_values_AND_set_listeners_to_settings() {
        base.Set_default_setting_values_AND_set_listeners_to_settings();
        // The null-conditional lets the prefab leave the damage field unassigned; then no listener
        // is set and Set_projectile_damage does nothing.
        projectile_damage?.Set_default_value_and_listeners(default_Struct_Settings_Weapon_BurstLaser.projectile_damage, OnValueChanged_projectile_damage, OnEndEdit_projectile_damage, StringSettings.MULTIPLAYERLOBBY_ADVANCED_WEAPON_SETTINGS_BASE_DAMAGE);
    }

    public void updateMultiplayerLobbyUI_Weapon_BurstLaser(Struct_Networked_ServerSettings_Weapon_BurstLaser struct_Networked_ServerSettings_Weapon_BurstLaser) {
		updateMultiplayerLobbyUI_Weapon(struct_Networked_ServerSettings_Weapon_BurstLaser.baseSettings);

        // The synced damage is a short. It goes in as text because the input field works on
        // strings.
        Set_projectile_damage(struct_Networked_ServerSettings_Weapon_BurstLaser.projectile_damage.ToString());
    }

    #region Get_and_set_settings

    public void Set_projectile_damage(string input_string) {
        projectile_damage?.Set_new_current_value(input_string);
    }
    #endregion // Get_and_set_settings

    #region onValueChanged_Functions

    public void OnValueChanged_projectile_damage(string _string) {
        // Returns without touching the field whenever the base class reports OnValueChanged
        // handling as unavailable.
        if(!Get_is_OnValueChanged_available()) {
            return;
        }

        Set_projectile_damage(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_Weapon_BurstLaser.projectile_damage));
    }

    public void OnEndEdit_projectile_damage(string _string) {
        if(!Get_is_OnEndEdit_available()) {
            return;
        }

        // The helper turns the typed string into a short, using the default damage setting as its
        // reference.
        short new_value = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_Struct_Settings_Weapon_BurstLaser.projectile_damage);
        Set_projectile_damage(new_value.ToString());

        // Copy_Settings builds a new struct from the synced one, so only projectile_damage differs
        // when it is handed back to the setter.
        Struct_Networked_ServerSettings_Weapon_BurstLaser struct_ServerSettings_Weapon_BurstLaser = Struct_Networked_ServerSettings_Weapon_BurstLaser.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_BurstLaser());

        struct_ServerSettings_Weapon_BurstLaser.projectile_damage = new_value;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Set_syncVar_Struct_Networked_ServerSettings_Weapon_BurstLaser(struct_ServerSettings_Weapon_BurstLaser);
    }

    #endregion // onValueChanged_Functions
}
