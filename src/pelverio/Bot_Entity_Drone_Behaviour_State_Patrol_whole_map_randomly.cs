/*
 * Sends a bot to random non-blocked points anywhere inside the map bounds. Destinations are picked
 * on coroutine ticks, not in setup: Set_values_before_starting marks the current destination as
 * reached, so the first tick chooses one. Each tick replaces the destination when the reached or
 * failed flag is set, asks the state changer whether to switch, waits 0.2 to 0.5 seconds and
 * starts itself again. Movement callbacks raise the flags and log each event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Mirror;

namespace pelverio
{
    public class Bot_Entity_Drone_Behaviour_State_Patrol_whole_map_randomly : MonoBehaviour, IBot_Behaviour_State
    {
        [SerializeField]
        private Bot_Entity_Drone bot_Entity_Drone;

        /// <summary>
        /// Replaced on every tick; it stays null until the first Start_behaviour_state call.
        /// </summary>
        private IEnumerator coroutine_behaviour;
        private Vector2 time_between_behaviour_updates_MIN_MAX = new Vector2(0.2f, 0.5f);
        private float time_between_behaviour_updates;

        /// <summary>
        /// Starts true, so even without setup the first tick requests a destination.
        /// </summary>
        private bool has_target_destination_has_been_reached = true;
        private bool has_path_failed = false;

        private void Awake()
        {
            set_random_time_between_behaviour_updates();
        }

        public void Set_values_before_starting()
        {
            // Raising the reached flag makes the first tick pick a destination rather than wait
            // for movement.
            this.Do_when_target_destination_has_been_reached();
        }

        #region Start Behaviour State Logic

        public void Start_behaviour_state()
        {
            coroutine_behaviour = Coroutine_BehaviourState();
            StartCoroutine(coroutine_behaviour);
        }

        public void Stop_behaviour_state()
        {
            // The null check lets a stop arrive before any start without passing null to
            // StopCoroutine.
            if (coroutine_behaviour != null)
            {
                StopCoroutine(coroutine_behaviour);
            }
        }

        private IEnumerator Coroutine_BehaviourState()
        {
            check_if_target_destination_has_been_reached();
            check_if_path_has_failed();

            check_if_bot_should_change_behaviour();

            set_random_time_between_behaviour_updates();
            yield return new WaitForSeconds(time_between_behaviour_updates);

            // Starts the next tick's coroutine; this one ends right after.
            Start_behaviour_state();

        }
        #endregion




        #region Behaviour Logic 


        // ----- Check if destination has been reached and if new one should be set -----
        private void check_if_target_destination_has_been_reached()
        {
            // On a tick where both flags are set, this step picks a destination and clears both
            // flags, so the failed check below does nothing.
            if (has_target_destination_has_been_reached == false) 
                return;

            // Set new destination
            behaviour_set_new_random_destination_AND_reset_destination_reached_and_failed_state();

        }
        private void check_if_path_has_failed()
        {
            if (has_path_failed == false)
                return;

            behaviour_set_new_random_destination_AND_reset_destination_reached_and_failed_state();
        }

        // ----- Check if bot should change state -----
        private void check_if_bot_should_change_behaviour()
        {
            bot_Entity_Drone.Get_Behaviour_State_Manager().Get_Bot_Entity_Drone_Behaviour_State_Changer().Check_if_bot_should_change_behaviour();
        }



        // ----- SO BOT CAN CHANGE BEHAVIOR INTERMIDIATLY ATFER TASK IS FINISHED -----
        public bool Get_has_behaviour_task_been_finished()
        {
            // Always false, so patrolling never ends on its own completion.
            return false;
        }


        // ----- Patroling behaviour -----
        private void behaviour_set_new_random_destination_AND_reset_destination_reached_and_failed_state()
        {
            // Flags are cleared before the path request, so a callback fired during that request
            // is kept for the next tick.
            set_has_target_destination_has_been_reached(false);
            set_has_path_failed(false);
            behaviour_set_new_random_destination();
        }

        private void behaviour_set_new_random_destination()
        {
            // Any non-blocked point in the map bounds can be chosen; the movement manager then
            // paths to the walkable node closest to it.
            Vector2 random_point_inside_map_bounds = GameMaster.GM.getGameManager().Get_Bot_Manager().Get_Bot_Pathfinder_Manager().Get_Bot_Pathfinder_Map_Destination_Blocker_Manager().Get_random_world_point_inside_map_bounds_that_is_not_destination_blocked();

            bot_Entity_Drone.Get_Bot_Entity_Drone_MovementManager().Set_Path_to_walkable_node_closest_to_position(random_point_inside_map_bounds);
        }

        public void Do_when_target_destination_has_been_reached()
        {
            Debug.Log("[Bot_Entity_Drone_Behaviour_State_Patrol_whole_map_randomly] Do_when_target_destination_has_been_reached()");
            set_has_target_destination_has_been_reached(true);
        }

        public void Do_when_path_fails()
        {
            Debug.Log("[Bot_Entity_Drone_Behaviour_State_Patrol_whole_map_randomly] Do_when_path_fails()");
            set_has_path_failed(true);
        }

        public string Get_Behavour_State_String()
        {
            return "PATROLLING MAP RANDOMLY (" + bot_Entity_Drone.Get_Behaviour_State_Manager().Get_time_remaining_bot_should_be_doing_current_behavior() + ")";
        }

        public void set_has_target_destination_has_been_reached(bool has_target_destination_has_been_reached)
        {
            this.has_target_destination_has_been_reached = has_target_destination_has_been_reached;
        }

        public void set_has_path_failed(bool has_path_failed)
        {
            this.has_path_failed = has_path_failed;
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
