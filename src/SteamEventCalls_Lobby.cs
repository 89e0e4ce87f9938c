/*
 * Handles Steam lobby events passed on by the lobby integration, plus one raw LobbyDataUpdate_t
 * callback, and turns them into game actions through the GameMaster singleton. When the host
 * creates a lobby, it writes its own SteamID as decimal text under the host address key. List
 * filtering and client joining read that key back with ulong.Parse and compare it with the local
 * SteamID, so a lobby that points at the local user is left rather than listed or joined. Server
 * list updates run only while the server list scene is active. Leaving a lobby, or being asked to
 * leave, resets the lobby manager.
 */
using System.Collections.Generic;
using UnityEngine;

using HeathenEngineering.SteamworksIntegration;

using Steamworks;
using UnityEngine.SceneManagement;
using Mirror;

public class SteamEventCalls_Lobby : MonoBehaviour
{
    #region                             Local Callback Variables

    /// <summary>
    /// Handle for the raw Steamworks lobby data callback; the field keeps the registration made in
    /// OnEnable referenced.
    /// </summary>
    protected Callback<LobbyDataUpdate_t> m_LobbyDataUpdate;

    #endregion

    #region                             Local Callback Functions

    /// <summary>
    /// Registers the LobbyDataUpdate_t overload each time the component is enabled; it runs
    /// alongside the integration's own lobby data event, which the other overload handles.
    /// </summary>
    private void OnEnable()
    {
        m_LobbyDataUpdate = Callback<LobbyDataUpdate_t>.Create(new Callback<LobbyDataUpdate_t>.DispatchDelegate(OnLobbyDataUpdated));
    }

    #endregion

    #region                             On Functions

    /// <summary>
    /// Filters a lobby list result for the server list. A null array, or any scene other than the
    /// server list, ends the call without touching the list. Lobbies with an empty host address are
    /// left, and lobbies hosted by the local user are left through the lobby manager with a
    /// self-created reason. The rest are passed on in their original order.
    /// </summary>
    public void OnLobbyDataListEvent(LobbyData[] lobbies)
    {
        Debug.Log("[SteamEventCalls_Lobby] OnLobbyDataListEvent() - lobbies.Length: " + lobbies?.Length);

        if (lobbies == null)
        {
            Debug.Log("[SteamEventCalls_Lobby] OnLobbyDataListEvent() - lobbies is NULL! returning.");
            return;
        }

        if (SceneManager.GetActiveScene().name != FinalSettings.sceneName_serverList)
        {
            Debug.Log("[SteamEventCalls_Lobby] OnLobbyDataListEvent() - Scene is NOT ServerList. returning.");
            return;
        }

        List<LobbyData> lobbies_list = new List<LobbyData>();

        for (int i = 0; i < lobbies.Length; i++)
        {
            // The indexer reads lobby metadata under the host address key, which OnLobbyCreated
            // fills with the host's SteamID.
            string hostAddressString = lobbies[i][SteamLobby_DataKeys.Key_HostAddress];

            // Empty text is tested before parsing, so ulong.Parse is reached only with a non-empty
            // address.
            if (hostAddressString == "")
            {
                lobbies[i].Leave();
            }
            else if (ulong.Parse(hostAddressString) == SteamUser.GetSteamID().m_SteamID)
            {
                Debug.Log("[SteamEventCalls_Lobby] OnLobbyDataListEvent() - lobby host address is same as local client steam id");
                GameMaster.GM.getSteamManager().getSteamLobby_Heathen().leaveLobby(lobbies[i], Enum_LeavingLobbyReason.LeavingLobbyReason_ReceivedLobbyHasBeenCreatedBySelf);
            }
            else if((hostAddressString != null) && (hostAddressString != ""))
            {
                lobbies_list.Add(lobbies[i]);
            }
        }

        // The result is passed on even when it is empty; for example, three lobbies where one has
        // no address and one is self-hosted give a one-item list.
        GameMaster.GM.getServerListManager().setSteamLobbyList(lobbies_list);
    }

