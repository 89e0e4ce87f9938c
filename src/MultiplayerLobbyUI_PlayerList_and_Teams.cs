/*
 * Keeps the lobby player list in step with incoming lobby player data. There is one list entry per
 * player ID, made from a prefab under a shared content holder. Team 1, team 2 and spectator header
 * rows split that single list, so an entry's team is shown by where it sits among them, and
 * entries are moved by sibling index. Every add, update or removal also refreshes the total count
 * text, and add or update sets the entry's ready mark through the ready-and-start UI. Team counts
 * come from a coroutine that waits for networked server settings, and Update flashes any team
 * count that is over the map's limit.
 */
using Mirror;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

public class MultiplayerLobbyUI_PlayerList_and_Teams : MonoBehaviour
{
    /// <summary>
    /// Maps each player ID to its list entry. It is the only record of which entries exist, and its
    /// Count is the total shown in the player count text.
    /// </summary>
    Dictionary<ulong, MultiplayerLobby_PlayerList_PlayerObject> dictionary_playerID_to_MultiplayerLobby_PlayerList_PlayerObject = new Dictionary<ulong, MultiplayerLobby_PlayerList_PlayerObject>();
    public GameObject prefab_Lobby_PlayerList_PlayerObject;

    [SerializeField] Transform playerList_ContentHolder = null;
    [SerializeField] Transform playerList_TEAM_JOINABLE_TEAM1 = null;
    [SerializeField] Transform playerList_TEAM_JOINABLE_TEAM2 = null;
    [SerializeField] Transform playerList_TEAM_JOINABLE_TEAM_SPECTATOR = null;

    [SerializeField] TMP_Text tmp_playerList_totalPlayerCount = null;
    [SerializeField] TMP_Text tmp_Team1_playerCount = null;
    [SerializeField] TMP_Text tmp_Team2_playerCount = null;

    /// <summary>
    /// These flags are set by Coroutine_setTeamPlayerCounts and read every frame by
    /// updateFlashingColor.
    /// </summary>
    bool isTooManyPlayersInTeam1 = false;
    bool isTooManyPlayersInTeam2 = false;
    float flashingSpeed = 2f;

    [SerializeField] GameObject obj_Button_Add_Bot_Team_1 = null;
    [SerializeField] GameObject obj_Button_Remove_Bot_Team_1 = null;
    [SerializeField] GameObject obj_Button_Add_Bot_Team_2 = null;
    [SerializeField] GameObject obj_Button_Remove_Bot_Team_2 = null;

    [SerializeField] MultiplayerLobbyUI multiplayerLobbyUI = null;

    void Start()
    {
        // Only the server keeps the bot add and remove buttons; clients destroy them.
        if (!NetworkServer.active)
        {
            Destroy(obj_Button_Add_Bot_Team_1);
            Destroy(obj_Button_Remove_Bot_Team_1);
            Destroy(obj_Button_Add_Bot_Team_2);
            Destroy(obj_Button_Remove_Bot_Team_2);
        }
    }
    void Update()
    {
        updateFlashingColor();
    }

