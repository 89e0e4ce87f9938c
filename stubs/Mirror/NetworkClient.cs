// Stand-in for Mirror's NetworkClient in host mode: the local client's state (active, ready, localPlayer, spawned) and its start callbacks for objects the server spawned; it reaches no other machine.
using System.Collections.Generic;
using UnityEngine;

namespace Mirror
{
    public static class NetworkClient
    {
        static readonly List<NetworkIdentity> pendingHostSpawns = new List<NetworkIdentity>();

        public static bool active { get; internal set; }
        public static bool ready { get; internal set; }
        public static NetworkIdentity localPlayer { get; private set; }
        public static readonly Dictionary<uint, NetworkIdentity> spawned = new Dictionary<uint, NetworkIdentity>();

        internal static void QueueHostSpawn(NetworkIdentity identity)
        {
            if (!pendingHostSpawns.Contains(identity)) pendingHostSpawns.Add(identity);
        }

        /// <summary>
        /// The host client takes in what the server spawned, in spawn order: OnStartAuthority for
        /// owned objects, OnStartClient, then OnStartLocalPlayer for its player.
        /// </summary>
        internal static void ProcessHostSpawns()
        {
            NetworkIdentity[] batch = pendingHostSpawns.ToArray();
            pendingHostSpawns.Clear();
            if (!active) return;
            foreach (NetworkIdentity identity in batch)
            {
                if (identity == null || identity.netId == 0) continue;
                if (identity.becomesLocalPlayer)
                {
                    identity.becomesLocalPlayer = false;
                    if (localPlayer != null && localPlayer != identity) localPlayer.localPlayerStarted = false;
                    localPlayer = identity;
                }
                if (!identity.clientStarted)
                {
                    identity.clientStarted = true;
                    identity.isClient = true;
                    spawned[identity.netId] = identity;
                    if (identity.isOwned) identity.InvokeEach(b => b.OnStartAuthority());
                    identity.InvokeEach(b => b.OnStartClient());
                }
                if (localPlayer == identity && !identity.localPlayerStarted)
                {
                    identity.localPlayerStarted = true;
                    identity.InvokeEach(b => b.OnStartLocalPlayer());
                }
            }
        }

        /// <summary>
        /// The host client lets go of an object. A player object stays localPlayer until it is
        /// destroyed, so its scripts still see isLocalPlayer while they stop and in OnDestroy.
        /// </summary>
        internal static void RemoveHostObject(NetworkIdentity identity)
        {
            pendingHostSpawns.Remove(identity);
            if (identity.clientStarted)
            {
                identity.InvokeEach(b => b.OnStopClient());
                spawned.Remove(identity.netId);
            }
            identity.clientStarted = false;
            identity.isClient = false;
            identity.localPlayerStarted = false;
        }

        /// <summary>The host client tells its server it has loaded the scene: OnServerReady runs for its connection.</summary>
        public static bool Ready()
        {
            if (!active || ready) return false;
            ready = true;
            NetworkConnectionToClient conn = NetworkServer.localConnection;
            if (conn != null && NetworkManager.singleton != null) NetworkManager.singleton.OnServerReady(conn);
            else if (conn != null) conn.isReady = true;
            return true;
        }

        /// <summary>The host client asks for a player object unless its connection has one.</summary>
        public static bool AddPlayer()
        {
            NetworkConnectionToClient conn = NetworkServer.localConnection;
            if (!active || conn == null || conn.identity != null || NetworkManager.singleton == null) return false;
            NetworkManager.singleton.OnServerAddPlayer(conn);
            return true;
        }

        /// <summary>Leaves the server; on a host the server drops the host's connection, then OnClientDisconnect runs.</summary>
        public static void Disconnect()
        {
            if (!active) return;
            active = false;
            ready = false;
            if (NetworkServer.localConnection != null) NetworkServer.RemoveConnection(NetworkServer.localConnection);
            if (NetworkManager.singleton != null) NetworkManager.singleton.OnClientDisconnect();
        }

        /// <summary>The client stops: its objects get OnStopClient, and its state is cleared.</summary>
        public static void Shutdown()
        {
            foreach (NetworkIdentity identity in new List<NetworkIdentity>(spawned.Values))
            {
                if (identity != null) RemoveHostObject(identity);
            }
            spawned.Clear();
            pendingHostSpawns.Clear();
            localPlayer = null;
            active = false;
            ready = false;
        }
    }
}
