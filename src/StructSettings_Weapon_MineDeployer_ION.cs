/*
 * Holds the ION mine deployer's settings in two forms. One is a full local struct with defaults,
 * asset names and physics constants; the other is a compact networked struct that carries only the
 * three flags and seven numbers the lobby panel edits. Data moves from local to networked through
 * the second Copy_Settings. It moves back through
 * Set_new_settings_from_Struct_Networked_ServerSettings, which overwrites only those tunable
 * values. Both are value types, so every assignment, argument and return passes a copy.
 */
using UnityEngine;

/// <summary>
/// Local form of the settings. Each tunable number is wrapped in an AdjustableGameSetting, and only
/// its .value crosses to and from the networked form.
/// </summary>
public struct Struct_Settings_Weapon_MineDeployer_ION
{
    public Struct_Settings_Weapon baseSettings;

    /// <summary>
    /// The drag and density values have no counterpart in the networked struct. Lobby edits never
    /// reach them, and Set_new_settings_from_Struct_Networked_ServerSettings leaves them as set in
    /// the constructor.
    /// </summary>
    public float mine_linear_drag;
    public float mine_angular_drag;
    public float mine_fixture_density;
    public bool is_seek_and_pursue_friendlies;
    public bool is_explode_when_colliding_with_friendlies;
    public bool is_mine_ignoring_enemy_shield_generator_shields;
    public AdjustableGameSetting_Int mine_health;
    public AdjustableGameSetting_Short mine_time_before_activation;
    public AdjustableGameSetting_Short mine_deploy_velocity;
    public AdjustableGameSetting_Short mine_seeking_distance;
    public AdjustableGameSetting_Short mine_seeking_velocity;
    public AdjustableGameSetting_Short mine_ION_explosion_damage;
    public AdjustableGameSetting_Short mine_ION_explosion_damage_radius;

    /// <summary>
    /// Fills every field with the mine deployer's defaults. In C# versions before 11, a struct
    /// constructor must assign all fields, so any new field needs an assignment here as well.
    /// </summary>
    public Struct_Settings_Weapon_MineDeployer_ION(bool isDefaultSettings)
    {
        baseSettings = new Struct_Settings_Weapon();
        baseSettings.enum_Weapon_Type = Enum_Weapon_Type.MineDeployer_ION;
        baseSettings.IS_WEAPON_READY_TO_BE_ADDED_TO_GAME = true;

        baseSettings.weapon_name_localization_key = "WEAPON_NAME_MINE_DEPLOYER_ION";
        baseSettings.weapon_description_localization_key = "WEAPON_DESCRIPTION_MINE_DEPLOYER_ION";

        baseSettings.weapon_icon_sprite_file_name = "icon_weapon_MineDeployer_ION_256x256";
        baseSettings.sprite_file_name_top_mounted_weapon_base = "weapon_MineDeployer_ION_top_base";
        baseSettings.sprite_file_name_top_mounted_weapon_barrel = "weapon_MineDeployer_ION_top_barrel";
        baseSettings.sprite_file_name_side_mounted_weapon_base = "weapon_MineDeployer_ION_side_base";
        baseSettings.sprite_file_name_side_mounted_weapon_barrel = "weapon_MineDeployer_ION_side_barrel";

        baseSettings.weapon_barrel_length_side = 0.45f;
        baseSettings.weapon_barrel_length_top = 0.45f;
        baseSettings.weaponSprite_base_and_barrel_position_offset_sideMounted = new Vector2(-1.23f, 0f);
        baseSettings.weaponSprite_base_and_barrel_position_offset_topMounted = new Vector2(0f, 0f);

        baseSettings.changeWeapon_time_in = 2f;
        baseSettings.changeWeapon_time_out = 2f;
        baseSettings.aimCone_angle_in_degrees = new AdjustableGameSetting_Short(90, 0, 90);

        baseSettings.is_weapon_item_pickup = false;
        baseSettings.number_of_starting_weapons = new AdjustableGameSetting_Byte(1, 0, 10);
        baseSettings.magazine_capacity = new AdjustableGameSetting_Byte(3, 1, 10);
        baseSettings.recharge_ammo_time = new AdjustableGameSetting_Float(10, 1, 120);
        baseSettings.time_between_shots = new AdjustableGameSetting_Float(2, 1, 120);

        baseSettings.max_number_of_projectiles_deployed_per_weapon = new AdjustableGameSetting_Short(3, 1, 10);

        mine_linear_drag = 2f;
        mine_angular_drag = 1f;
        mine_fixture_density = 15f;
        // The defaults already satisfy the lobby panel's rule that seeking friendlies implies
        // exploding on them: seek is off and explode is on.
        is_seek_and_pursue_friendlies = false;
        is_explode_when_colliding_with_friendlies = true;
        is_mine_ignoring_enemy_shield_generator_shields = true;
        mine_health = new AdjustableGameSetting_Int(500, 1, 10000);

        mine_time_before_activation = new AdjustableGameSetting_Short(6, 1, 30);
        mine_deploy_velocity = new AdjustableGameSetting_Short(50, 50, 50);
        mine_seeking_distance = new AdjustableGameSetting_Short(30, 1, 200);
        mine_seeking_velocity = new AdjustableGameSetting_Short(25, 2, 100);
        mine_ION_explosion_damage = new AdjustableGameSetting_Short(800, 50, 2000);
        mine_ION_explosion_damage_radius = new AdjustableGameSetting_Short(20, 1, 100);
    }

