/*
 * Wraps a Heathen LobbyManager to host, join, search, leave and edit one Steam lobby, kept as a
 * single persistent instance registered with the SteamManager. Hosting creates a private lobby.
 * After setJoinedLobby stores the lobby, the setters write string values into its metadata under
 * the SteamLobby_DataKeys keys, and change its type, member limit and kick list. The Steam ID
 * stored under the host address key decides who is host. It is compared with the local user when
 * the SteamManager's ping event fires, and with any member who leaves. Leaving clears the local
 * flags through Reset.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using HeathenEngineering.SteamworksIntegration;
using HeathenEngineering.SteamworksIntegration.API;
using Steamworks;
using TMPro;
using pelverio;

public class SteamLobbyManager_Heathen : MonoBehaviour
{
    /// <summary>
    /// Set only when the local user is host and has written its ping location into the lobby. It is
    /// read through getHasSetServerPingLocation and cleared by hostLobby and Reset.
    /// </summary>
    bool hasSetPingLocation = false;
    public bool isHost = false;

    [SerializeField] private LobbyManager lobbyManager;
    /// <summary>
    /// joinedLobby is assigned only by setJoinedLobby. Reset clears the flag below but keeps this
    /// stored lobby, so the flag, not this field, guards the leave paths.
    /// </summary>
    LobbyData joinedLobby;
    bool hasJoinedLobbyBeenSet = false;

    public void Reset()
    {
        hasSetPingLocation = false;
        isHost = false;
        hasJoinedLobbyBeenSet = false;
    }

    /// <summary>
    /// Registers this instance with the SteamManager if none is registered yet. A second instance
    /// destroys its GameObject, so only the first one survives scene loads.
    /// </summary>
    private void Awake()
    {
        if (GameMaster.GM.getSteamManager().getSteamLobby_Heathen() == null)
        {
            GameMaster.GM.getSteamManager().setSteamLobbyManager_Heathen(this);
        }
        else if (GameMaster.GM.getSteamManager().getSteamLobby_Heathen() != this)
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(this);
    }

    private void OnEnable()
    {
        // Subscribes to the static ping event. The matching removal in OnDisable keeps the static
        // event from calling a disabled or destroyed instance.
        SteamManager.OnLocalPingLocationSet += setLocalPingLocation_to_lobby;
    }

    private void OnDisable()
    {
        SteamManager.OnLocalPingLocationSet -= setLocalPingLocation_to_lobby;
    }

    /// <summary>
    /// Creates a private lobby sized by the server's max connections setting; any other type is
    /// applied later through setLobby_Public_FriendsOnly_Private. The ping flag is cleared so the
    /// host writes its ping location again for the new lobby.
    /// </summary>
    public void hostLobby()
    {
        print("[SteamLobbyManager_Heathen] hostLobby()");
        hasSetPingLocation = false;
        

        int maxServerConnections = 0;
        maxServerConnections = Static_Local_ServerSettings.struct_Networked_ServerSettings_Server.max_server_connections;
        lobbyManager.Create(ELobbyType.k_ELobbyTypePrivate, maxServerConnections);
        lobbyManager.MaxMembers = maxServerConnections;

    }

    public void setJoinedLobby(LobbyData joinedLobby)
    {
        this.joinedLobby = joinedLobby;
        hasJoinedLobbyBeenSet = true;
    }

    public void setServerStatus(int serverStatus)
    {
        print("[SteamLobbyManager_Heathen] setServerStatus() - : " + serverStatus);

        // Lobby metadata holds strings, so the status is stored as its decimal text; for example,
        // 3 becomes "3".
        joinedLobby[SteamLobby_DataKeys.Key_GameStatus] = serverStatus.ToString();
    }

    public void setJoinGameInProgressMode(Enum_who_can_join_game_in_progress enum_who_can_join_game_in_progress)
    {
        // Demo builds always write 2, whatever the argument. Other builds write the enum's byte
        // value as text.
        if (Static_SteamMethods.IsDemo())
        {
            joinedLobby[SteamLobby_DataKeys.Key_JoinGameInProgressMode] = ((byte)2).ToString();
        }
        else
        {
            print("[SteamLobbyManager_Heathen] setJoinGameInProgressMode() - : " + enum_who_can_join_game_in_progress);

            joinedLobby[SteamLobby_DataKeys.Key_JoinGameInProgressMode] = ((byte)enum_who_can_join_game_in_progress).ToString();
        }
    }

    /// <summary>
    /// Compares the leaving member with the Steam ID stored under the host address key. On a match,
    /// the local user leaves and the network room manager is rebuilt with the host-disconnected
    /// reason. A missing or empty key skips the check entirely.
    /// </summary>
    public void checkIfDisconnectedPlayerWasHost(UserLobbyLeaveData user)
    {
        string hostAddress = joinedLobby[SteamLobby_DataKeys.Key_HostAddress];
        Debug.Log("[SteamLobbyManager_Heathen] checkIfDisconnectedPlayerWasHost() - lobby hostAddress: " + hostAddress + ", user steamID: " + user.user.SteamId);
        if (hostAddress != null && hostAddress != "")
        {
            ulong steamID = ulong.Parse(hostAddress);
            if (steamID == user.user.SteamId)
            {
                Debug.Log("[SteamLobbyManager_Heathen] checkIfDisconnectedPlayerWasHost() - user was host. Disconnecting.");
                leaveJoinedLobby(Enum_LeavingLobbyReason.LeavingLobbyReason_HostDisconnected);
                GameMaster.GM.getNetworkMaster().startCoroutine_destroy_and_createNewNetworkRoomManagerExt(Enum_LeavingLobbyReason.LeavingLobbyReason_HostDisconnected);
            }
        }
    }

    /// <summary>
    /// Does nothing until setJoinedLobby has run. After a leave, Reset clears the flag, so a second
    /// call does not leave again.
    /// </summary>
    public void leaveJoinedLobby(Enum_LeavingLobbyReason leavingLobbyReason)
    {
        if (hasJoinedLobbyBeenSet)
        {
            leaveLobby(joinedLobby, leavingLobbyReason);
        }
    }

    /// <summary>
    /// Leaves the given lobby and clears the local flags through Reset. It then restores the server
    /// list UI that joinLobbyUsingSteamID disabled.
    /// </summary>
    public void leaveLobby(LobbyData lobby, Enum_LeavingLobbyReason leavingLobbyReason)
    {
        print("[SteamLobbyManager_Heathen] leaveLobby() - lobby id: " + lobby.SteamId + ", reason: " + leavingLobbyReason);

        lobby.Leave();
        Reset();
        GameMaster.GM.getServerListManager().enableUI_after_attempting_to_connect_to_server();
    }

    public void requestLobbyRefresh(LobbyData lobby)
    {
        print("[SteamLobbyManager_Heathen] requestLobbyRefresh() - lobbyID: " + lobby.SteamId);
        bool requestSuccess = Matchmaking.Client.RequestLobbyData(lobby);
    }

    public void requestLobbyRefreshOnJoinedLobby()
    {
        print("[SteamLobbyManager_Heathen] requestLobbyRefreshOnJoinedLobby()");
        if(joinedLobby != null)
        {
            requestLobbyRefresh(joinedLobby);
        }
        else
        {
            print("[SteamLobbyManager_Heathen] requestLobbyRefreshOnJoinedLobby() - Joined lobby is NULL");
        }
    }

    /// <summary>
    /// Disables the server list UI before starting the join; leaveLobby is where it is re-enabled.
    /// </summary>
    public void joinLobbyUsingSteamID(ulong steamID)
    {
        print("[SteamLobbyManager_Heathen] joinLobbyUsingSteamID() - steamID: " + steamID);
        GameMaster.GM.getServerListManager().disableUI_while_attempting_to_connect_to_server(true, false);
        lobbyManager.Join(steamID);

    }

    /// <summary>
    /// Only the registered instance leaves the lobby, so a duplicate destroyed in Awake leaves the
    /// real lobby untouched.
    /// </summary>
    private void OnDestroy()
    {
        if (GameMaster.GM.getSteamManager().getSteamLobby_Heathen() == this)
        {
            if (hasJoinedLobbyBeenSet)
            {
                leaveLobby(joinedLobby, Enum_LeavingLobbyReason.LeavingLobbyReason_SteamLobbyFacepunch_objectDestroyed);
            }
        }
    }

    #region Lobby Stuff
    public void requestLobbyList()
    {
        lobbyManager.Search();
    }

    /// <summary>
    /// Chooses the lobby type from the server setting: 0 gives Public and 1 gives Friends only. Any
    /// other value leaves the type as it is, which after hostLobby is private. Demo builds always
    /// set private.
    /// </summary>
    public void setServerPublic_after_setting_serverPingLocation_and_selectedMap()
    {
        print("[SteamLobbyManager_Heathen] setServerPublic_after_setting_serverPingLocation_and_selectedMap()");
        if (Static_SteamMethods.IsDemo())
        {
            setLobby_Public_FriendsOnly_Private(Enum_LobbyType_Public_FriendsOnly_Private.Private);
        }
        else if (Static_Local_ServerSettings.struct_Networked_ServerSettings_Server.is_server_Public_FriendsOnly_Private == 0)
        {
            setLobby_Public_FriendsOnly_Private(Enum_LobbyType_Public_FriendsOnly_Private.Public);
        }
        else if (Static_Local_ServerSettings.struct_Networked_ServerSettings_Server.is_server_Public_FriendsOnly_Private == 1)
        {
            setLobby_Public_FriendsOnly_Private(Enum_LobbyType_Public_FriendsOnly_Private.Friends_only);
        }
    }

    public void setLobby_Public_FriendsOnly_Private(Enum_LobbyType_Public_FriendsOnly_Private enum_LobbyType_Public_FriendsOnly_Private)
    {
        // Demo builds force a private lobby regardless of the argument.
        if (Static_SteamMethods.IsDemo())
        {
            joinedLobby.SetType(ELobbyType.k_ELobbyTypePrivate);
            print("[SteamLobbyManager_Heathen] setLobbyPublic_FriendsOnly_Private_from_number () - Setting lobby PRIVATE");
        }
        else if (enum_LobbyType_Public_FriendsOnly_Private == Enum_LobbyType_Public_FriendsOnly_Private.Public)
        {
            joinedLobby.SetType(ELobbyType.k_ELobbyTypePublic);
            print("[SteamLobbyManager_Heathen] setLobbyPublic_FriendsOnly_Private_from_number () - Setting lobby PUBLIC");
        }
        else if (enum_LobbyType_Public_FriendsOnly_Private == Enum_LobbyType_Public_FriendsOnly_Private.Friends_only)
        {
            joinedLobby.SetType(ELobbyType.k_ELobbyTypeFriendsOnly);
            print("[SteamLobbyManager_Heathen] setLobbyPublic_FriendsOnly_Private_from_number () - Setting lobby FRIENDS ONLY");
        }
        else if (enum_LobbyType_Public_FriendsOnly_Private == Enum_LobbyType_Public_FriendsOnly_Private.Private)
        {
            joinedLobby.SetType(ELobbyType.k_ELobbyTypePrivate);
            print("[SteamLobbyManager_Heathen] setLobbyPublic_FriendsOnly_Private_from_number () - Setting lobby PRIVATE");
        }
    }

    public void setIsOvertimeEnabled(bool isOvertimeEnabled)
    {
        // Booleans are stored in the metadata as "1" or "0".
        if(isOvertimeEnabled)
            joinedLobby[SteamLobby_DataKeys.Key_IsOvertimeEnabled] = "1";
        else
            joinedLobby[SteamLobby_DataKeys.Key_IsOvertimeEnabled] = "0";
    }

    public void setIsAdvancedSettingsModified(bool isAdvancedSettingsModified)
    {
        if(isAdvancedSettingsModified)
            joinedLobby[SteamLobby_DataKeys.Key_IsAdvancedSettingsModified] = "1";
        else
            joinedLobby[SteamLobby_DataKeys.Key_IsAdvancedSettingsModified] = "0";
    }

    public void setMatchTime(short matchTime)
    {
        joinedLobby[SteamLobby_DataKeys.Key_MatchTime] = matchTime.ToString();
    }

    public void setMaxPlayersInLobby(byte maxPlayersInLobby)
    {
        // Changes the joined lobby's member limit directly, whereas hostLobby sets it through the
        // LobbyManager.
        joinedLobby.MaxMembers = maxPlayersInLobby;
    }

    public int getNumberOfPlayersInLobby()
    {
        return joinedLobby.MemberCount;
    }

    public string getLobbyName()
    {
        return joinedLobby[SteamLobby_DataKeys.Key_ServerName];
    }

    /// <summary>
    /// Handles SteamManager's ping event. The host is recognised by matching the host address key
    /// against the local Steam ID as text. The host publishes the cached ping location to the
    /// lobby. Other clients only refresh the ping shown on each server list entry, and only when
    /// the server list canvas exists.
    /// </summary>
    public void setLocalPingLocation_to_lobby()
    {
        print("[SteamLobbyManager_Heathen] setLocalPingLocation_to_server() - Checking if local client is owner of joined lobby, then try to set server ping location");
        //If host, set server ping
        if (joinedLobby == null)
        {
            print("[SteamLobbyManager_Heathen] setLocalPingLocation_to_server() - joinedLobby is NULL. returning.");
            return;
        }
        string steamID_owner_of_lobby = joinedLobby[SteamLobby_DataKeys.Key_HostAddress];
        CSteamID steamID_local_user = SteamUser.GetSteamID();
        if (steamID_owner_of_lobby == steamID_local_user.ToString())
        {
            joinedLobby[SteamLobby_DataKeys.Key_ServerLocalPingLocation] = SteamManager.STATIC_LOCAL_PING_LOCATION;
            hasSetPingLocation = true;
            print("[SteamLobbyManager_Heathen] setLocalPingLocation_to_server() - Local client is host, and ping location has been set successfully");
        }
        else 
        {
            print("[SteamLobbyManager_Heathen] setLocalPingLocation_to_server() - Local client is not host. Updating all server list entries ping");
            if(GameMaster.GM.getServerListManager() != null && GameMaster.GM.getServerListManager().getServerListCanvas() != null)
            {
                GameMaster.GM.getServerListManager().getServerListCanvas().updateAllEntriesPing();
            }
            
        }
    }

    public bool getHasSetServerPingLocation()
    {
        return hasSetPingLocation;
    }

    /// <summary>
    /// Searches the LobbyManager's members one by one. An ID that is not found returns the ID
    /// prefixed by an asterisk; for example, 42 gives "*42".
    /// </summary>
    private string get_LobbyMember_Name_by_steamID(ulong steamID)
    {
        for (int i = 0; i < lobbyManager.MemberCount; i++)
        {
            if (lobbyManager.Members[i].user.SteamId == steamID)
            {
                return lobbyManager.Members[i].user.Name;
            }
        }

        return "*" + steamID;
    }

    /// <summary>
    /// In the multiplayer lobby and in-game scenes, names come from the registered instance's
    /// member list. In any other scene, only the local user's own name can be returned, and any
    /// other ID gives null.
    /// </summary>
    public static string Get_Player_Name_by_steamID(ulong steamID)
    {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == FinalSettings.sceneName_multiplayerLobby || UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == FinalSettings.sceneName_multiplayerInGame)
        {
            return GameMaster.GM.getSteamManager().getSteamLobby_Heathen().get_LobbyMember_Name_by_steamID(steamID);
        }
        else
        {
            if (HeathenEngineering.SteamworksIntegration.UserData.Me.SteamId == steamID)
            {
                return HeathenEngineering.SteamworksIntegration.UserData.Me.Name;
            }
            else
            {
                return null;
            }
        }
    }

    #endregion


    public LobbyData getJoinedLobby()
    {
        return joinedLobby;
    }

    #region Kick players
    /// <summary>
    /// Kicks every banned ID from the joined lobby, but only while the ban list is below the
    /// configured maximum. At or above that maximum, an error is logged and no one is added.
    /// </summary>
    public void add_all_banned_players_to_KickList()
    {
        print("[SteamLobbyManager_Heathen] add_all_banned_players_to_KickList()");
        List<ulong> list_bannedPlayerIDs = GameMaster.GM.getMutedBannedPlayersManager().getList_All_Banned_PlayerIDs();
        if (list_bannedPlayerIDs.Count >= FinalSettings.BanList_Max_number_of_banned_players) Debug.LogError("[SteamLobbyManager_Heathen] add_all_banned_players_to_KickList() - list_bannedPlayerIDs.Count >= FinalSettings.BanList_Max_number_of_banned_players");
        else
        {
            for (int i = 0; i < list_bannedPlayerIDs.Count; i++)
            {
                joinedLobby.KickMember(new CSteamID(GameMaster.GM.getMutedBannedPlayersManager().getList_All_Banned_PlayerIDs()[i]));
            }
            print("[SteamLobbyManager_Heathen] add_all_banned_players_to_KickList() - New KickList length: " + joinedLobby.GetKickList().Length);
        }
    }

    public void addPlayer_to_KickList(ulong steamID)
    {
        // The logged length is read before KickMember runs, so it shows the count before this ID
        // is added.
        print("[SteamLobbyManager_Heathen] addPlayer_to_KickList() - steamID: " + steamID + ". New KickList length: " + joinedLobby.GetKickList().Length);
        joinedLobby.KickMember(new CSteamID(steamID));
    }

    public void removePlayer_from_KickList(ulong steamID)
    {
        joinedLobby.RemoveFromKickList(new CSteamID(steamID));

        print("[SteamLobbyManager_Heathen] removePlayer_from_KickList() - steamID: " + steamID + ". New KickList length: " + joinedLobby.GetKickList().Length);
    }

    public void clear_KickList()
    {
        joinedLobby.ClearKickList();
        print("[SteamLobbyManager_Heathen] clear_KickList() - New KickList length: " + joinedLobby.GetKickList().Length);
    }
    #endregion

}

/// <summary>
/// Metadata keys shared by the lobby setters and readers. They are static fields rather than
/// constants, so they can be reassigned at run time.
/// </summary>
public class SteamLobby_DataKeys
{
    /// <summary>
    /// Holds the host's Steam ID as decimal text. checkIfDisconnectedPlayerWasHost parses it as a
    /// number, while setLocalPingLocation_to_lobby compares it as a string.
    /// </summary>
    public static string Key_HostAddress = "hostAddress";
    public static string Key_ServerName = "serverName";
    public static string Key_GameMode = "gameMode";
    public static string Key_GameStatus = "gameStatus";
    public static string Key_JoinGameInProgressMode = "joinGameInProgressMode";
    public static string Key_MatchTime = "matchTime";
    public static string Key_IsOvertimeEnabled = "isOvertimeEnabled";
    public static string Key_IsAdvancedSettingsModified = "isAdvancedSettingsModified";
    public static string Key_ServerLocalPingLocation = "pingLocation";
    public static string Key_ServerGameVersionNumber = "versionNumber";
}
