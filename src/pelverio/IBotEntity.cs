/*
 * A bot exposes this to a team task manager. It reports whether it wants a new task and accepts
 * behaviour states, each flagged with whether the manager set it. It also returns its current task
 * and its difficulty setting.
 */
namespace pelverio
{
    public interface IBotEntity
    {
        bool Get_is_requesting_new_task_from_Team_Task_Manager();

        void Set_new_bot_behaviour_state_Idle(bool is_behaviour_set_by_Team_Task_Manager);
        void Set_new_bot_behaviour_state_Patrol_whole_map_randomly(bool is_behaviour_set_by_Team_Task_Manager);
        /// <summary>
        /// The capture and defend states receive both the target point and the Bot_Task that
        /// assigned it.
        /// </summary>
        void Set_new_bot_behaviour_state_Capture_Capture_Point(bool is_behaviour_set_by_Team_Task_Manager,
            CaptureThePoint_Point point_to_capture, Bot_Task bot_team_task);
        void Set_new_bot_behaviour_state_Defend_Capture_Point(bool is_behaviour_set_by_Team_Task_Manager,
            CaptureThePoint_Point point_to_capture, Bot_Task bot_team_task);

        /// <summary>
        /// The result can be null, so callers must check it before use.
        /// </summary>
        Bot_Task Get_currently_doing_bot_team_task_CAN_BE_NULL();
        ENUM_Bot_Difficulty_Setting Get_Bot_Difficulty_Setting();
    }
}
