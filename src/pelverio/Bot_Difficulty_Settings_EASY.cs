/*
 * Sets up the second-weakest preset, one step above BRAINDEAD on every value that differs between
 * presets: aiming offset radius 30, scan range 125, a 0.35 chance of asking the team task manager
 * for a task, and drones with 1.5 shield, 0.75 ship health, 0.6 thruster power and an extra shot
 * delay range of 0 to 1.5.
 */
using UnityEngine;

namespace pelverio
{
    using Steamworks;

    public class Bot_Difficulty_Settings_EASY : Bot_Difficulty_Settings
    {

        public Bot_Difficulty_Settings_EASY()
        {

            #region Bot_Targeting_Handler
            aiming_inaccuracy_offset_radius = 30f;

            targeting_scan_range = 125f;
            #endregion


            #region Bot To Team Task Manager Variables

            // bot only request task on from TeamTaskManager in Patrol Behavior
            likelihood_of_bot_to_request_task_from_team_task_manager = 0.35f;


            // CRITICAL at 25 against 9 for NO priority gives a ratio near 2.8, between BRAINDEAD's
            // 1.5 and NORMAL's 5.
            bot_requesting_task_weight_CRITICAL_priority = 25;
            bot_requesting_task_weight_HIGH_priority = 12;
            bot_requesting_task_weight_LOW_priority = 10;
            bot_requesting_task_weight_NO_priority = 9;

            // Self Select Task ON or OFF for each behavior:
            bot_self_select_task_behavior_weight_Idle = 1;
            // These self-select weights match every other preset; only the values above and the
            // drone values below change with difficulty.
            bot_self_select_task_behavior_weight_Patrol_whole_map_randomly = 10;
            bot_self_select_task_behavior_weight_Patrol_whole_map_randomly_if_behavior_is_repeated = 2;
            bot_self_select_task_behavior_weight_Hunt_and_attack_player = 3;
            bot_self_select_task_behavior_weight_Capture_capture_point = 3;
            bot_self_select_task_behavior_weight_Defend_capture_point = 3;
            bot_self_select_task_behavior_weight_Contest_powerup_area = 1;
            #endregion


            #region Bot settings that is used to modify BOT DRONE.
            bot_drone_shield_generator_health_multiplier = 1.5f;
            bot_drone_ship_health_multiplier = 0.75f;
            bot_drone_thruster_power_multiplier = 0.6f;
            bot_drone_extra_time_between_shots_multiplier_MIN_MAX = new Vector2(0f, 1.5f);
            #endregion


        }


    }
}
