// Stand-in for the Steam integration's LobbyManager: creates, joins and searches lobbies of this process and raises its events.
using Steamworks;
using UnityEngine;
using UnityEngine.Events;

namespace HeathenEngineering.SteamworksIntegration
{
    public class LobbyManager : MonoBehaviour
    {
        public UnityEvent<LobbyData> evtCreated = new UnityEvent<LobbyData>();
        public UnityEvent<LobbyData> evtEnterSuccess = new UnityEvent<LobbyData>();
        public UnityEvent<EChatRoomEnterResponse> evtEnterFailed = new UnityEvent<EChatRoomEnterResponse>();
        public UnityEvent<LobbyData[]> evtFound = new UnityEvent<LobbyData[]>();

        /// <summary>The lobby this manager made or joined last.</summary>
        public LobbyData Lobby;

        public int MaxMembers
        {
            get => Lobby.MaxMembers;
            set => Lobby.MaxMembers = value;
        }

        public int MemberCount => Lobby.MemberCount;

        public LobbyMemberData[] Members => Lobby.Members;

        /// <summary>Makes a lobby with the local user in it, then raises created and entered, in that order.</summary>
        public void Create(ELobbyType type, int maxMembers)
        {
            Lobby = LobbyData.CreateRecord(type, maxMembers);
            Debug.Log("[LobbyManager] lobby created: " + Lobby);
            evtCreated.Invoke(Lobby);
            evtEnterSuccess.Invoke(Lobby);
        }

        public void Join(LobbyData lobby)
        {
            EChatRoomEnterResponse response = lobby.EnterRecord();
            if (response != EChatRoomEnterResponse.k_EChatRoomEnterResponseSuccess)
            {
                evtEnterFailed.Invoke(response);
                return;
            }
            Lobby = lobby;
            evtEnterSuccess.Invoke(Lobby);
        }

        /// <summary>Finds the public lobbies of this process.</summary>
        public void Search()
        {
            evtFound.Invoke(LobbyData.FindPublic());
        }
    }
}
