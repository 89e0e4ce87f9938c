/*
 * Input action map groups, where No_Input is the default value 0 and Dev_Input is 9.
 */
namespace pelverio
{
    public enum Enum_Player_Input_Action_Maps
    {
        No_Input,
        Main_Menu,
        Hangar,
        Map_Editor,
        Server_List,
        Multiplayer_Lobby,
        Tutorial,
        In_Game,
        Always_Enabled,
        Dev_Input,
    }
}
