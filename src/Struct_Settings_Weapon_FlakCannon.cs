/*
 * Full flak cannon settings: the shared weapon base settings plus flak-specific values, most of
 * them wrapped in adjustable setting types. The constructor fills every field with this weapon's
 * defaults, and Set_new_settings_from_Struct_Networked_ServerSettings later overwrites the base
 * settings and the adjustable values with the ones in the networked struct.
 */
using UnityEngine;

public struct Struct_Settings_Weapon_FlakCannon
{
    public Struct_Settings_Weapon baseSettings;
    /// <summary>
    /// The two densities are plain floats with no counterpart in the networked struct, so server
    /// updates never change them and they keep the constructor's values.
    /// </summary>
    public float projectile_fixture_density;
    public float projectile_fragment_fixture_density;

    // Projectile normal
    public AdjustableGameSetting_Short projectile_damage_before_detonating;
    public AdjustableGameSetting_Short projectile_detonation_distance;

    // Projectile fragments
    public AdjustableGameSetting_Byte projectile_number_of_fragments;
    public AdjustableGameSetting_Short projectile_fragments_spread_angle;
    public AdjustableGameSetting_Short projectile_fragment_damage;


    public Struct_Settings_Weapon_FlakCannon(bool isDefaultSettings)
    {
        // BaseSettings
        baseSettings = new Struct_Settings_Weapon();
        baseSettings.enum_Weapon_Type = Enum_Weapon_Type.FlakCannon;
        baseSettings.IS_WEAPON_READY_TO_BE_ADDED_TO_GAME = false;
        baseSettings.weapon_name_localization_key = "WEAPON_NAME_FLAK_CANNON";
        baseSettings.weapon_description_localization_key = "WEAPON_DESCRIPTION_FLAK_CANNON";
        baseSettings.weapon_icon_sprite_file_name = "icon_weapon_FlakCannon_256x256";

        baseSettings.sprite_file_name_top_mounted_weapon_base = "weapon_FlakCannon_top_base";
        baseSettings.sprite_file_name_top_mounted_weapon_barrel = "weapon_FlakCannon_top_barrel";
        baseSettings.sprite_file_name_side_mounted_weapon_base = "weapon_FlakCannon_side_base";
        baseSettings.sprite_file_name_side_mounted_weapon_barrel = "weapon_FlakCannon_side_barrel";
        baseSettings.weapon_barrel_length_side = 1.85f;
        baseSettings.weapon_barrel_length_top = 1.85f;
        baseSettings.weaponSprite_base_and_barrel_position_offset_sideMounted = new Vector2(-0.655f, 0f);
        baseSettings.weaponSprite_base_and_barrel_position_offset_topMounted = new Vector2(0f, 0f);

        baseSettings.changeWeapon_time_in = 2f;
        baseSettings.changeWeapon_time_out = 2f;

        // Adjustable settings
        baseSettings.aimCone_angle_in_degrees = new AdjustableGameSetting_Short((short)90, (short)0, (short)90);
        baseSettings.is_weapon_item_pickup = false;
        baseSettings.number_of_starting_weapons = new AdjustableGameSetting_Byte((byte)0, (byte)0, (byte)10);
        baseSettings.magazine_capacity = new AdjustableGameSetting_Byte((byte)2, (byte)1, (byte)10);
        baseSettings.recharge_ammo_time = new AdjustableGameSetting_Float(1f, 0.1f, 30f);
        baseSettings.time_between_shots = new AdjustableGameSetting_Float(1f, 0.1f, 30f);

        projectile_fixture_density = 1f;
        projectile_fragment_fixture_density = 0.5f;

        projectile_damage_before_detonating = new AdjustableGameSetting_Short((short)10, (short)0, (short)200);
        projectile_detonation_distance = new AdjustableGameSetting_Short((short)100, (short)5, (short)1000);
        projectile_number_of_fragments = new AdjustableGameSetting_Byte((byte)6, (byte)2, (byte)20);
        projectile_fragments_spread_angle = new AdjustableGameSetting_Short((short)90, (short)10, (short)360);
        projectile_fragment_damage = new AdjustableGameSetting_Short((short)20, (short)2, (short)200);
    }


    public void Set_new_settings_from_Struct_Networked_ServerSettings(Struct_Networked_ServerSettings_Weapon_FlakCannon struct_Networked_ServerSettings)
    {
        // The base part is updated by its own method before the per-weapon values.
        baseSettings.Set_new_settings_from_Struct_Networked_ServerSettings_WeaponBase(struct_Networked_ServerSettings.baseSettings);
        // Only .value is assigned on each adjustable setting; the rest of it is left as the
        // constructor set it.
        projectile_damage_before_detonating.value = struct_Networked_ServerSettings.projectile_damage_before_detonating;
        projectile_detonation_distance.value = struct_Networked_ServerSettings.projectile_detonation_distance;
        projectile_number_of_fragments.value = struct_Networked_ServerSettings.projectile_number_of_fragments;
        projectile_fragments_spread_angle.value = struct_Networked_ServerSettings.projectile_fragments_spread_angle;
        projectile_fragment_damage.value = struct_Networked_ServerSettings.projectile_fragment_damage;
    }
}
