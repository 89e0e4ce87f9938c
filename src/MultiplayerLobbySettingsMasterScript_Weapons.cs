using UnityEngine;
using Mirror;


// 
//  SYNCED STRUCT FOR EACH WEAPON/PICKUP SETTINGS:
//  
public struct Struct_Settings_Weapon_BlackHoleBomb
{
    /// <summary>
    /// The shared weapon code reads the common fields through this member, so every weapon struct
    /// has to carry it under this name.
    /// </summary>
    public Struct_Settings_Weapon baseSettings; // <- THIS BASE SETTINGS NEEDS TO BE IN ALL WEAPON STRUCTS FOR EACH WEAPON.

    // Special individual settings:

    public float projectile_velocity;
    public float projectile_linear_drag;
    public float projectile_fixture_density;
    /// <summary>
    /// These four plain fields have no AdjustableGameSetting wrapper and are not in the networked
    /// struct, so the lobby cannot change them and they always keep the values set in the
    /// constructor.
    /// </summary>
    public float blackHole_pull_power_massMultiplier;

    public AdjustableGameSetting_Float projectile_time_before_exploding_into_black_hole;
    public AdjustableGameSetting_Short blackHole_duration;
    public AdjustableGameSetting_Short blackHole_damage_radius;
    public AdjustableGameSetting_Short blackHole_pull_power;
    public AdjustableGameSetting_Short blackHole_pull_radius;


    // Constructor to create default struct_settings. Since structs can't have empty constructors we use a bool parameter instead.
    public Struct_Settings_Weapon_BlackHoleBomb(bool isDefaultSettings)
    {
        // The base struct is created new so that any base field not assigned below starts at its
        // type's default.
        baseSettings = new Struct_Settings_Weapon();

        baseSettings.enum_Weapon_Type = Enum_Weapon_Type.Black_Hole_Bomb;
        baseSettings.IS_WEAPON_READY_TO_BE_ADDED_TO_GAME = true;

        baseSettings.weapon_name_localization_key = "WEAPON_NAME_BLACK_HOLE_BOMB";
        baseSettings.weapon_description_localization_key = "WEAPON_DESCRIPTION_BLACK_HOLE_BOMB";
        baseSettings.weapon_icon_sprite_file_name = "icon_weapon_BlackHoleBomb_256x256";

        baseSettings.sprite_file_name_top_mounted_weapon_base = "weapon_blackHoleBombLauncher_top_base2";
        baseSettings.sprite_file_name_top_mounted_weapon_barrel = "weapon_blackHoleBombLauncher_top_barrel2";
        baseSettings.sprite_file_name_side_mounted_weapon_base = "weapon_blackHoleBombLauncher_side_base2";
        baseSettings.sprite_file_name_side_mounted_weapon_barrel = "weapon_blackHoleBombLauncher_side_barrel2";

        baseSettings.weapon_barrel_length_side = 1.85f;
        baseSettings.weapon_barrel_length_top = 1.85f;

        baseSettings.weaponSprite_base_and_barrel_position_offset_sideMounted = new Vector2(-1.14f, 0f);
        baseSettings.weaponSprite_base_and_barrel_position_offset_topMounted = new Vector2(0f, 0f);

        baseSettings.changeWeapon_time_in = 2f;
        baseSettings.changeWeapon_time_out = 2f;
        baseSettings.time_to_charge_projectile = 1f;

        // AdjustableGameSetting arguments appear to be value, min, max; the aim cone defaults to
        // 90 and allows 0 to 90.
        baseSettings.aimCone_angle_in_degrees = new AdjustableGameSetting_Short(90, 0, 90);

        baseSettings.is_weapon_item_pickup = true;

        // A player starts with 0 of this weapon by default (0 to 10), since it is handed out as a
        // pickup.
        baseSettings.number_of_starting_weapons = new AdjustableGameSetting_Byte(0, 0, 10);
        baseSettings.magazine_capacity = new AdjustableGameSetting_Byte(1, 1, 10);
        baseSettings.recharge_ammo_time = new AdjustableGameSetting_Float(45f, 1f, 120f);
        baseSettings.time_between_shots = new AdjustableGameSetting_Float(3f, 1f, 120f);

        // Special individual settings:

        projectile_velocity = 70f;
        projectile_linear_drag = 1f;
        projectile_fixture_density = 1000f;
        // With a mass multiplier of 0, the pull does not scale with the target's mass.
        blackHole_pull_power_massMultiplier = 0f;

        // Default is 5 seconds before the projectile turns into a black hole, allowed from 1 to
        // 20.
        projectile_time_before_exploding_into_black_hole = new AdjustableGameSetting_Float(5f, 1f, 20f);
        blackHole_duration = new AdjustableGameSetting_Short(15, 5, 60);
        blackHole_damage_radius = new AdjustableGameSetting_Short(17, 2, 50);
        blackHole_pull_power = new AdjustableGameSetting_Short(400, 1, 2000);
        blackHole_pull_radius = new AdjustableGameSetting_Short(130, 10, 400);
    }