    public void add_or_update_Lobby_PlayerList_PlayerObject(Struct_MultiplayerLobbyPlayer struct_MultiplayerLobbyPlayer)
    {
        // An ID that is already present updates its entry in place, so repeated data for one
        // player never makes a second entry.
        if (dictionary_playerID_to_MultiplayerLobby_PlayerList_PlayerObject.ContainsKey(struct_MultiplayerLobbyPlayer.playerID))
        {
            // update player entry
            Debug.Log("[MultiplayerLobbyUI] add_or_update_Lobby_PlayerList_PlayerObject - player object already exist: update entry");
            MultiplayerLobby_PlayerList_PlayerObject multiplayerLobby_PlayerList_PlayerObject;
            dictionary_playerID_to_MultiplayerLobby_PlayerList_PlayerObject.TryGetValue(struct_MultiplayerLobbyPlayer.playerID, out multiplayerLobby_PlayerList_PlayerObject);
            multiplayerLobby_PlayerList_PlayerObject.setPlayerData(struct_MultiplayerLobbyPlayer.playerID, struct_MultiplayerLobbyPlayer.playerTeamNumber, struct_MultiplayerLobbyPlayer.is_BOT, struct_MultiplayerLobbyPlayer.bot_difficulty_setting, struct_MultiplayerLobbyPlayer.playerName);
            // The team may have changed, so the entry is placed under the right header again.
            setPlayerToTeamNumber(multiplayerLobby_PlayerList_PlayerObject.transform, multiplayerLobby_PlayerList_PlayerObject.getTeamNumber());
        }
        else
        {
            // add player entry

            Debug.Log("[MultiplayerLobbyUI] add_or_update_Lobby_PlayerList_PlayerObject - player object does not exist: create entry");
            // With a parent given, the new entry becomes the last child of the content holder,
            // below every header, until setPlayerToTeamNumber moves it.
            GameObject playerObject = Instantiate(prefab_Lobby_PlayerList_PlayerObject, playerList_ContentHolder);
            MultiplayerLobby_PlayerList_PlayerObject multiplayerLobby_PlayerList_PlayerObject = playerObject.GetComponent<MultiplayerLobby_PlayerList_PlayerObject>();
            multiplayerLobby_PlayerList_PlayerObject.setPlayerData(struct_MultiplayerLobbyPlayer.playerID, struct_MultiplayerLobbyPlayer.playerTeamNumber, struct_MultiplayerLobbyPlayer.is_BOT, struct_MultiplayerLobbyPlayer.bot_difficulty_setting, struct_MultiplayerLobbyPlayer.playerName);
            // The key is the ID read back from the entry after setPlayerData.
            dictionary_playerID_to_MultiplayerLobby_PlayerList_PlayerObject.Add(multiplayerLobby_PlayerList_PlayerObject.getPlayerID(), multiplayerLobby_PlayerList_PlayerObject);
            setPlayerToTeamNumber(multiplayerLobby_PlayerList_PlayerObject.transform, multiplayerLobby_PlayerList_PlayerObject.getTeamNumber());

            // update if player is muted
            if (GameMaster.GM.getMutedBannedPlayersManager() != null)
            {
                multiplayerLobby_PlayerList_PlayerObject.setMuted(GameMaster.GM.getMutedBannedPlayersManager().isPlayerMuted(struct_MultiplayerLobbyPlayer.playerID));
            }
        }

        // This runs on both paths after the entry exists, because setPlayerReadyState finds the
        // entry in this dictionary and only logs when it is missing.
        multiplayerLobbyUI.getMultiplayerLobbyUI_Ready_and_Start().setPlayerReadyState(struct_MultiplayerLobbyPlayer.playerID, struct_MultiplayerLobbyPlayer.isReady);

        updatePlayerList_totalPlayerCount();
    }

    /// <summary>
    /// An unknown ID removes nothing, but the count text is still refreshed.
    /// </summary>
    public void remove_Lobby_PlayerList_PlayerObject(ulong playerID)
    {
        if (dictionary_playerID_to_MultiplayerLobby_PlayerList_PlayerObject.ContainsKey(playerID))
        {
            MultiplayerLobby_PlayerList_PlayerObject multiplayerLobby_PlayerList_PlayerObject;
            dictionary_playerID_to_MultiplayerLobby_PlayerList_PlayerObject.TryGetValue(playerID, out multiplayerLobby_PlayerList_PlayerObject);
            Destroy(multiplayerLobby_PlayerList_PlayerObject.gameObject);
            dictionary_playerID_to_MultiplayerLobby_PlayerList_PlayerObject.Remove(playerID);
        }
        updatePlayerList_totalPlayerCount();
    }

    /// <summary>
    /// Moves an entry only when it is outside its team's section; an entry already in place, or a
    /// team number that matches none of the three, is left where it is.
    /// </summary>
    public void setPlayerToTeamNumber(Transform lobby_PlayerList_PlayerObject, short teamNumber)
    {
        // Player list is in order: includes SPECTATOR so it is TEAM 1 - TEAM 2 - SPECTATOR.
        Debug.Log("[MultiplayerLobbyUI] setPlayerToTeamNumber - teamNumber: " + teamNumber);

        int sibilingIndex_lobby_PlayerList_PlayerObject = lobby_PlayerList_PlayerObject.GetSiblingIndex();
        int sibilingIndex_team1_title = playerList_TEAM_JOINABLE_TEAM1.GetSiblingIndex();
        int sibilingIndex_team2_title = playerList_TEAM_JOINABLE_TEAM2.GetSiblingIndex();
        int sibilingIndex_TeamSpectator_title = playerList_TEAM_JOINABLE_TEAM_SPECTATOR.GetSiblingIndex();

        if (teamNumber == FinalSettings.team1Number)
        {
            // Example for team 1: headers at 0, 3 and 6 and the entry at 8 (below team 2's
            // header). SetSiblingIndex(3) puts the entry at 3 and pushes team 2's header to 4, so
            // the entry is last in team 1.
            if (sibilingIndex_lobby_PlayerList_PlayerObject < sibilingIndex_team1_title || sibilingIndex_lobby_PlayerList_PlayerObject > sibilingIndex_team2_title)
            {
                lobby_PlayerList_PlayerObject.SetSiblingIndex(sibilingIndex_team2_title);
            }
        }
        else if (teamNumber == FinalSettings.team2Number)
        {
            if (sibilingIndex_lobby_PlayerList_PlayerObject < sibilingIndex_team2_title || sibilingIndex_lobby_PlayerList_PlayerObject > sibilingIndex_TeamSpectator_title)
            {
                // Here the entry is above the spectator header, which is above team 2's. Removing
                // the entry shifts the spectator header up by one, so spectator index minus 1
                // lands just before it. Example: headers 0, 3, 6 and the entry at 1: it goes to 5
                // and the spectator header stays at 6.
                if (sibilingIndex_lobby_PlayerList_PlayerObject < sibilingIndex_TeamSpectator_title)
                {
                    lobby_PlayerList_PlayerObject.SetSiblingIndex(sibilingIndex_TeamSpectator_title - 1);
                }
                else
                {
                    // Here the entry is below the spectator header, so its removal does not shift
                    // that header. Inserting at the header's index puts the entry just before it.
                    // Example: the entry at 8 goes to 6 and the header moves to 7.
                    lobby_PlayerList_PlayerObject.SetSiblingIndex(sibilingIndex_TeamSpectator_title);
                }

            }
        }
        else if (teamNumber == FinalSettings.teamNumber_spectator)
        {
            // The spectator section runs to the end of the list, so moving to the last sibling
            // always lands in it.
            if (sibilingIndex_lobby_PlayerList_PlayerObject < sibilingIndex_TeamSpectator_title)
            {
                lobby_PlayerList_PlayerObject.SetAsLastSibling();
            }
        }
    }

