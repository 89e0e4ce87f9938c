/*
 * Holds one drone bot's current behaviour state and switches between five state components, timing
 * how long each one should run. Each public Set_new_... method first hands its state component any
 * target it needs, then calls Set_new_bot_behaviour_state, which stops the old state, draws a
 * random run time and starts the new one. Last, it records the team task, and a null task removes
 * the bot from all team tasks. The changer polls the getters here to decide when time is up, and
 * it raises the request flag that Set_behaviour_state_was_set_by_Team_Task_Manager later clears.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace pelverio
{
    /// <summary>
    /// The changer and the five state components are inspector references, and none is looked up in
    /// code, so each state reached at runtime needs its component assigned.
    /// </summary>
    public class Bot_Entity_Drone_Behaviour_State_Manager : MonoBehaviour
    {
        [SerializeField] private Bot_Entity_Drone bot_Entity_Drone;

        /// <summary>
        /// The changer reads this manager's getters and calls its setters; other code reaches the
        /// changer through Get_Bot_Entity_Drone_Behaviour_State_Changer.
        /// </summary>
        [SerializeField] private Bot_Entity_Drone_Behaviour_State_Changer behaviour_State_Changer;

        [Header("Behaviour states")]
        [SerializeField] private Bot_Entity_Drone_Behaviour_State_Idle behaviour_State_Idle;
        [SerializeField] private Bot_Entity_Drone_Behaviour_State_Patrol_whole_map_randomly behaviour_State_Patrol_whole_map_randomly;
        [SerializeField] private Bot_Entity_Drone_Behaviour_State_Capture_Capture_Point behaviour_State_Capture_Capture_Point;
        [SerializeField] private Bot_Entity_Drone_Behaviour_State_Defend_Capture_Point behaviour_State_Defend_Capture_Point;
        [SerializeField] private Bot_Entity_Drone_Behaviour_State_Hunt_and_Attack_Player behaviour_State_Hunt_and_Attack_Player;

        [Header("Other")]
        //How long bot has been in current behaviour state
        //This prevents bots changing behaviours in the middle
        private float time_last_behaviour_state_was_set;
        //Currently executing behavior
        private Bot_Task currently_doing_bot_team_task_CAN_BE_NULL; //readonly (must be set with Set_currently_doing_bot_team_task_CAN_BE_NULL)
        /// <summary>
        /// Starts at 0 and is written only in Set_behaviour_state_was_set_by_Team_Task_Manager, so
        /// until that runs the elapsed time equals Time.time. For example, at Time.time 120 with no
        /// team assignment yet, 120 exceeds the 100 s limit and the changer forces a request.
        /// </summary>
        private float time_last_behaviour_state_was_set_by_Team_Task_Manager;
        /// <summary>
        /// Written in Set_new_bot_behaviour_state before the branch that picks the matching state
        /// object, so the enum and the object describe the same state.
        /// </summary>
        private ENUM_Bot_Behaviour_State_Type current_ENUM_Bot_Behaviour_State;
        /// <summary>
        /// Null until the first state is set, which is why Stop_current_behaviour_state checks it.
        /// The changer calls Get_has_behaviour_task_been_finished on it without a check, so a state
        /// must be set before the changer first polls.
        /// </summary>
        private IBot_Behaviour_State current_IBot_Behaviour_State;
        //Time bot should maintain this behaviour state, following up to max time with some randomness
        private float max_time_bot_should_be_doing_current_behaviour;
        /// <summary>
        /// The changer raises this when it decides to ask the team task manager. While it is true,
        /// the changer's check returns at once, so the bot keeps its current state until
        /// Set_behaviour_state_was_set_by_Team_Task_Manager clears it.
        /// </summary>
        private bool is_requesting_new_task_from_Team_Task_Manager = false;

        /// <summary>
        /// In seconds. Once the time since the last team-assigned state exceeds this, the changer
        /// requests a task outright instead of rolling the random likelihood.
        /// </summary>
        private float max_time_between_requesting_task_from_team_task_manager = 100f;
        /// <summary>
        /// Applied only when the current team task has critical priority; a drawn run time of 30 s
        /// becomes 60 s before the changer will switch.
        /// </summary>
        private float max_time_bot_should_be_doing_current_behaviour_Multiplier_if_task_is_critical_priority = 2f;
        /// <summary>
        /// True only while the most recent state set was the random patrol, and the changer then
        /// weights patrol with its repeated-behaviour weight.
        /// </summary>
        private bool has_bot_just_roamed_map_randomly = false;

        //Set Max time bot should be doing current behavior
        //USES STATIC_BOT_SETTINGS
        public void Set_max_time_bot_should_be_doing_current_behavior(ENUM_Bot_Behaviour_State_Type behaviour_State)
        {
            Debug.Log("[Drone_Behaviour_State_Manager] Set_max_time_bot_should_be_doing_current_behavior() " + behaviour_State.ToString());
            // The state type selects a min/max pair from Static_Bot_Settings, and the Vector2
            // overload draws the actual time from it.
            Set_max_time_bot_should_be_doing_current_behavior(Static_Bot_Settings.Get_max_time_bot_should_be_doing_behaviour_MIN_MAX(behaviour_State));
        }
        //USES particular max time bot should be doing (including randomness)
        public void Set_max_time_bot_should_be_doing_current_behavior(Vector2 max_time_bot_should_be_doing_current_behavior_MIN_MAX)
        {
            //Update time behavior was last set
            time_last_behaviour_state_was_set = Time.time;
            //Set Bot behavior time using min max settings in Static_Bot_Settings
            max_time_bot_should_be_doing_current_behaviour = Random.Range(
                max_time_bot_should_be_doing_current_behavior_MIN_MAX.x,
                max_time_bot_should_be_doing_current_behavior_MIN_MAX.y
                );

            // This overload also resets time_last_behaviour_state_was_set, so calling either
            // overload restarts the clock, not only a full state change. For example, a pair (20,
            // 40) may yield 27.3 s, and the changer's time check passes once more than 27.3 s have
            // elapsed.
            Debug.Log($"[Drone_Behaviour_State_Manager] max_time_bot_should_be_doing_current_behaviour() {max_time_bot_should_be_doing_current_behaviour}");
        }



        //Set new behavior
        private void Set_new_bot_behaviour_state(ENUM_Bot_Behaviour_State_Type behaviour_State)
        {
            //Stop current behaviour state
            Stop_current_behaviour_state();

            //Set has_bot_just_roamed_random to false, to be set to true if selected by Set_new_behavior state()
            has_bot_just_roamed_map_randomly = false;

            //Set max time bot should be doing this new behavior
            Set_max_time_bot_should_be_doing_current_behavior(behaviour_State);

            //Set new behavior state
            current_ENUM_Bot_Behaviour_State = behaviour_State;
            // Each state type has its own branch, which sets that state object as current and
            // starts it.
            if (behaviour_State == ENUM_Bot_Behaviour_State_Type.Idle)
            {
                current_IBot_Behaviour_State = behaviour_State_Idle;
                behaviour_State_Idle.Start_behaviour_state();
            } else if (behaviour_State == ENUM_Bot_Behaviour_State_Type.Patrol_whole_map_randomly)
            {
                current_IBot_Behaviour_State = behaviour_State_Patrol_whole_map_randomly;
                behaviour_State_Patrol_whole_map_randomly.Start_behaviour_state();

                // Set after the reset at the top of this method, so it reflects only this switch;
                // every other branch leaves it false.
                has_bot_just_roamed_map_randomly = true;
            }
            else if (behaviour_State == ENUM_Bot_Behaviour_State_Type.Capture_point)
            {
                current_IBot_Behaviour_State = behaviour_State_Capture_Capture_Point;
                behaviour_State_Capture_Capture_Point.Start_behaviour_state();
            }
            else if (behaviour_State == ENUM_Bot_Behaviour_State_Type.Defend_point)
            {
                current_IBot_Behaviour_State = behaviour_State_Defend_Capture_Point;
                behaviour_State_Defend_Capture_Point.Start_behaviour_state();
            }
            else if (behaviour_State == ENUM_Bot_Behaviour_State_Type.Hunt_and_attack_specific_enemy)
            {
                current_IBot_Behaviour_State = behaviour_State_Hunt_and_Attack_Player;
                behaviour_State_Hunt_and_Attack_Player.Start_behaviour_state();
            }

            // The log reaches the player id through the drone's ship, so bot_Entity_Drone and its
            // ship must be present whenever a state is set.
            Debug.Log($"[Set_new_bot_behaviour_state] bot_id: {bot_Entity_Drone.Get_Ship().player.getSyncVar_playerID()}, behaviour: {current_IBot_Behaviour_State.Get_Behavour_State_String()}");
        }

        /// <summary>
        /// Idle and patrol always pass a null task, so choosing either drops the bot from every
        /// team task.
        /// </summary>
        public void Set_new_bot_behaviour_state_Idle()
        {
            Set_new_bot_behaviour_state(ENUM_Bot_Behaviour_State_Type.Idle);
            Set_currently_doing_bot_team_task_CAN_BE_NULL(null);
        }

        public void Set_new_bot_behaviour_state_Patrol_whole_map_randomly()
        {
            Set_new_bot_behaviour_state(ENUM_Bot_Behaviour_State_Type.Patrol_whole_map_randomly);
            Set_currently_doing_bot_team_task_CAN_BE_NULL(null);

        }

        /// <summary>
        /// Set_values_before_starting runs before the switch so the target is in place when
        /// Start_behaviour_state is called. The task is recorded last, after the new state is
        /// already running.
        /// </summary>
        public void Set_new_bot_behaviour_state_Capture_Capture_Point(
            CaptureThePoint_Point point_to_capture, Bot_Task bot_team_task)
        {
            //Set up initial conditions of behaviour state like point_to_capture
            behaviour_State_Capture_Capture_Point.Set_values_before_starting(point_to_capture);
            //Finish setting behaviour state
            Set_new_bot_behaviour_state(ENUM_Bot_Behaviour_State_Type.Capture_point);
            Set_currently_doing_bot_team_task_CAN_BE_NULL(bot_team_task);
        }

        /// <summary>
        /// Uses the same order as capture. The changer passes a null task here, so a self-chosen
        /// defend also releases the bot from team tasks.
        /// </summary>
        public void Set_new_bot_behaviour_state_Defend_Capture_Point(
            CaptureThePoint_Point point_to_defend, Bot_Task bot_team_task)
        {
            //Set up initial conditions of behaviour state like point_to_capture
            behaviour_State_Defend_Capture_Point.Set_values_before_starting(point_to_defend);
            //Finish setting behaviour state
            Set_new_bot_behaviour_state(ENUM_Bot_Behaviour_State_Type.Defend_point);
            Set_currently_doing_bot_team_task_CAN_BE_NULL(bot_team_task);
        }

        /// <summary>
        /// The target goes to the hunt state before it starts; a null task removes the bot from
        /// team tasks as with the other states.
        /// </summary>
        public void Set_new_Bot_Behaviour_State_Hunt_and_Attack_Player(ShipBody shipBody, Bot_Task bot_team_task)
        {
            //Set up initial conditions of behaviour state like point_to_capture
            behaviour_State_Hunt_and_Attack_Player.Set_values_before_starting(shipBody);
            //Finish setting behaviour state
            Set_new_bot_behaviour_state(ENUM_Bot_Behaviour_State_Type.Hunt_and_attack_specific_enemy);
            Set_currently_doing_bot_team_task_CAN_BE_NULL(bot_team_task);
        }

        /// <summary>
        /// A non-null task is stored without touching the task assigner. Only null triggers
        /// removal, so a team-assigned switch keeps the bot in its task.
        /// </summary>
        private void Set_currently_doing_bot_team_task_CAN_BE_NULL(Bot_Task bot_team_task)
        {
            currently_doing_bot_team_task_CAN_BE_NULL = bot_team_task;
            //if task returns null (changing behaviour outside of task), remove bot from any other tasks
            if (currently_doing_bot_team_task_CAN_BE_NULL == null)
            {
                // The assigner is reached fresh through the bot's team number, so GameMaster, the
                // game manager and that team's manager must exist whenever a state is set with a
                // null task.
                GameMaster.GM.getGameManager().Get_Bot_Manager().Get_Bot_Team_Manager(bot_Entity_Drone.Get_Team_Number()).Get_Bot_Team_Task_Manager().Get_bot_Task_Assigner().remove_Bot_from_all_Tasks(bot_Entity_Drone);
            }
        }

        private void Stop_current_behaviour_state()
        {
            // Skips the stop on the first switch, when no state has run yet.
            if (current_IBot_Behaviour_State != null)
            {
                current_IBot_Behaviour_State.Stop_behaviour_state();
            }
        }

        public void Set_Request_new_task_from_Team_Task_Manager(bool is_request_new_task_from_Team_Task_Manager)
        {
            // The changer passes true, and Set_behaviour_state_was_set_by_Team_Task_Manager passes
            // false.
            this.is_requesting_new_task_from_Team_Task_Manager = is_request_new_task_from_Team_Task_Manager;
        }

        //====Getters===
        public float Get_time_last_behaviour_state_was_set() { return time_last_behaviour_state_was_set; }
        public IBot_Behaviour_State Get_current_IBot_Behaviour_State() { return current_IBot_Behaviour_State; }
        public ENUM_Bot_Behaviour_State_Type Get_current_ENUM_Bot_Behaviour_State() { return current_ENUM_Bot_Behaviour_State; }
        public Bot_Entity_Drone_Behaviour_State_Hunt_and_Attack_Player Get_Bot_Entity_Drone_Behaviour_State_Hunt_and_Attack_Player() { return behaviour_State_Hunt_and_Attack_Player; }
        public Bot_Entity_Drone_Behaviour_State_Changer Get_Bot_Entity_Drone_Behaviour_State_Changer() { return behaviour_State_Changer; }
        public bool Get_is_requesting_new_task_from_Team_Task_Manager() { return is_requesting_new_task_from_Team_Task_Manager; }
        /// <summary>
        /// Stamps the team-assignment time and clears the request flag together. The changer
        /// resumes its checks, and the 100 s countdown to the next forced request restarts.
        /// </summary>
        public void Set_behaviour_state_was_set_by_Team_Task_Manager() { time_last_behaviour_state_was_set_by_Team_Task_Manager = Time.time; Set_Request_new_task_from_Team_Task_Manager(false); }
        public Bot_Task Get_currently_doing_bot_team_task_CAN_BE_NULL() { return currently_doing_bot_team_task_CAN_BE_NULL; }
        /// <summary>
        /// Seconds since the last switch or run-time reset. The changer compares this with the max
        /// time, multiplied for critical tasks.
        /// </summary>
        public float Get_time_since_last_behaviour_state_was_set() { return Time.time - time_last_behaviour_state_was_set; }
        public float Get_time_since_last_behaviour_state_was_set_by_Team_Task_Manager() { return Time.time - time_last_behaviour_state_was_set_by_Team_Task_Manager; }
        public float Get_max_time_bot_should_be_doing_current_behaviour() { return max_time_bot_should_be_doing_current_behaviour; }
        /// <summary>
        /// The cast truncates toward zero. With a max of 30 and 12.7 s elapsed, 17.3 is returned as
        /// 17. After expiry the value turns negative: 30 - 31.6 gives -1.
        /// </summary>
        public int Get_time_remaining_bot_should_be_doing_current_behavior() { return (int)(Get_max_time_bot_should_be_doing_current_behaviour() - Get_time_since_last_behaviour_state_was_set()); }
        public float Get_max_time_bot_should_be_doing_current_behaviour_Multiplier_if_task_is_critical_priority() { return max_time_bot_should_be_doing_current_behaviour_Multiplier_if_task_is_critical_priority; }
        public float Get_max_time_between_requesting_task_from_team_task_manager() { return max_time_between_requesting_task_from_team_task_manager; }

        /// <summary>
        /// Read by the changer while it builds its weighted behaviour list.
        /// </summary>
        public bool Get_has_bot_just_roamed_map_randomly() { return has_bot_just_roamed_map_randomly; }
    }
}
