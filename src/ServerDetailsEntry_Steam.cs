/*
 * Shows one Steam lobby as a row in the server list and turns clicks on it into selection,
 * connection or refresh requests. init fills the row from the lobby's metadata keys. It first
 * rejects lobbies whose kick list holds the local Steam user, then checks the game version and
 * estimates ping from the stored ping location. A version mismatch paints the row red and leaves
 * isGameVersionNumberTheSame false, which makes OnClick_Button ignore clicks. Selection state
 * lives in the server list manager reached through GameMaster.GM, and pointer enter, exit and
 * destroy events go to that manager's info window.
 */
using UnityEngine.EventSystems;
using Mirror;
using UnityEngine.UI;
using I2.Loc;
using TMPro;
using UnityEngine;
using Steamworks;
using HeathenEngineering.SteamworksIntegration;

public class ServerDetailsEntry_Steam : MonoBehaviour
{

    [Tooltip("Text to show server name.")]
    [SerializeField] private TextMeshProUGUI _serverName = null;
    [Tooltip("Text to show game mode.")]
    [SerializeField] TextMeshProUGUI _gameMode = null;
    [Tooltip("Text to show game status.")]
    [SerializeField] TextMeshProUGUI _serverStatus = null;
    [Tooltip("Text to show player count.")]
    [SerializeField] TextMeshProUGUI _players = null;
    [Tooltip("Text to show ping to server.")]
    [SerializeField] TextMeshProUGUI _ping = null;
    [Tooltip("Image to show if server is password protected.")]
    [SerializeField] TextMeshProUGUI _isPasswordProtected = null;

    /// <summary>
    /// The serialized value is the starting state; Awake applies it to the hover-colour component
    /// and setSelected changes it later.
    /// </summary>
    [SerializeField]
    private bool isSelected;

    UI_Button_ChangeColorOnPointerEnter uI_Button_ChangeColorOnPointerEnter;
    /// <summary>
    /// Time.time of the last click that selected this row; a further click on the same selected
    /// lobby within 0.5 seconds counts as a double click.
    /// </summary>
    float time_lastTimeClicked;

    [SerializeField] private Image image_keylock;

    /// <summary>
    /// Stays false until a server version parses and equals GameMaster.gameVersionNumber; while
    /// false, clicks are ignored and init will not restore this row as the selection.
    /// </summary>
    bool isGameVersionNumberTheSame = false;

    /// <summary>
    /// Cached raw Steam id of the lobby, which the list canvas uses to find and remove this row.
    /// </summary>
    ulong lobbyID;

    LobbyData lobby;

    /// <summary>
    /// Only stored and returned here, through the two accessors below.
    /// </summary>
    bool didReceiveUpdateFromServerList = false;

    [SerializeField]
    LocalizationParamsManager localizationParamsManager_serverStatus;


    void Awake()
    {
        uI_Button_ChangeColorOnPointerEnter = GetComponent<UI_Button_ChangeColorOnPointerEnter>();
        uI_Button_ChangeColorOnPointerEnter.setIsSelected(isSelected);
    }


    /// <summary>
    /// Returns true if all data is shown in the entry prefab. False if the entry prefab should not be shown in the list, ie: the local player is banned from the lobby.
    /// </summary>
    /// <param name="lobby"></param>
    /// <returns></returns>
    public bool init(LobbyData lobby)
    {
        Debug.Log(("[ServerDetailsEntry_Steam] init() " + lobby.SteamId.m_SteamID.ToString()));

        this.lobby = lobby;
        lobbyID = lobby.SteamId.m_SteamID;

        // A banned lobby is rejected before any field is filled, so the caller can destroy the row
        // without it ever showing data.
        if(checkIfBannedFromLobby()){
            return false;
        }


        _serverName.text = lobby[SteamLobby_DataKeys.Key_ServerName];
        // A game mode or status that is missing or not a number reads as 0, which both lookups
        // treat as unknown.
        int.TryParse(lobby[SteamLobby_DataKeys.Key_GameMode], out int gameMode);
        int.TryParse(lobby[SteamLobby_DataKeys.Key_GameStatus], out int gameStatus);
        _gameMode.GetComponent<Localize>().SetTerm(StringSettings.getGameModeString(gameMode));
        _serverStatus.GetComponent<Localize>().SetTerm(getServerStatusString(gameStatus));
        // Example: 3 members in a lobby of 8 shows "3 / 8".
        _players.text = string.Format("{0} / {1}", lobby.MemberCount, lobby.MaxMembers);
        

        //hide lock sprite
        image_keylock.enabled = false;
        
        //set red color error if game version number is not the same
        checkServerGameVersionNumber(lobby[SteamLobby_DataKeys.Key_ServerGameVersionNumber]);

        //set ping
        setPing();

        //if we are the host and recreated the lobby, set the selected server entry panel to the same lobby as before with lobby_id
        if(GameMaster.GM.getServerListManager().getSelected_lobbyID() != 0 && GameMaster.GM.getServerListManager().getSelected_lobbyID() == lobby.SteamId.m_SteamID && isGameVersionNumberTheSame){
            GameMaster.GM.getServerListManager().setSelectedServerDetailsEntry(this);
        }

        return true;
    }

