/*
 * Defines paired settings structs for powerup areas, the server and ships. Each Struct_Settings_*
 * holds the full local settings, with its tunables wrapped in AdjustableGameSetting_* members.
 * Each Struct_Networked_ServerSettings_* holds only the plain values of the adjustable subset, as
 * bool, byte, short, int and float fields. Copy_Settings either flattens a full struct into its
 * flat counterpart by reading each wrapper's value, or clones a flat struct field by field.
 * Set_new_settings_from_Struct_Networked_ServerSettings goes the other way: it writes flat values
 * back into an existing full struct and leaves untouched every field the flat struct does not
 * carry. A full struct should be built with its bool constructor first, so each wrapped setting
 * has been constructed before values are written into it.
 */
using UnityEngine;
using Mirror;
/// <summary>
/// time_to_decide_itemPickupAreaGroups_before_they_go_active is a plain short with no counterpart
/// in Struct_Networked_ServerSettings_PowerupArea, so it is never changed by the flat-to-full path
/// and is dropped by the full-to-flat path.
/// </summary>
public struct Struct_Settings_PowerupArea
{
    public short time_to_decide_itemPickupAreaGroups_before_they_go_active;
    public bool is_enable_powerup_spawning;
    public AdjustableGameSetting_Short first_powerup_spawn_time;
    public AdjustableGameSetting_Short powerup_spawn_interval;
    public AdjustableGameSetting_Float time_it_takes_to_capture_powerup_area;

	/// <summary>
	/// The bool argument is never read, so true and false give the same defaults. new
	/// Struct_Settings_PowerupArea() or default(...) skips this body and leaves every field at its
	/// zero or null default, including the wrapped settings. Anywhere in this file, only the value
	/// member of each AdjustableGameSetting is read or written.
	/// </summary>
	public Struct_Settings_PowerupArea(bool isDefaultSettings)
	{
		time_to_decide_itemPickupAreaGroups_before_they_go_active = 30;
		is_enable_powerup_spawning = true;
		first_powerup_spawn_time = new AdjustableGameSetting_Short(120, 10, 300);
		powerup_spawn_interval = new AdjustableGameSetting_Short(120, 10, 300);
		time_it_takes_to_capture_powerup_area = new AdjustableGameSetting_Float(3f, .2f, 10f);
	}

    /// <summary>
    /// Applies a flat struct in place: the flag is assigned directly and the three wrappers get
    /// only their value replaced, with nothing else on them touched here. Because this is a struct
    /// method, it changes only the instance it runs on. Calling it on a copy, such as a struct
    /// returned from a property, discards the result.
    /// </summary>
    public void Set_new_settings_from_Struct_Networked_ServerSettings(Struct_Networked_ServerSettings_PowerupArea struct_Networked_ServerSettings)
    {
        is_enable_powerup_spawning = struct_Networked_ServerSettings.is_enable_powerup_spawning;
        first_powerup_spawn_time.value = struct_Networked_ServerSettings.first_powerup_spawn_time;
        powerup_spawn_interval.value = struct_Networked_ServerSettings.powerup_spawn_interval;
        time_it_takes_to_capture_powerup_area.value = struct_Networked_ServerSettings.time_it_takes_to_capture_powerup_area;
    }

}
/// <summary>
/// Flat, primitive-only form of the four adjustable powerup settings, each wrapper reduced to its
/// value.
/// </summary>
public struct Struct_Networked_ServerSettings_PowerupArea
{
    public bool is_enable_powerup_spawning;
    public short first_powerup_spawn_time;
    public short powerup_spawn_interval;
    public float time_it_takes_to_capture_powerup_area;
    
