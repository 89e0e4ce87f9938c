/*
 * Tutorial subjects are numbered 0 to 18 in declared order, starting with Tutorial_for_tutorial.
 * Adding or moving an entry renumbers every member after it, so any stored numbers would shift.
 */
namespace pelverio
{
    public enum Enum_Tutorial_Subject
    {
        Tutorial_for_tutorial,
        Spacecraft,
        Spacecraft_Controls,
        Camera_Controls,
        Spacecraft_Selector,
        Ship_and_Weapon_selection,
        Aiming_and_firing,
        Weapon_System,
        Shield_Generator_System,
        Weapons,
        Powerup_Area,
        Game_Objective,
        Map,
        Useful_Settings,
        Joining_Game,
        Hosting_Game,
        Ship_Builder,
        Map_Editor,
        Feedback_and_bug_reporting,
    }
}
