// Stand-in for the Steam integration's Matchmaking API: a lobby data request answered at once from this process's lobbies.
using Steamworks;

namespace HeathenEngineering.SteamworksIntegration.API
{
    public static class Matchmaking
    {
        public static class Client
        {
            /// <summary>Answers with a LobbyDataUpdate_t callback; success is 0 when the lobby is gone.</summary>
            public static bool RequestLobbyData(LobbyData lobby)
            {
                Callback<LobbyDataUpdate_t>.Dispatch(new LobbyDataUpdate_t
                {
                    m_ulSteamIDLobby = lobby,
                    m_ulSteamIDMember = lobby,
                    m_bSuccess = (byte)(lobby.Exists ? 1 : 0),
                });
                return true;
            }
        }
    }
}
