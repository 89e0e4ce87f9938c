// Stand-in for the Steam integration's lobby event payloads: LobbyMemberData, LobbyDataUpdateEventData, UserLobbyLeaveData.
namespace HeathenEngineering.SteamworksIntegration
{
    public struct LobbyMemberData
    {
        public LobbyData lobby;
        public UserData user;
    }

    public struct LobbyDataUpdateEventData
    {
        public LobbyData lobby;
    }

    public struct UserLobbyLeaveData
    {
        public UserData user;
    }
}
