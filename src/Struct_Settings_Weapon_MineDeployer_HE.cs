/// <summary>
/// Holds the mine deployer's full settings: the shared weapon part, fixed physics values,
/// friendly-fire and shield flags, and numeric gameplay values kept as adjustable settings. The
/// constructor fills in the default set, and Set_new_settings_from_Struct_Networked_ServerSettings
/// overwrites the changeable parts from the networked form.
/// </summary>
[System.Serializable]
public struct Struct_Settings_Weapon_MineDeployer_HE
{
    /// <summary>
    /// Shared weapon fields, filled by the constructor and refreshed through their own method when
    /// networked settings are applied.
    /// </summary>
    public Struct_Settings_Weapon baseSettings;

    /// <summary>
    /// These physics values have no counterpart read by
    /// Set_new_settings_from_Struct_Networked_ServerSettings, so that method leaves them at the
    /// constructor values.
    /// </summary>
    public float mine_linear_drag;
    public float mine_angular_drag;
    public float mine_fixture_density;

    /// <summary>
    /// The default pair, seek off and explode on, agrees with the lobby rule that turning seek on
    /// forces explode on.
    /// </summary>
    public bool is_seek_and_pursue_friendlies;
    public bool is_explode_when_colliding_with_friendlies;
    public bool is_mine_ignoring_enemy_shield_generator_shields;
    /// <summary>
    /// Backed by int for health and impulse power and by short elsewhere. These types fix what the
    /// lobby's OnEndEdit handlers parse into.
    /// </summary>
    public AdjustableGameSetting_Int mine_health;
    public AdjustableGameSetting_Short mine_time_before_activation;

    public AdjustableGameSetting_Short mine_deploy_velocity;

    public AdjustableGameSetting_Short mine_seeking_distance;
    public AdjustableGameSetting_Short mine_seeking_velocity;

    public AdjustableGameSetting_Short mine_explosion_damage;
    public AdjustableGameSetting_Short mine_explosion_damage_radius;
    public AdjustableGameSetting_Int mine_explosion_impulse_power;
    public AdjustableGameSetting_Short mine_explosion_impulse_radius;

    /// <summary>
    /// Builds the default set. Each adjustable setting is created from three numbers, and later
    /// updates from the network replace only its value member.
    /// </summary>
    public Struct_Settings_Weapon_MineDeployer_HE(bool isDefaultSettings)
    {
        // The base part sets the weapon type to MineDeployer_HE, matching the type the lobby panel
        // registers with its parent.
        baseSettings = new Struct_Settings_Weapon()
        {
            enum_Weapon_Type = Enum_Weapon_Type.MineDeployer_HE,
            IS_WEAPON_READY_TO_BE_ADDED_TO_GAME = true,
            weapon_name_localization_key = "WEAPON_NAME_MINE_DEPLOYER_HE",
            weapon_description_localization_key = "WEAPON_DESCRIPTION_MINE_DEPLOYER_HE",
            weapon_icon_sprite_file_name = "icon_weapon_MineDeployer_HE_256x256",
            sprite_file_name_top_mounted_weapon_base = "weapon_MineDeployer_HE_top_base",
            sprite_file_name_top_mounted_weapon_barrel = "weapon_MineDeployer_HE_top_barrel",
            sprite_file_name_side_mounted_weapon_base = "weapon_MineDeployer_HE_side_base",
            sprite_file_name_side_mounted_weapon_barrel = "weapon_MineDeployer_HE_side_barrel",
            weapon_barrel_length_side = 0.45f,
            weapon_barrel_length_top = 0.45f,
            weaponSprite_base_and_barrel_position_offset_sideMounted = new UnityEngine.Vector2(-1.23f, 0f),
            weaponSprite_base_and_barrel_position_offset_topMounted = new UnityEngine.Vector2(0f, 0f),
            changeWeapon_time_in = 2f,
            changeWeapon_time_out = 2f,
            aimCone_angle_in_degrees = new AdjustableGameSetting_Short(90, 0, 90),
            is_weapon_item_pickup = false,
            number_of_starting_weapons = new AdjustableGameSetting_Byte(1, 0, 10),
            magazine_capacity = new AdjustableGameSetting_Byte(3, 1, 10),
            recharge_ammo_time = new AdjustableGameSetting_Float(10f, 1f, 120f),
            time_between_shots = new AdjustableGameSetting_Float(2f, 1f, 120f),
            max_number_of_projectiles_deployed_per_weapon = new AdjustableGameSetting_Short(3, 1, 10)
        };

        mine_linear_drag = 2.0f;
        mine_angular_drag = 1.0f;
        mine_fixture_density = 15.0f;

        is_seek_and_pursue_friendlies = false;
        is_explode_when_colliding_with_friendlies = true;
        is_mine_ignoring_enemy_shield_generator_shields = false;
        mine_health = new AdjustableGameSetting_Int(500, 1, 10000);
        mine_time_before_activation = new AdjustableGameSetting_Short(6, 1, 30);

        mine_deploy_velocity = new AdjustableGameSetting_Short(50, 50, 50);
        mine_seeking_distance = new AdjustableGameSetting_Short(30, 1, 200);
        mine_seeking_velocity = new AdjustableGameSetting_Short(25, 2, 100);

        mine_explosion_damage = new AdjustableGameSetting_Short(350, 50, 2000);
        mine_explosion_damage_radius = new AdjustableGameSetting_Short(12, 1, 100);
        mine_explosion_impulse_power = new AdjustableGameSetting_Int(2000, 1, 20000);
        mine_explosion_impulse_radius = new AdjustableGameSetting_Short(20, 1, 200);
    }


    /// <summary>
    /// Mutates this struct in place, so it has to be called on the stored variable, not on a copy,
    /// or the change is lost. Only each adjustable setting's value member is assigned, and whatever
    /// else the constructor put in it is kept.
    /// </summary>
    public void Set_new_settings_from_Struct_Networked_ServerSettings(Struct_Networked_ServerSettings_Weapon_MineDeployer_HE struct_Networked_ServerSettings)
    {
        // Base fields are handed to the base struct's own method. Because baseSettings is a field
        // of this struct, that call updates it in place.
        baseSettings.Set_new_settings_from_Struct_Networked_ServerSettings_WeaponBase(struct_Networked_ServerSettings.baseSettings);

        is_seek_and_pursue_friendlies = struct_Networked_ServerSettings.is_seek_and_pursue_friendlies;
        is_explode_when_colliding_with_friendlies = struct_Networked_ServerSettings.is_explode_when_colliding_with_friendlies;
        is_mine_ignoring_enemy_shield_generator_shields = struct_Networked_ServerSettings.is_mine_ignoring_enemy_shield_generator_shields;
        mine_health.value = struct_Networked_ServerSettings.mine_health;
        mine_time_before_activation.value = struct_Networked_ServerSettings.mine_time_before_activation;

        mine_deploy_velocity.value = struct_Networked_ServerSettings.mine_deploy_velocity;
        mine_seeking_distance.value = struct_Networked_ServerSettings.mine_seeking_distance;
        mine_seeking_velocity.value = struct_Networked_ServerSettings.mine_seeking_velocity;

        mine_explosion_damage.value = struct_Networked_ServerSettings.mine_explosion_damage;
        mine_explosion_damage_radius.value = struct_Networked_ServerSettings.mine_explosion_damage_radius;
        mine_explosion_impulse_power.value = struct_Networked_ServerSettings.mine_explosion_impulse_power;
        mine_explosion_impulse_radius.value = struct_Networked_ServerSettings.mine_explosion_impulse_radius;
    }

}
