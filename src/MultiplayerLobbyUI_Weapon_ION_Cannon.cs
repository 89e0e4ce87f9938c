/*
 * The lobby panel for the ion cannon's weapon-specific settings lives here, together with the
 * struct that holds the weapon's local settings and the struct that is synced over the network. On
 * Awake the panel reads the default settings, gives the weapon type and base defaults to the base
 * class, and wires up the explosion damage and radius input fields. Server values come in through
 * updateMultiplayerLobbyUI_Weapon_IONCannon and are shown as text. Edits are adjusted as they are
 * typed, and on end-edit they are parsed and written back into the synced settings struct. Awake
 * must run before any handler, because every handler reads the stored defaults.
 */
using UnityEngine;

public class MultiplayerLobbyUI_Weapon_ION_Cannon : MultiplayerLobbyUI_Weapon
{
    private Struct_Settings_Weapon_IONCannon default_Struct_Settings_Weapon_IONCannon;

    [Header("WEAPON SPECIFIC SETTINGS")]
    [SerializeField] private MultiplayerLobby_Setting_InputField projectile_ION_Explosion_Damage;
    [SerializeField] private MultiplayerLobby_Setting_InputField projectile_ION_Explosion_damageRadius;

    private void Awake() 
    {
        // The defaults are stored first because the listener setup two lines down reads them when
        // it passes each field its default setting.
        default_Struct_Settings_Weapon_IONCannon = GameSettingsManager.defaultGameSettings.getGameSettings().weapon_IONCannon;
        Set_Weapon_Type_and_default_struct_Weapon_BaseSettings(Enum_Weapon_Type.ION_Cannon, default_Struct_Settings_Weapon_IONCannon.baseSettings);
        Set_default_setting_values_AND_set_listeners_to_settings();
    }

    /// <summary>
    /// The base class wires its shared weapon fields first, then this method wires the two
    /// ion-specific fields. The null-conditional calls skip any field left unassigned in the
    /// inspector.
    /// </summary>
    private void Set_default_setting_values_AND_set_listeners_to_settings() 
    {
        // set weapon base default settings and listeners
        base.Set_default_setting_values_AND_set_listeners_to_settings();
        // set weapon specific default settings and listeners
        projectile_ION_Explosion_Damage?.Set_default_value_and_listeners(default_Struct_Settings_Weapon_IONCannon.projectile_ION_Explosion_Damage, OnValueChanged_projectile_ION_Explosion_Damage, OnEndEdit_projectile_ION_Explosion_Damage, StringSettings.MULTIPLAYERLOBBY_ADVANCED_WEAPON_SETTINGS_BASE_DAMAGE);
        // Each field gets its default setting, a per-keystroke handler, an end-edit handler and a
        // label key. The radius label uses the base damage-radius string.
        projectile_ION_Explosion_damageRadius?.Set_default_value_and_listeners(default_Struct_Settings_Weapon_IONCannon.projectile_ION_Explosion_damageRadius, OnValueChanged_projectile_ION_Explosion_damageRadius, OnEndEdit_projectile_ION_Explosion_damageRadius, StringSettings.MULTIPLAYERLOBBY_ADVANCED_WEAPON_SETTINGS_BASE_DAMAGE_RADIUS);   
    }

    /// <summary>
    /// Called with values that come from the server. The base part goes through the base update,
    /// and the int and short values are turned into strings to set the field text.
    /// </summary>
    public void updateMultiplayerLobbyUI_Weapon_IONCannon(Struct_Networked_ServerSettings_Weapon_IONCannon struct_Networked_ServerSettings_Weapon_IONCannon) 
    {
        // update base weapon settings
        updateMultiplayerLobbyUI_Weapon(struct_Networked_ServerSettings_Weapon_IONCannon.baseSettings);
        // update weapon specific settings 
        Set_projectile_ION_Explosion_Damage(struct_Networked_ServerSettings_Weapon_IONCannon.projectile_ION_Explosion_Damage.ToString());
        Set_projectile_ION_Explosion_damageRadius(struct_Networked_ServerSettings_Weapon_IONCannon.projectile_ION_Explosion_damageRadius.ToString());
    }

    /// <summary>
    /// Does nothing if the inspector field is unassigned. The same holds for the radius setter
    /// below.
    /// </summary>
    public void Set_projectile_ION_Explosion_Damage(string input_string) 
    {
        projectile_ION_Explosion_Damage?.Set_new_current_value(input_string);
    }

