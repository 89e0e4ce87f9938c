/*
 * Room-player component that holds a server-set, synced player id and a player name that is looked
 * up locally. When it becomes the local player, it registers itself with the room manager, sends
 * the game version through its companion command component, and, on a server in the lobby scene,
 * triggers team assignment. On client start it resolves the name from the Steam lobby using the
 * synced id. Ready-state changes update the local lobby UI for the owning client and, on the
 * server, the networked lobby player data.
 */
using Mirror;
using UnityEngine;
using UnityEngine.SceneManagement;

[AddComponentMenu("")]
public class NetworkRoomPlayerExt : NetworkRoomPlayer
{
    /// <summary>
    /// Taken from the same GameObject in Awake; OnStartLocalPlayer calls through it, so the prefab
    /// must carry that component.
    /// </summary>
    private NetworkRoomPlayerExt_Commands networkRoomPlayerExt_Commands;

	// isOwned() is too slow, but I'm also not sure if this works 100% in all cases.
	private bool isLocalNetworkRoomPlayer = false;

    void Awake()
    {
        Debug.Log("[NetworkRoomPlayerExt] Awake()");
        networkRoomPlayerExt_Commands = transform.GetComponent<NetworkRoomPlayerExt_Commands>();
    }

	public override void OnDisable()
	{
		base.OnDisable();
		Debug.Log("[NetworkRoomPlayerExt] OnDisable()");
	}

    public override void OnStartLocalPlayer()
    {
        Debug.Log("[NetworkRoomPlayerExt] OnStartLocalPlayer()");
        base.OnStartLocalPlayer();

        // Registering this object lets the room manager return the local room player without
        // searching for it.
        GameMaster.GM.getNetworkMaster().getNetworkRoomManagerExt().local_networkRoomPlayerExt = this;
        // This flag enables the local-UI branch in ReadyStateChanged for this client's own room
        // player only.
        isLocalNetworkRoomPlayer = true;

        
        // send game version to see if the client gets kicked for imcompatability
        networkRoomPlayerExt_Commands.Cmd_SendGameVersion( GameMaster.gameVersionNumber );


        // For new maps, check if anyone needs to be assigned to a SyncList_TeamSection
        if(NetworkServer.active && SceneManager.GetActiveScene().name == FinalSettings.sceneName_multiplayerLobby)
        {
            // Runs only when this process is also the server and the lobby scene is active.
            GameMaster.GM.getMultiplayerLobbyManager().check_if_needs_to_be_assigned_to_team_after_map_has_been_selected_for_the_first_time_ServerOnly();
        }
    }

    // Note: This OnStartClient() is for the lobby
    public override void OnStartClient()
    {
        base.OnStartClient();

        // Mirror applies synced values before OnStartClient, so the lookup uses the id the server
        // set rather than the initial 99.
        set_playerName( SteamLobbyManager_Heathen.Get_Player_Name_by_steamID(getSyncVar_playerID()) );

        GameMaster.GM.getNetworkMaster().getTextChatManager().setUpTextChat_After_Creating_PlayerObject();
    }

    public override void OnClientEnterRoom()
    {
        base.OnClientEnterRoom();
    }

    public override void OnClientExitRoom()
    {
        base.OnClientExitRoom();
    }



    private void OnDestroy()
    {
        Debug.Log($"[NetworkRoomPlayerExt] OnDestroy()");
    }

    

	//	syncvars
	[Server] public void setSyncVar_playerID( ulong playerID )
    {
        Debug.Log($"[NetworkRoomPlayerExt] setSyncVar_playerID(): {playerID}");

        // Assigning a SyncVar on the server sends the new value to the clients; until this call
        // they see 99.
        syncVar_playerID = playerID;
    }

    [SerializeField, SyncVar] ulong syncVar_playerID = 99;

	public ulong getSyncVar_playerID()
	{
		return syncVar_playerID;
	}



	//==========================================


	private string playerName;

	public void set_playerName(string playerName)
	{
		Debug.Log($"[NetworkRoomPlayerExt] set_playerName(): {playerName}");

		this.playerName = playerName;
	}

	public string get_playerName()
	{
		return playerName;
	}


    public NetworkRoomPlayerExt_Commands getNetworkRoomPlayerExt_Commands()
    {
        return networkRoomPlayerExt_Commands;
    }


	[Client]
	public void setClientReadyState(bool readyState)
    {
        // Asks the server to change readyToBegin; the server then recounts readiness, and each
        // copy of this object reacts through ReadyStateChanged.
        base.CmdChangeReadyState( readyState );
		
	}

	public override void ReadyStateChanged( bool oldReadyState, bool newReadyState )
	{
		Debug.Log($"[NetworkRoomPlayerExt] ReadyStateChanged - playerID: {getSyncVar_playerID()}, newReadyState: {newReadyState}");


		//  The local client stores its own ready state
		if(isLocalNetworkRoomPlayer)
		{
			// update ready status bool and readyStatusLabels thru multiplayerLobbyManager
			if(GameMaster.GM.getMultiplayerLobbyManager() != null)
			{
				GameMaster.GM.getMultiplayerLobbyManager().setLocalClientReadyState(newReadyState);
			}
		}

		// On the server this runs for every room player, not just the local one, so the networked
		// lobby data mirrors each player's ready flag; the null and no-team arguments are passed
		// along with the new ready state.
		if(NetworkServer.active)
		{
			if(GameMaster.GM.getMultiplayerLobbyManager() != null && GameMaster.GM.getMultiplayerLobbyManager().getMultiplayerLobby_Networked() != null)
			{
				GameMaster.GM.getMultiplayerLobbyManager().getMultiplayerLobby_Networked().setNewData_to_MultiplayerLobbyPlayer(
					getSyncVar_playerID(),
					null,
					FinalSettings.teamNumber_noTeamSelected,
					true,
					newReadyState,
					pelverio.ENUM_Bot_Difficulty_Setting.Braindead
					);
			}
		}
	}
}//NetworkRoomPlayerExt
