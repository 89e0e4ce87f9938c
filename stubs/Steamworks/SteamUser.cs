// Stand-in for Steamworks.NET's SteamUser and SteamFriends: the local test user and its rich presence.
using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamUser
    {
        public static CSteamID GetSteamID()
        {
            return new CSteamID(SteamStandIn.UserId);
        }
    }

    public static class SteamFriends
    {
        internal static readonly Dictionary<string, string> richPresence = new Dictionary<string, string>();

        public static bool SetRichPresence(string pchKey, string pchValue)
        {
            richPresence[pchKey] = pchValue;
            return true;
        }
    }
}