    bool checkIfBannedFromLobby(){
        Debug.Log("[ServerDetailsEntry_Steam] checkIfBannedFromLobby() " + lobby.SteamId.m_SteamID.ToString());

        UserData[] listOfBannedPlayers = lobby.GetKickList();
        Debug.Log("[ServerDetailsEntry_Steam] checkIfBannedFromLobby() number of banned players: " + listOfBannedPlayers.Length.ToString());
        for(int i=0;i<listOfBannedPlayers.Length;i++){
            
            Debug.Log("Banned playerID: " + listOfBannedPlayers[i].ToString());
            // Compares raw 64-bit Steam ids; one match is enough, and an empty kick list returns
            // false.
            if(listOfBannedPlayers[i].id.m_SteamID == SteamUser.GetSteamID().m_SteamID){
                Debug.Log("You are banned from this server: " + lobby.SteamId.m_SteamID.ToString() + ". Destroying lobby from lobby-list." );
                return true;
            }
        }
        return false;
    }




    public void checkServerGameVersionNumber(string serverVersionNumberString){
        int temp;
        // An unparsable version only logs and leaves isGameVersionNumberTheSame unchanged, which
        // is false on a new row, so such a server cannot be clicked.
        if(int.TryParse(serverVersionNumberString, out temp)){
            if(temp != GameMaster.gameVersionNumber){
                setColorToAllFields_exceptPing(Color.red);
                isGameVersionNumberTheSame = false;
            }else{
                isGameVersionNumberTheSame = true;
            }
        }else{
            Debug.Log("[ServerDetailsEntry_Steam] Failed to parse server version number.");
        }
    }
    
    private void setColorToAllFields_exceptPing(Color color){
        _serverName.color = color;
        _gameMode.color = color;
        _serverStatus.color = color;
        _players.color = color;
        image_keylock.color = color;

        // Both the normal and highlighted main colours of the hover component get the same colour,
        // so the row has it in either state.
        transform.GetComponent<UI_Button_ChangeColorOnPointerEnter>().setColor_MAIN_normal(color);
        transform.GetComponent<UI_Button_ChangeColorOnPointerEnter>().setColor_MAIN_highlighted(color);
    }



    public void setPing()
    {

        int ping;

        // Ping is estimated only when the lobby carries a non-empty ping location string;
        // otherwise -2 marks it as not calculated.
        if(lobby[SteamLobby_DataKeys.Key_ServerLocalPingLocation]!=null && lobby[SteamLobby_DataKeys.Key_ServerLocalPingLocation]!="")
        {
            SteamNetworkingUtils.ParsePingLocationString(lobby[SteamLobby_DataKeys.Key_ServerLocalPingLocation], out SteamNetworkPingLocation_t loc);
            SteamNetworkPingLocation_t location = loc;
            // Steam estimates the round-trip time in milliseconds between this machine and the
            // parsed location.
            ping = SteamNetworkingUtils.EstimatePingTimeFromLocalHost(ref location);
        }
        else
        {
            ping = -2; //not calculated
        }

        // Any negative value, both -2 and a failed Steam estimate, shows "?"; the colour is still
        // chosen from the raw value.
        if(ping < 0) _ping.text = "?"; else _ping.text = ping.ToString();
        _ping.color = StaticColorVariables.getPingColor(ping);
    }