    /// <summary>
    /// Used to copy settings from Struct_Networked_ServerSettings_Weapon_BlackHoleBomb to this struct.
    /// so we can easalty compare with each other.
    /// </summary>
    /// <param name="struct_Networked_ServerSettings"></param>
    public void Set_new_settings_from_Struct_Networked_ServerSettings(Struct_Networked_ServerSettings_Weapon_BlackHoleBomb struct_Networked_ServerSettings)
    {
        // Apply settings to inherited variables.
        baseSettings.Set_new_settings_from_Struct_Networked_ServerSettings_WeaponBase(struct_Networked_ServerSettings.baseSettings);

        // Apply settings to new variables.
        projectile_time_before_exploding_into_black_hole.value = struct_Networked_ServerSettings.projectile_time_before_exploding_into_black_hole;
        // Only .value is overwritten; the min and max of each setting are kept from the defaults.
        blackHole_duration.value = struct_Networked_ServerSettings.blackHole_duration;
        blackHole_damage_radius.value = struct_Networked_ServerSettings.blackHole_damage_radius;
        blackHole_pull_radius.value = struct_Networked_ServerSettings.blackHole_pull_radius;
        blackHole_pull_power.value = struct_Networked_ServerSettings.blackHole_pull_power;
    }
}
// -------------------------------------------------------------------------------------------------------------




//
// SYNCED STRUCT FOR SERVER SETTING OVER NETWORK FOR EACH WEAPON/PICKUP SETTINGS:
// 
public struct Struct_Networked_ServerSettings_Weapon_BlackHoleBomb
{
    // Inherited base settings variables.
    public Struct_Networked_ServerSettings_Weapon_BaseSettings baseSettings; // <- THIS BASE SETTINGS NEEDS TO BE IN ALL WEAPON STRUCTS FOR EACH WEAPON.

    // Special individual settings:
    public float projectile_time_before_exploding_into_black_hole;
    /// <summary>
    /// These are raw values without ranges. Field order differs from the settings struct (pull
    /// radius comes before pull power), so assign them by name.
    /// </summary>
    public short blackHole_duration;
    public short blackHole_damage_radius;
    public short blackHole_pull_radius;
    public short blackHole_pull_power;

    // Used for copying settings from one struct to another
    public static Struct_Networked_ServerSettings_Weapon_BlackHoleBomb Copy_Settings(Struct_Networked_ServerSettings_Weapon_BlackHoleBomb settings_to_copy_from)
    {
        // A new struct is used and every field is copied explicitly, so the copy shares no
        // base-settings state with the source.
        Struct_Networked_ServerSettings_Weapon_BlackHoleBomb copiedSettings = new Struct_Networked_ServerSettings_Weapon_BlackHoleBomb();

        // Copy settings from base class.
        copiedSettings.baseSettings.Copy_and_apply_settings_to_this(settings_to_copy_from.baseSettings);

        copiedSettings.projectile_time_before_exploding_into_black_hole = settings_to_copy_from.projectile_time_before_exploding_into_black_hole;
        copiedSettings.blackHole_duration = settings_to_copy_from.blackHole_duration;
        copiedSettings.blackHole_damage_radius = settings_to_copy_from.blackHole_damage_radius;
        copiedSettings.blackHole_pull_radius = settings_to_copy_from.blackHole_pull_radius;
        copiedSettings.blackHole_pull_power = settings_to_copy_from.blackHole_pull_power;

        // Return copied settings.
        return copiedSettings;
    }

    // Convert settings to this struct from Struct_Settings_Weapon_BlackHoleBomb so it can be synced.
    public static Struct_Networked_ServerSettings_Weapon_BlackHoleBomb Copy_Settings(Struct_Settings_Weapon_BlackHoleBomb settings_to_copy_from)
    {
        // This overload flattens the adjustable settings to their current .value for syncing; the
        // min and max limits stay on the local side only.
        Struct_Networked_ServerSettings_Weapon_BlackHoleBomb copiedSettings = new Struct_Networked_ServerSettings_Weapon_BlackHoleBomb();

        // Copy settings from base class.
        copiedSettings.baseSettings.Copy_and_apply_settings_to_this(settings_to_copy_from.baseSettings);

        copiedSettings.projectile_time_before_exploding_into_black_hole = settings_to_copy_from.projectile_time_before_exploding_into_black_hole.value;
        copiedSettings.blackHole_duration = settings_to_copy_from.blackHole_duration.value;
        copiedSettings.blackHole_damage_radius = settings_to_copy_from.blackHole_damage_radius.value;
        copiedSettings.blackHole_pull_radius = settings_to_copy_from.blackHole_pull_radius.value;
        copiedSettings.blackHole_pull_power = settings_to_copy_from.blackHole_pull_power.value;

        // Return copied settings.
        return copiedSettings;
    }
}
// -------------------------------------------------------------------------------------------------------------
