/*
 * Moves a bot to random non-blocked spots inside a capture point and keeps it there while its team
 * captures the point. Set_values_before_starting stores the point, computes the destination radius
 * and issues the first path. Start_behaviour_state then runs one tick: it checks first arrival,
 * replaces the destination when a movement callback has flagged it as reached or failed, asks the
 * state changer whether to switch, waits 0.2 to 0.5 seconds and starts itself again. The first
 * arrival inside the radius sets how long the bot should stay, and the task counts as finished
 * once the bot's team owns the point.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Mirror;

namespace pelverio
{
    public class Bot_Entity_Drone_Behaviour_State_Capture_Capture_Point : MonoBehaviour, IBot_Behaviour_State
    {
        [SerializeField]
        private Bot_Entity_Drone bot_Entity_Drone;

        private IEnumerator coroutine_BehaviourState;
        /// <summary>
        /// Each wait is drawn freshly from this range, between 0.2 and 0.5 seconds.
        /// </summary>
        private Vector2 time_between_behaviour_updates_MIN_MAX = new Vector2(0.2f, 0.5f);
        private float time_between_behaviour_updates;

        /// <summary>
        /// Set by the movement callbacks and consumed on the next tick, which clears both flags and
        /// picks a new destination.
        /// </summary>
        private bool has_target_destination_has_been_reached;
        private bool has_path_failed;

        private CaptureThePoint_Point point_to_capture;
        /// <summary>
        /// Reset by each Set_values_before_starting; it ensures the stay timer is set only once per
        /// assignment.
        /// </summary>
        private bool has_bot_reached_capture_point_for_the_first_time_after_starting_behavior;

        /// <summary>
        /// Zero here, so destinations and the arrival check stay within the collider's own scaled
        /// radius.
        /// </summary>
        private float destination_max_distance_outside_capture_point_radius = 0f;
        private float random_destination_inside_capture_point_max_distance_from_center;




        #region Before starting behaviour 

        private void Awake()
        {
            set_random_time_between_behaviour_updates();
        }

        public void Set_values_before_starting(CaptureThePoint_Point point_to_capture)
        {
            this.point_to_capture = point_to_capture;
            this.has_bot_reached_capture_point_for_the_first_time_after_starting_behavior = false;


            //Setting this.random_destination_inside_capture_point_max_distance_from_center
            this.random_destination_inside_capture_point_max_distance_from_center = point_to_capture.get_CaptureThePoint_Point_CircleCollider().radius * point_to_capture.transform.lossyScale.x + destination_max_distance_outside_capture_point_radius;

            // The first destination is requested right away, so the bot starts moving before the
            // coroutine's first tick.
            behaviour_set_new_random_destination_inside_capture_point_AND_reset_destination_reached_and_failed_state();

        }
        #endregion


        #region Start Behaviour State Logic

        public void Start_behaviour_state()
        {
            // A new enumerator is made on each call and the field holds the latest one, so
            // Stop_behaviour_state stops the tick that is currently waiting.
            coroutine_BehaviourState = Coroutine_BehaviourState();
            StartCoroutine(coroutine_BehaviourState);
        }

        public void Stop_behaviour_state()
        {
            StopCoroutine(coroutine_BehaviourState);
        }

        private IEnumerator Coroutine_BehaviourState()
        {

            // Arrival is checked before the flags are consumed; the capture arrival test uses
            // distance only, not the reached flag.
            check_if_bot_has_reached_capture_point_for_the_first_time_after_starting_behavior();
            check_if_target_destination_has_been_reached();
            check_if_path_has_failed();

            check_if_bot_should_change_behaviour();

            set_random_time_between_behaviour_updates();
            yield return new WaitForSeconds(time_between_behaviour_updates);

            // Chains the next tick instead of looping; the current coroutine ends right after this
            // call.
            Start_behaviour_state();

        }

        #endregion


        #region Behaviour Logic 

        // ----- Check if destination has been reached and if new one should be set -----
        private void check_if_target_destination_has_been_reached()
        {
            if (has_target_destination_has_been_reached == false)
                return;

            // Set new destination
            behaviour_set_new_random_destination_inside_capture_point_AND_reset_destination_reached_and_failed_state();

        }
        private void check_if_path_has_failed()
        {
            if (has_path_failed == false)
                return;

            behaviour_set_new_random_destination_inside_capture_point_AND_reset_destination_reached_and_failed_state();
        }

        // ----- Check if bot should change state -----
        private void check_if_bot_should_change_behaviour()
        {
            // Example: the point is owned by team 2, the bot is on team 1, and there are 3
            // friendly against 1 enemy on the point. The bot returns here without asking the
            // changer, so it stays on the point.
            if (point_to_capture.getSyncVar_pointCapturedByTeamNumber() != bot_Entity_Drone.Get_Team_Number() 
                && point_to_capture.Get_is_there_more_friendly_players_on_point_than_enemies(bot_Entity_Drone.Get_Team_Number())) 
            {
                // SAFETY CHECK PREVENT CONTROL POINT BEING UNCAPTURED AND THEN IMMEDIATELY RECAPTURED
                return;
            }

            bot_Entity_Drone.Get_Behaviour_State_Manager().Get_Bot_Entity_Drone_Behaviour_State_Changer().Check_if_bot_should_change_behaviour();
        }

        private void check_if_bot_has_reached_capture_point_for_the_first_time_after_starting_behavior()
        {
            if (has_bot_reached_capture_point_for_the_first_time_after_starting_behavior == true)
                return;

            // Reached capture point by getting close to center.
            if (Vector2.Distance(bot_Entity_Drone.Get_Ship().mainShipBody.engineFixture.transform.position, point_to_capture.transform.position) < this.random_destination_inside_capture_point_max_distance_from_center)
            {
                set_bot_reached_capture_point_for_the_first_time_after_starting_behavior();
            }

        }

        private void set_bot_reached_capture_point_for_the_first_time_after_starting_behavior()
        {
            Debug.Log("[Behavior_State_Capture_Capture_Point] set_bot_reached_capture_point_for_the_first_time_after_starting_behavior()");

            has_bot_reached_capture_point_for_the_first_time_after_starting_behavior = true;
            // Starts the on-point time limit from the capture-point range in the static bot
            // settings.
            bot_Entity_Drone.Get_Behaviour_State_Manager().Set_max_time_bot_should_be_doing_current_behavior(Static_Bot_Settings.max_time_bot_should_be_doing_behaviour_CAPTURE_POINT_time_on_point_MIN_MAX);
        }

        // ----- SO BOT CAN CHANGE BEHAVIOR INTERMIDIATLY ATFER TASK IS FINISHED -----
        public bool Get_has_behaviour_task_been_finished()
        {
            // Already captured point by this team
            if (point_to_capture.getSyncVar_pointCapturedByTeamNumber() == bot_Entity_Drone.Get_Team_Number())
            {
                return true;
            }
            else
                return false;
        }


        // ----- Patroling behaviour -----
        private void behaviour_set_new_random_destination_inside_capture_point_AND_reset_destination_reached_and_failed_state()
        {
            // Flags are cleared before the new path is requested, so a reached or failed callback
            // raised during that request survives to the next tick.
            set_has_target_destination_has_been_reached(false);
            set_has_path_failed(false);
            behaviour_set_new_random_destination_inside_capture_point();
        }

        private void behaviour_set_new_random_destination_inside_capture_point()
        {
            Vector2 target_point_to_capture = point_to_capture.transform.position;

            // Picks a non-blocked position within the computed radius of the point's centre; the
            // third argument is true here and false in the defend state.
            Vector2 random_destination_inside_point = GameMaster.GM.getGameManager().Get_Bot_Manager().Get_Bot_Pathfinder_Manager().Get_Bot_Pathfinder_Map_Destination_Blocker_Manager().Get_random_position_around_world_point_that_is_not_destination_blocked(target_point_to_capture, this.random_destination_inside_capture_point_max_distance_from_center, true);

            bot_Entity_Drone.Get_Bot_Entity_Drone_MovementManager().Set_Path_to_walkable_node_closest_to_position(random_destination_inside_point);
        }

        public void Do_when_target_destination_has_been_reached()
        {
            set_has_target_destination_has_been_reached(true);
        }

        public void Do_when_path_fails()
        {
            set_has_path_failed(true);
        }

        public void set_has_target_destination_has_been_reached(bool has_target_destination_has_been_reached)
        {
            this.has_target_destination_has_been_reached = has_target_destination_has_been_reached;
        }

        public void set_has_path_failed(bool has_path_failed)
        {
            this.has_path_failed = has_path_failed;
        }

        public string Get_Behavour_State_String()
        {
            // Shows the point's letter and the remaining behaviour time, for example "CAPTURING
            // POINT A (12.3)".
            return "CAPTURING POINT " + this.point_to_capture.getPoint_identificationLetter() + " (" + bot_Entity_Drone.Get_Behaviour_State_Manager().Get_time_remaining_bot_should_be_doing_current_behavior() + ")";
        }

        #endregion


        #region Helper Funcs 

        private void set_random_time_between_behaviour_updates()
        {
            // The float overload of Random.Range is inclusive of both ends, so values run from 0.2
            // to 0.5 seconds.
            time_between_behaviour_updates = UnityEngine.Random.Range(time_between_behaviour_updates_MIN_MAX.x, time_between_behaviour_updates_MIN_MAX.y);
        }

        #endregion
    }

}
