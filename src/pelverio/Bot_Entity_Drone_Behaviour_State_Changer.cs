using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace pelverio
{
    /// <summary>
    /// Decides when a drone drops its current behaviour and whether the next one comes from its
    /// team task manager or from a weighted random choice.
    /// </summary>
    public class Bot_Entity_Drone_Behaviour_State_Changer : MonoBehaviour
    {
        [SerializeField] private Bot_Entity_Drone bot_Entity_Drone;
        [SerializeField] private Bot_Entity_Drone_Behaviour_State_Manager behavior_State_Manager;

        /// <summary>
        /// Nothing changes while a team task request is pending, so the bot cannot pick a behaviour
        /// of its own that the team manager then overrides.
        /// </summary>
        public void Check_if_bot_should_change_behaviour()
        {
            //If currently waiting for behavior change from Team_Task_Manager, don't do anything
            if (behavior_State_Manager.Get_is_requesting_new_task_from_Team_Task_Manager())
            {
                return;
            }

            //=========CHANGES BEHAVIOUR=======
            bool bot_should_change_behaviour = false;
            bool task_is_critical_priority = false;

            //Check if task is critical before evaluating other checks
            if (behavior_State_Manager.Get_currently_doing_bot_team_task_CAN_BE_NULL() != null && behavior_State_Manager.Get_currently_doing_bot_team_task_CAN_BE_NULL().Get_task_Priority() ==
                Enum_Bot_Team_Manager_Task_Priority.Critical_Priority)
            {
                task_is_critical_priority = true;
            }

            //='''IF BEHAVIOR TASK IS FINISHED'''
            if (behavior_State_Manager.Get_current_IBot_Behaviour_State().Get_has_behaviour_task_been_finished())
            {
                bot_should_change_behaviour = true;
            }

            //='''IF BEHAVIOR TASK TIME IS UP'''
            //If task is critial priority, add the multiplier to the max_time_bot_should_be_doing_current_behaviour
            if (task_is_critical_priority)
            {
                // Critical tasks get extended time: with a rolled max of 30 s and the 2x
                // multiplier, the bot keeps the task until 60 s have passed.
                if (behavior_State_Manager.Get_time_since_last_behaviour_state_was_set() > behavior_State_Manager.Get_max_time_bot_should_be_doing_current_behaviour()
                    * behavior_State_Manager.Get_max_time_bot_should_be_doing_current_behaviour_Multiplier_if_task_is_critical_priority())
                {
                    bot_should_change_behaviour = true;
                }
            }
            else//Normal check
            {
                if (behavior_State_Manager.Get_time_since_last_behaviour_state_was_set() > behavior_State_Manager.Get_max_time_bot_should_be_doing_current_behaviour())
                {
                    bot_should_change_behaviour = true;
                }
            }


            //'''If bot should change behaviour'''
            if (bot_should_change_behaviour)
            {
                //GAME MODE: CAPTURE THE POINT
                if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_multiplayerInGame)
                {
                    Set_new_behavior_game_mode_CAPTURE_THE_POINT();
                }
            }
        }

        /// <summary>
        /// Either flags a request to the team task manager or chooses a self-assigned behaviour by
        /// weight; both never happen in one call.
        /// </summary>
        public void Set_new_behavior_game_mode_CAPTURE_THE_POINT()
        {
            Debug.Log("[Bot_Behaviour_State_Changer] 1 Set_new_behaviour()");
            //Check if bot should request new task from Team_Task_Manager
            bool is_request_task_from_team_task_manager = false;
            float likelihood_of_bot_to_request_task_from_team_task_manager = Static_Bot_Settings.Get_Bot_Difficulty_Settings(bot_Entity_Drone.Get_Bot_Difficulty_Setting()).likelihood_of_bot_to_request_task_from_team_task_manager;

            //If bot has passed max time between requesting task from team_task_manager,
            if (behavior_State_Manager.Get_time_since_last_behaviour_state_was_set_by_Team_Task_Manager() >
                behavior_State_Manager.Get_max_time_between_requesting_task_from_team_task_manager())
            {
                is_request_task_from_team_task_manager = true;
            }
            else if (Random.Range(0f, 1f) < likelihood_of_bot_to_request_task_from_team_task_manager)
            {
                is_request_task_from_team_task_manager = true;
            }

            Debug.Log($"[Bot_Behaviour_State_Changer] 2 is_request_task_from_team_task_manager: {is_request_task_from_team_task_manager}");
            //Request task from Team_Task_Manager
            if (is_request_task_from_team_task_manager)
            {
                behavior_State_Manager.Set_Request_new_task_from_Team_Task_Manager(true);
            }
            //If not request task, continue this function
            else
            {
                //Enemy behavior selectors:
                List<Weighted_Self_Assigned_Bot_Behavior> list_Weighted_Bot_Behaviors = new List<Weighted_Self_Assigned_Bot_Behavior>();

                //Self-Assigned Behaviors (Made by bot, not team_task_manager)
                //IDLE
                list_Weighted_Bot_Behaviors.Add(new Weighted_Self_Assigned_Bot_Behavior(ENUM_Bot_Behaviour_State_Type.Idle, Static_Bot_Settings.Get_Bot_Difficulty_Settings(bot_Entity_Drone.Get_Bot_Difficulty_Setting()).bot_self_select_task_behavior_weight_Idle));
                //Patrol_Whole_Map_Randomly
                if (!behavior_State_Manager.Get_has_bot_just_roamed_map_randomly())
                {
                    list_Weighted_Bot_Behaviors.Add(new Weighted_Self_Assigned_Bot_Behavior(ENUM_Bot_Behaviour_State_Type.Patrol_whole_map_randomly, Static_Bot_Settings.Get_Bot_Difficulty_Settings(bot_Entity_Drone.Get_Bot_Difficulty_Setting()).bot_self_select_task_behavior_weight_Patrol_whole_map_randomly));
                }
                else //Use second multiplier if bot just roamed
                {
                    list_Weighted_Bot_Behaviors.Add(new Weighted_Self_Assigned_Bot_Behavior(ENUM_Bot_Behaviour_State_Type.Patrol_whole_map_randomly, Static_Bot_Settings.Get_Bot_Difficulty_Settings(bot_Entity_Drone.Get_Bot_Difficulty_Setting()).bot_self_select_task_behavior_weight_Patrol_whole_map_randomly_if_behavior_is_repeated));
                }
                //Find capture points to select for
                //Capture_Point
                CaptureThePoint_Point point_to_capture_CAN_BE_NULL = null;
                List<CaptureThePoint_Point> list_available_points_to_capture =
                            GameMaster.GM.getGameManager().gameObjectiveManager.getCaptureThePointManager().Get_list_of_capture_points_team_is_NOT_controlling(bot_Entity_Drone.Get_Team_Number());
                // Capture and defend are offered only when a suitable point exists, so the point
                // handed to the state is never null on those branches.
                if (list_available_points_to_capture.Count > 0)
                {
                    point_to_capture_CAN_BE_NULL = list_available_points_to_capture[Random.Range(0, list_available_points_to_capture.Count)];
                    list_Weighted_Bot_Behaviors.Add(new Weighted_Self_Assigned_Bot_Behavior(ENUM_Bot_Behaviour_State_Type.Capture_point, Static_Bot_Settings.Get_Bot_Difficulty_Settings(bot_Entity_Drone.Get_Bot_Difficulty_Setting()).bot_self_select_task_behavior_weight_Capture_capture_point));
                }
                //Defend_Point
                CaptureThePoint_Point point_to_defend_CAN_BE_NULL = null;
                List<CaptureThePoint_Point> list_available_points_to_defend =
                            GameMaster.GM.getGameManager().gameObjectiveManager.getCaptureThePointManager().Get_list_of_capture_points_team_IS_controlling(bot_Entity_Drone.Get_Team_Number());
                if (list_available_points_to_defend.Count > 0)
                {
                    point_to_defend_CAN_BE_NULL = list_available_points_to_defend[Random.Range(0, list_available_points_to_defend.Count)];
                    list_Weighted_Bot_Behaviors.Add(new Weighted_Self_Assigned_Bot_Behavior(ENUM_Bot_Behaviour_State_Type.Defend_point, Static_Bot_Settings.Get_Bot_Difficulty_Settings(bot_Entity_Drone.Get_Bot_Difficulty_Setting()).bot_self_select_task_behavior_weight_Defend_capture_point));
                }
                //Hunt and Attack Behavior not included in list because it is predetermined and selected when a bot sees a player nearby


                //'''Team_Task_Manager Behaviors''' (Behviors chosen for bot by its team_task_manager)
                //*NONE - Team_Task_Manager behaviours do not have a chance to be chosen here because a bot must be assigned
                //One by one by its team_task_manager

                //'''Get next behavior'''
                ShipBody shipbody_to_attack_CAN_BE_NULL = null;
                ItemPickupCaptureArea pickup_to_collect_CAN_BE_NULL = null;
                Debug.Log($"[Bot_Behaviour_State_Changer] 3 list_Weighted_Bot_Behaviors.Count: {list_Weighted_Bot_Behaviors.Count}");
                // If every weight is zero or negative GetNextBehavior may return null, and reading
                // its state then throws.
                ENUM_Bot_Behaviour_State_Type next_behavior_state = GetNextBehavior(list_Weighted_Bot_Behaviors).behavior_State_Type;
                Debug.Log("[Bot_Behaviour_State_Changer] 4 next_behavior_state: " + next_behavior_state.ToString());
                //Idle
                if (next_behavior_state == ENUM_Bot_Behaviour_State_Type.Idle)
                {
                    bot_Entity_Drone.Get_Behaviour_State_Manager().Set_new_bot_behaviour_state_Idle();
                }
                //patrol whole map randomly
                else if (next_behavior_state == ENUM_Bot_Behaviour_State_Type.Patrol_whole_map_randomly)
                {
                    bot_Entity_Drone.Get_Behaviour_State_Manager().Set_new_bot_behaviour_state_Patrol_whole_map_randomly();
                }
                //Capture Objective
                else if (next_behavior_state == ENUM_Bot_Behaviour_State_Type.Capture_point)
                {
                    bot_Entity_Drone.Get_Behaviour_State_Manager().Set_new_bot_behaviour_state_Capture_Capture_Point(point_to_capture_CAN_BE_NULL, null);
                }
                //Defend Objective
                else if (next_behavior_state == ENUM_Bot_Behaviour_State_Type.Defend_point)
                {
                    bot_Entity_Drone.Get_Behaviour_State_Manager().Set_new_bot_behaviour_state_Defend_Capture_Point(point_to_defend_CAN_BE_NULL, null);
                }
                //Select specific enemy to attack
                else if (next_behavior_state == ENUM_Bot_Behaviour_State_Type.Hunt_and_attack_specific_enemy)
                {
                    bot_Entity_Drone.Get_Behaviour_State_Manager().Set_new_Bot_Behaviour_State_Hunt_and_Attack_Player(shipbody_to_attack_CAN_BE_NULL, null);
                
                }
            }
        }

        /// <summary>
        /// Weighted random pick: with weights Idle 2, Roam 3, Capture 5 the total is 10, and a roll
        /// of 4.2 passes 2, reaches 5 at Roam and returns Roam.
        /// </summary>
        public Weighted_Self_Assigned_Bot_Behavior GetNextBehavior(List<Weighted_Self_Assigned_Bot_Behavior> list_Weighted_Bot_Behaviors)
        {
            float total_weight = 0f;

            //Calculate the total weight
            foreach (var option in list_Weighted_Bot_Behaviors)
            {
                total_weight += option.weight;
            }

            // Generate a random number between 0 and total weight
            float random_value = UnityEngine.Random.Range(0f, total_weight);

            // Find the option corresponding to the random value
            float cumulative_weight = 0f;
            foreach (var option in list_Weighted_Bot_Behaviors)
            {
                cumulative_weight += option.weight;
                if (random_value <= cumulative_weight)
                {
                    return option;
                }
            }

            // This line should never be reached, but it's here for completeness
            return null;
        }
    }


    /// <summary>
    /// Pairs a behaviour with an integer weight; weights are relative to the sum over the candidate
    /// list, not percentages.
    /// </summary>
    public class Weighted_Self_Assigned_Bot_Behavior
    {
        public ENUM_Bot_Behaviour_State_Type behavior_State_Type;
        public int weight;

        public Weighted_Self_Assigned_Bot_Behavior(ENUM_Bot_Behaviour_State_Type behavior_State_Type, int weight)
        {
            this.behavior_State_Type = behavior_State_Type;
            this.weight = weight;
        }
    }
}