    /// <summary>
    /// Applies a received networked struct. Base settings go through their own method, the bools
    /// are copied directly, and each number goes into the .value of its AdjustableGameSetting,
    /// leaving the rest of that setting unchanged. Because this is a method on a struct, it changes
    /// only the variable it is called on, so calling it on a copy has no lasting effect.
    /// </summary>
    public void Set_new_settings_from_Struct_Networked_ServerSettings(Struct_Networked_ServerSettings_Weapon_MineDeployer_ION struct_Networked_ServerSettings)
    {
        baseSettings.Set_new_settings_from_Struct_Networked_ServerSettings_WeaponBase(struct_Networked_ServerSettings.baseSettings);

        is_seek_and_pursue_friendlies = struct_Networked_ServerSettings.is_seek_and_pursue_friendlies;
        is_explode_when_colliding_with_friendlies = struct_Networked_ServerSettings.is_explode_when_colliding_with_friendlies;
        is_mine_ignoring_enemy_shield_generator_shields = struct_Networked_ServerSettings.is_mine_ignoring_enemy_shield_generator_shields;
        mine_health.value = struct_Networked_ServerSettings.mine_health;
        mine_time_before_activation.value = struct_Networked_ServerSettings.mine_time_before_activation;
        mine_deploy_velocity.value = struct_Networked_ServerSettings.mine_deploy_velocity;
        mine_seeking_distance.value = struct_Networked_ServerSettings.mine_seeking_distance;
        mine_seeking_velocity.value = struct_Networked_ServerSettings.mine_seeking_velocity;
        mine_ION_explosion_damage.value = struct_Networked_ServerSettings.mine_ION_explosion_damage;
        mine_ION_explosion_damage_radius.value = struct_Networked_ServerSettings.mine_ION_explosion_damage_radius;
    }
}

/// <summary>
/// Wire form: plain bools, one int and six shorts, matching field for field the tunable part of the
/// local struct.
/// </summary>
public struct Struct_Networked_ServerSettings_Weapon_MineDeployer_ION
{
    public Struct_Networked_ServerSettings_Weapon_BaseSettings baseSettings;

