/*
 * Sets up the middle preset, between EASY and HARD on each value that differs between presets:
 * aiming offset radius 20, scan range 150, an even 0.5 chance of asking the team task manager for
 * a task, and drones at 2.0 shield, 1.0 ship health, 0.8 thruster power with an extra shot delay
 * range of 0 to 1.
 */
using UnityEngine;

namespace pelverio
{
    using Steamworks;

    public class Bot_Difficulty_Settings_NORMAL : Bot_Difficulty_Settings
    {
        public Bot_Difficulty_Settings_NORMAL()
        {

            #region Bot_Targeting_Handler
            aiming_inaccuracy_offset_radius = 20f;

            targeting_scan_range = 150f;
            #endregion


            #region Bot To Team Task Manager Variables

            // bot only request task on from TeamTaskManager in Patrol Behavior
            likelihood_of_bot_to_request_task_from_team_task_manager = 0.5f;


            // CRITICAL at 40 against 8 for NO priority gives a 5 to 1 ratio, between EASY's
            // roughly 2.8 and HARD's roughly 17.
            bot_requesting_task_weight_CRITICAL_priority = 40;
            bot_requesting_task_weight_HIGH_priority = 14;
            bot_requesting_task_weight_LOW_priority = 9;
            bot_requesting_task_weight_NO_priority = 8;

            // Self Select Task ON or OFF for each behavior:
            bot_self_select_task_behavior_weight_Idle = 1;
            // The self-select weights are the same in all five presets.
            bot_self_select_task_behavior_weight_Patrol_whole_map_randomly = 10;
            bot_self_select_task_behavior_weight_Patrol_whole_map_randomly_if_behavior_is_repeated = 2;
            bot_self_select_task_behavior_weight_Hunt_and_attack_player = 3;
            bot_self_select_task_behavior_weight_Capture_capture_point = 3;
            bot_self_select_task_behavior_weight_Defend_capture_point = 3;
            bot_self_select_task_behavior_weight_Contest_powerup_area = 1;
            #endregion


            #region Bot settings that is used to modify BOT DRONE.
            bot_drone_shield_generator_health_multiplier = 2.0f;
            bot_drone_ship_health_multiplier = 1.0f;
            bot_drone_thruster_power_multiplier = 0.8f;
            bot_drone_extra_time_between_shots_multiplier_MIN_MAX = new Vector2(0f, 1f);
            #endregion
        }


    }
}
