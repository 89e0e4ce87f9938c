/*
 * Two value types describe the Burst_Laser weapon's settings. Struct_Settings_Weapon_BurstLaser is
 * the full local set: base weapon fields, localization and sprite keys, fixed projectile physics
 * values, and adjustable settings that carry bounds. Its constructor fills in all the defaults.
 * Struct_Networked_ServerSettings_Weapon_BurstLaser carries only what is synced, the networked
 * base settings and a plain short damage. Copy_Settings turns either form into a new networked
 * struct, and Set_new_settings_from_Struct_Networked_ServerSettings applies a networked struct
 * back onto the local one.
 */
using Unity.Mathematics;
using UnityEngine;

public struct Struct_Settings_Weapon_BurstLaser {
    public Struct_Settings_Weapon baseSettings;
    public float projectile_velocity;
    public float projectile_fixture_density;
    public AdjustableGameSetting_Short projectile_damage;

    /// <summary>
    /// A struct constructor has to assign its fields, so baseSettings is created fresh and every
    /// Burst_Laser field is set here.
    /// </summary>
    public Struct_Settings_Weapon_BurstLaser(bool isDefaultSettings) {
        baseSettings = new Struct_Settings_Weapon();
        baseSettings.enum_Weapon_Type = Enum_Weapon_Type.Burst_Laser;
        baseSettings.IS_WEAPON_READY_TO_BE_ADDED_TO_GAME = true;
        baseSettings.weapon_name_localization_key = "WEAPON_NAME_BURST_LASER";
        baseSettings.weapon_description_localization_key = "WEAPON_DESCRIPTION_BURST_LASER";
        baseSettings.weapon_icon_sprite_file_name = "icon_weapon_burstLaser_128x128";
        baseSettings.sprite_file_name_top_mounted_weapon_base = "weapon_laserBurst_top_base";
        baseSettings.sprite_file_name_top_mounted_weapon_barrel = "weapon_laserBurst_top_barrel";
        baseSettings.sprite_file_name_side_mounted_weapon_base = "weapon_laserBurst_side_base";
        baseSettings.sprite_file_name_side_mounted_weapon_barrel = "weapon_laserBurst_side_barrel";
        baseSettings.weapon_barrel_length_side = 1.375f;
        baseSettings.weapon_barrel_length_top = 1.422f;
        // Side-mounted sprites are shifted -0.655 on x, while top-mounted sprites get no offset.
        baseSettings.weaponSprite_base_and_barrel_position_offset_sideMounted = new Vector2(-0.655f, 0.0f);
        baseSettings.weaponSprite_base_and_barrel_position_offset_topMounted = new Vector2(0.0f, 0.0f);
        baseSettings.changeWeapon_time_in = 2;
        baseSettings.changeWeapon_time_out = 2;
        // Each adjustable setting takes a default, then min and max. The aim cone starts at its
        // 90-degree ceiling, so it can only be lowered.
        baseSettings.aimCone_angle_in_degrees = new AdjustableGameSetting_Short(90, min_value: 0, max_value: 90);
        baseSettings.is_weapon_item_pickup = false;
        baseSettings.number_of_starting_weapons = new AdjustableGameSetting_Byte(1, min_value: 0, max_value: 10);
        // The magazine holds 6 by default and can be set from 1 to 10. number_of_starting_weapons
        // may go down to 0.
        baseSettings.magazine_capacity = new AdjustableGameSetting_Byte(6, min_value: 1, max_value: 10);
        baseSettings.recharge_ammo_time = new AdjustableGameSetting_Float(0.66f, min_value: 0.1f, max_value: 5);
        baseSettings.time_between_shots = new AdjustableGameSetting_Float(0.2f, min_value: 0.1f, max_value: 5);

        // Velocity and fixture density are plain floats with no bounds, and the networked struct
        // does not carry them.
        projectile_velocity = 500f;
        projectile_fixture_density = 0.01f;
        // Damage defaults to 150 within 1 to 1000. Only its value travels in the networked struct;
        // min and max stay in the local copy.
        projectile_damage = new AdjustableGameSetting_Short(150, min_value: 1, max_value: 1000);
    }

    /// <summary>
    /// Only base settings and damage are applied. projectile_velocity and
    /// projectile_fixture_density keep their current values.
    /// </summary>
    public void Set_new_settings_from_Struct_Networked_ServerSettings(Struct_Networked_ServerSettings_Weapon_BurstLaser struct_Networked_ServerSettings) {
        baseSettings.Set_new_settings_from_Struct_Networked_ServerSettings_WeaponBase(struct_Networked_ServerSettings.baseSettings);
        // The incoming short is written straight into value; the bounds set in the constructor are
        // left as they were.
        projectile_damage.value = struct_Networked_ServerSettings.projectile_damage;
    }
}

/// <summary>
/// Synced form of the Burst_Laser settings, holding the networked base settings and the raw damage
/// number.
/// </summary>
public struct Struct_Networked_ServerSettings_Weapon_BurstLaser {
    public Struct_Networked_ServerSettings_Weapon_BaseSettings baseSettings;
    public short projectile_damage;

    /// <summary>
    /// Starts from a default struct, copies the base settings through
    /// Copy_and_apply_settings_to_this, and copies the damage by value.
    /// </summary>
    public static Struct_Networked_ServerSettings_Weapon_BurstLaser Copy_Settings(Struct_Networked_ServerSettings_Weapon_BurstLaser settings_to_copy_from) {
        Struct_Networked_ServerSettings_Weapon_BurstLaser copied_settings = new Struct_Networked_ServerSettings_Weapon_BurstLaser();
        copied_settings.baseSettings.Copy_and_apply_settings_to_this(settings_to_copy_from.baseSettings);
        copied_settings.projectile_damage = settings_to_copy_from.projectile_damage;
        
        return copied_settings;
    }

    /// <summary>
    /// Same as the other overload, but reads the local adjustable damage's value, so min and max
    /// are dropped.
    /// </summary>
    public static Struct_Networked_ServerSettings_Weapon_BurstLaser Copy_Settings(Struct_Settings_Weapon_BurstLaser settings_to_copy_from) {
        Struct_Networked_ServerSettings_Weapon_BurstLaser copied_settings = new Struct_Networked_ServerSettings_Weapon_BurstLaser();
        copied_settings.baseSettings.Copy_and_apply_settings_to_this(settings_to_copy_from.baseSettings);
        copied_settings.projectile_damage = settings_to_copy_from.projectile_damage.value;
        
        return copied_settings;
    }
}
