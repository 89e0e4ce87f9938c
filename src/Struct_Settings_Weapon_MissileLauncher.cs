/*
 * Defines every local setting for the missile launcher: base weapon data such as sprite names,
 * localization keys and timings, fixed projectile physics values, and four explosion settings that
 * the lobby can adjust. The constructor fills every field with the launcher's values.
 * Set_new_settings_from_Struct_Networked_ServerSettings applies numbers received over the network
 * to the adjustable settings, leaving their limits and every non-networked value untouched.
 */
using UnityEngine;
using System;

[Serializable]
public struct Struct_Settings_Weapon_MissileLauncher
{
    /// <summary>
    /// Shared weapon settings; the constructor fills it with the launcher's type, sprite names,
    /// mount lengths, timings and adjustable ammo settings.
    /// </summary>
    public Struct_Settings_Weapon baseSettings;






    /// <summary>
    /// These four plain floats have no networked counterpart, so lobby edits cannot change them.
    /// </summary>
    public float projectile_velocity;
    public float projectile_missile_thrusterPower;


    public float projectile_fixtureHealth;
    public float projectile_fixture_density;






    /// <summary>
    /// The four lobby-adjustable settings; each keeps a current value alongside the numbers set in
    /// the constructor.
    /// </summary>
    public AdjustableGameSetting_Short projectile_explosion_damage;
    
    public AdjustableGameSetting_Short projectile_explosion_damage_radius;
    
    public AdjustableGameSetting_Int projectile_explosion_impulse_power;
    
    public AdjustableGameSetting_Short projectile_explosion_impulse_radius;













    /// <summary>
    /// Every field is assigned here; the bool argument is not read, so any call gets the same
    /// values.
    /// </summary>
    public Struct_Settings_Weapon_MissileLauncher(bool isDefaultSettings)
    {
        baseSettings = new Struct_Settings_Weapon();

        baseSettings.enum_Weapon_Type = Enum_Weapon_Type.Missile_Launcher;
        baseSettings.IS_WEAPON_READY_TO_BE_ADDED_TO_GAME = true;
        baseSettings.weapon_name_localization_key = "WEAPON_NAME_MISSILE_LAUNCHER";
        baseSettings.weapon_description_localization_key = "WEAPON_DESCRIPTION_MISSILE_LAUNCHER";
        baseSettings.weapon_icon_sprite_file_name = "icon_weapon_missileLauncher_128x128";
        
        baseSettings.sprite_file_name_top_mounted_weapon_base = "weapon_rocketLauncher_top_base";
        baseSettings.sprite_file_name_top_mounted_weapon_barrel = "weapon_rocketLauncher_top_barrel";
        baseSettings.sprite_file_name_side_mounted_weapon_base = "weapon_rocketLauncher_side_base";
        baseSettings.sprite_file_name_side_mounted_weapon_barrel = "weapon_rocketLauncher_side_barrel";

        baseSettings.weapon_barrel_length_side = 1.85f;
        baseSettings.weapon_barrel_length_top = 1.85f;

        baseSettings.weaponSprite_base_and_barrel_position_offset_sideMounted = new Vector2(-0.71875f, 0f);
        baseSettings.weaponSprite_base_and_barrel_position_offset_topMounted = new Vector2(0f, 0f);
        

        baseSettings.changeWeapon_time_in = 2f;
        baseSettings.changeWeapon_time_out = 2f;
        // Each adjustable setting is built from three numbers, and in every case here the first
        // lies within the range of the other two, e.g. 90 within 0 to 90.
        baseSettings.aimCone_angle_in_degrees = new AdjustableGameSetting_Short(90, 0, 90);

        baseSettings.is_weapon_item_pickup = false;
        
        // Starting weapons 1, magazine 2, recharge 5 s and time between shots 2 s, each given with
        // its own range.
        baseSettings.number_of_starting_weapons = new AdjustableGameSetting_Byte(1, 0, 10);
        baseSettings.magazine_capacity = new AdjustableGameSetting_Byte(2, 1, 10);
        baseSettings.recharge_ammo_time = new AdjustableGameSetting_Float(5, .5f, 30);
        baseSettings.time_between_shots = new AdjustableGameSetting_Float(2, .5f, 30);


        projectile_fixture_density = 1f;
        projectile_fixtureHealth = 10f;

        projectile_velocity = 70;
        projectile_missile_thrusterPower = 10;


        // Damage 250 within 50 to 2000, damage radius 8 within 1 to 50.
        projectile_explosion_damage = new AdjustableGameSetting_Short(250, 50, 2000);
        projectile_explosion_damage_radius = new AdjustableGameSetting_Short(8, 1, 50);
        // Impulse power 25 within 1 to 20000, impulse radius 10 within 1 to 100.
        projectile_explosion_impulse_power = new AdjustableGameSetting_Int(25, 1, 20000);
        projectile_explosion_impulse_radius = new AdjustableGameSetting_Short(10, 1, 100);
    }







    /// <summary>
    /// The reverse of the local-settings Copy_Settings overload: the base settings are updated
    /// first, then each explosion setting's value.
    /// </summary>
    public void Set_new_settings_from_Struct_Networked_ServerSettings(Struct_Networked_ServerSettings_Weapon_MissileLauncher struct_Networked_ServerSettings)
    {
        baseSettings.Set_new_settings_from_Struct_Networked_ServerSettings_WeaponBase(struct_Networked_ServerSettings.baseSettings);
        // Only .value is overwritten; the ranges set by the constructor stay, so later lobby
        // clamping still uses them.
        projectile_explosion_damage.value = struct_Networked_ServerSettings.projectile_explosion_damage;
        projectile_explosion_damage_radius.value = struct_Networked_ServerSettings.projectile_explosion_damage_radius;
        projectile_explosion_impulse_power.value = struct_Networked_ServerSettings.projectile_explosion_impulse_power;
        projectile_explosion_impulse_radius.value = struct_Networked_ServerSettings.projectile_explosion_impulse_radius;
    }
}
