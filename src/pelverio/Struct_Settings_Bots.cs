/*
 * Holds bot configuration in two shapes. Struct_Settings_Bots is the full set: enable and fill
 * flags, drone physics, thruster and damage tuning, and three adjustable settings objects.
 * Struct_Networked_ServerSettings_Bots holds only five of those fields, with the adjustable
 * settings reduced to plain ints. Copy_Settings builds the small struct from either shape.
 * Set_new_settings_from_Struct_Networked_ServerSettings writes the five values back into an
 * existing full set and leaves every other field as it was.
 */
using System;
using Mirror;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.Rendering;

namespace pelverio {
    [System.Serializable]
    public class Struct_Settings_Bots {
        public bool is_enable_bots;

        public bool is_fill_bots_team_1;
        public ENUM_Bot_Difficulty_Setting fill_bots_team_1_difficulty_setting;

        public bool is_fill_bots_team_2;
        public ENUM_Bot_Difficulty_Setting fill_bots_team_2_difficulty_setting;

        public float bot_health_multiplier_all_bots;

        public int bot_destroy_when_terrain_collision_force_exceeds_treshold;
        public float bot_entity_drone_rigidBody2d_drag;
        public float bot_entity_drone_rigidBody2d_angularDrag;
        public bool bot_entity_drone_rigidBody2d_useAutoMass;
        public float bot_entity_drone_rigidBody2d_mass;

        public float bot_entity_drone_collision_damage_multiplier_terrain;
        public float bot_entity_drone_collision_damage_multiplier_ship;
        public float bot_entity_drone_damage_multiplier_charged_laser_beam;

        public float bot_drone_entity_thruster_power;
        public float bot_drone_entity_rotation_thruster_power;
        public Vector2 bot_drone_entity_time_between_powering_on_rotation_thrusters_MIN_MAX;
        public Vector2 bot_drone_entity_duration_to_power_on_rotation_thrusters_MIN_MAX;
        public float bot_drone_entity_thruster_power_multiplier_when_DAMAGED_LIGHTLY;
        public float bot_drone_entity_thruster_power_multiplier_when_DAMAGED_MEDIUM;
        public float bot_drone_entity_thruster_power_multiplier_when_DAMAGED_HEAVILY;

        public bool is_balance_teams_with_bots;

        public byte default_bot_difficulty;

        /// <summary>
        /// These three are reference-type objects rather than plain ints. The networked struct and
        /// the copy methods move only their value member.
        /// </summary>
        public AdjustableGameSetting_Int bot_drone_thruster_power_percentage;
        public AdjustableGameSetting_Int bot_drone_ship_health;
        public AdjustableGameSetting_Int bot_drone_energy_shield_health;


        public Struct_Settings_Bots() : this(true) { }

        /// <summary>
        /// Plain serializable data; the parameterless constructor sets the same defaults.
        /// isDefaultSettings is ignored and the same defaults are always set.
        /// </summary>
        public Struct_Settings_Bots(bool isDefaultSettings) {
            is_enable_bots = true;

            is_fill_bots_team_1 = false;
            fill_bots_team_1_difficulty_setting = ENUM_Bot_Difficulty_Setting.Normal;

            is_fill_bots_team_2 = false;
            fill_bots_team_2_difficulty_setting = ENUM_Bot_Difficulty_Setting.Normal;

            bot_health_multiplier_all_bots = 1f;

            bot_destroy_when_terrain_collision_force_exceeds_treshold = 10000000;
            bot_entity_drone_rigidBody2d_drag = 1f;
            bot_entity_drone_rigidBody2d_angularDrag = 0.05f;
            bot_entity_drone_rigidBody2d_useAutoMass = false;
            bot_entity_drone_rigidBody2d_mass = 2000;

            bot_entity_drone_collision_damage_multiplier_terrain = 0.01f;
            bot_entity_drone_collision_damage_multiplier_ship = 0.5f;

            bot_entity_drone_damage_multiplier_charged_laser_beam = 1f;

            bot_drone_entity_thruster_power = 75000f;
            bot_drone_entity_rotation_thruster_power = 20000f;
            bot_drone_entity_time_between_powering_on_rotation_thrusters_MIN_MAX = new Vector2(2, 10);
            bot_drone_entity_duration_to_power_on_rotation_thrusters_MIN_MAX = new Vector2(5, 10);
            bot_drone_entity_thruster_power_multiplier_when_DAMAGED_LIGHTLY = 0.90f;
            bot_drone_entity_thruster_power_multiplier_when_DAMAGED_MEDIUM = 0.75f;
            bot_drone_entity_thruster_power_multiplier_when_DAMAGED_HEAVILY = 0.50f;

            is_balance_teams_with_bots = true;

            default_bot_difficulty = 2;

            // Every instance gets its own three AdjustableGameSetting_Int objects. Changing one
            // instance's value does not reach another instance created by a constructor.
            bot_drone_thruster_power_percentage = new AdjustableGameSetting_Int(100, 10, 500);
            bot_drone_ship_health = new AdjustableGameSetting_Int(5000, 100, 20000);
            bot_drone_energy_shield_health = new AdjustableGameSetting_Int(1600, 100, 20000);
        }

