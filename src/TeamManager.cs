/*
 * Keeps the registry of Team objects, which register themselves after they wake, and answers
 * lookups and join questions over it. Registering team 1 or team 2 also links it into the team
 * selector UI and refreshes that UI's texts. Auto-assignment picks the least populated team. The
 * join check combines per-team capacity, bot availability and an optional rule against joining the
 * larger team. Removing a player asks every registered team, since each one ignores players it
 * does not hold.
 */
using System.Collections.Generic;
using UnityEngine;
using Mirror;

public class TeamManager : MonoBehaviour
{
    public GameObject prefab_Team;

    public GameManager gameManager;

    List<Team> list_Teams;

    void Awake()
    {
        // Registered teams in order of registration; auto-assignment tie-breaking depends on this
        // order.
        list_Teams = new List<Team>();
    }
    //---------------------------------------------------------
    //---------------------------------------------------------
    public List<Team> getList_Teams()
    {
        return list_Teams;
    }

    public void addTeam(Team team)
    {
        list_Teams.Add(team);

        if (GameMaster.GM.getGameManager() != null)
        {
            if (GameMaster.GM.getGameManager().inGameUIManager != null)
            {
                if (GameMaster.GM.getGameManager().inGameUIManager.getTeamSelector() != null)
                {
                    if (team.getTeamNumber() == FinalSettings.team1Number)
                    {
                        // Only teams numbered team 1 or team 2 are wired into the selector; any
                        // other team is registered but not shown there.
                        GameMaster.GM.getGameManager().inGameUIManager.getTeamSelector().team1 = team;
                    }
                    else if (team.getTeamNumber() == FinalSettings.team2Number)
                    {
                        GameMaster.GM.getGameManager().inGameUIManager.getTeamSelector().team2 = team;
                    }

                    GameMaster.GM.getGameManager().inGameUIManager.getTeamSelector().setTexts();
                }
            }
        }

    }

    /// <summary>
    /// Linear search by number that returns the first match, or null when no registered team has
    /// it.
    /// </summary>
    public Team getTeam_byTeamNumber(short teamNumber)
    {
        for (int i = 0; i < list_Teams.Count; i++)
        {
            if (list_Teams[i].getTeamNumber() == teamNumber)
            {
                return list_Teams[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the number of the team with the fewest members, and strict &lt; keeps the earlier
    /// team on ties. Example: counts 3 and 2 give the second team. With no teams it returns 0.
    /// </summary>
    public byte getAutoAssignedTeamNumber()
    {
        byte teamNumberToReturn = 0;
        // Starting value above any realistic member count, so the first team always becomes the
        // initial candidate.
        int temp = 99999;

        for(int i = 0; i < list_Teams.Count; i++)
        {
            if(list_Teams[i].getSyncListInt_playerIDs_inTeam().Count < temp)
            {
                teamNumberToReturn = list_Teams[i].getTeamNumber();
                temp = list_Teams[i].getSyncListInt_playerIDs_inTeam().Count;
            }
        }

        return teamNumberToReturn;
    }

    public bool checkIfPlayerCanJoinTeamNumber(byte teamNumber, ulong playerID)
    {
        if (getTeam_byTeamNumber(teamNumber) == null)
            return false;

        if (teamNumber == FinalSettings.team1Number)
        {
            // A full team still accepts the join if it holds a bot, because the team kicks one
            // when the player is added.
            if (getTeam_byTeamNumber(teamNumber).getSyncListInt_playerIDs_inTeam().Count >= GameSettingsManager.currentGameSettings.maxPlayersIn_Team1)
            {
                if (!GameMaster.GM.getGameManager().playerManager.Get_is_there_any_BOTS_in_team(teamNumber)) // If there are any BOTS here - let player join and it will auto kick a BOT
                {
                    return false;
                }                
            }
        }
        else if (teamNumber == FinalSettings.team2Number)
        {
            if (getTeam_byTeamNumber(teamNumber).getSyncListInt_playerIDs_inTeam().Count >= GameSettingsManager.currentGameSettings.maxPlayersIn_Team2)
            {
                if (!GameMaster.GM.getGameManager().playerManager.Get_is_there_any_BOTS_in_team(teamNumber)) // If there are any BOTS here - let player join and it will auto kick a BOT
                {
                    return false;
                }
            }
        }

        // The balance rule applies only when the settings forbid joining the most crowded team.
        if (!GameSettingsManager.getCurrentGameSettings().isCanPlayersJoinMostCrowdedTeam)
            if (doesTeamHaveMorePlayersThanOtherTeam(teamNumber))
                return false;

        return true;
    }

    /// <summary>
    /// True when this team has strictly more members than at least one other team; 3 against 3
    /// gives false and 4 against 3 gives true. The team number must be registered, which
    /// checkIfPlayerCanJoinTeamNumber checks first.
    /// </summary>
    public bool doesTeamHaveMorePlayersThanOtherTeam(byte teamNumber)
    {
        for (int i = 0; i < list_Teams.Count; i++)
        {
            if (list_Teams[i].getTeamNumber() == teamNumber)
                continue;

            if (getTeam_byTeamNumber(teamNumber).getSyncListInt_playerIDs_inTeam().Count > list_Teams[i].getSyncListInt_playerIDs_inTeam().Count)
            {
                return true;
            }
        }
        return false;
    }
    //---------------------------------------------------------
    // - Remove a player from each team
    public void removePlayerFromTeam(Player player)
    {
        // Each team is asked, since only the team holding the player changes anything.
        for(int i = 0; i < getList_Teams().Count; i++)
        {
            getList_Teams()[i].removePlayerFromTeam(player);
        }
    }
    //---------------------------------------------------------
}
