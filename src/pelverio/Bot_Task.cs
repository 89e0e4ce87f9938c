using System.Collections.Generic;

namespace pelverio
{
    /// <summary>
    /// A job a team task manager hands to its bots, such as capturing or defending one capture
    /// point, with a priority the manager keeps current and the bots now doing it.
    /// </summary>
    public class Bot_Task
    {
        private Enum_Bot_Team_Task_Type task_Type;
        private Enum_Bot_Team_Manager_Task_Priority task_Priority = Enum_Bot_Team_Manager_Task_Priority.Ignore_Task;
        private CaptureThePoint_Point capture_point;
        private List<IBotEntity> list_assigned_bots = new List<IBotEntity>();

        public Bot_Task(Enum_Bot_Team_Task_Type task_Type, CaptureThePoint_Point capture_point)
        {
            this.task_Type = task_Type;
            this.capture_point = capture_point;
        }

        public Enum_Bot_Team_Task_Type Get_task_Type()
        {
            return task_Type;
        }

        public Enum_Bot_Team_Manager_Task_Priority Get_task_Priority()
        {
            return task_Priority;
        }

        public void Set_task_Priority(Enum_Bot_Team_Manager_Task_Priority task_Priority)
        {
            this.task_Priority = task_Priority;
        }

        public CaptureThePoint_Point Get_capture_point()
        {
            return capture_point;
        }

        public List<IBotEntity> Get_list_assigned_bots()
        {
            return list_assigned_bots;
        }
    }
}
