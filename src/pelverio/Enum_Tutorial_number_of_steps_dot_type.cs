/*
 * Two places a tutorial step-count dot can belong: a subject button or the tutorial window.
 */
namespace pelverio
{
    public enum Enum_Tutorial_number_of_steps_dot_type
    {
        SubjectButton, TutorialWindow
    }
}
