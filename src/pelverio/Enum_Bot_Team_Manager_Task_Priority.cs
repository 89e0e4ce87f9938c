/*
 * Team task priority levels, numbered from Ignore_Task at 0 to Critical_Priority at 4.
 */
namespace pelverio
{
    public enum Enum_Bot_Team_Manager_Task_Priority
    {
        Ignore_Task, No_Priority, Low_Priority, High_Priority, Critical_Priority
    }
}
