// Stand-in for the Steam integration's UserData: a Steam user by id; the local user is the stand-in's test user.
using Steamworks;

namespace HeathenEngineering.SteamworksIntegration
{
    public struct UserData
    {
        readonly ulong steamId;

        public UserData(ulong steamId)
        {
            this.steamId = steamId;
        }

        public static UserData Me => new UserData(SteamStandIn.UserId);

        public ulong SteamId => steamId;
        public CSteamID id => new CSteamID(steamId);

        /// <summary>Only the local user's name is known here; Steam shows others it cannot name as "[unknown]".</summary>
        public string Name => steamId == SteamStandIn.UserId ? SteamStandIn.UserName : "[unknown]";

        public static implicit operator UserData(ulong steamId) => new UserData(steamId);
        public static implicit operator UserData(CSteamID steamId) => new UserData(steamId.m_SteamID);

        public override string ToString() => steamId.ToString();
    }
}
