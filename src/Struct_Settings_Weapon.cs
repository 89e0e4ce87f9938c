/*
 * Describes one weapon's full configuration. It holds the type and a readiness flag, localization
 * keys and sprite file names, barrel lengths and sprite offsets for side and top mounts, timings,
 * and seven gameplay settings wrapped in adjustable setting types.
 * Set_new_settings_from_Struct_Networked_ServerSettings_WeaponBase overwrites only those seven
 * gameplay values from a flat base-settings struct and leaves every other member as it was.
 */
using UnityEngine;

public struct Struct_Settings_Weapon
{
    public Enum_Weapon_Type enum_Weapon_Type;
    public bool IS_WEAPON_READY_TO_BE_ADDED_TO_GAME;
    //------------------------------------------------------------------------------------------------------------//
    public string weapon_name_localization_key;
    public string weapon_description_localization_key;
    public string weapon_icon_sprite_file_name;
    //------------------------------------------------------------------------------------------------------------//
    public string sprite_file_name_top_mounted_weapon_base;
    public string sprite_file_name_top_mounted_weapon_barrel;
    public string sprite_file_name_side_mounted_weapon_base;
    public string sprite_file_name_side_mounted_weapon_barrel;
    public float weapon_barrel_length_side;
    public float weapon_barrel_length_top;
    public Vector2 weaponSprite_base_and_barrel_position_offset_sideMounted;
    public Vector2 weaponSprite_base_and_barrel_position_offset_topMounted;
    //------------------------------------------------------------------------------------------------------------//
    public float changeWeapon_time_in;
    public float changeWeapon_time_out;
    public float time_to_charge_projectile;
    //------------------------------------------------------------------------------------------------------------//
    public AdjustableGameSetting_Short aimCone_angle_in_degrees;
    public bool is_weapon_item_pickup;
    public AdjustableGameSetting_Byte number_of_starting_weapons;
    public AdjustableGameSetting_Byte magazine_capacity;
    public AdjustableGameSetting_Float recharge_ammo_time;
    public AdjustableGameSetting_Float time_between_shots;
    public AdjustableGameSetting_Short max_number_of_projectiles_deployed_per_weapon;
    /// <summary>
    /// Writes only .value of each wrapper, so any other data in the wrappers stays as it was;
    /// is_weapon_item_pickup is a plain bool and is assigned directly. Because this is a struct,
    /// calling this method through a copy leaves the original untouched.
    /// </summary>
    public void Set_new_settings_from_Struct_Networked_ServerSettings_WeaponBase(Struct_Networked_ServerSettings_Weapon_BaseSettings struct_Networked_ServerSettings)
    {
        aimCone_angle_in_degrees.value = struct_Networked_ServerSettings.aimCone_angle_in_degrees;
        is_weapon_item_pickup = struct_Networked_ServerSettings.is_weapon_item_pickup;
        number_of_starting_weapons.value = struct_Networked_ServerSettings.number_of_starting_weapons;
        magazine_capacity.value = struct_Networked_ServerSettings.magazine_capacity;
        recharge_ammo_time.value = struct_Networked_ServerSettings.recharge_ammo_time;
        time_between_shots.value = struct_Networked_ServerSettings.time_between_shots;
        max_number_of_projectiles_deployed_per_weapon.value = struct_Networked_ServerSettings.max_number_of_projectiles_deployed_per_weapon;
    }
}