    public void Set_projectile_ION_Explosion_damageRadius(string input_string)  
    {
        projectile_ION_Explosion_damageRadius?.Set_new_current_value(input_string);
    }

    public void OnValueChanged_projectile_ION_Explosion_Damage(string _string) 
    {
        // A gate flag from the base class. While it is false, typing events are ignored and the
        // field is left as typed.
        if (!Get_is_OnValueChanged_available()) { return; }
        // A helper gets the raw text and the default setting, and the string it returns replaces
        // the field text.
        Set_projectile_ION_Explosion_Damage(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_Weapon_IONCannon.projectile_ION_Explosion_Damage));     
    }

    public void OnEndEdit_projectile_ION_Explosion_Damage(string _string) 
    {
        if (!Get_is_OnEndEdit_available()) { return; }
        // The text is turned into an int, using the default adjustable setting, and written back
        // so the field shows exactly the number that will be synced.
        int newValue = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_Struct_Settings_Weapon_IONCannon.projectile_ION_Explosion_Damage);
        Set_projectile_ION_Explosion_Damage(newValue.ToString());
        // The current synced struct is copied so that every other setting keeps its value and only
        // the damage changes. Because the getter returns a struct by value, the edited copy has no
        // effect until it is passed to the setter two lines down.
        Struct_Networked_ServerSettings_Weapon_IONCannon struct_Networked_ServerSettings_Weapon_IONCannon = Struct_Networked_ServerSettings_Weapon_IONCannon.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_IONCannon());
        struct_Networked_ServerSettings_Weapon_IONCannon.projectile_ION_Explosion_Damage = newValue;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Set_syncVar_Struct_Networked_ServerSettings_Weapon_ION_Cannon(struct_Networked_ServerSettings_Weapon_IONCannon);
    }

    public void OnValueChanged_projectile_ION_Explosion_damageRadius(string _string) 
    {
        if (!Get_is_OnValueChanged_available()) { return; }
        Set_projectile_ION_Explosion_damageRadius(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_Weapon_IONCannon.projectile_ION_Explosion_damageRadius));        
    }

    public void OnEndEdit_projectile_ION_Explosion_damageRadius(string _string) 
    {
        if (!Get_is_OnEndEdit_available()) { return; }
        // Same flow as the damage handler, but the helper overload returns a short to match the
        // radius field type.
        short newValue = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_Struct_Settings_Weapon_IONCannon.projectile_ION_Explosion_damageRadius);
        Set_projectile_ION_Explosion_damageRadius(newValue.ToString());
        Struct_Networked_ServerSettings_Weapon_IONCannon struct_Networked_ServerSettings_Weapon_IONCannon = Struct_Networked_ServerSettings_Weapon_IONCannon.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_IONCannon());
        struct_Networked_ServerSettings_Weapon_IONCannon.projectile_ION_Explosion_damageRadius = newValue;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Set_syncVar_Struct_Networked_ServerSettings_Weapon_ION_Cannon(struct_Networked_ServerSettings_Weapon_IONCannon);
    }
}

/// <summary>
/// Holds the full local settings: fixed presentation values, adjustable settings, and projectile
/// physics values that the networked struct does not carry.
/// </summary>
public struct Struct_Settings_Weapon_IONCannon
{
    public Struct_Settings_Weapon baseSettings;

    public float projectile_velocity;
    public float projectile_fixture_density;
    public AdjustableGameSetting_Int projectile_ION_Explosion_Damage;
    public AdjustableGameSetting_Short projectile_ION_Explosion_damageRadius;
    
