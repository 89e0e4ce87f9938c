/*
 * Lifecycle of one bot behaviour: start and stop it, react to arrival or path failure, and report
 * whether it is finished along with a label.
 */
namespace pelverio
{
    public interface IBot_Behaviour_State
    {
        void Start_behaviour_state();
        void Stop_behaviour_state();

        void Do_when_target_destination_has_been_reached();
        void Do_when_path_fails();
        bool Get_has_behaviour_task_been_finished();
        string Get_Behavour_State_String();
    }
}