    /// <summary>
    /// Clones by listing every field. A field later added to this struct but not to this
    /// initializer comes back as false or 0 in the copy, and the same holds for the other overload.
    /// </summary>
    public static Struct_Networked_ServerSettings_PowerupArea Copy_Settings(Struct_Networked_ServerSettings_PowerupArea settings_to_copy_from)
    {
        return new Struct_Networked_ServerSettings_PowerupArea
		{
			is_enable_powerup_spawning = settings_to_copy_from.is_enable_powerup_spawning,
			first_powerup_spawn_time = settings_to_copy_from.first_powerup_spawn_time,
			powerup_spawn_interval = settings_to_copy_from.powerup_spawn_interval,
			time_it_takes_to_capture_powerup_area = settings_to_copy_from.time_it_takes_to_capture_powerup_area,
		};
    }
    /// <summary>
    /// Takes value from each of the three wrappers and copies the flag directly. The short
    /// decision-time field has no slot here and is left behind.
    /// </summary>
    public static Struct_Networked_ServerSettings_PowerupArea Copy_Settings(Struct_Settings_PowerupArea settings_to_copy_from)
    {
        return new Struct_Networked_ServerSettings_PowerupArea
		{
			is_enable_powerup_spawning = settings_to_copy_from.is_enable_powerup_spawning,
			first_powerup_spawn_time = settings_to_copy_from.first_powerup_spawn_time.value,
			powerup_spawn_interval = settings_to_copy_from.powerup_spawn_interval.value,
			time_it_takes_to_capture_powerup_area = settings_to_copy_from.time_it_takes_to_capture_powerup_area.value,
		};
    }

}
/// <summary>
/// The two byte codes default to 0, and their numbering is not defined in this file. Any code that
/// compares them must share the same meaning for each number.
/// </summary>
public struct Struct_Settings_Server
{
    public byte is_server_Public_FriendsOnly_Private;
    public byte who_can_join_game_in_progress;
    public AdjustableGameSetting_Byte max_server_connections;
    /// <summary>
    /// As in the other settings structs, the bool argument is ignored, and only this constructor,
    /// not default(), constructs max_server_connections.
    /// </summary>
    public Struct_Settings_Server(bool isDefaultSettings)
    {
        is_server_Public_FriendsOnly_Private = (byte)0;
        who_can_join_game_in_progress = (byte)0;
        max_server_connections = new AdjustableGameSetting_Byte(10, 1, 20);
    }
    /// <summary>
    /// All three fields are carried over, so afterwards the local and flat server settings hold the
    /// same values. max_server_connections arrives as a byte, which by its type can only be 0 to
    /// 255.
    /// </summary>
    public void Set_new_settings_from_Struct_Networked_ServerSettings(Struct_Networked_ServerSettings_Server struct_Networked_ServerSettings)
    {
        is_server_Public_FriendsOnly_Private = struct_Networked_ServerSettings.is_server_Public_FriendsOnly_Private;
        who_can_join_game_in_progress = struct_Networked_ServerSettings.who_can_join_game_in_progress;
        max_server_connections.value = struct_Networked_ServerSettings.max_server_connections;
    }

}
/// <summary>
/// Flat counterpart of Struct_Settings_Server, with the wrapper reduced to its byte value.
/// </summary>
public struct Struct_Networked_ServerSettings_Server
{
    public byte is_server_Public_FriendsOnly_Private;
    public byte who_can_join_game_in_progress;
    public byte max_server_connections;
    