        /// <summary>
        /// Only the five networked fields are overwritten; the drone physics, fill and enable
        /// fields keep their local values. The adjustable settings are updated through value on the
        /// existing objects, so anything else those objects hold stays untouched. The objects are
        /// created in the constructor, and a null one would throw here.
        /// </summary>
        public void Set_new_settings_from_Struct_Networked_ServerSettings(Struct_Networked_ServerSettings_Bots struct_Networked_ServerSettings) {
            is_balance_teams_with_bots = struct_Networked_ServerSettings.is_balance_teams_with_bots;
            default_bot_difficulty = struct_Networked_ServerSettings.default_bot_difficulty;
            bot_drone_thruster_power_percentage.value = struct_Networked_ServerSettings.bot_drone_thruster_power_percentage;
            bot_drone_ship_health.value = struct_Networked_ServerSettings.bot_drone_ship_health;
            bot_drone_energy_shield_health.value = struct_Networked_ServerSettings.bot_drone_energy_shield_health;
        }
    }


    /// <summary>
    /// As a struct, plain assignment already copies all five fields. The overload taking this type
    /// returns the same result as that assignment.
    /// </summary>
    [System.Serializable]
    public struct Struct_Networked_ServerSettings_Bots {
        public bool is_balance_teams_with_bots;

        public byte default_bot_difficulty;

        public int bot_drone_thruster_power_percentage;
        public int bot_drone_ship_health;
        public int bot_drone_energy_shield_health;

        public static Struct_Networked_ServerSettings_Bots Copy_Settings(Struct_Networked_ServerSettings_Bots settings_to_copy_from) {

            Struct_Networked_ServerSettings_Bots cloned_settings =
                new Struct_Networked_ServerSettings_Bots() {
                    is_balance_teams_with_bots = settings_to_copy_from.is_balance_teams_with_bots,

                    default_bot_difficulty = settings_to_copy_from.default_bot_difficulty,
                    bot_drone_thruster_power_percentage = settings_to_copy_from.bot_drone_thruster_power_percentage,
                    bot_drone_ship_health = settings_to_copy_from.bot_drone_ship_health,
                    bot_drone_energy_shield_health = settings_to_copy_from.bot_drone_energy_shield_health
                };

            return cloned_settings;
        }
        
        /// <summary>
        /// Reads value from each adjustable setting. A null argument, or a null adjustable setting,
        /// throws NullReferenceException.
        /// </summary>
        public static Struct_Networked_ServerSettings_Bots Copy_Settings(Struct_Settings_Bots settings_to_copy_from) {
            Struct_Networked_ServerSettings_Bots cloned_settings =
                new Struct_Networked_ServerSettings_Bots() {
                    is_balance_teams_with_bots = settings_to_copy_from.is_balance_teams_with_bots,

                    default_bot_difficulty = settings_to_copy_from.default_bot_difficulty,
                    bot_drone_thruster_power_percentage = settings_to_copy_from.bot_drone_thruster_power_percentage.value,
                    bot_drone_ship_health = settings_to_copy_from.bot_drone_ship_health.value,
                    bot_drone_energy_shield_health = settings_to_copy_from.bot_drone_energy_shield_health.value
                };

            return cloned_settings;
        }
    }
}