    public void OnClick_Button(){
        if(isGameVersionNumberTheSame){
            // A second click counts as a double click only if this lobby is already the selected
            // one and the first click was under 0.5 seconds ago; then it connects instead of
            // reselecting.
            if(GameMaster.GM.getServerListManager().getSelected_lobbyID()==lobby.SteamId.m_SteamID && Time.time - time_lastTimeClicked < 0.5f){ //double click
                GameMaster.GM.getServerListManager().OnClick_ConnectToSelectedServer();
            }else{
                GameMaster.GM.getServerListManager().setSelectedServerDetailsEntry(this);
                time_lastTimeClicked = Time.time;

                // A single click also asks the Steam lobby helper for fresh data on this lobby.
                refreshLobbyDataOnClick();
            }
        }
    }

    public void refreshLobbyDataOnClick(){
        GameMaster.GM.getSteamManager().getSteamLobby_Heathen().requestLobbyRefresh(lobby);
    }

    public void setSelected(bool isSelected){
        this.isSelected = isSelected;
        // Skips the visual update when no hover-colour component was found, while still storing
        // the flag.
        if(uI_Button_ChangeColorOnPointerEnter != null){
            uI_Button_ChangeColorOnPointerEnter.setIsSelected(isSelected);
        }
    }

    public LobbyData getLobby(){
        return lobby;
    }
    public ulong getLobbyID(){
        return lobbyID;
    }
    
    public void setDidReceiveUpdateFromServerList(bool didReceiveUpdateFromServerList){
        this.didReceiveUpdateFromServerList = didReceiveUpdateFromServerList;
    }
    public bool getDidReceiveUpdateFromServerList(){
        return didReceiveUpdateFromServerList;
    }




    public string getServerStatusString(int GAME_STATUS_INT){
        if (GAME_STATUS_INT == FinalSettings.ServerStatus_InLobby) {
            return StringSettings.LOBBYLIST_SERVER_STATUS_IN_LOBBY;
        } else if (GAME_STATUS_INT == FinalSettings.ServerStatus_GameStarting) {
            return StringSettings.LOBBYLIST_SERVER_STATUS_GAME_STARTING;
        } else if (GAME_STATUS_INT / 1000 == FinalSettings.ServerStatus_GameInProgress) {

            int minutes = GAME_STATUS_INT % 1000;
            localizationParamsManager_serverStatus.SetParameterValue("minutes", minutes.ToString(), true);
            return StringSettings.LOBBYLIST_SERVER_STATUS_GAME_IN_PROGRESS;
        } else if (GAME_STATUS_INT / 1000 == FinalSettings.ServerStatus_GameInProgress_overtime) {

            int minutes = GAME_STATUS_INT % 1000;
            localizationParamsManager_serverStatus.SetParameterValue("minutes", minutes.ToString(), true);
            return StringSettings.LOBBYLIST_SERVER_STATUS_GAME_IN_OVERTIME;
        } else if (GAME_STATUS_INT == FinalSettings.ServerStatus_GameEnding) {
            return StringSettings.LOBBYLIST_SERVER_STATUS_GAME_ENDING;
        }else
            return "NULLstatus";
    }






    // hover detection
    public void On_PointerEnter(BaseEventData data){
        // Pointer events are forwarded with this entry so the info window knows which row the
        // cursor is on.
        GameMaster.GM.getServerListManager().Get_ServerList_Server_Info_Window().Set_Cursor_Enter_Server_In_ServerList(this);
    }
    public void On_PointerExit(BaseEventData data){
        GameMaster.GM.getServerListManager().Get_ServerList_Server_Info_Window().Set_Cursor_Exit_Server_In_ServerList(this);
    }

    void OnDestroy() {
        // Stops early when the manager or its info window is gone, for example during teardown,
        // instead of dereferencing null.
        if (GameMaster.GM.getServerListManager() == null) return;
        if (GameMaster.GM.getServerListManager().Get_ServerList_Server_Info_Window() == null) return;

        GameMaster.GM.getServerListManager().Get_ServerList_Server_Info_Window().Check_if_cursor_is_over_destroyed_server_entry(this);
    }
}
