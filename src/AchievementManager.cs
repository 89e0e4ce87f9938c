/*
 * Holds the three Steam achievement objects assigned in the inspector and hooks their
 * StatusChanged events to logging handlers in Start. It unlocks each achievement on request and
 * commits every change to the Steam backend through StoreStats. The unlock methods skip
 * achievements that are already achieved. In the editor, Start also clears all three and stores
 * the result, so each editor run begins with them locked.
 */
using HeathenEngineering.SteamworksIntegration;
using HeathenEngineering.SteamworksIntegration.API;

using System.Collections.Generic; //for using lists
using System.Collections.Specialized; //for linkedlist
using UnityEngine; //for MonoBehaviour
using Steamworks;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.Assertions;
using TMPro;


public class AchievementManager : MonoBehaviour
{
    /// <summary>
    /// Its handlers are attached to each achievement's StatusChanged event in Start.
    /// </summary>
    [SerializeField] private SteamEventCalls_Achievements steamEventCalls_Achievements;
    [SerializeField] private AchievementChecker achievementChecker;

    [Header("Achievement objects (Add from SteamSettings)")]
    [SerializeField] private AchievementObject ACH_IMMOBILIZE_ENEMY_SPACECRAFT;
    [SerializeField] private AchievementObject ACH_LOSE_ALL_THRUSTERS;
    [SerializeField] private AchievementObject ACH_GET_KILLED_BY_A_TEAMMATE;
    

    void Start()
    {
        addListeners_to_all_achievement_objects ();

        // Builds outside the editor never clear achievements; only editor runs reset them so they
        // can be unlocked again.
        if ( Application.isEditor == true ) 
        {
            ClearAllAchievements (); //NOTE: Only used for debugging and testing
        }
    }
    
    

    private void ClearAllAchievements()
    {
        ACH_IMMOBILIZE_ENEMY_SPACECRAFT.ClearAchievement();
        ACH_LOSE_ALL_THRUSTERS.ClearAchievement();
        ACH_GET_KILLED_BY_A_TEAMMATE.ClearAchievement();

        SaveAchievementChangesToSteamBackend_DONT_SPAM_THIS(); //needed to commit clearing of achievements.
    }

    
    public void SaveAchievementChangesToSteamBackend_DONT_SPAM_THIS()
    {
        StatsAndAchievements.Client.StoreStats();
        //StoreStats() IS A BOTTLENECK AND MUST NOT BE SPAMED!!!
    }
    

    private void addListeners_to_all_achievement_objects ()
    {
        ACH_IMMOBILIZE_ENEMY_SPACECRAFT.StatusChanged.AddListener( steamEventCalls_Achievements.OnStatusChanged_IMMOBILIZE_ENEMY_SPACECRAFT );
        ACH_LOSE_ALL_THRUSTERS.StatusChanged.AddListener( steamEventCalls_Achievements.OnStatusChanged_LOSE_ALL_THRUSTERS );
        ACH_GET_KILLED_BY_A_TEAMMATE.StatusChanged.AddListener( steamEventCalls_Achievements.OnStatusChanged_GET_KILLED_BY_A_TEAMMATE );
    }


    public AchievementChecker getAchievementChecker()
    {
        return this.achievementChecker;
    }

    
    public void UnlockAchievement_IMMOBILIZE_ENEMY_SPACECRAFT ()
    {
        // The IsAchieved guard means a repeated trigger calls neither Unlock nor StoreStats again,
        // so StoreStats runs once per achievement at most per unlock.
        if ( ACH_IMMOBILIZE_ENEMY_SPACECRAFT.IsAchieved == true ) return;

        ACH_IMMOBILIZE_ENEMY_SPACECRAFT.Unlock();
        SaveAchievementChangesToSteamBackend_DONT_SPAM_THIS();
    }
    
    public void UnlockAchievement_LOSE_ALL_THRUSTERS ()
    {
        if ( ACH_LOSE_ALL_THRUSTERS.IsAchieved == true ) return;

        ACH_LOSE_ALL_THRUSTERS.Unlock();
        SaveAchievementChangesToSteamBackend_DONT_SPAM_THIS();
    }

    public void UnlockAchievement_GET_KILLED_BY_A_TEAMMATE ()
    {
        if ( ACH_GET_KILLED_BY_A_TEAMMATE.IsAchieved == true ) return;

        ACH_GET_KILLED_BY_A_TEAMMATE.Unlock();
        SaveAchievementChangesToSteamBackend_DONT_SPAM_THIS();
    }


}