    /// <summary>
    /// Field-by-field clone; its list must stay in step with the struct's fields.
    /// </summary>
    public static Struct_Networked_ServerSettings_Server Copy_Settings(Struct_Networked_ServerSettings_Server settings_to_copy_from)
    {
        return new Struct_Networked_ServerSettings_Server
		{
			is_server_Public_FriendsOnly_Private = settings_to_copy_from.is_server_Public_FriendsOnly_Private,
			who_can_join_game_in_progress = settings_to_copy_from.who_can_join_game_in_progress,
			max_server_connections = settings_to_copy_from.max_server_connections,
		};
    }
    /// <summary>
    /// Reads max_server_connections.value; the two codes copy straight across because they are
    /// plain bytes in both structs.
    /// </summary>
    public static Struct_Networked_ServerSettings_Server Copy_Settings(Struct_Settings_Server settings_to_copy_from)
    {
        return new Struct_Networked_ServerSettings_Server
		{
			is_server_Public_FriendsOnly_Private = settings_to_copy_from.is_server_Public_FriendsOnly_Private,
			who_can_join_game_in_progress = settings_to_copy_from.who_can_join_game_in_progress,
			max_server_connections = settings_to_copy_from.max_server_connections.value,
		};
    }

}
/// <summary>
/// Splits into fixed tuning fields (physics, blocks, sprites, explosions, internal stats), which
/// have no networked counterpart, and the seventeen fields from respawn_time onward. Those
/// seventeen are mirrored in Struct_Networked_ServerSettings_Ship, and only they can change through
/// Set_new_settings_from_Struct_Networked_ServerSettings.
/// </summary>
public struct Struct_Settings_Ships
{
	public bool IS_DESTROY_ALL_SHIP_PARTS_WHEN_ENGINE_IS_DESTROYED;
	public float ship_fixture_friction;
    public float ship_fixture_restitution;
    public bool ship_isOnlyKeepMainShipPart;
    public short ship_max_number_of_ship_parts;
    public short ship_minimum_number_of_fixtures_in_ship_parts;
    public float ship_linearDrag_MainShipBody;
    public float ship_angularDrag_MainShipBody;
    public float ship_linearDrag;
    public float ship_angularDrag;
    public float blockStartDensity;
    public short blockStartHealth;
    /// <summary>
    /// This force is a uint while the damage minimum below is an int. C# widens both to long when
    /// they are compared or combined, so no sign conversion happens between them.
    /// </summary>
    public uint collisionForceToDestroyBlock;
	public int minimumCollisionForceToDamageShipFixture;
	public short shipFixture_sprite_damaged1_threshold;
    public short shipFixture_sprite_damaged2_threshold;
	public short shipFixture_sprite_damaged3_threshold;
	public float block_normal_resistance;
    public float block_tangent_resistance;
    public float block_collision_damage_threshold_multiplier;
    public float regularBlock_multiplier_HP;
    public float regularBlock_multiplier_density;
    public float regularBlock_multiplier_collisionResistance;
    public float armoredBlock_multiplier_HP;
    public float armoredBlock_multiplier_collisionResistance;
    public float armoredBlock_multiplier_density;
    public int thruster_power;
    public float thruster_power_big_thruster_power_multiplier;
    public float shieldGenerator_shield_radius;
    public int shieldGenerator_shield_numberOfFixtureCorners;
    public float ship_radar_range_radius_in_units;
	public float engineBlock_destroyed_explosion_damage;
	public float engineBlock_destroyed_explosion_damageRadius;
	public float engineBlock_destroyed_explosion_impulsePower;
	public float engineBlock_destroyed_explosion_impulseRadius;
	public float thruster_big_destroyed_explosion_damage;
	public float thruster_big_destroyed_explosion_damageRadius;
	public float thruster_big_destroyed_explosion_impulsePower;
	public float thruster_big_destroyed_explosion_impulseRadius;
	public float thruster_small_destroyed_explosion_damage;
	public float thruster_small_destroyed_explosion_damageRadius;
	public float thruster_small_destroyed_explosion_impulsePower;
	public float thruster_small_destroyed_explosion_impulseRadius;
    public float shieldGenerator_destroyed_explosion_damage;
    public float shieldGenerator_destroyed_explosion_damageRadius;
    public float shieldGenerator_destroyed_explosion_impulsePower;
    public float shieldGenerator_destroyed_explosion_impulseRadius;
    public float weaponBlock_destroyed_explosion_damage;
    public float weaponBlock_destroyed_explosion_damageRadius;
    public float weaponBlock_destroyed_explosion_impulsePower;
    public float weaponBlock_destroyed_explosion_impulseRadius;
    /// <summary>
    /// This short stays local: unlike is_enable_Ship_Ship_collision_damage, it has no field in the
    /// networked struct, so each machine keeps its own value.
    /// </summary>
    public short ship_shipShipcollisionDamageMultiplier;
    public AdjustableGameSetting_Short respawn_time;
    public AdjustableGameSetting_Short thruster_power_percentage;
    public bool is_enable_shield_generator_shields;
    public AdjustableGameSetting_Int shield_generator_shield_max_health;
    public AdjustableGameSetting_Float shield_generator_shield_downtime_after_taking_damage;
    public AdjustableGameSetting_Float shield_generator_shield_downtime_when_breaking;
    public AdjustableGameSetting_Float shield_generator_shield_recharge_time;
    public AdjustableGameSetting_Byte shield_generator_shield_number_of_recharges_to_full_health;
    public bool is_enable_Ship_Ship_collision_damage;
    public bool is_enable_friendly_fire;
    public AdjustableGameSetting_Float radar_range_percentage;
    public byte radar_mode;
    public AdjustableGameSetting_Short ship_self_destruct_sequence_time;
    public AdjustableGameSetting_Short ship_self_destruct_explosion_damage;
    public AdjustableGameSetting_Short ship_self_destruct_explosion_damage_radius;
    public AdjustableGameSetting_Int ship_self_destruct_explosion_impulse_power;
    public AdjustableGameSetting_Short ship_self_destruct_explosion_impulse_radius;


