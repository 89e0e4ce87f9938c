/*
 * Receives achievement status changes as the StatusChanged listeners that AchievementManager
 * registers, and logs each achievement's new achieved state without changing anything else.
 */
using HeathenEngineering.SteamworksIntegration.API;
using UnityEngine;

public class SteamEventCalls_Achievements : MonoBehaviour
{

    public void OnStatusChanged_IMMOBILIZE_ENEMY_SPACECRAFT ( bool isAchieved )
    {
        Debug.Log( "[SteamEventCalls_Achievements] OnStatusChanged_IMMOBILIZE_ENEMY_SPACECRAFT isAchieved: " + isAchieved );
    }

    public void OnStatusChanged_LOSE_ALL_THRUSTERS ( bool isAchieved )
    {
        Debug.Log( "[SteamEventCalls_Achievements] OnStatusChanged_LOSE_ALL_THRUSTERS isAchieved: " + isAchieved );
    }
    
    public void OnStatusChanged_GET_KILLED_BY_A_TEAMMATE ( bool isAchieved )
    {
        Debug.Log( "[SteamEventCalls_Achievements] OnStatusChanged_GET_KILLED_BY_TEAMMATE isAchieved: " + isAchieved );
    }
}
