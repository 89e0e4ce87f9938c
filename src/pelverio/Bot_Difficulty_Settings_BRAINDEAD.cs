/*
 * Sets up the weakest of the five difficulty presets: the widest aiming offset radius (40, against
 * 0 on INSANE), the shortest scan range (100), the lowest chance of asking the team task manager
 * for a task (0.2), and drones with 0.5 ship health, 0.4 thruster power and an extra shot delay
 * range of 0 to 2.
 */
using UnityEngine;

namespace pelverio
{
    using Steamworks;

    public class Bot_Difficulty_Settings_BRAINDEAD : Bot_Difficulty_Settings
    {
        public Bot_Difficulty_Settings_BRAINDEAD()
        {
            #region Bot_Targeting_Handler
            aiming_inaccuracy_offset_radius = 40f;

            targeting_scan_range = 100f;
            #endregion


            #region Bot To Team Task Manager Variables

            // bot only request task on from TeamTaskManager in Patrol Behavior
            likelihood_of_bot_to_request_task_from_team_task_manager = 0.2f;


            // Priority weights are nearly flat here, 15 for CRITICAL against 10 for the rest, the
            // smallest CRITICAL-to-NO ratio of the five presets (1.5); INSANE spreads them 140 to
            // 2.
            bot_requesting_task_weight_CRITICAL_priority = 15;
            bot_requesting_task_weight_HIGH_priority = 10;
            bot_requesting_task_weight_LOW_priority = 10;
            bot_requesting_task_weight_NO_priority = 10;

            // Self Select Task ON or OFF for each behavior:
            bot_self_select_task_behavior_weight_Idle = 1;
            // The self-select behavior weights are identical in all five presets; difficulty
            // changes only targeting, task-request and drone values.
            bot_self_select_task_behavior_weight_Patrol_whole_map_randomly = 10;
            bot_self_select_task_behavior_weight_Patrol_whole_map_randomly_if_behavior_is_repeated = 2;
            bot_self_select_task_behavior_weight_Hunt_and_attack_player = 3;
            bot_self_select_task_behavior_weight_Capture_capture_point = 3;
            bot_self_select_task_behavior_weight_Defend_capture_point = 3;
            bot_self_select_task_behavior_weight_Contest_powerup_area = 1;
            #endregion




            #region Bot settings that is used to modify BOT DRONE.
            bot_drone_shield_generator_health_multiplier = 1.0f;
            bot_drone_ship_health_multiplier = 0.5f;
            bot_drone_thruster_power_multiplier = 0.4f;
            bot_drone_extra_time_between_shots_multiplier_MIN_MAX = new Vector2(0f, 2f);
            #endregion
        }


    }
}
