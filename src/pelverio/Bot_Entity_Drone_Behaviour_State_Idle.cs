/*
 * Holds a bot in place with no destination of its own. Each coroutine tick only asks the state
 * changer whether to switch behaviour, then waits a random 0.2 to 0.5 seconds and restarts itself.
 * The task never reports itself as finished, so leaving this state depends on the changer and the
 * behaviour time limit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Mirror;

namespace pelverio
{
    public class Bot_Entity_Drone_Behaviour_State_Idle : MonoBehaviour, IBot_Behaviour_State
    {
        [SerializeField]
        private Bot_Entity_Drone bot_Entity_Drone;

        private IEnumerator coroutine_BehaviourState;
        /// <summary>
        /// The range for the random wait between ticks, in seconds.
        /// </summary>
        private Vector2 time_between_behaviour_updates_MIN_MAX = new Vector2(0.2f, 0.5f);
        private float time_between_behaviour_updates;

        private float radius_of_idle_position;


        #region BEFORE STMARTING BEHAVIOUR SETTNIGS 
        private void Awake()
        {
            set_random_time_between_behaviour_updates();
        }

        public void Set_values_before_starting()
        {
            this.Do_when_target_destination_has_been_reached();
        }
        #endregion

        #region Start Behaviour State Logic

        public void Start_behaviour_state()
        {
            coroutine_BehaviourState = Coroutine_BehaviourState();
            // Keeps the latest enumerator in the field, so Stop_behaviour_state stops the tick
            // currently waiting.
            StartCoroutine(coroutine_BehaviourState);
        }

        public void Stop_behaviour_state()
        {
            StopCoroutine(coroutine_BehaviourState);
        }

        private IEnumerator Coroutine_BehaviourState()
        {

            check_if_target_destination_has_been_reached();
            check_if_path_has_failed();

            // This is the only effective step in the tick: it lets the changer move the bot to
            // another state.
            check_if_bot_should_change_behaviour();

            set_random_time_between_behaviour_updates();
            yield return new WaitForSeconds(time_between_behaviour_updates);

            // Queues the next tick; the current coroutine finishes after this call.
            Start_behaviour_state();

        }
        #endregion




        #region Behaviour Logic 

        // ----- Check if destination has been reached and if new one should be set -----
        private void check_if_target_destination_has_been_reached()
        {

        }

        private void check_if_path_has_failed()
        {

        }


        // ----- Check if bot should change state -----

        private void check_if_bot_should_change_behaviour()
        {
            bot_Entity_Drone.Get_Behaviour_State_Manager().Get_Bot_Entity_Drone_Behaviour_State_Changer().Check_if_bot_should_change_behaviour();
        }


        // ----- SO BOT CAN CHANGE BEHAVIOR INTERMIDIATLY ATFER TASK IS FINISHED -----
        public bool Get_has_behaviour_task_been_finished()
        {
            // Always false; idle has no task to complete.
            return false;
        }



        public void Do_when_target_destination_has_been_reached()
        {

        }

        public void Do_when_path_fails()
        {

        }

        public string Get_Behavour_State_String()
        {
            // Displays "IDLE" followed by the remaining behaviour time, for example "IDLE (4.2)".
            return "IDLE (" + bot_Entity_Drone.Get_Behaviour_State_Manager().Get_time_remaining_bot_should_be_doing_current_behavior() + ")";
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
