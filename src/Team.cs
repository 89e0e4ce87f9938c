/*
 * Holds one networked team's name, number, score and the replicated list of member player IDs, and
 * decides who may join it. On wake it retries each fixed update until the game manager's team
 * manager exists and then registers itself there. Until it registers, its transform stays in the
 * GameMaster's list of objects that have not finished setting up. Server-side join and leave calls
 * update the ID list, the player's team number, the spawn point assignment and any open team
 * selector or scoreboard counts. For real players in a started game, they also notify the bot
 * spawn manager. The capacity check can kick the last joined bot to make room for a real player.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Mirror;
using UnityEngine;

public partial class Team : NetworkBehaviour
{
    [SyncVar] string teamName;
    [SyncVar] byte teamNumber;
    [SyncVar] int teamScore;

    /// <summary>
    /// Player IDs of the members, replicated to clients; its Count is the team size used by every
    /// capacity and balance check.
    /// </summary>
    readonly SyncList_ULong SyncListULong_playerIDs = new SyncList_ULong();
    /// <summary>
    /// Concrete list type so the member list can be declared, returned by
    /// getSyncListInt_playerIDs_inTeam and read by TeamManager.
    /// </summary>
    public class SyncList_ULong : SyncList<ulong> { }

    /// <summary>
    /// Ends the registration loop after the single successful addTeam call.
    /// </summary>
    bool hasAddedSelfToTeamManager = false;
    Team_Commands team_commands;

    void Awake()
    {
        team_commands = transform.GetComponent<Team_Commands>();
        // Registration is polled rather than done once because the game manager or its team
        // manager may not exist yet when this object wakes.
        StartCoroutine(Coroutine_addSelfToTeamManager());
    }
    void Start()
    {
    }
    IEnumerator Coroutine_addSelfToTeamManager()
    {
        while (!hasAddedSelfToTeamManager)
        {
            if ((GameMaster.GM.getGameManager() != null) && (GameMaster.GM.getGameManager().teamManager != null))
            {
                GameMaster.GM.getGameManager().teamManager.addTeam(this);

                hasAddedSelfToTeamManager = true;

                // Once registered, the transform leaves the pending-setup list, so that list only
                // holds objects still waiting.
                if (GameMaster.GM.getList_transforms_not_finished_setting_up().Contains(transform)) GameMaster.GM.getList_transforms_not_finished_setting_up().Remove(transform);
            }

            if (!hasAddedSelfToTeamManager)
            {
                // The Contains check keeps the transform in the pending list only once, although
                // this branch runs on every retry.
                if (!GameMaster.GM.getList_transforms_not_finished_setting_up().Contains(transform)) GameMaster.GM.getList_transforms_not_finished_setting_up().Add(transform);

                // Retries on the next physics step until the team manager appears.
                yield return new WaitForFixedUpdate();
            }
        }
    }
    public override void OnStartClient()
    {
        base.OnStartClient();

        // Hooks the handler so this client reacts to each change of the replicated member list.
        SyncListULong_playerIDs.Callback += SyncListULong_playerIDs_Callback;
    }
    //-------------------------------------------------------------------------------------------------
    [Server]
    public void setTeamName(string teamName)
    {
        this.teamName = teamName;
    }

    [Server]
    public void setTeamNumber(byte teamNumber)
    {
        this.teamNumber = teamNumber;
    }

    [Server]
    public void setTeamScore(int teamScore)
    {
        this.teamScore = teamScore;
    }
    [Server]
    public bool addPlayerToTeam(Player player)
    {
        // When the team is full, canAddPlayerToTeam may already have kicked a bot before returning
        // true, so the Add below takes the slot that bot held.
        if (canAddPlayerToTeam(player))
        {
            SyncListULong_playerIDs.Add(player.getSyncVar_playerID());

            player.setNewTeamNumber(teamNumber);

            updateTeamSelectorText();

            // Uses the default spawn point rule; the priority variant below differs only in this
            // call and in not notifying the bot spawn manager.
            GameMaster.GM.getGameManager().shipAndSpawnManager.assignPlayerToSpawnPoint(player);

            Debug.Log("[Team " + teamNumber + "] addPlayerToTeam SUCCESSFUL: " + player.get_playerName() + "");


            /// Kick a BOT if any one available
            /// 
            if(player.Get_Player_Type() == ENUM_PLAYER_TYPE.REAL_PLAYER)
            {
                // Bot rebalancing runs only for real players and only once the game has started,
                // so bots joining never trigger it.
                if(GameMaster.GM.getGameManager().getGameSyncVars().hasGameStarted())
                {
                    GameMaster.GM.getGameManager().Get_Bot_Manager().Get_Bot_Spawn_Manager().Do_When_a_Player_Joins_or_Leaves_a_Team();
                }
                
            }


            return true;
        }
        else
        {
            Debug.Log("[Team " + teamNumber + "] addPlayerToTeam FAILED: " + player.get_playerName() + "");

            return false;
        }
    }

    [Server]
    public bool addPlayerToTeam_With_SpawnPoint_Priority(Player player, short spawnPointPriority)
    {
        if (canAddPlayerToTeam(player))
        {
            SyncListULong_playerIDs.Add(player.getSyncVar_playerID());

            player.setNewTeamNumber(teamNumber);

            updateTeamSelectorText();

            // The caller's spawnPointPriority is passed straight through to the spawn point
            // assignment.
            GameMaster.GM.getGameManager().shipAndSpawnManager.assignPlayerToSpawnPoint_With_SpawnPointPriority(player, spawnPointPriority);

            Debug.Log("[Team " + teamNumber + "] addPlayerToTeam SUCCESSFUL: " + player.get_playerName() + "");

            return true;
        }
        else
        {
            Debug.Log("[Team " + teamNumber + "] addPlayerToTeam FAILED: " + player.get_playerName() + "");

            return false;
        }
    }



    /// <summary>
    /// In the test ship scene, only free ship spawn points for this team number matter and the
    /// max-player settings are ignored. Elsewhere a full team 1 or team 2 admits a real player only
    /// by kicking its last joined bot, and it rejects bots and null. Any other team number has no
    /// cap. Example: max 4, 4 IDs, a real player and one bot present gives a kicked bot and true.
    /// </summary>
    public bool canAddPlayerToTeam(Player player)
    {

        // Testing Ship scene
        if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == FinalSettings.sceneName_testShipScene) 
        {
            if(GameMaster.GM.getGameManager().shipAndSpawnManager.shipSpawnPointManager.Get_is_any_Ship_Spaw_Points_available_for_team_number(teamNumber))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            if (teamNumber == FinalSettings.team1Number)
            {
                // The team counts as full once Count reaches the maximum; with max 5 and 5 IDs the
                // branch is taken.
                if (GameSettingsManager.getCurrentGameSettings().maxPlayersIn_Team1 <= SyncListULong_playerIDs.Count)
                {
                    // remove a bot as well
                    if ((player != null) &&  player.Get_Player_Type() == ENUM_PLAYER_TYPE.REAL_PLAYER)
                    {
                        if (!GameMaster.GM.getGameManager().playerManager.Get_is_there_any_BOTS_in_team(FinalSettings.team1Number)) // If no BOTS in Team1, return false
                        {
                            return false;
                        }

                        // The kick happens inside this check, so even a call that does not go on
                        // to add the player removes a bot.
                        GameMaster.GM.getGameManager().Get_Bot_Manager().Get_Bot_Spawn_Manager().Kick_last_joined_BOT_from_team(teamNumber, false);

                        return true;
                    }                    

                    return false;
                }
            }
            else if (teamNumber == FinalSettings.team2Number)
            {
                if (GameSettingsManager.getCurrentGameSettings().maxPlayersIn_Team2 <= SyncListULong_playerIDs.Count)
                {
                    // remove a bot as well
                    if ((player != null) && player.Get_Player_Type() == ENUM_PLAYER_TYPE.REAL_PLAYER)
                    {
                        if (!GameMaster.GM.getGameManager().playerManager.Get_is_there_any_BOTS_in_team(FinalSettings.team2Number)) // If no BOTS in Team2, return false
                        {
                            return false;
                        }

                        GameMaster.GM.getGameManager().Get_Bot_Manager().Get_Bot_Spawn_Manager().Kick_last_joined_BOT_from_team(teamNumber, false);

                        return true;
                    }

                    return false;
                }              
            }

            // Reached when the team is below its maximum or is neither team 1 nor team 2.
            return true;
        }             
    }

    [Server]
    public void removePlayerFromTeam(Player player)
    {
        // Null players and non-members are ignored, so TeamManager can call this on every team
        // without tracking which one holds the player.
        if ((player != null) && SyncListULong_playerIDs.Contains(player.getSyncVar_playerID()))
        {
            SyncListULong_playerIDs.Remove(player.getSyncVar_playerID());

            // Leaves the player with the no-team-selected number rather than any real team.
            player.setNewTeamNumber(FinalSettings.teamNumber_noTeamSelected);

            GameMaster.GM.getGameManager().shipAndSpawnManager.removePlayerFromSpawnPoint(player);

            updateTeamSelectorText();

            /// Kick a BOT if any one available
            /// 
            if (player.Get_Player_Type() == ENUM_PLAYER_TYPE.REAL_PLAYER)
            {
                if (GameMaster.GM.getGameManager().getGameSyncVars().hasGameStarted())
                {
                    GameMaster.GM.getGameManager().Get_Bot_Manager().Get_Bot_Spawn_Manager().Do_When_a_Player_Joins_or_Leaves_a_Team();
                }

            }
        }
    }
    //-------------------------------------------------------------------------------------------------
    public Team_Commands getTeamCommands()
    {
        return team_commands;
    }

    public string getTeamName()
    {
        return teamName;
    }

    public byte getTeamNumber()
    {
        return teamNumber;
    }

    public int getTeamScore()
    {
        return teamScore;
    }
    //-------------------------------------------------------------------------------------------------
    //-------------------------------------------------------------------------------------------------
    public SyncList_ULong getSyncListInt_playerIDs_inTeam()
    {
        return SyncListULong_playerIDs;
    }
    //-------------------------------------------------------------------------------------------------
    //-------------------------------------------------------------------------------------------------
    public void updateTeamSelectorText()
    {
        // Only open panels are refreshed, and each UI object is null-checked because the UI
        // manager, selector or scoreboard may be absent.
        if (GameMaster.GM.getGameManager().inGameUIManager != null)
        {
            if (GameMaster.GM.getGameManager().inGameUIManager.getTeamSelector() != null)
            {
                if (GameMaster.GM.getGameManager().inGameUIManager.getTeamSelector().getIsTeamSelectorOpen())
                {
                    GameMaster.GM.getGameManager().inGameUIManager.getTeamSelector().updateText_playerCount();
                }
            }

            if (GameMaster.GM.getGameManager().inGameUIManager.getScoreboard() != null)
            {
                if (GameMaster.GM.getGameManager().inGameUIManager.getScoreboard().get_isScoreboardOpen())
                {
                    GameMaster.GM.getGameManager().inGameUIManager.getScoreboard().updateText_playersInTeamCount();
                }
            }
        }
    }
}
