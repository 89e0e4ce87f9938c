// Stand-in for the Steam integration's StatsAndAchievements API: achievements kept in memory for this process.
using System.Collections.Generic;

namespace HeathenEngineering.SteamworksIntegration.API
{
    public static class StatsAndAchievements
    {
        public static class Client
        {
            static readonly Dictionary<string, bool> achievements = new Dictionary<string, bool>();

            /// <summary>Nothing leaves the process, so storing always succeeds.</summary>
            public static bool StoreStats()
            {
                return true;
            }

            internal static bool GetAchievement(string apiName)
            {
                return achievements.TryGetValue(apiName ?? "", out bool achieved) && achieved;
            }

            internal static void SetAchievement(string apiName, bool achieved)
            {
                achievements[apiName ?? ""] = achieved;
            }

            internal static void ClearAll()
            {
                achievements.Clear();
            }
        }
    }
}
