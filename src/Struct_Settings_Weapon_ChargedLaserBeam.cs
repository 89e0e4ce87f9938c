/*
 * Holds the charged laser beam's settings in two forms: a full struct whose constructor fills the
 * defaults (sprites, barrel geometry, timings and adjustable settings), and a compact networked
 * struct that carries only the networked base settings plus the beam damage and maximum length.
 * Set_new_settings_from_Struct_Networked_ServerSettings writes received networked numbers back
 * into the full struct's `.value` fields. Copy_Settings builds a networked struct either from
 * another networked struct or from a full one. The lobby UI copies the current synced struct,
 * overwrites one field and writes the copy back, so the synced value is replaced as a whole.
 */
using UnityEngine;


public struct Struct_Settings_Weapon_ChargedLaserBeam
{
    public Struct_Settings_Weapon    baseSettings;
    /// <summary>
    /// Beam width is a plain float and has no field in the networked struct, so lobby edits and
    /// server settings never change it.
    /// </summary>
    public float                        projectile_beam_width;
    public AdjustableGameSetting_Int    projectile_beam_damage;
    public AdjustableGameSetting_Short  projectile_max_beam_length;

    /// <summary>
    /// The bool parameter is never read. Older C# versions do not let a struct declare a
    /// parameterless constructor, and they require every field to be assigned before a struct
    /// constructor returns, so all fields are set here.
    /// </summary>
    public Struct_Settings_Weapon_ChargedLaserBeam(bool isDefaultSettings)
    {
        baseSettings                                = new Struct_Settings_Weapon();
        baseSettings.enum_Weapon_Type               = Enum_Weapon_Type.Charged_Laser_Beam;
        baseSettings.IS_WEAPON_READY_TO_BE_ADDED_TO_GAME = true;
        baseSettings.weapon_name_localization_key = "WEAPON_NAME_CHARGED_LASER_BEAM";
        baseSettings.weapon_description_localization_key = "WEAPON_DESCRIPTION_CHARGED_LASER_BEAM";
        baseSettings.weapon_icon_sprite_file_name = "icon_weapon_super_chargedLaserBeam_128x128";
        baseSettings.sprite_file_name_top_mounted_weapon_base = "weapon_super_chargedLaserBeam_top_base";
        baseSettings.sprite_file_name_top_mounted_weapon_barrel = "weapon_super_chargedLaserBeam_top_barrel";
        baseSettings.sprite_file_name_side_mounted_weapon_base = "weapon_super_chargedLaserBeam_side_base";
        baseSettings.sprite_file_name_side_mounted_weapon_barrel = "weapon_super_chargedLaserBeam_side_barrel";
        baseSettings.weapon_barrel_length_side          = 1.85f;
        baseSettings.weapon_barrel_length_top           = 1.85f;
        baseSettings.weaponSprite_base_and_barrel_position_offset_sideMounted = new Vector2 (-0.937f, 0f);
        baseSettings.weaponSprite_base_and_barrel_position_offset_topMounted = new Vector2(0f, 0f);
        baseSettings.changeWeapon_time_in               = 2.0f;
        baseSettings.changeWeapon_time_out              = 2.0f;
        baseSettings.time_to_charge_projectile          = 3.00f;
        baseSettings.aimCone_angle_in_degrees           = new AdjustableGameSetting_Short(90, 0, 90);
        baseSettings.is_weapon_item_pickup              = true;
        baseSettings.number_of_starting_weapons         = new AdjustableGameSetting_Byte(0, 0, 10);
        baseSettings.magazine_capacity                  = new AdjustableGameSetting_Byte(1, 1, 10);
        baseSettings.recharge_ammo_time                 = new AdjustableGameSetting_Float(45f, 1f, 120f);
        baseSettings.time_between_shots                 = new AdjustableGameSetting_Float(3f, 1f, 120f);

        // Dev testing overrides some defaults: the weapon is given at the start rather than picked
        // up, ammo recharges faster, and there is no charge delay.
        if (GameMaster.isDevTesting)
        {
            baseSettings.is_weapon_item_pickup          = false;
            baseSettings.number_of_starting_weapons     = new AdjustableGameSetting_Byte(1, 0, 10);
            baseSettings.recharge_ammo_time             = new AdjustableGameSetting_Float(10f, 1f, 120f);
            baseSettings.time_to_charge_projectile      = 0.0f;
        }

        // These are assigned after the dev-testing block and are not changed by it.
        projectile_beam_width             = 0.2f;
        projectile_beam_damage            = new AdjustableGameSetting_Int(500, 100, 10000);
        projectile_max_beam_length        = new AdjustableGameSetting_Short(150, 10, 500);
    }

    /// <summary>
    /// Only `.value` is replaced on each adjustable setting, so the rest of what the constructor
    /// built for them is kept. The beam width and the sprite names are not touched.
    /// </summary>
    public void Set_new_settings_from_Struct_Networked_ServerSettings(Struct_Networked_ServerSettings_Weapon_ChargedLaserBeam struct_Networked_ServerSettings)
    {
        baseSettings.Set_new_settings_from_Struct_Networked_ServerSettings_WeaponBase(struct_Networked_ServerSettings.baseSettings);
        projectile_max_beam_length.value             = struct_Networked_ServerSettings.projectile_max_beam_length;
        projectile_beam_damage.value             = struct_Networked_ServerSettings.projectile_beam_damage;
    }
}




/// <summary>
/// Carries plain int and short values rather than the adjustable wrappers. These are the same types
/// that the second Copy_Settings overload reads from `.value`.
/// </summary>
public struct Struct_Networked_ServerSettings_Weapon_ChargedLaserBeam
{
    public Struct_Networked_ServerSettings_Weapon_BaseSettings   baseSettings;
    public int                                      projectile_beam_damage;
    public short                                    projectile_max_beam_length;

    /// <summary>
    /// Builds a fresh struct and copies the base settings through Copy_and_apply_settings_to_this.
    /// The lobby UI edits the result, so the synced original is not modified in place.
    /// </summary>
    public static Struct_Networked_ServerSettings_Weapon_ChargedLaserBeam Copy_Settings(Struct_Networked_ServerSettings_Weapon_ChargedLaserBeam settings_to_copy_from)
    {
        Struct_Networked_ServerSettings_Weapon_ChargedLaserBeam new_settings = new Struct_Networked_ServerSettings_Weapon_ChargedLaserBeam();
        new_settings.baseSettings.Copy_and_apply_settings_to_this(settings_to_copy_from.baseSettings);

        new_settings.projectile_beam_damage = settings_to_copy_from.projectile_beam_damage;
        new_settings.projectile_max_beam_length = settings_to_copy_from.projectile_max_beam_length;
        return new_settings;
    }

    /// <summary>
    /// Extracts only `.value` from each adjustable setting, so anything else those settings hold is
    /// left behind.
    /// </summary>
    public static Struct_Networked_ServerSettings_Weapon_ChargedLaserBeam Copy_Settings(Struct_Settings_Weapon_ChargedLaserBeam settings_to_copy_from)
    {
        Struct_Networked_ServerSettings_Weapon_ChargedLaserBeam new_settings = new Struct_Networked_ServerSettings_Weapon_ChargedLaserBeam();
        new_settings.baseSettings.Copy_and_apply_settings_to_this(settings_to_copy_from.baseSettings);

        new_settings.projectile_beam_damage = settings_to_copy_from.projectile_beam_damage.value;
        new_settings.projectile_max_beam_length = settings_to_copy_from.projectile_max_beam_length.value;
        return new_settings;
    }
}
