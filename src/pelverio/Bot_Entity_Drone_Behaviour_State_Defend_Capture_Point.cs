/*
 * Keeps a bot moving between random non-blocked spots in a ring up to 50 units beyond a capture
 * point's edge, so it guards the point. Set_values_before_starting stores the point, computes the
 * radius and issues the first path. Each coroutine tick checks first arrival, replaces the
 * destination when a movement callback has flagged it as reached or failed, asks the state changer
 * whether to switch, waits 0.2 to 0.5 seconds and restarts itself. Arrival counts either when the
 * bot comes near the centre or when it reaches its first destination, and either one sets the stay
 * timer. The task never reports itself as finished.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Mirror;

namespace pelverio
{
    public class Bot_Entity_Drone_Behaviour_State_Defend_Capture_Point : MonoBehaviour, IBot_Behaviour_State
    {
        [SerializeField]
        private Bot_Entity_Drone bot_Entity_Drone;

        private IEnumerator coroutine_BehaviourState;
        /// <summary>
        /// The wait between ticks is drawn from 0.2 to 0.5 seconds.
        /// </summary>
        private Vector2 time_between_behaviour_updates_MIN_MAX = new Vector2(0.2f, 0.5f);
        private float time_between_behaviour_updates;

        /// <summary>
        /// Set by the movement callbacks; the next tick reads these flags, then clears them and
        /// picks a new destination.
        /// </summary>
        private bool has_target_destination_has_been_reached;
        private bool has_path_failed;

        private CaptureThePoint_Point point_to_defend;
        /// <summary>
        /// Reset per assignment; it keeps the stay timer from being set more than once.
        /// </summary>
        private bool has_bot_reached_capture_point_for_the_first_time_after_starting_behavior;

        /// <summary>
        /// Extends the destination radius past the point's edge so the bot can patrol around the
        /// point and not only inside it.
        /// </summary>
        private float destination_max_distance_outside_capture_point_radius = 50f;
        private float random_destination_inside_capture_point_max_distance_from_center;



        #region Before starting behaviour 

        private void Awake()
        {
            set_random_time_between_behaviour_updates();
        }

        public void Set_values_before_starting(CaptureThePoint_Point point_to_defend)
        {
            this.point_to_defend = point_to_defend;
            this.has_bot_reached_capture_point_for_the_first_time_after_starting_behavior = false;


            //Setting this.random_destination_inside_capture_point_max_distance_from_center
            this.random_destination_inside_capture_point_max_distance_from_center = point_to_defend.get_CaptureThePoint_Point_CircleCollider().radius * point_to_defend.transform.lossyScale.x + destination_max_distance_outside_capture_point_radius;

            // The first destination is issued immediately, so the bot moves before the first tick
            // runs.
            behaviour_set_new_random_destination_around_capture_point_AND_reset_destination_reached_and_failed_state();

        }
        #endregion


        #region Start Behaviour State Logic

        public void Start_behaviour_state()
        {
            // The field is replaced on every tick, so Stop_behaviour_state always targets the
            // current coroutine.
            coroutine_BehaviourState = Coroutine_BehaviourState();
            StartCoroutine(coroutine_BehaviourState);
        }

        public void Stop_behaviour_state()
        {
            StopCoroutine(coroutine_BehaviourState);
        }

        private IEnumerator Coroutine_BehaviourState()
        {

            // This runs before the reached flag is consumed, so the flag is still true when the
            // arrival check below reads it.
            check_if_bot_has_reached_capture_point_for_the_first_time_after_starting_behavior();
            check_if_target_destination_has_been_reached();
            check_if_path_has_failed();

            check_if_bot_should_change_behaviour();

            set_random_time_between_behaviour_updates();
            yield return new WaitForSeconds(time_between_behaviour_updates);

            // Starts a fresh coroutine for the next tick; the current one then ends.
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
            behaviour_set_new_random_destination_around_capture_point_AND_reset_destination_reached_and_failed_state();

        }

        private void check_if_path_has_failed()
        {
            if (has_path_failed == false)
                return;

            behaviour_set_new_random_destination_around_capture_point_AND_reset_destination_reached_and_failed_state();
        }

        // ----- Check if bot should change state -----
        private void check_if_bot_should_change_behaviour()
        {
            // Unlike the capture state, there is no ownership guard here, so the changer is
            // consulted on every tick.
            bot_Entity_Drone.Get_Behaviour_State_Manager().Get_Bot_Entity_Drone_Behaviour_State_Changer().Check_if_bot_should_change_behaviour();
        }


        private void check_if_bot_has_reached_capture_point_for_the_first_time_after_starting_behavior()
        {
            if (has_bot_reached_capture_point_for_the_first_time_after_starting_behavior == true)
                return;

            // Reached capture point by getting close to center.
            if (Vector2.Distance(bot_Entity_Drone.Get_Ship().mainShipBody.engineFixture.transform.position, point_to_defend.transform.position) < this.random_destination_inside_capture_point_max_distance_from_center)
            {
                set_bot_reached_capture_point_for_the_first_time_after_starting_behavior();
            }

            // Reached capture point by reaching the target destination, only for defending and not for capturing.
            if (has_target_destination_has_been_reached)
            {
                set_bot_reached_capture_point_for_the_first_time_after_starting_behavior();
            }
        }

        private void set_bot_reached_capture_point_for_the_first_time_after_starting_behavior()
        {
            Debug.Log("[Behavior_State_Defend_Capture_Point] set_bot_reached_capture_point_for_the_first_time_after_starting_behavior()");

            has_bot_reached_capture_point_for_the_first_time_after_starting_behavior = true;
            // Uses the defend-point time range from the static bot settings.
            bot_Entity_Drone.Get_Behaviour_State_Manager().Set_max_time_bot_should_be_doing_current_behavior(Static_Bot_Settings.max_time_bot_should_be_doing_behaviour_DEFEND_POINT_time_on_point_MIN_MAX);
        }

        // ----- SO BOT CAN CHANGE BEHAVIOR INTERMIDIATLY ATFER TASK IS FINISHED -----
        public bool Get_has_behaviour_task_been_finished()
        {
            // Always false, so defending never ends early on completion of its task.
            return false;
        }


        // ----- Patroling behaviour -----
        private void behaviour_set_new_random_destination_around_capture_point_AND_reset_destination_reached_and_failed_state()
        {
            set_has_target_destination_has_been_reached(false);
            set_has_path_failed(false);
            behaviour_set_new_random_destination_around_capture_point();
        }

        private void behaviour_set_new_random_destination_around_capture_point()
        {
            // The centre comes from the point's transform, the same point used in the distance
            // check.
            Vector2 target_point_to_defend = point_to_defend.transform.position;

            // Passes false as the third argument, unlike the capture state's true.
            Vector2 random_destination_around_point = GameMaster.GM.getGameManager().Get_Bot_Manager().Get_Bot_Pathfinder_Manager().Get_Bot_Pathfinder_Map_Destination_Blocker_Manager().Get_random_position_around_world_point_that_is_not_destination_blocked(target_point_to_defend, this.random_destination_inside_capture_point_max_distance_from_center, false);

            bot_Entity_Drone.Get_Bot_Entity_Drone_MovementManager().Set_Path_to_walkable_node_closest_to_position(random_destination_around_point);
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
            // Shows the point letter and the remaining behaviour time.
            return "DEFENDING POINT " + this.point_to_defend.getPoint_identificationLetter() + " (" + bot_Entity_Drone.Get_Behaviour_State_Manager().Get_time_remaining_bot_should_be_doing_current_behavior() + ")";
        }
        #endregion


        #region Helper Funcs 

        private void set_random_time_between_behaviour_updates()
        {
            time_between_behaviour_updates = UnityEngine.Random.Range(time_between_behaviour_updates_MIN_MAX.x, time_between_behaviour_updates_MIN_MAX.y);
        }

        #endregion
    }


}