    /// <summary>
    /// This is a coroutine so it can wait, one frame at a time, until the network master and its
    /// networked server settings exist before reading them.
    /// </summary>
    public IEnumerator Coroutine_setTeamPlayerCounts(int numberOfPlayersIn_Team1, int numberOfPlayersIn_Team2, int numberOfPlayersIn_TeamSpectator)
    {
        while (GameMaster.GM.getNetworkMaster() == null || GameMaster.GM.getNetworkMaster().getServerSettings_Networked() == null)
            yield return null;

        // The limits come from the game-mode settings. Counts show as players/limit, so 5 players
        // with a limit of 4 gives "5/4" and turns on flashing.
        byte max_players_set_by_map_in_Team1 = GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Get_syncVar_Struct_Networked_ServerSettings_GameMode().max_players_set_by_map_in_Team1;
        byte max_players_set_by_map_in_Team2 = GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Get_syncVar_Struct_Networked_ServerSettings_GameMode().max_players_set_by_map_in_Team2;

        // Both flags are cleared first, so a team back within its limit stops flashing. The else
        // branches then reset its colour to white, since updateFlashingColor no longer touches it.
        isTooManyPlayersInTeam1 = false;
        isTooManyPlayersInTeam2 = false;

        tmp_Team1_playerCount.text = numberOfPlayersIn_Team1 + "/" + max_players_set_by_map_in_Team1;
        tmp_Team2_playerCount.text = numberOfPlayersIn_Team2 + "/" + max_players_set_by_map_in_Team2;

        if (numberOfPlayersIn_Team1 > max_players_set_by_map_in_Team1)
        {
            isTooManyPlayersInTeam1 = true;
        }
        else
        {
            tmp_Team1_playerCount.color = Color.white;
        }

        if (numberOfPlayersIn_Team2 > max_players_set_by_map_in_Team2)
        {
            isTooManyPlayersInTeam2 = true;
        }
        else
        {
            tmp_Team2_playerCount.color = Color.white;
        }
    }

    public void updateFlashingColor()
    {
        if (isTooManyPlayersInTeam1)
        {
            // PingPong moves green and blue from 0 to 1 and back, so the text swings between red
            // and white. With flashingSpeed 2, one red-white-red cycle takes one second of
            // unscaled time, so it keeps flashing even when timeScale is 0.
            tmp_Team1_playerCount.color = new Color(1, Mathf.PingPong(flashingSpeed * Time.unscaledTime, 1), Mathf.PingPong(flashingSpeed * Time.unscaledTime, 1), 1);
        }
        if (isTooManyPlayersInTeam2)
        {
            tmp_Team2_playerCount.color = new Color(1, Mathf.PingPong(flashingSpeed * Time.unscaledTime, 1), Mathf.PingPong(flashingSpeed * Time.unscaledTime, 1), 1);
        }
    }

    public void updatePlayerList_totalPlayerCount()
    {
        // 10 is shown as the limit until networked server settings exist.
        int max_server_connections = 10;

        if (GameMaster.GM.getNetworkMaster().getServerSettings_Networked() != null)
        {
            max_server_connections = GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Get_syncVar_Struct_Networked_ServerSettings_Server().max_server_connections;
        }
        tmp_playerList_totalPlayerCount.text = dictionary_playerID_to_MultiplayerLobby_PlayerList_PlayerObject.Count + "/" + max_server_connections;
    }

    /// <summary>
    /// Returns the live dictionary rather than a copy; MultiplayerLobbyUI_Ready_and_Start reads it
    /// to find entries.
    /// </summary>
    public Dictionary<ulong, MultiplayerLobby_PlayerList_PlayerObject> getDictionary_playerID_to_MultiplayerLobby_PlayerList_PlayerObject()
    {
        return dictionary_playerID_to_MultiplayerLobby_PlayerList_PlayerObject;
    }
}
