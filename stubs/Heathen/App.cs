// Stand-in for the Steam integration's App API: the running app id, 0 here (Steam is not running) unless a test sets one.
using Steamworks;

namespace HeathenEngineering.SteamworksIntegration.API
{
    public static class App
    {
        public static class Client
        {
            public static AppId_t Id => SteamStandIn.AppId;
        }
    }
}
