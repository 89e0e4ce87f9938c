/*
 * Holds the grappling hook's settings in two shapes: a game-side struct whose tunable stats are
 * AdjustableGameSetting wrappers, and a flat networked struct made only of bools, shorts, a float
 * and a nested base-settings struct. The game-side constructor fills in the default stats.
 * Copy_Settings turns either shape into a new networked struct.
 * Set_new_settings_from_Struct_Networked_ServerSettings writes networked values back into the
 * game-side struct, changing only each wrapper's value.
 */
using System;
using UnityEngine;

/// <summary>
/// Stores a grappling_hook weapon configuration that can be owned by a StaticWeaponSettings or a Weapon_GrapplingHook.
/// </summary>
[Serializable]
public struct Struct_Settings_Weapon_GrapplingHook
{
	/// <summary>
	/// Settings shared by all weapon types; it is filled by the constructor and synced through its
	/// own base-settings methods, not field by field here.
	/// </summary>
	public Struct_Settings_Weapon baseSettings;



	/// <summary>
	/// Set only by the constructor. The networked struct has no matching field, so this density is
	/// neither sent by Copy_Settings nor changed by
	/// Set_new_settings_from_Struct_Networked_ServerSettings.
	/// </summary>
	public float projectile_fixture_density;

	public bool can_hook_ships;
	public bool is_penetrate_enemy_shields;


	/// <summary>
	/// These wrappers are updated from the network only through their value member, so whatever
	/// else the constructor put in each wrapper stays as it was.
	/// </summary>
	public AdjustableGameSetting_Short grappling_hook_projectile_velocity;
	public AdjustableGameSetting_Float max_projectile_time_alive_before_hitting_something;
	public AdjustableGameSetting_Short max_grappling_hook_hold_time_after_hitting_something;

	public AdjustableGameSetting_Short grappling_line_max_distance;
	public AdjustableGameSetting_Short grappling_line_pull_power;
	public AdjustableGameSetting_Short grappling_line_break_force;


	//This constructor will configure the default stats of the weapon.
	public Struct_Settings_Weapon_GrapplingHook(bool isDefaultSettings)
	{
		// C# requires a struct constructor to assign every field before it returns, which is why
		// every field below is given a value here.
		baseSettings = new Struct_Settings_Weapon();
		baseSettings.enum_Weapon_Type = Enum_Weapon_Type.Grappling_Hook;
		baseSettings.IS_WEAPON_READY_TO_BE_ADDED_TO_GAME = true;
		baseSettings.weapon_name_localization_key = "WEAPON_NAME_GRAPPLING_HOOK";
		baseSettings.weapon_description_localization_key = "WEAPON_DESCRIPTION_GRAPPLING_HOOK";
		baseSettings.weapon_icon_sprite_file_name = "icon_weapon_GrapplingHook_256x256";
		baseSettings.sprite_file_name_top_mounted_weapon_base = "weapon_GrapplingHook_top_base";
		baseSettings.sprite_file_name_top_mounted_weapon_barrel = "weapon_GrapplingHook_top_barrel";
		baseSettings.sprite_file_name_side_mounted_weapon_base = "weapon_GrapplingHook_side_base2";
		baseSettings.sprite_file_name_side_mounted_weapon_barrel = "weapon_GrapplingHook_side_barrel2";

		baseSettings.weapon_barrel_length_side = 1.05f;
		baseSettings.weapon_barrel_length_top = 1.05f;
		// Only the side-mounted sprites are shifted, by -0.95 on x; top-mounted sprites keep a
		// zero offset.
		baseSettings.weaponSprite_base_and_barrel_position_offset_sideMounted = new Vector2(-0.95f, 0f);
		baseSettings.weaponSprite_base_and_barrel_position_offset_topMounted = new Vector2(0f, 0f);

		baseSettings.changeWeapon_time_in = 2f;
		baseSettings.changeWeapon_time_out = 2f;

		baseSettings.aimCone_angle_in_degrees = new AdjustableGameSetting_Short(90, 0, 90);

		baseSettings.is_weapon_item_pickup = false;

		//Number of starting weapons. They will be dropped on the battlefield where the player respawns.
		baseSettings.number_of_starting_weapons = new AdjustableGameSetting_Byte(2, 0, 10);

		//Magazine capacity stat.
		baseSettings.magazine_capacity = new AdjustableGameSetting_Byte(1, 1, 10);

		//Time it takes to reload when magazine is empty.
		baseSettings.recharge_ammo_time = new AdjustableGameSetting_Float(1f, 0.2f, 30f);

		//Time between shots.
		baseSettings.time_between_shots = new AdjustableGameSetting_Float(1f, 0.2f, 30f);


		// Plain fields with no wrapper, so they have no adjustable form here.
		projectile_fixture_density = 1f;

		can_hook_ships = true;
		is_penetrate_enemy_shields = false;

		// All three constructor arguments are 200, unlike the other wrappers below, which pass
		// three different numbers.
		grappling_hook_projectile_velocity = new AdjustableGameSetting_Short(200, 200, 200);
		max_projectile_time_alive_before_hitting_something = new AdjustableGameSetting_Float(0.75f, 0.25f, 2f);
		max_grappling_hook_hold_time_after_hitting_something = new AdjustableGameSetting_Short(7, 1, 60);

		grappling_line_max_distance = new AdjustableGameSetting_Short(1000, 20, 10000);
		grappling_line_pull_power = new AdjustableGameSetting_Short(60, 0, 500);
		grappling_line_break_force = new AdjustableGameSetting_Short(100, 1, 1000);

	}//