    /// <summary>
    /// The bool argument is unused again. Every field, including the never-networked tuning values,
    /// gets its value only in this body, so a struct from default() has all tuning numbers at 0 and
    /// its wrapped settings unconstructed.
    /// </summary>
    public Struct_Settings_Ships(bool isDefaultSettings)
    {
		// Destroy all Ship parts if the engine is destroyed.
		IS_DESTROY_ALL_SHIP_PARTS_WHEN_ENGINE_IS_DESTROYED = true;

		// Physics
		this.ship_fixture_friction = 0.2f;
        this.ship_fixture_restitution = 0;

        // Ship logic
        this.ship_isOnlyKeepMainShipPart = false;
        this.ship_max_number_of_ship_parts = 4;
        this.ship_minimum_number_of_fixtures_in_ship_parts = 2;        
        this.ship_linearDrag_MainShipBody = 0.2f;
        this.ship_angularDrag_MainShipBody = 0.5f;
        this.ship_linearDrag = 0.05f;
        this.ship_angularDrag = 0.1f;

		// Block Variables
		blockStartDensity = 10;
		blockStartHealth = 100;
		collisionForceToDestroyBlock = 200000; // slightly higher than the corner pieces can withstand
		minimumCollisionForceToDamageShipFixture = 20000;

		// Damaged Ship Sprite Thresholds 
		shipFixture_sprite_damaged1_threshold = 90;
		shipFixture_sprite_damaged2_threshold = 60;
		shipFixture_sprite_damaged3_threshold = 30;

		// Collision Resistance of the Ships Fixture elements
		block_normal_resistance = 1500;
		block_tangent_resistance = 1;
		block_collision_damage_threshold_multiplier = 0.2f; // This is how much the minimumCollisionForceToDamageShipFixture is multiplied by to determine damage.

		// REGULAR BLOCK Multipliers---ALWAYS make "_multiplier" part of variable name or 'SetShipBlockCollisionProperties' will try to set it wrongly with 'corner'
		this.regularBlock_multiplier_HP = 1;
		this.regularBlock_multiplier_collisionResistance = 1;
		this.regularBlock_multiplier_density = 1;

		// ARMORED BLOCK Multipliers---ALWAYS make "_multiplier" part of variable name or 'SetShipBlockCollisionProperties' will try to set it wrongly with 'corner'
		this.armoredBlock_multiplier_HP = 2;
		this.armoredBlock_multiplier_density = 5;
		this.armoredBlock_multiplier_collisionResistance = 3; // hard to calculate HP, so just a multiplier

		// INTERNAL STATS
		thruster_power = 6000;
		thruster_power_big_thruster_power_multiplier = 2.5f;
		shieldGenerator_shield_radius = 5;
		shieldGenerator_shield_numberOfFixtureCorners = 24;
		ship_radar_range_radius_in_units = 200;
	

		// Engine, big thruster, shield generator and weapon block all default to damage 30, damage
		// radius 4, impulse 10 and impulse radius 6. Only the small thruster uses lower figures
		// (10, 2, 3, 3). In every group the impulse radius is at least the damage radius.
		engineBlock_destroyed_explosion_damage = 30;
		engineBlock_destroyed_explosion_damageRadius = 4;
		engineBlock_destroyed_explosion_impulsePower = 10;
		engineBlock_destroyed_explosion_impulseRadius = 6;

		thruster_big_destroyed_explosion_damage = 30;
		thruster_big_destroyed_explosion_damageRadius = 4;
		thruster_big_destroyed_explosion_impulsePower = 10;
		thruster_big_destroyed_explosion_impulseRadius = 6;

		thruster_small_destroyed_explosion_damage = 10;
		thruster_small_destroyed_explosion_damageRadius = 2;
		thruster_small_destroyed_explosion_impulsePower = 3;
		thruster_small_destroyed_explosion_impulseRadius = 3;
		

		shieldGenerator_destroyed_explosion_damage = 30;
        shieldGenerator_destroyed_explosion_damageRadius = 4;
        shieldGenerator_destroyed_explosion_impulsePower = 10;
        shieldGenerator_destroyed_explosion_impulseRadius = 6;
        

		weaponBlock_destroyed_explosion_damage = 30;
        weaponBlock_destroyed_explosion_damageRadius = 4;
        weaponBlock_destroyed_explosion_impulsePower = 10;
        weaponBlock_destroyed_explosion_impulseRadius = 6;

		// 0 means there will be no Ship<->Ship collision damage, 10 would be 10% of regular collision damage.
		ship_shipShipcollisionDamageMultiplier = 0;


		// EDITABLE SERVER SETTINGS
		this.respawn_time = new AdjustableGameSetting_Short(5, 5, 60);
		this.thruster_power_percentage = new AdjustableGameSetting_Short(100, 10, 1000);
		this.is_enable_shield_generator_shields = true;
		this.shield_generator_shield_max_health = new AdjustableGameSetting_Int(1600, 100, 20000);
		this.shield_generator_shield_downtime_after_taking_damage = new AdjustableGameSetting_Float(1f, 0, 10);
		this.shield_generator_shield_downtime_when_breaking = new AdjustableGameSetting_Float(6f, 0, 30);
		this.shield_generator_shield_recharge_time = new AdjustableGameSetting_Float(6f, 1, 30);
		this.shield_generator_shield_number_of_recharges_to_full_health = new AdjustableGameSetting_Byte(4, 1, 10);
		this.is_enable_Ship_Ship_collision_damage = true;
    	this.is_enable_friendly_fire = true;
		this.radar_range_percentage = new AdjustableGameSetting_Float(100, 10, 1000);
		// radar_mode is a plain byte defaulting to 0; this file does not define what its codes
		// mean.
		this.radar_mode = (byte)0;
		this.ship_self_destruct_sequence_time = new AdjustableGameSetting_Short(3, 1, 10);
		this.ship_self_destruct_explosion_damage = new AdjustableGameSetting_Short(1000, 0, 5000);
		this.ship_self_destruct_explosion_damage_radius = new AdjustableGameSetting_Short(32, 1, 100);
		this.ship_self_destruct_explosion_impulse_power = new AdjustableGameSetting_Int(100, 1, 20000);
		this.ship_self_destruct_explosion_impulse_radius = new AdjustableGameSetting_Short(40, 1, 100);
	}


