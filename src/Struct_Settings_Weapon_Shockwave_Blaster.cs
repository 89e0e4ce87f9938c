using UnityEngine;

/// <summary>
/// Default tunable values for the shockwave blaster; only the value part of each adjustable
/// setting is sent over the network, via pelverio.Struct_Networked_ServerSettings_Weapon_Shockwave_Blaster.
/// </summary>
public struct Struct_Settings_Weapon_Shockwave_Blaster
{
    public Struct_Settings_Weapon baseSettings;

    /// <summary>
    /// When true the shockwave also pushes the owner's teammates and their projectiles.
    /// </summary>
    public bool is_friendly_fire;
    public AdjustableGameSetting_Int shockwave_size;
    public AdjustableGameSetting_Int shockwave_push_power;


    /// <summary>
    /// The parameter is not read; every call builds the same defaults. Adjustable settings are
    /// given as (default value, minimum, maximum).
    /// </summary>
    public Struct_Settings_Weapon_Shockwave_Blaster(bool isDefaultSettings)
    {
        // BaseSettings
        baseSettings = new Struct_Settings_Weapon();
        baseSettings.enum_Weapon_Type = Enum_Weapon_Type.Shockwave_Blaster;
        baseSettings.IS_WEAPON_READY_TO_BE_ADDED_TO_GAME = true;
        baseSettings.weapon_name_localization_key = "WEAPON_NAME_SHOCKWAVE_BLASTER";
        baseSettings.weapon_description_localization_key = "WEAPON_DESCRIPTION_SHOCKWAVE_BLASTER";
        baseSettings.weapon_icon_sprite_file_name = "icon_weapon_shockwave_blaster_256x256";

        // Same naming as the barrel emitter sprites that WeaponVisual_Shockwave_Blaster looks up.
        baseSettings.sprite_file_name_top_mounted_weapon_base = "weapon_shockwave_blaster_top_base";
        baseSettings.sprite_file_name_top_mounted_weapon_barrel = "weapon_shockwave_blaster_top_barrel";
        baseSettings.sprite_file_name_side_mounted_weapon_base = "weapon_shockwave_blaster_side_base";
        baseSettings.sprite_file_name_side_mounted_weapon_barrel = "weapon_shockwave_blaster_side_barrel";
        baseSettings.weapon_barrel_length_side = 1.85f;
        baseSettings.weapon_barrel_length_top = 1.85f;
        baseSettings.weaponSprite_base_and_barrel_position_offset_sideMounted = new Vector2(-0.655f, 0f);
        baseSettings.weaponSprite_base_and_barrel_position_offset_topMounted = new Vector2(0f, 0f);

        baseSettings.changeWeapon_time_in = 2f;
        baseSettings.changeWeapon_time_out = 2f;
        // The barrel emitter glow runs from idle to full over this charge time.
        baseSettings.time_to_charge_projectile = 1f;

        // Adjustable settings
        baseSettings.aimCone_angle_in_degrees = new AdjustableGameSetting_Short(90, 0, 90);
        baseSettings.is_weapon_item_pickup = false;
        baseSettings.number_of_starting_weapons = new AdjustableGameSetting_Byte(1, 0, 10);
        baseSettings.magazine_capacity = new AdjustableGameSetting_Byte(1, 1, 10);
        baseSettings.recharge_ammo_time = new AdjustableGameSetting_Float(4f, 0.5f, 30f);
        baseSettings.time_between_shots = new AdjustableGameSetting_Float(4f, 0.5f, 30f);

        is_friendly_fire = false;
        shockwave_size = new AdjustableGameSetting_Int(20, 1, 200);
        shockwave_push_power = new AdjustableGameSetting_Int(2000, 1, 20000);
    }


    /// <summary>
    /// Copies only the values across; the minimum and maximum of each adjustable setting stay as
    /// the local defaults define them.
    /// </summary>
    public void Set_new_settings_from_Struct_Networked_ServerSettings(pelverio.Struct_Networked_ServerSettings_Weapon_Shockwave_Blaster struct_Networked_ServerSettings)
    {
        baseSettings.Set_new_settings_from_Struct_Networked_ServerSettings_WeaponBase(struct_Networked_ServerSettings.baseSettings);
        is_friendly_fire = struct_Networked_ServerSettings.is_friendly_fire;
        shockwave_size.value = struct_Networked_ServerSettings.shockwave_size;
        shockwave_push_power.value = struct_Networked_ServerSettings.shockwave_push_power;
    }
}
