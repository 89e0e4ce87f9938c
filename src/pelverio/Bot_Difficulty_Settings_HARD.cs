/*
 * Sets up the second-strongest preset: aiming offset radius 10, scan range 200, a 0.65 chance of
 * asking the team task manager for a task, and drones with 2.5 shield, 1.25 ship health, full 1.0
 * thruster power and an extra shot delay range of only 0 to 0.5.
 */
using UnityEngine;

namespace pelverio
{
    using Steamworks;

    public class Bot_Difficulty_Settings_HARD : Bot_Difficulty_Settings
    {
        public Bot_Difficulty_Settings_HARD()
        {

            #region Bot_Targeting_Handler
            aiming_inaccuracy_offset_radius = 10f;

            targeting_scan_range = 200f;
            #endregion


            #region Bot To Team Task Manager Variables

            // bot only request task on from TeamTaskManager in Patrol Behavior
            likelihood_of_bot_to_request_task_from_team_task_manager = 0.65f;


            // CRITICAL at 50 against 3 for NO priority, about 17 to 1, weights critical tasks far
            // above NORMAL's 5 to 1.
            bot_requesting_task_weight_CRITICAL_priority = 50;
            bot_requesting_task_weight_HIGH_priority = 20;
            bot_requesting_task_weight_LOW_priority = 7;
            bot_requesting_task_weight_NO_priority = 3;

            // Self Select Task ON or OFF for each behavior:
            bot_self_select_task_behavior_weight_Idle = 1;
            // The self-select weights are the same as in every other preset, so behavior choice
            // does not change with difficulty.
            bot_self_select_task_behavior_weight_Patrol_whole_map_randomly = 10;
            bot_self_select_task_behavior_weight_Patrol_whole_map_randomly_if_behavior_is_repeated = 2;
            bot_self_select_task_behavior_weight_Hunt_and_attack_player = 3;
            bot_self_select_task_behavior_weight_Capture_capture_point = 3;
            bot_self_select_task_behavior_weight_Defend_capture_point = 3;
            bot_self_select_task_behavior_weight_Contest_powerup_area = 1;
            #endregion




            #region Bot settings that is used to modify BOT DRONE.
            bot_drone_shield_generator_health_multiplier = 2.5f;
            bot_drone_ship_health_multiplier = 1.25f;
            bot_drone_thruster_power_multiplier = 1f;
            bot_drone_extra_time_between_shots_multiplier_MIN_MAX = new Vector2(0f, 0.5f);
            #endregion
        }


    }
}
