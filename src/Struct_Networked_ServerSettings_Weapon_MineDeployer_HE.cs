/*
 * A serializable value type that holds the server-side settings of the high-explosive mine
 * deployer as plain fields: flags, `int` and `short` numbers, and a nested base-settings value.
 * Two `Copy_Settings` overloads each build a fresh instance field by field. One copies from
 * another instance of this same type. The other converts from
 * `Struct_Settings_Weapon_MineDeployer_HE`, whose numeric members are read through `.value`. Both
 * overloads fill the base part through its own `Copy_and_apply_settings_to_this` instead of by
 * assignment.
 */
using UnityEngine;


/// <summary>
/// The attribute lets Unity serialize and store the public fields, including the nested
/// `baseSettings`.
/// </summary>
[System.Serializable]
public struct Struct_Networked_ServerSettings_Weapon_MineDeployer_HE
{
    /// <summary>
    /// This nested field is filled through its own copy method in both overloads, not assigned
    /// directly.
    /// </summary>
    public Struct_Networked_ServerSettings_Weapon_BaseSettings baseSettings;

    public bool is_seek_and_pursue_friendlies;
    public bool is_explode_when_colliding_with_friendlies;
    public bool is_mine_ignoring_enemy_shield_generator_shields;

    /// <summary>
    /// Only `mine_health` and `mine_explosion_impulse_power` are `int`; every other number here is
    /// `short`, so those fields hold at most 32767.
    /// </summary>
    public int mine_health;
    public short mine_time_before_activation;
    public short mine_deploy_velocity;
    public short mine_seeking_distance;
    public short mine_seeking_velocity;

    public short mine_explosion_damage;
    public short mine_explosion_damage_radius;

    public int mine_explosion_impulse_power;
    public short mine_explosion_impulse_radius;


    /// <summary>
    /// Each field is copied one by one. A field added to the struct must also be added here and in
    /// the overload below, or copies keep its default.
    /// </summary>
    public static Struct_Networked_ServerSettings_Weapon_MineDeployer_HE Copy_Settings(Struct_Networked_ServerSettings_Weapon_MineDeployer_HE settings_to_copy_from)
    {
        // A new struct starts with every bool false and every number zero, so any field skipped
        // below stays at that default.
        Struct_Networked_ServerSettings_Weapon_MineDeployer_HE networkSettings_to_apply_copy_to = new Struct_Networked_ServerSettings_Weapon_MineDeployer_HE();

        networkSettings_to_apply_copy_to.baseSettings.Copy_and_apply_settings_to_this(settings_to_copy_from.baseSettings);

        networkSettings_to_apply_copy_to.is_seek_and_pursue_friendlies = settings_to_copy_from.is_seek_and_pursue_friendlies;
        networkSettings_to_apply_copy_to.is_explode_when_colliding_with_friendlies = settings_to_copy_from.is_explode_when_colliding_with_friendlies;
        networkSettings_to_apply_copy_to.is_mine_ignoring_enemy_shield_generator_shields = settings_to_copy_from.is_mine_ignoring_enemy_shield_generator_shields;

        networkSettings_to_apply_copy_to.mine_health = settings_to_copy_from.mine_health;
        networkSettings_to_apply_copy_to.mine_time_before_activation = settings_to_copy_from.mine_time_before_activation;
        networkSettings_to_apply_copy_to.mine_deploy_velocity = settings_to_copy_from.mine_deploy_velocity;
        networkSettings_to_apply_copy_to.mine_seeking_distance = settings_to_copy_from.mine_seeking_distance;
        networkSettings_to_apply_copy_to.mine_seeking_velocity = settings_to_copy_from.mine_seeking_velocity;

        networkSettings_to_apply_copy_to.mine_explosion_damage = settings_to_copy_from.mine_explosion_damage;
        networkSettings_to_apply_copy_to.mine_explosion_damage_radius = settings_to_copy_from.mine_explosion_damage_radius;

        networkSettings_to_apply_copy_to.mine_explosion_impulse_power = settings_to_copy_from.mine_explosion_impulse_power;
        networkSettings_to_apply_copy_to.mine_explosion_impulse_radius = settings_to_copy_from.mine_explosion_impulse_radius;

        return networkSettings_to_apply_copy_to;
    }

    /// <summary>
    /// This overload converts from the editable settings type, whose numeric members are wrappers
    /// read through `.value`.
    /// </summary>
    public static Struct_Networked_ServerSettings_Weapon_MineDeployer_HE Copy_Settings(Struct_Settings_Weapon_MineDeployer_HE settings_to_copy_from)
    {
        Struct_Networked_ServerSettings_Weapon_MineDeployer_HE networkSettings_to_apply_copy_to = new Struct_Networked_ServerSettings_Weapon_MineDeployer_HE();

        networkSettings_to_apply_copy_to.baseSettings.Copy_and_apply_settings_to_this(settings_to_copy_from.baseSettings);

        networkSettings_to_apply_copy_to.is_seek_and_pursue_friendlies = settings_to_copy_from.is_seek_and_pursue_friendlies;
        networkSettings_to_apply_copy_to.is_explode_when_colliding_with_friendlies = settings_to_copy_from.is_explode_when_colliding_with_friendlies;
        networkSettings_to_apply_copy_to.is_mine_ignoring_enemy_shield_generator_shields = settings_to_copy_from.is_mine_ignoring_enemy_shield_generator_shields;

        // Each `.value` must fit the target field's type; for example, `mine_health` is an `int`,
        // while `mine_time_before_activation` is a `short`.
        networkSettings_to_apply_copy_to.mine_health = settings_to_copy_from.mine_health.value;
        networkSettings_to_apply_copy_to.mine_time_before_activation = settings_to_copy_from.mine_time_before_activation.value;
        networkSettings_to_apply_copy_to.mine_deploy_velocity = settings_to_copy_from.mine_deploy_velocity.value;
        networkSettings_to_apply_copy_to.mine_seeking_distance = settings_to_copy_from.mine_seeking_distance.value;
        networkSettings_to_apply_copy_to.mine_seeking_velocity = settings_to_copy_from.mine_seeking_velocity.value;

        networkSettings_to_apply_copy_to.mine_explosion_damage = settings_to_copy_from.mine_explosion_damage.value;
        networkSettings_to_apply_copy_to.mine_explosion_damage_radius = settings_to_copy_from.mine_explosion_damage_radius.value;

        networkSettings_to_apply_copy_to.mine_explosion_impulse_power = settings_to_copy_from.mine_explosion_impulse_power.value;
        networkSettings_to_apply_copy_to.mine_explosion_impulse_radius = settings_to_copy_from.mine_explosion_impulse_radius.value;

        return networkSettings_to_apply_copy_to;
    }
}
