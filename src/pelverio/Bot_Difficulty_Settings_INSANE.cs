/*
 * Sets up the strongest preset: a zero aiming offset radius, the longest scan range (250), the
 * highest chance of asking the team task manager for a task (0.8), and drones with 3.0 shield, 1.5
 * ship health and 1.0 thruster power.
 */
using UnityEngine;

namespace pelverio
{
    using Steamworks;

    public class Bot_Difficulty_Settings_INSANE : Bot_Difficulty_Settings
    {
        public Bot_Difficulty_Settings_INSANE()
        {
            #region Bot_Targeting_Handler
            aiming_inaccuracy_offset_radius = 0f;

            targeting_scan_range = 250f;
            #endregion


            #region Bot To Team Task Manager Variables

            // bot only request task on from TeamTaskManager in Patrol Behavior
            likelihood_of_bot_to_request_task_from_team_task_manager = 0.8f;


            // The widest priority spread of the five presets: 140 for CRITICAL against 2 for NO
            // priority, a ratio of 70.
            bot_requesting_task_weight_CRITICAL_priority = 140;
            bot_requesting_task_weight_HIGH_priority = 30;
            bot_requesting_task_weight_LOW_priority = 5;
            bot_requesting_task_weight_NO_priority = 2;

            // Self Select Task ON or OFF for each behavior:
            bot_self_select_task_behavior_weight_Idle = 1;
            bot_self_select_task_behavior_weight_Patrol_whole_map_randomly = 10;
            bot_self_select_task_behavior_weight_Patrol_whole_map_randomly_if_behavior_is_repeated = 2;
            bot_self_select_task_behavior_weight_Hunt_and_attack_player = 3;
            bot_self_select_task_behavior_weight_Capture_capture_point = 3;
            bot_self_select_task_behavior_weight_Defend_capture_point = 3;
            bot_self_select_task_behavior_weight_Contest_powerup_area = 1;
            #endregion




            #region Bot settings that is used to modify BOT DRONE.
            bot_drone_shield_generator_health_multiplier = 3.0f;
            bot_drone_ship_health_multiplier = 1.5f;
            bot_drone_thruster_power_multiplier = 1f;
            // Both ends are zero, so unlike every other preset there is no extra-delay range at
            // all.
            bot_drone_extra_time_between_shots_multiplier_MIN_MAX = new Vector2(0f, 0f);
            #endregion
        }


    }
}