    /// <summary>
    /// Every field is filled from the literals below, including the base settings that the lobby
    /// uses as defaults.
    /// </summary>
    public Struct_Settings_Weapon_IONCannon(bool isDefaultSettings) 
    {
        baseSettings = new Struct_Settings_Weapon() 
        { 
            // UNCHANGEABLE SETTINGS
            enum_Weapon_Type = Enum_Weapon_Type.ION_Cannon,
            IS_WEAPON_READY_TO_BE_ADDED_TO_GAME = true,
            weapon_name_localization_key = "WEAPON_NAME_ION_CANNON",
            weapon_description_localization_key = "WEAPON_DESCRIPTION_ION_CANNON",
            weapon_icon_sprite_file_name = "icon_weapon_IONCannon_128x128",
            sprite_file_name_top_mounted_weapon_base = "weapon_IONCannon_top_base",
            sprite_file_name_top_mounted_weapon_barrel = "weapon_IONCannon_top_barrel",
            sprite_file_name_side_mounted_weapon_base = "weapon_IONCannon_side_base",
            sprite_file_name_side_mounted_weapon_barrel = "weapon_IONCannon_side_barrel",
            weapon_barrel_length_side = 1.5f,
            weapon_barrel_length_top = 1.25f,
            weaponSprite_base_and_barrel_position_offset_sideMounted = new Vector2(-0.984f, 0f),
            weaponSprite_base_and_barrel_position_offset_topMounted = new Vector2(0f, 0f),
            changeWeapon_time_in = 2f,
            changeWeapon_time_out = 2f,
            time_to_charge_projectile = 1f,
            // ADJUSTABLE SETTINGS
            aimCone_angle_in_degrees = new AdjustableGameSetting_Short(90, 0, 90),
            is_weapon_item_pickup = false,
            number_of_starting_weapons = new AdjustableGameSetting_Byte(1, 0, 10),
            magazine_capacity = new AdjustableGameSetting_Byte(1, 1, 10),
            recharge_ammo_time = new AdjustableGameSetting_Float(25f, 1f, 120f),
            time_between_shots = new AdjustableGameSetting_Float(3f, 1f, 120f),
        };        

        // Weapon_IONCannon.fireWeapon reads this velocity from the current game settings when it
        // starts each projectile.
        projectile_velocity = 70f;
        projectile_fixture_density = 0.01f;
        projectile_ION_Explosion_Damage = new AdjustableGameSetting_Int(1600, 100, 10000);
        projectile_ION_Explosion_damageRadius = new AdjustableGameSetting_Short(8, 1, 30);
    }

    /// <summary>
    /// Only the adjustable values are overwritten: the base settings through their own method, and
    /// the two settings through their value field. Velocity and density stay as they were.
    /// </summary>
    public void Set_new_settings_from_Struct_Networked_ServerSettings(Struct_Networked_ServerSettings_Weapon_IONCannon struct_Networked_ServerSettings) 
    {
        baseSettings.Set_new_settings_from_Struct_Networked_ServerSettings_WeaponBase(struct_Networked_ServerSettings.baseSettings);
        projectile_ION_Explosion_Damage.value = struct_Networked_ServerSettings.projectile_ION_Explosion_Damage;
        projectile_ION_Explosion_damageRadius.value = struct_Networked_ServerSettings.projectile_ION_Explosion_damageRadius;
    }
}

/// <summary>
/// A compact form for syncing, holding only the adjustable values as plain int and short.
/// </summary>
public struct Struct_Networked_ServerSettings_Weapon_IONCannon 
{
    public Struct_Networked_ServerSettings_Weapon_BaseSettings baseSettings;
    public int projectile_ION_Explosion_Damage;
    public short projectile_ION_Explosion_damageRadius;

    /// <summary>
    /// Builds a new struct field by field. The base settings are copied with their own method, not
    /// by assignment.
    /// </summary>
    public static Struct_Networked_ServerSettings_Weapon_IONCannon Copy_Settings(Struct_Networked_ServerSettings_Weapon_IONCannon settings_to_copy_from) 
    {
        Struct_Networked_ServerSettings_Weapon_IONCannon new_copied_settings = new Struct_Networked_ServerSettings_Weapon_IONCannon();
        new_copied_settings.baseSettings.Copy_and_apply_settings_to_this(settings_to_copy_from.baseSettings);
        new_copied_settings.projectile_ION_Explosion_Damage = settings_to_copy_from.projectile_ION_Explosion_Damage;
        new_copied_settings.projectile_ION_Explosion_damageRadius = settings_to_copy_from.projectile_ION_Explosion_damageRadius;
        return new_copied_settings;
    }

    /// <summary>
    /// Converts local settings to networked form by taking the current value out of each adjustable
    /// setting.
    /// </summary>
    public static Struct_Networked_ServerSettings_Weapon_IONCannon Copy_Settings(Struct_Settings_Weapon_IONCannon settings_to_copy_from) 
    {
        Struct_Networked_ServerSettings_Weapon_IONCannon new_copied_settings = new Struct_Networked_ServerSettings_Weapon_IONCannon();
        new_copied_settings.baseSettings.Copy_and_apply_settings_to_this(settings_to_copy_from.baseSettings);
        new_copied_settings.projectile_ION_Explosion_Damage = settings_to_copy_from.projectile_ION_Explosion_Damage.value;
        new_copied_settings.projectile_ION_Explosion_damageRadius = settings_to_copy_from.projectile_ION_Explosion_damageRadius.value;
        return new_copied_settings;
    }
}
