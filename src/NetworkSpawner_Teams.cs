/*
 * Spawns team objects on the server only. Each call instantiates the team prefab, sets its name,
 * number and a zero score, then spawns it through Mirror; createTwoTeams does this for team1 and
 * team2.
 */
using Mirror;
using UnityEngine;

public class NetworkSpawner_Teams : NetworkBehaviour
{
    public GameObject prefab_Team;

    [Server]
    public void createTwoTeams()
    {
        createTeam("team1", FinalSettings.team1Number);
        createTeam("team2", FinalSettings.team2Number);
    }

    [Server]
    public void createTeam(string teamName, byte teamNumber)
    {
        GameObject go_team = Instantiate(prefab_Team);
        Team team_script = go_team.GetComponent<Team>();
        team_script.setTeamName(teamName);
        team_script.setTeamNumber(teamNumber);
        team_script.setTeamScore(0);
        NetworkServer.Spawn(go_team);
    }
}
