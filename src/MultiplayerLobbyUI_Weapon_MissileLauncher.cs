/*
 * Binds four missile-launcher explosion settings in the multiplayer lobby to input fields, on top
 * of the weapon settings the base lobby panel already handles. Awake loads the default
 * missile-launcher settings, which supply both each field's starting value and the limits used to
 * clamp what the user types. While typing, the OnValueChanged handlers clamp the text and write it
 * back into the field. On end edit, the handlers parse a number, show it, and push it into the
 * networked server-settings sync var by copying the whole struct, changing one field and setting
 * it back. updateMultiplayerLobbyUI_Weapon_MissileLauncher goes the other way, showing values
 * received from the network.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using TMPro; // for displaying stuff on UI Text elements

public class MultiplayerLobbyUI_Weapon_MissileLauncher : MultiplayerLobbyUI_Weapon
{
    /// <summary>
    /// Default missile-launcher settings, read once in Awake; every handler below passes one of its
    /// fields to StaticMethods as the reference for limits and fallback.
    /// </summary>
    private Struct_Settings_Weapon_MissileLauncher default_Struct_Settings_Weapon_MissileLauncher;




    /// <summary>
    /// Each of these is optional: every use goes through ?., so an input field left unassigned in
    /// the inspector is skipped rather than throwing.
    /// </summary>
    [Header("WEAPON SPECIFIC SETTINGS")]
    [SerializeField]
    private MultiplayerLobby_Setting_InputField projectile_explosion_damage;

    [SerializeField]
    private MultiplayerLobby_Setting_InputField projectile_explosion_damage_radius;
    
    [SerializeField]
    private MultiplayerLobby_Setting_InputField projectile_explosion_impulse_power;
    
    [SerializeField]
    private MultiplayerLobby_Setting_InputField projectile_explosion_impulse_radius;







    /// <summary>
    /// Order matters: the default struct must be loaded before the setup call, because that call
    /// reads its fields for the starting values.
    /// </summary>
    private void Awake()
    {
        default_Struct_Settings_Weapon_MissileLauncher = GameSettingsManager.defaultGameSettings.getGameSettings().weapon_MissileLauncher;
        // Gives the base class the weapon type and the shared base settings, so the base panel can
        // set up its own fields.
        Set_Weapon_Type_and_default_struct_Weapon_BaseSettings(Enum_Weapon_Type.Missile_Launcher, default_Struct_Settings_Weapon_MissileLauncher.baseSettings);

        // Runs the base setup first and then the four missile fields.
        Set_default_setting_values_AND_set_listeners_to_settings();
    }


    /// <summary>
    /// Hides the base method of the same name; it calls that version explicitly so the shared
    /// weapon fields are still initialised.
    /// </summary>
    private void Set_default_setting_values_AND_set_listeners_to_settings()
    {
        base.Set_default_setting_values_AND_set_listeners_to_settings();


        // Each call gets the default setting, a live-typing handler, an end-edit handler and a
        // label key; the damage fields use the generic base-weapon label keys.
        projectile_explosion_damage?.Set_default_value_and_listeners(default_Struct_Settings_Weapon_MissileLauncher.projectile_explosion_damage, OnValueChanged_projectile_explosion_damage, OnEndEdit_projectile_explosion_damage, StringSettings.MULTIPLAYERLOBBY_ADVANCED_WEAPON_SETTINGS_BASE_DAMAGE);
        projectile_explosion_damage_radius?.Set_default_value_and_listeners(default_Struct_Settings_Weapon_MissileLauncher.projectile_explosion_damage_radius, OnValueChanged_projectile_explosion_damage_radius, OnEndEdit_projectile_explosion_damage_radius, StringSettings.MULTIPLAYERLOBBY_ADVANCED_WEAPON_SETTINGS_BASE_DAMAGE_RADIUS);
        // Impulse power and radius are labelled with the PUSH keys.
        projectile_explosion_impulse_power?.Set_default_value_and_listeners(default_Struct_Settings_Weapon_MissileLauncher.projectile_explosion_impulse_power, OnValueChanged_projectile_explosion_impulse_power, OnEndEdit_projectile_explosion_impulse_power, StringSettings.MULTIPLAYERLOBBY_ADVANCED_WEAPON_SETTINGS_BASE_PUSH_POWER);
        projectile_explosion_impulse_radius?.Set_default_value_and_listeners(default_Struct_Settings_Weapon_MissileLauncher.projectile_explosion_impulse_radius, OnValueChanged_projectile_explosion_impulse_radius, OnEndEdit_projectile_explosion_impulse_radius, StringSettings.MULTIPLAYERLOBBY_ADVANCED_WEAPON_SETTINGS_BASE_PUSH_RADIUS);
    }




    /// <summary>
    /// Only shows values in the UI; it never writes the sync var, so showing received values does
    /// not send them back out.
    /// </summary>
    public void updateMultiplayerLobbyUI_Weapon_MissileLauncher(Struct_Networked_ServerSettings_Weapon_MissileLauncher struct_Networked_ServerSettings_Weapon_MissileLauncher)
    {
        // Base-weapon fields are updated first through the base class, then the four missile
        // fields.
        updateMultiplayerLobbyUI_Weapon(struct_Networked_ServerSettings_Weapon_MissileLauncher.baseSettings);
        // Numbers are turned into text for the input fields, e.g. a damage of 250 is shown as
        // "250".
        Set_projectile_explosion_damage(struct_Networked_ServerSettings_Weapon_MissileLauncher.projectile_explosion_damage.ToString());
        Set_projectile_explosion_damage_radius(struct_Networked_ServerSettings_Weapon_MissileLauncher.projectile_explosion_damage_radius.ToString());
        Set_projectile_explosion_impulse_power(struct_Networked_ServerSettings_Weapon_MissileLauncher.projectile_explosion_impulse_power.ToString());
        Set_projectile_explosion_impulse_radius(struct_Networked_ServerSettings_Weapon_MissileLauncher.projectile_explosion_impulse_radius.ToString());
    }





    /// <summary>
    /// The four setters only replace the displayed value of their field and do nothing when the
    /// field is unassigned.
    /// </summary>
    public void Set_projectile_explosion_damage(string input_string)
    {
        projectile_explosion_damage?.Set_new_current_value(input_string);
    }

    public void Set_projectile_explosion_damage_radius(string input_string)
    {
        projectile_explosion_damage_radius?.Set_new_current_value(input_string);
    }

    public void Set_projectile_explosion_impulse_power(string input_string)
    {
        projectile_explosion_impulse_power?.Set_new_current_value(input_string);
    }

    public void Set_projectile_explosion_impulse_radius(string input_string)
    {
        projectile_explosion_impulse_radius?.Set_new_current_value(input_string);
    }






    /// <summary>
    /// Runs on every keystroke and rewrites the field with the text returned from StaticMethods,
    /// judged against the damage setting's defaults.
    /// </summary>
    public void OnValueChanged_projectile_explosion_damage(string _string)
    {
        // When the base class reports live edits unavailable, the text is left as typed and
        // nothing is rewritten.
        if (!Get_is_OnValueChanged_available()) return;


        // need to clamp the value to the correct limits
        Set_projectile_explosion_damage(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_Weapon_MissileLauncher.projectile_explosion_damage));
    }



    /// <summary>
    /// Commits a damage edit: parse, display the parsed number, then publish it to every client
    /// through the networked weapon settings.
    /// </summary>
    public void OnEndEdit_projectile_explosion_damage(string _string)
    {
        // When end-edit handling is unavailable, neither the field nor the sync var is touched.
        if (!Get_is_OnEndEdit_available()) return;


        // clamp the value from (texts = "")
        short return_number = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_Struct_Settings_Weapon_MissileLauncher.projectile_explosion_damage);
        // Writing the parsed number back replaces whatever text was left in the field with the
        // value that will actually be sent.
        Set_projectile_explosion_damage(return_number.ToString());


        // set syncVar
        Struct_Networked_ServerSettings_Weapon_MissileLauncher struct_Networked_ServerSettings_Weapon_MissileLauncher = Struct_Networked_ServerSettings_Weapon_MissileLauncher.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_MissileLauncher());
        // Only this field changes; the copy made just above carries the current synced values of
        // the other three fields and the base settings.
        struct_Networked_ServerSettings_Weapon_MissileLauncher.projectile_explosion_damage = return_number;
        // The whole struct is set back through the setter, since editing a copy alone would change
        // nothing that is synced.
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Set_syncVar_Struct_Networked_ServerSettings_Weapon_MissileLauncher(struct_Networked_ServerSettings_Weapon_MissileLauncher);
    }




    /// <summary>
    /// Same live clamping as damage, against the damage-radius setting.
    /// </summary>
    public void OnValueChanged_projectile_explosion_damage_radius(string _string)
    {
        // Same gate as the other live-edit handlers.
        if (!Get_is_OnValueChanged_available()) return;


        // need to clamp the value to the correct limits
        Set_projectile_explosion_damage_radius(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_Weapon_MissileLauncher.projectile_explosion_damage_radius));
    }



    /// <summary>
    /// Commits the damage radius in the same read-copy-modify-set order as damage.
    /// </summary>
    public void OnEndEdit_projectile_explosion_damage_radius(string _string)
    {
        // Same gate as the other end-edit handlers.
        if (!Get_is_OnEndEdit_available()) return;


        // clamp the value from (texts = "")
        short return_number = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_Struct_Settings_Weapon_MissileLauncher.projectile_explosion_damage_radius);
        // Shows the parsed short, not the raw text.
        Set_projectile_explosion_damage_radius(return_number.ToString());


        // set syncVar
        Struct_Networked_ServerSettings_Weapon_MissileLauncher struct_Networked_ServerSettings_Weapon_MissileLauncher = Struct_Networked_ServerSettings_Weapon_MissileLauncher.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_MissileLauncher());
        // Only the damage radius differs from the synced copy.
        struct_Networked_ServerSettings_Weapon_MissileLauncher.projectile_explosion_damage_radius = return_number;
        // Publishes the full struct with the new radius.
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Set_syncVar_Struct_Networked_ServerSettings_Weapon_MissileLauncher(struct_Networked_ServerSettings_Weapon_MissileLauncher);
    }






    /// <summary>
    /// Live clamping for impulse power, the only one of the four settings stored as an int.
    /// </summary>
    public void OnValueChanged_projectile_explosion_impulse_power(string _string)
    {
        // Same gate as the other live-edit handlers.
        if (!Get_is_OnValueChanged_available()) return;


        // need to clamp the value to the correct limits
        Set_projectile_explosion_impulse_power(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_Weapon_MissileLauncher.projectile_explosion_impulse_power));
    }



    /// <summary>
    /// Commits impulse power; here the parsed value is an int, matching the int field in the
    /// networked struct and AdjustableGameSetting_Int in the defaults.
    /// </summary>
    public void OnEndEdit_projectile_explosion_impulse_power(string _string)
    {
        // Same gate as the other end-edit handlers.
        if (!Get_is_OnEndEdit_available()) return;


        // clamp the value from (texts = "")
        int return_number = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_Struct_Settings_Weapon_MissileLauncher.projectile_explosion_impulse_power);
        // Shows the parsed int.
        Set_projectile_explosion_impulse_power(return_number.ToString());


        // set syncVar
        Struct_Networked_ServerSettings_Weapon_MissileLauncher struct_Networked_ServerSettings_Weapon_MissileLauncher = Struct_Networked_ServerSettings_Weapon_MissileLauncher.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_MissileLauncher());
        // Only impulse power differs from the synced copy.
        struct_Networked_ServerSettings_Weapon_MissileLauncher.projectile_explosion_impulse_power = return_number;
        // Publishes the full struct with the new impulse power.
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Set_syncVar_Struct_Networked_ServerSettings_Weapon_MissileLauncher(struct_Networked_ServerSettings_Weapon_MissileLauncher);
    }




    /// <summary>
    /// Live clamping for the impulse radius.
    /// </summary>
    public void OnValueChanged_projectile_explosion_impulse_radius(string _string)
    {
        // Same gate as the other live-edit handlers.
        if (!Get_is_OnValueChanged_available()) return;


        // need to clamp the value to the correct limits
        Set_projectile_explosion_impulse_radius(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_Weapon_MissileLauncher.projectile_explosion_impulse_radius));
    }



    /// <summary>
    /// Commits the impulse radius, the last of the four end-edit handlers, all following the same
    /// pattern.
    /// </summary>
    public void OnEndEdit_projectile_explosion_impulse_radius(string _string)
    {
        // Same gate as the other end-edit handlers.
        if (!Get_is_OnEndEdit_available()) return;


        // clamp the value from (texts = "")
        short return_number = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_Struct_Settings_Weapon_MissileLauncher.projectile_explosion_impulse_radius);
        // Shows the parsed short.
        Set_projectile_explosion_impulse_radius(return_number.ToString());


        // set syncVar
        Struct_Networked_ServerSettings_Weapon_MissileLauncher struct_Networked_ServerSettings_Weapon_MissileLauncher = Struct_Networked_ServerSettings_Weapon_MissileLauncher.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_MissileLauncher());
        // Only the impulse radius differs from the synced copy.
        struct_Networked_ServerSettings_Weapon_MissileLauncher.projectile_explosion_impulse_radius = return_number;
        // Publishes the full struct with the new impulse radius.
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Set_syncVar_Struct_Networked_ServerSettings_Weapon_MissileLauncher(struct_Networked_ServerSettings_Weapon_MissileLauncher);
    }
}