	/// <summary>
	/// Mutates this struct in place, so it must be called on a stored variable or field; calling it
	/// on a copy, such as one returned by a property, would discard the changes.
	/// </summary>
	public void Set_new_settings_from_Struct_Networked_ServerSettings( Struct_Networked_ServerSettings_Weapon_GrapplingHook struct_Networked_ServerSettings )
	{
		// The base settings are applied first, through their own method, before the
		// grappling-hook-specific fields.
		baseSettings.Set_new_settings_from_Struct_Networked_ServerSettings_WeaponBase( struct_Networked_ServerSettings.baseSettings );

		can_hook_ships = struct_Networked_ServerSettings.can_hook_ships;

		is_penetrate_enemy_shields = struct_Networked_ServerSettings.is_penetrate_enemy_shields;

		// Only value is overwritten, so the wrapper keeps the rest of its contents from the
		// constructor.
		grappling_hook_projectile_velocity.value = struct_Networked_ServerSettings.grappling_hook_projectile_velocity;

		max_projectile_time_alive_before_hitting_something.value = struct_Networked_ServerSettings.max_projectile_time_alive_before_hitting_something;

		max_grappling_hook_hold_time_after_hitting_something.value = struct_Networked_ServerSettings.max_grappling_hook_hold_time_after_hitting_something;

		grappling_line_max_distance.value = struct_Networked_ServerSettings.grappling_line_max_distance;

		grappling_line_pull_power.value = struct_Networked_ServerSettings.grappling_line_pull_power;

		grappling_line_break_force.value = struct_Networked_ServerSettings.grappling_line_break_force;
	}




	
}//Struct_Settings_Weapon_GrapplingHook

/// <summary>
/// Stores a grappling_hook weapon configuration that can be sent over the network. Has no dependency on the project, so it's fast to copy.
/// </summary>
[Serializable]
public struct Struct_Networked_ServerSettings_Weapon_GrapplingHook
{
	/// <summary>
	/// Holds only plain values, so assigning this struct copies the grappling-hook fields directly.
	/// </summary>
	public Struct_Networked_ServerSettings_Weapon_BaseSettings baseSettings;

	public bool can_hook_ships;
	public bool is_penetrate_enemy_shields;