    /// <summary>
    /// Records the entered lobby first, so the early returns below still leave the lobby manager
    /// pointing at it. A running server or the isHost flag marks the creator entering its own
    /// lobby; OnLobbyCreated already starts the host and sets that flag, so nothing more is done
    /// here.
    /// </summary>
    public void OnLobbyEnterSuccess(LobbyData lobby)
    {
        Debug.Log("[SteamEventCalls_Lobby] OnLobbyEnterSuccess() lobby id: " + lobby.SteamId.m_SteamID);

        GameMaster.GM.getSteamManager().getSteamLobby_Heathen().setJoinedLobby(lobby);

        if (NetworkServer.active)
        {
            Debug.Log("[SteamEventCalls_Lobby] OnLobbyEnterSuccess() NetworkServer.active == true. RETURNING");
            return;
        }

        if(GameMaster.GM.getSteamManager().getSteamLobby_Heathen().isHost)
        {
            Debug.Log("[SteamEventCalls_Lobby] OnLobbyEnterSuccess() isHost == true. RETURNING");
            return;
        }
        else
        {
            // A client reads the host's SteamID text; for example, a stored "12345" that differs
            // from the local SteamID becomes the network address before StartClient.
            string hostAddressString = lobby[SteamLobby_DataKeys.Key_HostAddress];

            Debug.Log("[SteamEventCalls_Lobby] OnLobbyEnterSuccess() isClient == true. hostAddress: " + lobby[SteamLobby_DataKeys.Key_HostAddress]);

            if (hostAddressString != null && hostAddressString != "")
            {
                // The connection UI is locked before the self check, so it is locked on both
                // outcomes of that check.
                GameMaster.GM.getServerListManager().disableUI_while_attempting_to_connect_to_server(true, false);

                if (ulong.Parse(hostAddressString) == SteamUser.GetSteamID().m_SteamID)
                {
                    Debug.Log("[SteamEventCalls_Lobby] OnLobbyEnterSuccess() hostAddress is the same as clients steam ID. Attempting to shut down lobby, then returning.");
                    // Entering one's own lobby as a client tears down and rebuilds the room
                    // manager instead of connecting, and passes the reason along.
                    GameMaster.GM.getNetworkMaster().startCoroutine_destroy_and_createNewNetworkRoomManagerExt(Enum_LeavingLobbyReason.LeavingLobbyReason_TryingToConnectToSelf);
                    return;
                }

                Debug.Log("[SteamEventCalls_Lobby] OnLobbyEnterSuccess() Attempting to connect to host address.");

                // The Mirror address is the SteamID text rather than an IP, matching what the host
                // wrote.
                GameMaster.GM.getNetworkMaster().getNetworkRoomManagerExt().networkAddress = hostAddressString;
                GameMaster.GM.getNetworkMaster().getNetworkRoomManagerExt().StartClient();
            }
            else
            {
                Debug.Log("[SteamEventCalls_Lobby] Unable to start Client. Host address string is null or empty!");
                // A lobby without host address data cannot be connected to, so it is left with a
                // reason that says so.
                GameMaster.GM.getSteamManager().getSteamLobby_Heathen().leaveLobby(lobby, Enum_LeavingLobbyReason.LeavingLobbyReason_LobbyDoesNotContainHostAddressData);
            }
        }
    }

    /// <summary>
    /// Restores the connection UI and requests a fresh lobby list. It shows a specific message for
    /// a lobby that is missing, full or banning the user; any other response is shown with its enum
    /// name as text.
    /// </summary>
    public void OnLobbyEnterFailed(EChatRoomEnterResponse response)
    {
        Debug.Log("[SteamEventCalls_Lobby] OnLobbyEnterFailed() response: " + response);
        GameMaster.GM.getServerListManager().enableUI_after_attempting_to_connect_to_server();
        GameMaster.GM.getSteamManager().getSteamLobby_Heathen().requestLobbyList();

        if (response == EChatRoomEnterResponse.k_EChatRoomEnterResponseDoesntExist)
        {
            GameMaster.GM.getScreenMessagesUIManager().addSreenMessage(ScreenMessageType.LobbyList_UnableToConnectToLobby_Reason_LobbyDoesntExist, null);
        }
        else if (response == EChatRoomEnterResponse.k_EChatRoomEnterResponseFull)
        {
            GameMaster.GM.getScreenMessagesUIManager().addSreenMessage(ScreenMessageType.LobbyList_UnableToConnectToLobby_Reason_LobbyIsFull, null);
        }
        else if (response == EChatRoomEnterResponse.k_EChatRoomEnterResponseBanned)
        {
            GameMaster.GM.getScreenMessagesUIManager().addSreenMessage(ScreenMessageType.LobbyList_UnableToConnectToLobby_Reason_YouAreBannedFromLobby, null);
        }
        else
        {
            GameMaster.GM.getScreenMessagesUIManager().addSreenMessage(ScreenMessageType.LobbyList_UnableToConnectToLobby, response.ToString());
        }
    }

