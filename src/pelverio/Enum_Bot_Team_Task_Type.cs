/*
 * Five kinds of bot team task, numbered 0 to 4 in declared order.
 */
namespace pelverio
{
    public enum Enum_Bot_Team_Task_Type
    {
        Capture_Capture_Point,
        Defend_Capture_Point,
        Capture_Powerup_Area,

        Seek_or_Attack_enemies,
        Get_into_position_around_point_or_target,
    }
}