    public bool is_seek_and_pursue_friendlies;
    public bool is_explode_when_colliding_with_friendlies;
    public bool is_mine_ignoring_enemy_shield_generator_shields;
    public int mine_health;
    public short mine_time_before_activation;
    public short mine_deploy_velocity;
    public short mine_seeking_distance;
    public short mine_seeking_velocity;
    public short mine_ION_explosion_damage;
    public short mine_ION_explosion_damage_radius;

    /// <summary>
    /// Builds a separate copy so a handler can change fields without altering the struct it read.
    /// Base settings are filled through Copy_and_apply_settings_to_this on the new,
    /// zero-initialised base struct.
    /// </summary>
    static public Struct_Networked_ServerSettings_Weapon_MineDeployer_ION Copy_Settings(Struct_Networked_ServerSettings_Weapon_MineDeployer_ION settings_to_copy_from)
    {
        Struct_Networked_ServerSettings_Weapon_MineDeployer_ION copySettings = new Struct_Networked_ServerSettings_Weapon_MineDeployer_ION();

        copySettings.baseSettings.Copy_and_apply_settings_to_this(settings_to_copy_from.baseSettings);

        copySettings.is_seek_and_pursue_friendlies = settings_to_copy_from.is_seek_and_pursue_friendlies;
        copySettings.is_explode_when_colliding_with_friendlies = settings_to_copy_from.is_explode_when_colliding_with_friendlies;
        copySettings.is_mine_ignoring_enemy_shield_generator_shields = settings_to_copy_from.is_mine_ignoring_enemy_shield_generator_shields;
        copySettings.mine_health = settings_to_copy_from.mine_health;
        copySettings.mine_time_before_activation = settings_to_copy_from.mine_time_before_activation;
        copySettings.mine_deploy_velocity = settings_to_copy_from.mine_deploy_velocity;
        copySettings.mine_seeking_distance = settings_to_copy_from.mine_seeking_distance;
        copySettings.mine_seeking_velocity = settings_to_copy_from.mine_seeking_velocity;
        copySettings.mine_ION_explosion_damage = settings_to_copy_from.mine_ION_explosion_damage;
        copySettings.mine_ION_explosion_damage_radius = settings_to_copy_from.mine_ION_explosion_damage_radius;

        return copySettings;
    }

    /// <summary>
    /// Same copy, but taken from the local form. Each number is read from its
    /// AdjustableGameSetting's .value, so only the current value of each setting is carried into
    /// the networked struct.
    /// </summary>
    static public Struct_Networked_ServerSettings_Weapon_MineDeployer_ION Copy_Settings(Struct_Settings_Weapon_MineDeployer_ION settings_to_copy_from)
    {
        Struct_Networked_ServerSettings_Weapon_MineDeployer_ION copySettings = new Struct_Networked_ServerSettings_Weapon_MineDeployer_ION();

        copySettings.baseSettings.Copy_and_apply_settings_to_this(settings_to_copy_from.baseSettings);

        copySettings.is_seek_and_pursue_friendlies = settings_to_copy_from.is_seek_and_pursue_friendlies;
        copySettings.is_explode_when_colliding_with_friendlies = settings_to_copy_from.is_explode_when_colliding_with_friendlies;
        copySettings.is_mine_ignoring_enemy_shield_generator_shields = settings_to_copy_from.is_mine_ignoring_enemy_shield_generator_shields;
        copySettings.mine_health = settings_to_copy_from.mine_health.value;
        copySettings.mine_time_before_activation = settings_to_copy_from.mine_time_before_activation.value;
        copySettings.mine_deploy_velocity = settings_to_copy_from.mine_deploy_velocity.value;
        copySettings.mine_seeking_distance = settings_to_copy_from.mine_seeking_distance.value;
        copySettings.mine_seeking_velocity = settings_to_copy_from.mine_seeking_velocity.value;
        copySettings.mine_ION_explosion_damage = settings_to_copy_from.mine_ION_explosion_damage.value;
        copySettings.mine_ION_explosion_damage_radius = settings_to_copy_from.mine_ION_explosion_damage_radius.value;

        return copySettings;
    }
}
