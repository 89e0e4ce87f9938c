using UnityEngine;

namespace pelverio
{
    /// <summary>
    /// Server-side manager of one team's bots (Bot_Manager holds one per team): every half second it
    /// brings the team's tasks up to date and hands tasks to the team's bots.
    /// </summary>
    public class Bot_Team_Manager : MonoBehaviour
    {
        /// <summary>
        /// The set the team's drones add themselves to when they start playing; its Team_Number is
        /// this manager's team.
        /// </summary>
        [SerializeField] private IBotEntity_RuntimeSet_SO iBotEntity_Team_RuntimeSet_SO;

        private Bot_Team_Task_Manager bot_Team_Task_Manager;

        private float time_between_team_task_updates = 0.5f;
        private float time_elapsed_since_last_team_task_update = 0f;

        private void Awake()
        {
            bot_Team_Task_Manager = new Bot_Team_Task_Manager(this);
        }

        private void Update()
        {
            time_elapsed_since_last_team_task_update += Time.deltaTime;
            if (time_elapsed_since_last_team_task_update < time_between_team_task_updates) return;
            time_elapsed_since_last_team_task_update = 0f;

            bot_Team_Task_Manager.Update_team_tasks();
            bot_Team_Task_Manager.Assign_tasks_to_bots(iBotEntity_Team_RuntimeSet_SO.Items);
        }

        public short Get_Team_Number()
        {
            return (short)iBotEntity_Team_RuntimeSet_SO.Team_Number;
        }

        public Bot_Team_Task_Manager Get_Bot_Team_Task_Manager()
        {
            return bot_Team_Task_Manager;
        }
    }
}
