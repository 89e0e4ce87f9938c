// Stand-in for Mirror's NetworkRoomManager: room players in the room scene, the all-ready check, and on a scene change the swap between room players and game players, with the virtual room callbacks.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Mirror
{
    /// <summary>
    /// Mirror's NetworkRoomManager overrides OnServerConnect to disconnect clients that connect
    /// outside the room scene or when numPlayers reaches maxConnections. This stub keeps the empty
    /// base callback and accepts them.
    /// </summary>
    public class NetworkRoomManager : NetworkManager
    {
        public bool showRoomGUI = true;
        public int minPlayers = 1;
        public NetworkRoomPlayer roomPlayerPrefab;
        [Scene] public string RoomScene;
        [Scene] public string GameplayScene;
        public List<NetworkRoomPlayer> roomSlots = new List<NetworkRoomPlayer>();
        public int clientIndex;

        bool playersReady;

        /// <summary>A change to true calls OnRoomServerPlayersReady, a change to false OnRoomServerPlayersNotReady.</summary>
        public bool allPlayersReady
        {
            get { return playersReady; }
            set
            {
                if (playersReady == value) return;
                playersReady = value;
                if (value) OnRoomServerPlayersReady();
                else OnRoomServerPlayersNotReady();
            }
        }

        /// <summary>All room players are ready, at least minPlayers of them, in the room scene.</summary>
        public void ReadyStatusChanged()
        {
            roomSlots.RemoveAll(player => player == null);
            int readyPlayers = roomSlots.Count(player => player.readyToBegin);
            allPlayersReady = Utils.IsSceneActive(RoomScene) && readyPlayers == roomSlots.Count && readyPlayers >= minPlayers;
        }

        void RecalculateRoomPlayerIndices()
        {
            roomSlots.RemoveAll(player => player == null);
            for (int i = 0; i < roomSlots.Count; i++) roomSlots[i].index = i;
        }

        internal void CallOnClientEnterRoom()
        {
            foreach (NetworkRoomPlayer player in roomSlots.ToArray()) if (player != null) player.OnClientEnterRoom();
        }

        /// <summary>In the room scene a room player is made for the connection and kept across scene loads.</summary>
        public override void OnServerAddPlayer(NetworkConnectionToClient conn)
        {
            clientIndex++;
            if (!Utils.IsSceneActive(RoomScene))
            {
                // Outside the room scene, Mirror calls the virtual OnRoomServerAddPlayer, whose
                // default calls base.OnServerAddPlayer. This stub calls the base directly and
                // offers no such hook.
                base.OnServerAddPlayer(conn);
                return;
            }
            if (roomSlots.Count >= maxConnections) return;
            allPlayersReady = false;
            GameObject roomPlayerObject = OnRoomServerCreateRoomPlayer(conn);
            if (roomPlayerObject == null) roomPlayerObject = Instantiate(roomPlayerPrefab.gameObject, Vector3.zero, Quaternion.identity);
            if (dontDestroyOnLoad) DontDestroyOnLoad(roomPlayerObject);
            NetworkServer.AddPlayerForConnection(conn, roomPlayerObject);
            NetworkRoomPlayer roomPlayer = roomPlayerObject.GetComponent<NetworkRoomPlayer>();
            if (roomPlayer != null) roomSlots.Add(roomPlayer);
            RecalculateRoomPlayerIndices();
        }

        /// <summary>A client that has loaded the gameplay scene gets its game player in place of its room player.</summary>
        public override void OnServerReady(NetworkConnectionToClient conn)
        {
            base.OnServerReady(conn);
            if (conn.identity == null || Utils.IsSceneActive(RoomScene)) return;
            GameObject roomPlayer = conn.identity.gameObject;
            if (roomPlayer.GetComponent<NetworkRoomPlayer>() == null) return;
            GameObject gamePlayer = OnRoomServerCreateGamePlayer(conn, roomPlayer);
            if (gamePlayer == null) gamePlayer = Instantiate(playerPrefab, Vector3.zero, Quaternion.identity);
            if (!OnRoomServerSceneLoadedForPlayer(conn, roomPlayer, gamePlayer)) return;
            NetworkServer.ReplacePlayerForConnection(conn, gamePlayer, true);
        }

        public override void OnServerDisconnect(NetworkConnectionToClient conn)
        {
            roomSlots.RemoveAll(player => player == null || player.connectionToClient == conn);
            allPlayersReady = false;
            base.OnServerDisconnect(conn);
            RecalculateRoomPlayerIndices();
        }

        /// <summary>Going back to the room scene makes each room player the player of its connection again, not ready.</summary>
        public override void ServerChangeScene(string newSceneName)
        {
            if (newSceneName == RoomScene && NetworkServer.active)
            {
                foreach (NetworkRoomPlayer roomPlayer in roomSlots.ToArray())
                {
                    if (roomPlayer == null || roomPlayer.connectionToClient == null) continue;
                    roomPlayer.SetReadyToBegin(false);
                    NetworkServer.ReplacePlayerForConnection(roomPlayer.connectionToClient, roomPlayer.gameObject);
                }
                allPlayersReady = false;
            }
            base.ServerChangeScene(newSceneName);
        }

        public override void OnServerSceneChanged(string sceneName) { OnRoomServerSceneChanged(sceneName); }

        public override void OnClientSceneChanged()
        {
            foreach (NetworkRoomPlayer player in roomSlots.ToArray())
            {
                if (player == null) continue;
                if (Utils.IsSceneActive(RoomScene)) player.OnClientEnterRoom();
                else player.OnClientExitRoom();
            }
            base.OnClientSceneChanged();
        }

        public override void OnStopServer()
        {
            roomSlots.Clear();
            OnRoomStopServer();
        }

        public override void OnStopClient() { OnRoomStopClient(); }

        public virtual void OnRoomServerPlayersReady() { ServerChangeScene(GameplayScene); }
        public virtual void OnRoomServerPlayersNotReady() { }
        public virtual GameObject OnRoomServerCreateRoomPlayer(NetworkConnectionToClient conn) { return null; }
        public virtual GameObject OnRoomServerCreateGamePlayer(NetworkConnectionToClient conn, GameObject roomPlayer) { return null; }
        public virtual bool OnRoomServerSceneLoadedForPlayer(NetworkConnectionToClient conn, GameObject roomPlayer, GameObject gamePlayer) { return true; }
        public virtual void OnRoomServerSceneChanged(string sceneName) { }
        public virtual void OnRoomStopClient() { }
        public virtual void OnRoomStopServer() { }
        /// <summary>
        /// Mirror draws its room GUI here while showRoomGUI is set, but this stub draws nothing.
        /// </summary>
        public virtual void OnGUI() { }
    }
}
