/*
 * Keeps the list of players this instance knows about and sends player creation to the network
 * player spawner. The three create methods only pass their arguments to the spawner reached
 * through GameMaster; putting a player on the list is a separate call to addPlayerToPlayerList.
 * That call also refreshes the scoreboard's unassigned players when the game manager, its UI
 * manager and the scoreboard all exist. The list is built in Awake, so adding or removing a player
 * before then hits a null list.
 */
using Mirror;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using Steamworks;


public class PlayerManager : MonoBehaviour
{
    public GameManager gameManager;

    /// <summary>
    /// Changed only through addPlayerToPlayerList and removePlayerFromPlayerList; getList_Players
    /// returns this same list, not a copy.
    /// </summary>
    private List<Player> list_Players;

    public Dictionary<UInt32, Player> dictionary_Players_netID = new Dictionary<UInt32, Player>();
    public Dictionary<UInt64, Player> dictionary_PlayerID_Player = new Dictionary<UInt64, Player>();

    void Awake()
    {
        list_Players = new List<Player>();
    }

    public Player createPlayer(NetworkInGamePlayer networkInGamePlayer, ENUM_PLAYER_TYPE player_type)
    {
        return GameMaster.GM.getNetworkMaster().getInGameNetworkManager().getNetworkSpawner_Players().createPlayer(networkInGamePlayer, player_type);
    }

    public Player createPlayer_Dummy(ENUM_PLAYER_TYPE player_type, short team_number)
    {
        return GameMaster.GM.getNetworkMaster().getInGameNetworkManager().getNetworkSpawner_Players().createPlayer_DUMMY(player_type, team_number);
    }

    public Player createPlayer_BOT(ENUM_PLAYER_TYPE player_type, UInt64 bot_player_ID, short team_number, pelverio.ENUM_Bot_Difficulty_Setting bot_Difficulty_Setting)
    {
        return GameMaster.GM.getNetworkMaster().getInGameNetworkManager().getNetworkSpawner_Players().createPlayer_BOT(player_type, bot_player_ID, team_number, bot_Difficulty_Setting);
    }

    public List<Player> getList_Players()
    {
        return list_Players;
    }

    /// <summary>
    /// Linear scan that returns true at the first bot whose team matches; an empty list or a team
    /// with no bots gives false.
    /// </summary>
    public bool Get_is_there_any_BOTS_in_team(short team_number)
    {
        for (int i = 0; i < getList_Players().Count; i++)
        {
            if (getList_Players()[i].Get_Player_Type() == ENUM_PLAYER_TYPE.BOT_PLAYER &&
                getList_Players()[i].getTeamNumber() == team_number)
            {
                return true;
            }
        }

        return false;
    }

    public void addPlayerToPlayerList(Player player)
    {
        // There is no duplicate check, so adding one player twice leaves two entries, and one
        // removal takes out only the first.
        list_Players.Add(player);
        Debug.Log("Player added to PlayerManager - name: " + player.get_playerName() + ", playerId: " + player.getSyncVar_playerID());

        // Each level is null-checked, so a player added before the in-game UI exists just skips
        // the refresh; nothing here retries it later.
        if (GameMaster.GM.getGameManager() != null)
        {
            if (GameMaster.GM.getGameManager().inGameUIManager != null)
            {
                if (GameMaster.GM.getGameManager().inGameUIManager.getScoreboard() != null)
                {
                    GameMaster.GM.getGameManager().inGameUIManager.getScoreboard().updateUnassignedPlayers();
                }
            }
        }
    }

    public void removePlayerFromPlayerList(Player player)
    {
        // A player not on the list is ignored with no log line.
        if (list_Players.Contains(player))
        {
            list_Players.Remove(player);
            Debug.Log("Player removed from PlayerManager - name: " + player.get_playerName() +
                ", id: " + player.getSyncVar_playerID() + ", team: " + player.getTeamNumber());
        }
    }
}