    /// <summary>
    /// Overwrites exactly the seventeen networked fields: the thirteen wrappers through their
    /// value, and the three bools plus radar_mode directly. Every physics, block, sprite, explosion
    /// and internal field keeps whatever the constructor gave it. As a struct method, it affects
    /// only the instance it runs on, so it must be called on the stored settings and not on a copy.
    /// </summary>
    public void Set_new_settings_from_Struct_Networked_ServerSettings(Struct_Networked_ServerSettings_Ship struct_Networked_ServerSettings)
    {
        respawn_time.value = struct_Networked_ServerSettings.respawn_time;
        thruster_power_percentage.value = struct_Networked_ServerSettings.thruster_power_percentage;
        is_enable_shield_generator_shields = struct_Networked_ServerSettings.is_enable_shield_generator_shields;
        shield_generator_shield_max_health.value = struct_Networked_ServerSettings.shield_generator_shield_max_health;
        shield_generator_shield_downtime_after_taking_damage.value = struct_Networked_ServerSettings.shield_generator_shield_downtime_after_taking_damage;
        shield_generator_shield_downtime_when_breaking.value = struct_Networked_ServerSettings.shield_generator_shield_downtime_when_breaking;
        shield_generator_shield_recharge_time.value = struct_Networked_ServerSettings.shield_generator_shield_recharge_time;
        shield_generator_shield_number_of_recharges_to_full_health.value = struct_Networked_ServerSettings.shield_generator_shield_number_of_recharges_to_full_health;
        is_enable_Ship_Ship_collision_damage = struct_Networked_ServerSettings.is_enable_Ship_Ship_collision_damage;
        is_enable_friendly_fire = struct_Networked_ServerSettings.is_enable_friendly_fire;
        radar_range_percentage.value = struct_Networked_ServerSettings.radar_range_percentage;
        radar_mode = struct_Networked_ServerSettings.radar_mode;
        ship_self_destruct_sequence_time.value = struct_Networked_ServerSettings.ship_self_destruct_sequence_time;
        ship_self_destruct_explosion_damage.value = struct_Networked_ServerSettings.ship_self_destruct_explosion_damage;
        ship_self_destruct_explosion_damage_radius.value = struct_Networked_ServerSettings.ship_self_destruct_explosion_damage_radius;
        ship_self_destruct_explosion_impulse_power.value = struct_Networked_ServerSettings.ship_self_destruct_explosion_impulse_power;
        ship_self_destruct_explosion_impulse_radius.value = struct_Networked_ServerSettings.ship_self_destruct_explosion_impulse_radius;
    }
}
/// <summary>
/// Flat form of the seventeen adjustable ship settings, each typed as short, int, float, byte or
/// bool to match the wrapper value or plain field it comes from.
/// </summary>
public struct Struct_Networked_ServerSettings_Ship
{
    public short respawn_time;
    public short thruster_power_percentage;
    public bool is_enable_shield_generator_shields;
    public int shield_generator_shield_max_health;
    public float shield_generator_shield_downtime_after_taking_damage;
    public float shield_generator_shield_downtime_when_breaking;
    public float shield_generator_shield_recharge_time;
    public byte shield_generator_shield_number_of_recharges_to_full_health;
    public bool is_enable_Ship_Ship_collision_damage;
    public bool is_enable_friendly_fire;
    public float radar_range_percentage;
    public byte radar_mode;
    public short ship_self_destruct_sequence_time;
    public short ship_self_destruct_explosion_damage;
    public short ship_self_destruct_explosion_damage_radius;
    public int ship_self_destruct_explosion_impulse_power;
    public short ship_self_destruct_explosion_impulse_radius;
    /// <summary>
    /// Field-by-field clone of all seventeen fields; a field added to the struct but missing here
    /// comes back as 0 or false.
    /// </summary>
    public static Struct_Networked_ServerSettings_Ship Copy_Settings(Struct_Networked_ServerSettings_Ship settings_to_copy_from)
    {
        return new Struct_Networked_ServerSettings_Ship
		{
			respawn_time = settings_to_copy_from.respawn_time,
			thruster_power_percentage = settings_to_copy_from.thruster_power_percentage,
			is_enable_shield_generator_shields = settings_to_copy_from.is_enable_shield_generator_shields,
			shield_generator_shield_max_health = settings_to_copy_from.shield_generator_shield_max_health,
			shield_generator_shield_downtime_after_taking_damage = settings_to_copy_from.shield_generator_shield_downtime_after_taking_damage,
			shield_generator_shield_downtime_when_breaking = settings_to_copy_from.shield_generator_shield_downtime_when_breaking,
			shield_generator_shield_recharge_time = settings_to_copy_from.shield_generator_shield_recharge_time,
			shield_generator_shield_number_of_recharges_to_full_health = settings_to_copy_from.shield_generator_shield_number_of_recharges_to_full_health,
			is_enable_Ship_Ship_collision_damage = settings_to_copy_from.is_enable_Ship_Ship_collision_damage,
			is_enable_friendly_fire = settings_to_copy_from.is_enable_friendly_fire,
			radar_range_percentage = settings_to_copy_from.radar_range_percentage,
			radar_mode = settings_to_copy_from.radar_mode,
			ship_self_destruct_sequence_time = settings_to_copy_from.ship_self_destruct_sequence_time,
			ship_self_destruct_explosion_damage = settings_to_copy_from.ship_self_destruct_explosion_damage,
			ship_self_destruct_explosion_damage_radius = settings_to_copy_from.ship_self_destruct_explosion_damage_radius,
			ship_self_destruct_explosion_impulse_power = settings_to_copy_from.ship_self_destruct_explosion_impulse_power,
			ship_self_destruct_explosion_impulse_radius = settings_to_copy_from.ship_self_destruct_explosion_impulse_radius,
		};
    }
    /// <summary>
    /// Reads value from the thirteen wrapped settings and copies the three bools and radar_mode
    /// directly. Passing the result to Set_new_settings_from_Struct_Networked_ServerSettings on
    /// another Struct_Settings_Ships writes those seventeen values into it.
    /// </summary>
    public static Struct_Networked_ServerSettings_Ship Copy_Settings(Struct_Settings_Ships settings_to_copy_from)
    {
        return new Struct_Networked_ServerSettings_Ship
		{
			respawn_time = settings_to_copy_from.respawn_time.value,
			thruster_power_percentage = settings_to_copy_from.thruster_power_percentage.value,
			is_enable_shield_generator_shields = settings_to_copy_from.is_enable_shield_generator_shields,
			shield_generator_shield_max_health = settings_to_copy_from.shield_generator_shield_max_health.value,
			shield_generator_shield_downtime_after_taking_damage = settings_to_copy_from.shield_generator_shield_downtime_after_taking_damage.value,
			shield_generator_shield_downtime_when_breaking = settings_to_copy_from.shield_generator_shield_downtime_when_breaking.value,
			shield_generator_shield_recharge_time = settings_to_copy_from.shield_generator_shield_recharge_time.value,
			shield_generator_shield_number_of_recharges_to_full_health = settings_to_copy_from.shield_generator_shield_number_of_recharges_to_full_health.value,
			is_enable_Ship_Ship_collision_damage = settings_to_copy_from.is_enable_Ship_Ship_collision_damage,
			is_enable_friendly_fire = settings_to_copy_from.is_enable_friendly_fire,
			radar_range_percentage = settings_to_copy_from.radar_range_percentage.value,
			radar_mode = settings_to_copy_from.radar_mode,
			ship_self_destruct_sequence_time = settings_to_copy_from.ship_self_destruct_sequence_time.value,
			ship_self_destruct_explosion_damage = settings_to_copy_from.ship_self_destruct_explosion_damage.value,
			ship_self_destruct_explosion_damage_radius = settings_to_copy_from.ship_self_destruct_explosion_damage_radius.value,
			ship_self_destruct_explosion_impulse_power = settings_to_copy_from.ship_self_destruct_explosion_impulse_power.value,
			ship_self_destruct_explosion_impulse_radius = settings_to_copy_from.ship_self_destruct_explosion_impulse_radius.value,
		};
    }

}
