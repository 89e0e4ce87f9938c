// Stand-in-only settings of the offline Steam stand-in (no Steam counterpart): the local test user, the app id, a reset.
using System;

namespace Steamworks
{
    /// <summary>
    /// Steam is not running: the local user is one fixed test user (STEAM_STANDIN_USER_ID and
    /// STEAM_STANDIN_USER_NAME change it) and the app id is 0 unless a test sets another.
    /// </summary>
    public static class SteamStandIn
    {
        public const ulong DefaultUserId = 90000000000000001UL;
        public const string DefaultUserName = "TestUser";

        public static ulong UserId { get; private set; }
        public static string UserName { get; private set; }
        public static AppId_t AppId { get; private set; }

        static SteamStandIn()
        {
            Reset();
        }

        /// <summary>For tests only: the app id the Steam client would report.</summary>
        public static void SetAppId(AppId_t appId)
        {
            AppId = appId;
        }

        /// <summary>Back to the start state: app id 0, the user from the settings, no lobbies, achievements, presence or callbacks.</summary>
        public static void Reset()
        {
            string idSetting = Environment.GetEnvironmentVariable("STEAM_STANDIN_USER_ID");
            string nameSetting = Environment.GetEnvironmentVariable("STEAM_STANDIN_USER_NAME");
            UserId = ulong.TryParse(idSetting, out ulong id) && id != 0 ? id : DefaultUserId;
            UserName = string.IsNullOrEmpty(nameSetting) ? DefaultUserName : nameSetting;
            AppId = default;

            SteamFriends.richPresence.Clear();
            Callback<LobbyDataUpdate_t>.Clear();
            HeathenEngineering.SteamworksIntegration.LobbyData.ClearAll();
            HeathenEngineering.SteamworksIntegration.API.StatsAndAchievements.Client.ClearAll();
        }
    }
}
