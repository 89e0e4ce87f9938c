/*
 * Unity component that lets the host view and edit three server settings: lobby visibility, who
 * may join a game in progress, and maximum connections. Awake reads the defaults from the game
 * settings and wires each widget to its handlers. Arrow handlers wrap the selected index around
 * the enum's length, redraw the widget, then copy the synced networked settings, change one field
 * and write the whole value back. Visibility changes also go to a static local copy and the Steam
 * lobby type. Handlers do nothing unless the gate checks pass, and in a demo build Start forces
 * fixed values.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Mirror;
using DG.Tweening;
using Heathen.SteamworksIntegration;
using pelverio;
public class MultiplayerLobbyUI_Server : MonoBehaviour
{
    /// <summary>
    /// Filled in Awake and used both as the widgets' starting values and as the fallback when
    /// max-connections text cannot be used.
    /// </summary>
    Struct_Settings_Server default_Struct_Settings_Server;
    [Header("SETTINGS")]
        [SerializeField] MultiplayerLobby_Setting_SideArrowSelection is_server_Public_FriendsOnly_Private;
        [SerializeField] MultiplayerLobby_Setting_SideArrowSelection who_can_join_game_in_progress;
        [SerializeField] MultiplayerLobby_Setting_InputField max_server_connections;
    void Awake()
    {
        // Runs in Awake so the defaults and listeners exist before Start applies any demo
        // override.
        default_Struct_Settings_Server = GameSettingsManager.defaultGameSettings.getGameSettings().settings_Server;
        Set_default_setting_values_AND_set_listeners_to_settings();
    }
    void Set_default_setting_values_AND_set_listeners_to_settings()
    {
        // Each widget is null-conditional, so a widget left unassigned in the inspector is skipped
        // here and in the Set_ methods. The arrow handlers, though, dereference it directly.
        is_server_Public_FriendsOnly_Private?.Set_default_value_and_listeners(default_Struct_Settings_Server.is_server_Public_FriendsOnly_Private,
                OnValueChanged_PREVIOUS_is_server_Public_FriendsOnly_Private,
                OnValueChanged_NEXT_is_server_Public_FriendsOnly_Private);
        who_can_join_game_in_progress?.Set_default_value_and_listeners(default_Struct_Settings_Server.who_can_join_game_in_progress,
                OnValueChanged_PREVIOUS_who_can_join_game_in_progress,
                OnValueChanged_NEXT_who_can_join_game_in_progress);
        // The numeric field uses value-changed and end-edit listeners instead of previous/next
        // arrows.
        max_server_connections?.Set_default_value_and_listeners(default_Struct_Settings_Server.max_server_connections,
                OnValueChanged_max_server_connections,
                OnEndEdit_max_server_connections);
    }
    void Start()
    {
        // In a demo build the settings are pinned to index 2 for both selectors (shown as private
        // and joining-disabled by the Set_ methods below) and one connection. They are pushed to
        // the synced settings, the widgets, the static local copy and the Steam lobby. No gate
        // check is made here.
        if(Static_SteamMethods.IsDemo())
        {
            Struct_Networked_ServerSettings_Server demo_settings = new Struct_Networked_ServerSettings_Server();
            demo_settings.is_server_Public_FriendsOnly_Private=2;
            demo_settings.who_can_join_game_in_progress=2;
            demo_settings.max_server_connections=1;
            GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Set_syncVar_Struct_Networked_ServerSettings_Server(demo_settings);
                Set_is_server_Public_FriendsOnly_Private(2);
                Set_who_can_join_game_in_progress(2);
                Set_max_server_connections("1");
                Static_Local_ServerSettings.struct_Networked_ServerSettings_Server.is_server_Public_FriendsOnly_Private = demo_settings.is_server_Public_FriendsOnly_Private;
                Static_Local_ServerSettings.struct_Networked_ServerSettings_Server.who_can_join_game_in_progress = demo_settings.who_can_join_game_in_progress;
                Static_Local_ServerSettings.struct_Networked_ServerSettings_Server.max_server_connections = demo_settings.max_server_connections;
            GameMaster.GM.getSteamManager().getSteamLobby_Heathen().setLobby_Public_FriendsOnly_Private((Enum_LobbyType_Public_FriendsOnly_Private)demo_settings.is_server_Public_FriendsOnly_Private);
        }
    }
    /// <summary>
    /// Redraws the widgets from a received settings value without writing anything back. The byte
    /// connection count is turned into text for the input field.
    /// </summary>
    public void updateMultiplayerLobbyUI_Server(Struct_Networked_ServerSettings_Server struct_Networked_ServerSettings_Server)
    {
        Set_is_server_Public_FriendsOnly_Private(struct_Networked_ServerSettings_Server.is_server_Public_FriendsOnly_Private);
            Set_who_can_join_game_in_progress(struct_Networked_ServerSettings_Server.who_can_join_game_in_progress);
            Set_max_server_connections(struct_Networked_ServerSettings_Server.max_server_connections.ToString());
    }
    /// <summary>
    /// Maps an index to its description text. Any index other than 0, 1 or 2 passes a null
    /// description along with the index.
    /// </summary>
    public void Set_is_server_Public_FriendsOnly_Private(byte input_index)
    {
        string setting_description=null;
        if(input_index==0)
            setting_description=StringSettings.LOBBY_PUBLIC;
        else if(input_index==1)
            setting_description=StringSettings.LOBBY_FRIENDS_ONLY;
        else if(input_index==2)
            setting_description=StringSettings.LOBBY_PRIVATE;
        is_server_Public_FriendsOnly_Private?.Set_selected_value(input_index,setting_description);
    }
    public void Set_who_can_join_game_in_progress(byte input_index)
    {
        string setting_description=null;
        if(input_index==0)
            setting_description=StringSettings.MULTIPLAYERLOBBY_SETTINGS_ANYONE_CAN_JOIN_GAME_IN_PROGRESS;
        else if(input_index==1)
            setting_description=StringSettings.MULTIPLAYERLOBBY_SETTINGS_RECONNECT_ONLY;
        else if(input_index==2)
            setting_description=StringSettings.MULTIPLAYERLOBBY_SETTINGS_JOINING_GAME_IN_PROGRESS_DISABLED;
        who_can_join_game_in_progress?.Set_selected_value(input_index,setting_description);
    }
    /// <summary>
    /// Used for remote updates and for every edit. Each call also refreshes the player list's total
    /// player count.
    /// </summary>
    public void Set_max_server_connections(string input_string)
    {
        max_server_connections?.Set_new_current_value(input_string);
        GameMaster.GM.getMultiplayerLobbyManager().getMultiplayerLobbyUI().getMultiplayerLobbyUI_PlayerList_and_Teams().updatePlayerList_totalPlayerCount();
    }
    public void OnValueChanged_PREVIOUS_is_server_Public_FriendsOnly_Private()
    {
        // Guarded by the end-edit check, which is stricter than the value-changed check.
        if(!Get_is_OnEndEdit_available())
            return;
        // Steps back one option and wraps. With three enum names, option 0 becomes -1 and then 2.
        int current_selected = is_server_Public_FriendsOnly_Private.Get_SideArrows().GetOption_selected()-1;
        if(current_selected<0)
            current_selected = System.Enum.GetNames(typeof(Enum_LobbyType_Public_FriendsOnly_Private)).Length-1;
        Set_is_server_Public_FriendsOnly_Private((byte)current_selected);
        // Copies the current synced value and changes only this field, so the other settings
        // written back stay as they were.
        Struct_Networked_ServerSettings_Server struct_Networked_ServerSettings_Server = 
            Struct_Networked_ServerSettings_Server.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Get_syncVar_Struct_Networked_ServerSettings_Server());
        struct_Networked_ServerSettings_Server.is_server_Public_FriendsOnly_Private = (byte)current_selected;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Set_syncVar_Struct_Networked_ServerSettings_Server(struct_Networked_ServerSettings_Server);
        // The static local copy and the Steam lobby are kept in step with the synced value. The
        // Steam type comes from casting the index, so the option order must match the enum order.
        Static_Local_ServerSettings.struct_Networked_ServerSettings_Server.is_server_Public_FriendsOnly_Private = (byte)current_selected;
        GameMaster.GM.getSteamManager().getSteamLobby_Heathen().setLobby_Public_FriendsOnly_Private((Enum_LobbyType_Public_FriendsOnly_Private)current_selected);
    }
    public void OnValueChanged_NEXT_is_server_Public_FriendsOnly_Private()
    {
        if(!Get_is_OnEndEdit_available())
            return;
        // Steps forward one option and wraps. With three enum names, option 2 becomes 3, which is
        // past the last index, so it wraps to 0.
        int current_selected = is_server_Public_FriendsOnly_Private.Get_SideArrows().GetOption_selected()+1;
        if(current_selected>System.Enum.GetNames(typeof(Enum_LobbyType_Public_FriendsOnly_Private)).Length-1)
            current_selected = 0;
        Set_is_server_Public_FriendsOnly_Private((byte)current_selected);
        Struct_Networked_ServerSettings_Server struct_Networked_ServerSettings_Server = 
            Struct_Networked_ServerSettings_Server.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Get_syncVar_Struct_Networked_ServerSettings_Server());
        struct_Networked_ServerSettings_Server.is_server_Public_FriendsOnly_Private = (byte)current_selected;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Set_syncVar_Struct_Networked_ServerSettings_Server(struct_Networked_ServerSettings_Server);
        Static_Local_ServerSettings.struct_Networked_ServerSettings_Server.is_server_Public_FriendsOnly_Private = (byte)current_selected;
        GameMaster.GM.getSteamManager().getSteamLobby_Heathen().setLobby_Public_FriendsOnly_Private((Enum_LobbyType_Public_FriendsOnly_Private)current_selected);
    }
    /// <summary>
    /// Unlike the visibility handlers, the join-in-progress handlers update only the synced
    /// settings, not the static local copy or Steam.
    /// </summary>
    public void OnValueChanged_PREVIOUS_who_can_join_game_in_progress()
    {
        if(!Get_is_OnEndEdit_available())
            return;
        int current_selected = who_can_join_game_in_progress.Get_SideArrows().GetOption_selected()-1;
        if(current_selected<0)
            current_selected = System.Enum.GetNames(typeof(Enum_who_can_join_game_in_progress)).Length-1;
        Set_who_can_join_game_in_progress((byte)current_selected);
        Struct_Networked_ServerSettings_Server struct_Networked_ServerSettings_Server = 
            Struct_Networked_ServerSettings_Server.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Get_syncVar_Struct_Networked_ServerSettings_Server());
        struct_Networked_ServerSettings_Server.who_can_join_game_in_progress = (byte)current_selected;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Set_syncVar_Struct_Networked_ServerSettings_Server(struct_Networked_ServerSettings_Server);
    }
    public void OnValueChanged_NEXT_who_can_join_game_in_progress()
    {
        if(!Get_is_OnEndEdit_available())
            return;
        // Wraps past the last enum name back to 0, the same way as the visibility arrow.
        int current_selected = who_can_join_game_in_progress.Get_SideArrows().GetOption_selected()+1;
        if(current_selected>System.Enum.GetNames(typeof(Enum_who_can_join_game_in_progress)).Length-1)
            current_selected = 0;
        Set_who_can_join_game_in_progress((byte)current_selected);
        Struct_Networked_ServerSettings_Server struct_Networked_ServerSettings_Server = 
            Struct_Networked_ServerSettings_Server.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Get_syncVar_Struct_Networked_ServerSettings_Server());
        struct_Networked_ServerSettings_Server.who_can_join_game_in_progress = (byte)current_selected;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Set_syncVar_Struct_Networked_ServerSettings_Server(struct_Networked_ServerSettings_Server);
    }
    /// <summary>
    /// Runs on each keystroke, gated only on the server being active. It shows whatever the helper
    /// returns for the text and default, but does not write the synced settings.
    /// </summary>
    public void OnValueChanged_max_server_connections(string _string)
    {
        if(!Get_is_OnValueChanged_available())
            return;
        Set_max_server_connections(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_Server.max_server_connections));
    }
    /// <summary>
    /// On end of edit the text is turned into a byte by the helper, with the default as fallback.
    /// The field is redrawn with that number, and only then is it written to the synced settings.
    /// The static local copy is not touched here.
    /// </summary>
    public void OnEndEdit_max_server_connections(string _string)
    {
        if(!Get_is_OnEndEdit_available())
            return;
        byte output = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_Struct_Settings_Server.max_server_connections);
        Set_max_server_connections(output.ToString());
        Struct_Networked_ServerSettings_Server struct_Networked_ServerSettings_Server = 
            Struct_Networked_ServerSettings_Server.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Get_syncVar_Struct_Networked_ServerSettings_Server());
        struct_Networked_ServerSettings_Server.max_server_connections = output;
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Set_syncVar_Struct_Networked_ServerSettings_Server(struct_Networked_ServerSettings_Server);
    }
    public bool Get_is_OnValueChanged_available()
    {
        // True only while this process is running a Mirror server.
        if(!NetworkServer.active)
            return false;
        return true;
    }
    /// <summary>
    /// Shared gate for the arrow and end-edit handlers.
    /// </summary>
    public bool Get_is_OnEndEdit_available()
    {
        // The lobby manager is checked for null before isCanChangeLobbySetting is called on it.
        if(GameMaster.GM.getMultiplayerLobbyManager()==null)
            return false;
        if(!GameMaster.GM.getMultiplayerLobbyManager().isCanChangeLobbySetting())
            return false;
        if(!NetworkServer.active)
            return false;
        // The handlers read and write through this object, so they stop here when it is missing.
        if(GameMaster.GM.getNetworkMaster().getServerSettings_Networked()==null)
            return false;
        return true;
    }
}
