/*
 * Keeps a bot assigned to hunt one enemy ship body. Set_values_before_starting stores the target
 * and resets the fired flag. Each coroutine tick only asks the state changer whether to switch,
 * then waits 0.2 to 0.5 seconds and restarts itself; this state issues no paths of its own. The
 * first report that the bot could fire at the target sets how long the attack should last. The
 * task counts as finished once the target, or its engine fixture, is missing or destroyed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Mirror;

namespace pelverio
{
    public class Bot_Entity_Drone_Behaviour_State_Hunt_and_Attack_Player : MonoBehaviour, IBot_Behaviour_State
    {
        [SerializeField]
        private Bot_Entity_Drone bot_Entity_Drone;

        private IEnumerator coroutine_BehaviourState;
        private Vector2 time_between_behaviour_updates_MIN_MAX = new Vector2(0.2f, 0.5f);
        private float time_between_behaviour_updates;


        private bool has_target_destination_has_been_reached = true;
        private bool has_path_failed = false;

        private ShipBody shipBody_to_hunt_and_attack;
        /// <summary>
        /// Reset for each new target, and switched on once by
        /// Set_bot_has_been_able_to_fire_at_target_player.
        /// </summary>
        private bool has_bot_been_able_to_fire_at_target_player_after_behavior_started;


        public void Set_values_before_starting(ShipBody shipBody)
        {
            this.shipBody_to_hunt_and_attack = shipBody;

            has_bot_been_able_to_fire_at_target_player_after_behavior_started = false;
        }

        #region Start Behaviour State Logic

        public void Start_behaviour_state()
        {
            // A fresh enumerator is made per tick and stored, so a stop reaches the waiting one.
            coroutine_BehaviourState = Coroutine_BehaviourState();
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

            check_if_bot_should_change_behaviour();

            set_random_time_between_behaviour_updates();
            yield return new WaitForSeconds(time_between_behaviour_updates);

            // Schedules the next tick and lets this coroutine end.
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

        public void Set_bot_has_been_able_to_fire_at_target_player()
        {
            // Later calls return here, so the attack timer starts only from the first successful
            // firing chance.
            if (has_bot_been_able_to_fire_at_target_player_after_behavior_started == true)
                return;

            Debug.Log("[Behavior_State_Hunt_and_Attack_Player] has_bot_been_able_to_fire_at_target_player_after_behavior_started = true");
            has_bot_been_able_to_fire_at_target_player_after_behavior_started = true;

            // Uses the hunt-and-attack time range from the static bot settings.
            bot_Entity_Drone.Get_Behaviour_State_Manager().Set_max_time_bot_should_be_doing_current_behavior(Static_Bot_Settings.max_time_bot_should_be_doing_behaviour_HUNT_AND_ATTACK_PLAYER_attacking_player_MIN_MAX);
        }


        // ----- SO BOT CAN CHANGE BEHAVIOR INTERMIDIATLY ATFER TASK IS FINISHED -----
        public bool Get_has_behaviour_task_been_finished()
        {
            // Engine is dead or player has left the game
            if (shipBody_to_hunt_and_attack == null ||
                shipBody_to_hunt_and_attack.isDestroyed ||
                shipBody_to_hunt_and_attack.engineFixture == null ||
                shipBody_to_hunt_and_attack.engineFixture.isDestroyed)
            {
                return true;
            }
            else
                return false;
        }

        public void Do_when_path_fails()
        {

        }

        public void Do_when_target_destination_has_been_reached()
        {

        }

        public string Get_Behavour_State_String()
        {
            // Builds the label from the target's player name and the remaining behaviour time.
            return "ATTACKING PLAYER " + this.shipBody_to_hunt_and_attack.ship.player.get_playerName() + " (" + bot_Entity_Drone.Get_Behaviour_State_Manager().Get_time_remaining_bot_should_be_doing_current_behavior() + ")";
        }

        public ShipBody Get_ShipBody_to_hunt_and_attack()
        {
            return this.shipBody_to_hunt_and_attack;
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
