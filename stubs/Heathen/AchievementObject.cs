// Stand-in for the Steam integration's AchievementObject asset: an achievement by API name, its state kept in memory.
using HeathenEngineering.SteamworksIntegration.API;
using UnityEngine;
using UnityEngine.Events;

namespace HeathenEngineering.SteamworksIntegration
{
    public class AchievementObject : ScriptableObject
    {
        /// <summary>The achievement's API name, e.g. "IMMOBILIZE_ENEMY_SPACECRAFT".</summary>
        public string Id;

        /// <summary>Raised with the new state when the achievement is unlocked or cleared.</summary>
        public UnityEvent<bool> StatusChanged = new UnityEvent<bool>();

        public bool IsAchieved => StatsAndAchievements.Client.GetAchievement(Id);

        public void Unlock()
        {
            SetAchieved(true);
        }

        public void ClearAchievement()
        {
            SetAchieved(false);
        }

        void SetAchieved(bool achieved)
        {
            if (IsAchieved == achieved) return;
            StatsAndAchievements.Client.SetAchievement(Id, achieved);
            StatusChanged.Invoke(achieved);
        }
    }
}