	public short grappling_hook_projectile_velocity;
	public float max_projectile_time_alive_before_hitting_something;
	public short max_grappling_hook_hold_time_after_hitting_something;

	public short grappling_line_max_distance;
	public short grappling_line_pull_power;
	public short grappling_line_break_force;



	/// <summary>
	/// Builds a fresh struct instead of returning the argument, copying the base settings through
	/// their own method and every other field by plain assignment.
	/// </summary>
	public static Struct_Networked_ServerSettings_Weapon_GrapplingHook Copy_Settings (Struct_Networked_ServerSettings_Weapon_GrapplingHook settings_to_copy_from)
	{
		Struct_Networked_ServerSettings_Weapon_GrapplingHook returnStruct = new Struct_Networked_ServerSettings_Weapon_GrapplingHook ();

		// The method is called on the field of the local returnStruct, so its result lands in the
		// struct that is returned.
		returnStruct.baseSettings.Copy_and_apply_settings_to_this( settings_to_copy_from.baseSettings );

		returnStruct.can_hook_ships = settings_to_copy_from.can_hook_ships;

		returnStruct.is_penetrate_enemy_shields = settings_to_copy_from.is_penetrate_enemy_shields;

		returnStruct.grappling_hook_projectile_velocity = settings_to_copy_from.grappling_hook_projectile_velocity;
		returnStruct.max_projectile_time_alive_before_hitting_something = settings_to_copy_from.max_projectile_time_alive_before_hitting_something;
		returnStruct.max_grappling_hook_hold_time_after_hitting_something = settings_to_copy_from.max_grappling_hook_hold_time_after_hitting_something;

		returnStruct.grappling_line_max_distance = settings_to_copy_from.grappling_line_max_distance;
		returnStruct.grappling_line_pull_power = settings_to_copy_from.grappling_line_pull_power;
		returnStruct.grappling_line_break_force = settings_to_copy_from.grappling_line_break_force;


		return returnStruct;
	}//Copy_Setttings ()



	/// <summary>
	/// Flattens the game-side settings by reading each wrapper's value. Together with
	/// Set_new_settings_from_Struct_Networked_ServerSettings this gives a round trip for every
	/// networked field; projectile_fixture_density is not part of it.
	/// </summary>
	public static Struct_Networked_ServerSettings_Weapon_GrapplingHook Copy_Settings( Struct_Settings_Weapon_GrapplingHook settings_to_copy_from )
	{
		Struct_Networked_ServerSettings_Weapon_GrapplingHook returnStruct = new Struct_Networked_ServerSettings_Weapon_GrapplingHook();

		returnStruct.baseSettings.Copy_and_apply_settings_to_this( settings_to_copy_from.baseSettings );

		returnStruct.can_hook_ships = settings_to_copy_from.can_hook_ships;

		returnStruct.is_penetrate_enemy_shields = settings_to_copy_from.is_penetrate_enemy_shields;

		// For example, settings built by the game-side constructor give a velocity of 200, a pull
		// power of 60 and a break force of 100 here.
		returnStruct.grappling_hook_projectile_velocity = settings_to_copy_from.grappling_hook_projectile_velocity.value;

		returnStruct.max_projectile_time_alive_before_hitting_something = settings_to_copy_from.max_projectile_time_alive_before_hitting_something.value;

		returnStruct.max_grappling_hook_hold_time_after_hitting_something = settings_to_copy_from.max_grappling_hook_hold_time_after_hitting_something.value;

		returnStruct.grappling_line_max_distance = settings_to_copy_from.grappling_line_max_distance.value;

		returnStruct.grappling_line_pull_power = settings_to_copy_from.grappling_line_pull_power.value;

		returnStruct.grappling_line_break_force = settings_to_copy_from.grappling_line_break_force.value;


		return returnStruct;
	}


	
}//Struct_Networked_ServerSettings_Weapon_GrapplingHook
