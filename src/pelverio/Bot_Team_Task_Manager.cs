using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace pelverio
{
    /// <summary>
    /// Keeps one team's tasks, a capture and a defend task for every capture point with priorities
    /// read from the match, and gives a task to each bot that joins the team or asks for one.
    /// </summary>
    public class Bot_Team_Task_Manager
    {
        private Bot_Team_Manager bot_Team_Manager;
        private List<Bot_Task> list_bot_Tasks = new List<Bot_Task>();
        private Bot_Task_Assigner bot_Task_Assigner;

        /// <summary>
        /// Bots that have had their first behaviour from this manager; a drone has none until then.
        /// </summary>
        private List<IBotEntity> list_bots_given_first_task = new List<IBotEntity>();

        public Bot_Team_Task_Manager(Bot_Team_Manager bot_Team_Manager)
        {
            this.bot_Team_Manager = bot_Team_Manager;
            this.bot_Task_Assigner = new Bot_Task_Assigner(list_bot_Tasks);
        }

        /// <summary>
        /// Capture points exist only in the multiplayer scene; elsewhere the team has no tasks and
        /// its bots are sent to patrol.
        /// </summary>
        public void Update_team_tasks()
        {
            if (SceneManager.GetActiveScene().name != FinalSettings.sceneName_multiplayerInGame) return;

            CaptureThePointManager captureThePointManager = GameMaster.GM.getGameManager().gameObjectiveManager.getCaptureThePointManager();
            if (captureThePointManager == null) return;

            List<CaptureThePoint_Point> list_CaptureThePoint_Points = captureThePointManager.Get_list_CaptureThePoint_Points();
            for (int i = 0; i < list_CaptureThePoint_Points.Count; i++)
            {
                if (Get_Bot_Task_CAN_BE_NULL(Enum_Bot_Team_Task_Type.Capture_Capture_Point, list_CaptureThePoint_Points[i]) == null)
                {
                    list_bot_Tasks.Add(new Bot_Task(Enum_Bot_Team_Task_Type.Capture_Capture_Point, list_CaptureThePoint_Points[i]));
                    list_bot_Tasks.Add(new Bot_Task(Enum_Bot_Team_Task_Type.Defend_Capture_Point, list_CaptureThePoint_Points[i]));
                }
            }

            for (int i = 0; i < list_bot_Tasks.Count; i++)
            {
                if (list_bot_Tasks[i].Get_task_Type() == Enum_Bot_Team_Task_Type.Capture_Capture_Point)
                {
                    list_bot_Tasks[i].Set_task_Priority(Get_Capture_Capture_Point_task_Priority(list_bot_Tasks[i].Get_capture_point(), captureThePointManager));
                }
                else if (list_bot_Tasks[i].Get_task_Type() == Enum_Bot_Team_Task_Type.Defend_Capture_Point)
                {
                    list_bot_Tasks[i].Set_task_Priority(Get_Defend_Capture_Point_task_Priority(list_bot_Tasks[i].Get_capture_point(), captureThePointManager));
                }
            }
        }

        /// <summary>
        /// A point the team holds, or one still locked, is ignored; a point held by the enemy while
        /// the enemy holds every point is critical; any other point is high.
        /// </summary>
        private Enum_Bot_Team_Manager_Task_Priority Get_Capture_Capture_Point_task_Priority(CaptureThePoint_Point capture_point, CaptureThePointManager captureThePointManager)
        {
            short team_number = bot_Team_Manager.Get_Team_Number();

            if (capture_point.getSyncVar_pointCapturedByTeamNumber() == team_number || capture_point.getSyncVar_isPointLocked())
            {
                return Enum_Bot_Team_Manager_Task_Priority.Ignore_Task;
            }

            if (captureThePointManager.isTeamHoldingAllCapturePoints(StaticMethods.Get_Enemy_Team_Number(team_number)))
            {
                return Enum_Bot_Team_Manager_Task_Priority.Critical_Priority;
            }

            return Enum_Bot_Team_Manager_Task_Priority.High_Priority;
        }

        /// <summary>
        /// Only a point the team holds is defended: critical with enemies on it, low when it is the
        /// team's only point, otherwise no priority.
        /// </summary>
        private Enum_Bot_Team_Manager_Task_Priority Get_Defend_Capture_Point_task_Priority(CaptureThePoint_Point capture_point, CaptureThePointManager captureThePointManager)
        {
            short team_number = bot_Team_Manager.Get_Team_Number();

            if (capture_point.getSyncVar_pointCapturedByTeamNumber() != team_number)
            {
                return Enum_Bot_Team_Manager_Task_Priority.Ignore_Task;
            }

            if (capture_point.Get_number_of_enemy_players_on_point(team_number) > 0)
            {
                return Enum_Bot_Team_Manager_Task_Priority.Critical_Priority;
            }

            if (captureThePointManager.Get_list_of_capture_points_team_IS_controlling(team_number).Count == 1)
            {
                return Enum_Bot_Team_Manager_Task_Priority.Low_Priority;
            }

            return Enum_Bot_Team_Manager_Task_Priority.No_Priority;
        }

        /// <summary>
        /// Bots that left the team are taken off their tasks; a bot new to the team gets its first
        /// behaviour here, and a bot whose state changer asked for a task gets one.
        /// </summary>
        public void Assign_tasks_to_bots(List<IBotEntity> list_team_bots)
        {
            for (int i = list_bots_given_first_task.Count - 1; i >= 0; i--)
            {
                if (!list_team_bots.Contains(list_bots_given_first_task[i]))
                {
                    bot_Task_Assigner.remove_Bot_from_all_Tasks(list_bots_given_first_task[i]);
                    list_bots_given_first_task.RemoveAt(i);
                }
            }

            for (int i = 0; i < list_team_bots.Count; i++)
            {
                if (!list_bots_given_first_task.Contains(list_team_bots[i]))
                {
                    list_bots_given_first_task.Add(list_team_bots[i]);
                    bot_Task_Assigner.Assign_new_task_to_bot(list_team_bots[i]);
                }
                else if (list_team_bots[i].Get_is_requesting_new_task_from_Team_Task_Manager())
                {
                    bot_Task_Assigner.Assign_new_task_to_bot(list_team_bots[i]);
                }
            }
        }

        private Bot_Task Get_Bot_Task_CAN_BE_NULL(Enum_Bot_Team_Task_Type task_Type, CaptureThePoint_Point capture_point)
        {
            for (int i = 0; i < list_bot_Tasks.Count; i++)
            {
                if (list_bot_Tasks[i].Get_task_Type() == task_Type && list_bot_Tasks[i].Get_capture_point() == capture_point)
                {
                    return list_bot_Tasks[i];
                }
            }

            return null;
        }

        public Bot_Task_Assigner Get_bot_Task_Assigner()
        {
            return bot_Task_Assigner;
        }
    }
}
