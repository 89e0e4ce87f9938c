/*
 * Networked form of the flak cannon settings, holding plain numbers where the full settings struct
 * holds adjustable setting objects, plus the shared weapon base settings. Two Copy_Settings
 * overloads each build a fresh instance, either from another networked instance or from
 * Struct_Settings_Weapon_FlakCannon by taking each setting's value.
 */
using Mirror;

public struct Struct_Networked_ServerSettings_Weapon_FlakCannon
{
    public Struct_Networked_ServerSettings_Weapon_BaseSettings baseSettings;
    public short projectile_damage_before_detonating;
    public short projectile_detonation_distance;
    /// <summary>
    /// A byte, matching the AdjustableGameSetting_Byte it is copied from.
    /// </summary>
    public byte projectile_number_of_fragments;
    public short projectile_fragments_spread_angle;
    public short projectile_fragment_damage;

    public static Struct_Networked_ServerSettings_Weapon_FlakCannon Copy_Settings(Struct_Networked_ServerSettings_Weapon_FlakCannon settings_to_copy_from)
    {
        Struct_Networked_ServerSettings_Weapon_FlakCannon tempSettings = new Struct_Networked_ServerSettings_Weapon_FlakCannon();
        // Base settings are filled through the field's own copy method rather than assigned; the
        // per-weapon numbers are then copied one by one.
        tempSettings.baseSettings.Copy_and_apply_settings_to_this(settings_to_copy_from.baseSettings);
        tempSettings.projectile_damage_before_detonating = settings_to_copy_from.projectile_damage_before_detonating;
        tempSettings.projectile_detonation_distance = settings_to_copy_from.projectile_detonation_distance;
        tempSettings.projectile_number_of_fragments = settings_to_copy_from.projectile_number_of_fragments;
        tempSettings.projectile_fragments_spread_angle = settings_to_copy_from.projectile_fragments_spread_angle;
        tempSettings.projectile_fragment_damage = settings_to_copy_from.projectile_fragment_damage;
        return tempSettings;
    }
    public static Struct_Networked_ServerSettings_Weapon_FlakCannon Copy_Settings(Struct_Settings_Weapon_FlakCannon settings_to_copy_from)
    {
        Struct_Networked_ServerSettings_Weapon_FlakCannon tempSettings = new Struct_Networked_ServerSettings_Weapon_FlakCannon();
        tempSettings.baseSettings.Copy_and_apply_settings_to_this(settings_to_copy_from.baseSettings);
        // Only each adjustable setting's value is taken; anything else the adjustable object holds
        // is left behind.
        tempSettings.projectile_damage_before_detonating = settings_to_copy_from.projectile_damage_before_detonating.value;
        tempSettings.projectile_detonation_distance = settings_to_copy_from.projectile_detonation_distance.value;
        tempSettings.projectile_number_of_fragments = settings_to_copy_from.projectile_number_of_fragments.value;
        tempSettings.projectile_fragments_spread_angle = settings_to_copy_from.projectile_fragments_spread_angle.value;
        tempSettings.projectile_fragment_damage = settings_to_copy_from.projectile_fragment_damage.value;
        return tempSettings;
    }

}
