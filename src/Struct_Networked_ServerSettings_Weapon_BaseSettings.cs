/// <summary>
/// Holds the seven settings every weapon shares as plain fields, without the adjustable-setting
/// wrappers used by Struct_Settings_Weapon: aim cone, pickup flag, starting count, magazine size,
/// ammo recharge time, delay between shots and projectile cap. One Copy_and_apply_settings_to_this
/// overload copies all seven fields from another instance. The other unwraps each wrapper's .value
/// from a Struct_Settings_Weapon, whose
/// Set_new_settings_from_Struct_Networked_ServerSettings_WeaponBase does the reverse. Both
/// overloads mutate a struct, so calling them on a copy, such as a property's return value, changes
/// only that copy. Neither overload checks or clamps, so out-of-range numbers pass through
/// unchanged.
/// </summary>
public struct Struct_Networked_ServerSettings_Weapon_BaseSettings
{
    /// <summary>
    /// 0.0f - no aim cone at all/laser pointer
    /// 360.0f - no direction - projectiles shoot 360degrees around the weapon
    /// default 70.0f
    /// </summary>
    public short aimCone_angle_in_degrees;
    public bool is_weapon_item_pickup;
    public byte number_of_starting_weapons;
    public byte magazine_capacity;//range [1, 254] value 255 is used if the weapon ammo should be infinite
    public float recharge_ammo_time;
    public float time_between_shots;
    public short max_number_of_projectiles_deployed_per_weapon;//-1 for infinite
    public void Copy_and_apply_settings_to_this(Struct_Networked_ServerSettings_Weapon_BaseSettings settings_to_copy_from)
    {
        aimCone_angle_in_degrees = settings_to_copy_from.aimCone_angle_in_degrees;
        is_weapon_item_pickup = settings_to_copy_from.is_weapon_item_pickup;
        number_of_starting_weapons = settings_to_copy_from.number_of_starting_weapons;
        magazine_capacity = settings_to_copy_from.magazine_capacity;
        recharge_ammo_time = settings_to_copy_from.recharge_ammo_time;
        time_between_shots = settings_to_copy_from.time_between_shots;
        max_number_of_projectiles_deployed_per_weapon = settings_to_copy_from.max_number_of_projectiles_deployed_per_weapon;
    }
    public void Copy_and_apply_settings_to_this(Struct_Settings_Weapon settings_to_copy_from)
    {
        aimCone_angle_in_degrees = settings_to_copy_from.aimCone_angle_in_degrees.value;
        is_weapon_item_pickup = settings_to_copy_from.is_weapon_item_pickup;
        number_of_starting_weapons = settings_to_copy_from.number_of_starting_weapons.value;
        magazine_capacity = settings_to_copy_from.magazine_capacity.value;
        recharge_ammo_time = settings_to_copy_from.recharge_ammo_time.value;
        time_between_shots = settings_to_copy_from.time_between_shots.value;
        max_number_of_projectiles_deployed_per_weapon = settings_to_copy_from.max_number_of_projectiles_deployed_per_weapon.value;
    }
}
