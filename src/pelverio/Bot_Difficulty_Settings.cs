/*
 * Declares the values one bot difficulty preset carries: aiming offset and scan range for
 * targeting, the chance and priority weights for asking the team task manager for a task, weights
 * for choosing its own behavior, and multipliers for drone bots. The class is abstract and sets
 * nothing itself; each preset shown here fills every field in its constructor, so a field a preset
 * leaves unset keeps its default of zero.
 */
using UnityEngine;

namespace pelverio
{
    using Steamworks;

    public abstract class Bot_Difficulty_Settings
    {
        #region Bot Targeting Variables
        public float aiming_inaccuracy_offset_radius;

        public float targeting_scan_range;
        #endregion

        #region Bot To Team Task Manager Variables
        // below this value, no bots will request tasks at all
        public float likelihood_of_bot_to_request_task_from_team_task_manager;

        public int bot_requesting_task_weight_CRITICAL_priority;
        public int bot_requesting_task_weight_HIGH_priority;
        public int bot_requesting_task_weight_LOW_priority;
        public int bot_requesting_task_weight_NO_priority;

        // Self Select Task ON or OFF for each behavior:
        public int bot_self_select_task_behavior_weight_Idle;
        public int bot_self_select_task_behavior_weight_Patrol_whole_map_randomly;
        public int bot_self_select_task_behavior_weight_Patrol_whole_map_randomly_if_behavior_is_repeated;
        public int bot_self_select_task_behavior_weight_Hunt_and_attack_player;
        public int bot_self_select_task_behavior_weight_Capture_capture_point;
        public int bot_self_select_task_behavior_weight_Defend_capture_point;
        public int bot_self_select_task_behavior_weight_Contest_powerup_area;
        #endregion


        #region Bot settings that is used to modify BOT DRONE.
        public float bot_drone_shield_generator_health_multiplier;
        public float bot_drone_ship_health_multiplier;
        public float bot_drone_thruster_power_multiplier;
        /// <summary>
        /// Holds a minimum in x and a maximum in y; every preset here keeps x at 0.
        /// </summary>
        public Vector2 bot_drone_extra_time_between_shots_multiplier_MIN_MAX;

        #endregion
    }
}
