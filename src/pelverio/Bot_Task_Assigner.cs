using System.Collections.Generic;
using UnityEngine;

namespace pelverio
{
    /// <summary>
    /// Hands a team's tasks to its bots: a bot gets one task at a time, picked at random with the
    /// weights its difficulty gives each task priority.
    /// </summary>
    public class Bot_Task_Assigner
    {
        private List<Bot_Task> list_bot_Tasks;

        public Bot_Task_Assigner(List<Bot_Task> list_bot_Tasks)
        {
            this.list_bot_Tasks = list_bot_Tasks;
        }

        /// <summary>
        /// For example a Normal bot weighs a critical task 40 and a low one 9, so with one of each
        /// it takes the critical task 40 times in 49. Ignored tasks weigh nothing; with no task to
        /// take, the bot patrols the map.
        /// </summary>
        public void Assign_new_task_to_bot(IBotEntity bot)
        {
            Bot_Difficulty_Settings bot_Difficulty_Settings = Static_Bot_Settings.Get_Bot_Difficulty_Settings(bot.Get_Bot_Difficulty_Setting());

            int total_weight = 0;
            for (int i = 0; i < list_bot_Tasks.Count; i++)
            {
                total_weight += Get_task_weight(list_bot_Tasks[i], bot_Difficulty_Settings);
            }

            if (total_weight <= 0)
            {
                bot.Set_new_bot_behaviour_state_Patrol_whole_map_randomly(true);
                return;
            }

            float random_value = Random.Range(0f, total_weight);
            float cumulative_weight = 0f;
            Bot_Task chosen_task = null;
            for (int i = 0; i < list_bot_Tasks.Count; i++)
            {
                int task_weight = Get_task_weight(list_bot_Tasks[i], bot_Difficulty_Settings);
                if (task_weight <= 0) continue;

                chosen_task = list_bot_Tasks[i];
                cumulative_weight += task_weight;
                if (random_value < cumulative_weight) break;
            }

            Assign_task_to_bot(bot, chosen_task);
        }

        /// <summary>
        /// The bot leaves every other task first, so it is only ever counted on one.
        /// </summary>
        private void Assign_task_to_bot(IBotEntity bot, Bot_Task bot_Task)
        {
            remove_Bot_from_all_Tasks(bot);
            bot_Task.Get_list_assigned_bots().Add(bot);

            if (bot_Task.Get_task_Type() == Enum_Bot_Team_Task_Type.Capture_Capture_Point)
            {
                bot.Set_new_bot_behaviour_state_Capture_Capture_Point(true, bot_Task.Get_capture_point(), bot_Task);
            }
            else if (bot_Task.Get_task_Type() == Enum_Bot_Team_Task_Type.Defend_Capture_Point)
            {
                bot.Set_new_bot_behaviour_state_Defend_Capture_Point(true, bot_Task.Get_capture_point(), bot_Task);
            }
        }

        /// <summary>
        /// Called whenever a bot changes behaviour without a task, and for bots that left the team.
        /// </summary>
        public void remove_Bot_from_all_Tasks(IBotEntity bot)
        {
            for (int i = 0; i < list_bot_Tasks.Count; i++)
            {
                list_bot_Tasks[i].Get_list_assigned_bots().Remove(bot);
            }
        }

        private int Get_task_weight(Bot_Task bot_Task, Bot_Difficulty_Settings bot_Difficulty_Settings)
        {
            switch (bot_Task.Get_task_Priority())
            {
                case Enum_Bot_Team_Manager_Task_Priority.Critical_Priority: return bot_Difficulty_Settings.bot_requesting_task_weight_CRITICAL_priority;
                case Enum_Bot_Team_Manager_Task_Priority.High_Priority: return bot_Difficulty_Settings.bot_requesting_task_weight_HIGH_priority;
                case Enum_Bot_Team_Manager_Task_Priority.Low_Priority: return bot_Difficulty_Settings.bot_requesting_task_weight_LOW_priority;
                case Enum_Bot_Team_Manager_Task_Priority.No_Priority: return bot_Difficulty_Settings.bot_requesting_task_weight_NO_priority;
                default: return 0;
            }
        }
    }
}