    /// <summary>
    /// Runs on the creator once Steam has made the lobby. The lobby is recorded as joined before
    /// the lobby manager setters below run. The host is started before the lobby advertises a host
    /// address. The metadata written here is what other clients filter on and display in their
    /// server list.
    /// </summary>
    public void OnLobbyCreated(LobbyData lobby)
    {
        Debug.Log("[SteamEventCalls_Lobby] OnLobbyCreated() - lobby id: " + lobby.SteamId.m_SteamID);

        GameMaster.GM.getSteamManager().getSteamLobby_Heathen().setJoinedLobby(lobby);

        #region                 Start Host (and try to start server)
        //Start the host...
        GameMaster.GM.getNetworkMaster().getNetworkRoomManagerExt().StartHost();

        //Set this user is the host (you dont need to actually set the LobbyOwner as a change to lobby ownership will notify the lobby manager that it shouldl make the lobby owner the host ... ... however this is faster)
        GameMaster.GM.getSteamManager().getSteamLobby_Heathen().isHost = true;

        //Set the host Address to its steam ID
        lobby[SteamLobby_DataKeys.Key_HostAddress] = SteamUser.GetSteamID().m_SteamID.ToString();

        Debug.Log("[SteamEventCalls_Lobby] OnLobbyCreated() -  Host steamID: " + SteamUser.GetSteamID().m_SteamID);
        #endregion

        #region                 Set Lobby Data
        // The server name and game mode are stored as text, with the game mode written through
        // ToString.
        lobby[SteamLobby_DataKeys.Key_ServerName] = StaticServerSettings.serverName;
        lobby[SteamLobby_DataKeys.Key_GameMode] = Static_Local_ServerSettings.struct_Networked_ServerSettings_GameMode.game_mode.ToString();

        GameMaster.GM.getSteamManager().getSteamLobby_Heathen().setServerStatus(FinalSettings.ServerStatus_InLobby);

        GameMaster.GM.getSteamManager().getSteamLobby_Heathen().setJoinGameInProgressMode((Enum_who_can_join_game_in_progress)Static_Local_ServerSettings.struct_Networked_ServerSettings_Server.who_can_join_game_in_progress);
        GameMaster.GM.getSteamManager().getSteamLobby_Heathen().setMatchTime(Static_Local_ServerSettings.struct_Networked_ServerSettings_GameMode.match_time);
        GameMaster.GM.getSteamManager().getSteamLobby_Heathen().setIsOvertimeEnabled(Static_Local_ServerSettings.struct_Networked_ServerSettings_GameMode.is_enable_overtime);

        lobby[SteamLobby_DataKeys.Key_ServerGameVersionNumber] = GameMaster.gameVersionNumber.ToString();

        // A value of 2 makes the lobby private; any other value makes it friends-only.
        if (Static_Local_ServerSettings.struct_Networked_ServerSettings_Server.is_server_Public_FriendsOnly_Private == 2)
        {
            lobby.SetType(ELobbyType.k_ELobbyTypePrivate);
            Debug.Log("[SteamEventCalls_Lobby] OnLobbyCreated() - Setting lobby PRIVATE");
        }
        else
        {
            lobby.SetType(ELobbyType.k_ELobbyTypeFriendsOnly);
            Debug.Log("[SteamEventCalls_Lobby] OnLobbyCreated() - Setting lobby FRIENDS ONLY");
        }

        GameMaster.GM.getSteamManager().getSteamLobby_Heathen().add_all_banned_players_to_KickList();

        GameMaster.GM.getSteamManager().getSteamLobby_Heathen().setLocalPingLocation_to_lobby();
        #endregion
    }

    /// <summary>
    /// Shows the EResult as a custom screen message, then runs the server list's cancel handler
    /// with a null argument to back out of the attempt.
    /// </summary>
    public void OnLobbyCreatedFailed(EResult result)
    {
        GameMaster.GM.getScreenMessagesUIManager().addScreenMessage_Custom("Error: " + result.ToString());

        GameMaster.GM.getServerListManager().OnClick_CancelConnectionAttempt(null);

        Debug.Log(string.Format("[SteamEventCalls_Lobby] OnLobbyCreatedFailed() - Lobby Create failed with error code: {0}", result));
    }

    public void OnQuickMatchFailed()
    {
        Debug.LogError("[SteamEventCalls_Lobby] - OnQuickMatchFailed()");
    }

