/*
 * Holds the missile-launcher values sent between lobby and clients as plain numbers: the shared
 * base weapon settings plus four explosion fields. Two Copy_Settings overloads build a fresh
 * struct either from another networked struct or from local settings; the local-settings overload
 * keeps only each adjustable setting's current value and drops its limits.
 */
using UnityEngine;
using System;

/// <summary>
/// Serializable so the struct can be stored and sent as a value.
/// </summary>
[Serializable]
public struct Struct_Networked_ServerSettings_Weapon_MissileLauncher
{
    /// <summary>
    /// Copied through its own Copy_and_apply_settings_to_this rather than by plain assignment.
    /// </summary>
    public Struct_Networked_ServerSettings_Weapon_BaseSettings baseSettings;



    public short projectile_explosion_damage;

    public short projectile_explosion_damage_radius;
    
    /// <summary>
    /// An int, unlike the three short fields, matching AdjustableGameSetting_Int for impulse power
    /// in the local settings.
    /// </summary>
    public int projectile_explosion_impulse_power;
    
    public short projectile_explosion_impulse_radius;








    /// <summary>
    /// Used by the lobby end-edit handlers to take a copy of the current sync var before changing
    /// one field.
    /// </summary>
    public static Struct_Networked_ServerSettings_Weapon_MissileLauncher Copy_Settings(Struct_Networked_ServerSettings_Weapon_MissileLauncher settings_to_copy_from)
    {
        Struct_Networked_ServerSettings_Weapon_MissileLauncher return_struct = new Struct_Networked_ServerSettings_Weapon_MissileLauncher();

        // Runs on the new struct's own field, filling its base settings from the source.
        return_struct.baseSettings.Copy_and_apply_settings_to_this(settings_to_copy_from.baseSettings);

        
        return_struct.projectile_explosion_damage = settings_to_copy_from.projectile_explosion_damage;
        return_struct.projectile_explosion_damage_radius = settings_to_copy_from.projectile_explosion_damage_radius;
        return_struct.projectile_explosion_impulse_power = settings_to_copy_from.projectile_explosion_impulse_power;
        return_struct.projectile_explosion_impulse_radius = settings_to_copy_from.projectile_explosion_impulse_radius;

        return return_struct;
    }


    /// <summary>
    /// Turns local settings into sendable numbers; the local defaults would give damage 250, radius
    /// 8, impulse power 25 and impulse radius 10.
    /// </summary>
    public static Struct_Networked_ServerSettings_Weapon_MissileLauncher Copy_Settings(Struct_Settings_Weapon_MissileLauncher settings_to_copy_from)
    {
        Struct_Networked_ServerSettings_Weapon_MissileLauncher return_struct = new Struct_Networked_ServerSettings_Weapon_MissileLauncher();

        return_struct.baseSettings.Copy_and_apply_settings_to_this(settings_to_copy_from.baseSettings);

        // Only .value is taken, so the min and max of each adjustable setting are not part of the
        // networked data.
        return_struct.projectile_explosion_damage = settings_to_copy_from.projectile_explosion_damage.value;
        return_struct.projectile_explosion_damage_radius = settings_to_copy_from.projectile_explosion_damage_radius.value;
        return_struct.projectile_explosion_impulse_power = settings_to_copy_from.projectile_explosion_impulse_power.value;
        return_struct.projectile_explosion_impulse_radius = settings_to_copy_from.projectile_explosion_impulse_radius.value;
        
        return return_struct;
    }
}