    /// <summary>
    /// Overload for the integration's event. Unlike the raw overload below, it refreshes the entry
    /// without checking whether the lobby still exists.
    /// </summary>
    public void OnLobbyDataUpdated(LobbyDataUpdateEventData lobbyData)
    {
        Debug.Log("[SteamEventCalls_Lobby] OnLobbyDataUpdateEvent() - lobbyID: " + lobbyData.lobby.SteamId.m_SteamID);

        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_serverList)
        {
            GameMaster.GM.getServerListManager().updateLobbyData(lobbyData.lobby);
        }
    }

    /*Handle case where lobby data updated could also be a member changed settings etc*/
    public void OnLobbyDataUpdated(LobbyDataUpdate_t dataUpdated)
    {
        Debug.Log("[SteamEventCalls_Lobby] OnLobbyDataUpdateEvent() - " + "[" + 505 + " - LobbyDataUpdate] - " + dataUpdated.m_ulSteamIDLobby + " -- " + dataUpdated.m_ulSteamIDMember + " -- " + dataUpdated.m_bSuccess);

        if (SceneManager.GetActiveScene().name != FinalSettings.sceneName_serverList)
        {
            Debug.Log("[SteamEventCalls_Lobby] OnLobbyDataUpdateEvent() - Scene is NOT ServerList. returning.");
            return;
        }

        // Steam reports a change to lobby-wide metadata with the member ID equal to the lobby ID;
        // otherwise one member's data changed.
        if (dataUpdated.m_ulSteamIDLobby == dataUpdated.m_ulSteamIDMember)
        {
            Debug.Log("[SteamEventCalls_Lobby] OnLobbyDataUpdateEvent() - It was lobby data that was updated");

            // m_bSuccess is a byte. A value of 1 re-reads the lobby by ID; any other value removes
            // its entry from the server list canvas by lobby ID.
            if (dataUpdated.m_bSuccess == 1)
            {
                Debug.Log("[SteamEventCalls_Lobby] OnLobbyDataUpdateEvent() - Lobby still exist. Updating lobby.");

                // Add or update the lobby
                GameMaster.GM.getServerListManager().updateLobbyData(LobbyData.Get(dataUpdated.m_ulSteamIDLobby));
            }
            else
            {
                Debug.Log("[SteamEventCalls_Lobby] OnLobbyDataUpdateEvent() - Lobby does NOT exist anymore. Deleting lobby entry.");
                // Destroy the lobby
                GameMaster.GM.getServerListManager().getServerListCanvas().destroy_and_removeEntryFromListAndDictionary(dataUpdated.m_ulSteamIDLobby);
            }
        }
        else
        {
            Debug.Log("[SteamEventCalls_Lobby] OnLobbyDataUpdateEvent() - It was member with this steamId that updated data: " + dataUpdated.m_ulSteamIDMember);

            LobbyMemberData lobbyMember = new LobbyMemberData
            {
                lobby = dataUpdated.m_ulSteamIDLobby,
                user = dataUpdated.m_ulSteamIDMember
            };
        }
    }

    /// <summary>
    /// Leaving voluntarily and being asked to leave both end in the same reset of the lobby
    /// manager.
    /// </summary>
    public void OnLeaveLobby()
    {
        Debug.Log("[SteamEventCalls_Lobby] OnLeaveLobby()");
        GameMaster.GM.getSteamManager().getSteamLobby_Heathen().Reset();
    }

    public void OnAskedToLeaveLobby()
    {
        Debug.Log("[SteamEventCalls_Lobby] OnAskedToLeaveLobby()");
        GameMaster.GM.getSteamManager().getSteamLobby_Heathen().Reset();
    }

    public void OnUserJoinedLobby(UserData user)
    {
        Debug.Log("[SteamEventCalls_Lobby] OnUserJoinedLobby() - username: " + user.Name + ", id: " + user.SteamId);
    }

    /// <summary>
    /// Passes the leave data on, so the lobby manager can react when the departing member was the
    /// host.
    /// </summary>
    public void OnUserLeftLobby(UserLobbyLeaveData user)
    {
        Debug.Log("[SteamEventCalls_Lobby] OnUserLeftLobby() - username: " + user.user.Name + ", id: " + user.user.SteamId);

        GameMaster.GM.getSteamManager().getSteamLobby_Heathen().checkIfDisconnectedPlayerWasHost(user);
    }
    #endregion
}
