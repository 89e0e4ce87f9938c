// Stand-in for Mirror's NetworkServer in host mode: spawns objects with netIds and start callbacks, keeps the connections (the host's own one is connection 0, "localhost"), player objects and their removal; a command's sender is the connection that called it.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using HarmonyLib;
using UnityEngine;

namespace Mirror
{
    public static class NetworkServer
    {
        static uint nextNetId = 1;

        public static bool active { get; private set; }
        public static readonly Dictionary<int, NetworkConnectionToClient> connections = new Dictionary<int, NetworkConnectionToClient>();
        public static readonly Dictionary<uint, NetworkIdentity> spawned = new Dictionary<uint, NetworkIdentity>();
        public static NetworkConnectionToClient localConnection { get; private set; }

        static Harmony commandWeaver;

        internal static void Listen()
        {
            active = true;
            NetworkLoop.Start();
            if (commandWeaver == null) WeaveCommandSenders(NetworkManager.singleton.GetType().Assembly);
        }

        /// <summary>
        /// Mirror's weaver hands a command's NetworkConnectionToClient sender parameter the connection that called it. Here
        /// commands are called directly by the host's own client, so each such command of the game gets the host's local
        /// connection when it is called without one.
        /// </summary>
        static void WeaveCommandSenders(Assembly game)
        {
            commandWeaver = new Harmony("Mirror.CommandSender");
            foreach (MethodInfo command in game.GetTypes().SelectMany(type => type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)))
            {
                if (command.GetCustomAttribute<CommandAttribute>() != null && command.GetParameters().Any(parameter => parameter.Name == "sender" && parameter.ParameterType == typeof(NetworkConnectionToClient)))
                    commandWeaver.Patch(command, prefix: new HarmonyMethod(typeof(NetworkServer), nameof(FillCommandSender)));
            }
        }

        static void FillCommandSender(ref NetworkConnectionToClient sender)
        {
            sender ??= localConnection;
        }

        /// <summary>The host's own client joins as connection 0 with the address "localhost".</summary>
        internal static NetworkConnectionToClient AddLocalConnection()
        {
            localConnection = new NetworkConnectionToClient(0, "localhost");
            connections[localConnection.connectionId] = localConnection;
            return localConnection;
        }

        /// <summary>
        /// Stand-in only (the transports reach no other machine): another player's client connects, as the transport reports it
        /// under the address it names the client by (a Steam id), then readies and asks for its player as a client does; a
        /// connection the server turns away gets no further.
        /// </summary>
        public static NetworkConnectionToClient ConnectRemoteClient(int connectionId, string address)
        {
            var conn = new NetworkConnectionToClient(connectionId, address);
            connections[connectionId] = conn;
            NetworkManager.singleton.OnServerConnect(conn);
            if (!connections.ContainsKey(connectionId)) return conn;
            NetworkManager.singleton.OnServerReady(conn);
            NetworkManager.singleton.OnServerAddPlayer(conn);
            return conn;
        }

        static NetworkIdentity IdentityOf(GameObject obj)
        {
            NetworkIdentity identity = obj.GetComponent<NetworkIdentity>();
            return identity != null ? identity : obj.AddComponent<NetworkIdentity>();
        }

        /// <summary>
        /// Gives the object a netId and runs OnStartServer on its behaviours; on a host the local
        /// client runs OnStartClient (and OnStartAuthority, OnStartLocalPlayer) after this frame's updates.
        /// </summary>
        public static void Spawn(GameObject obj, NetworkConnectionToClient ownerConnection = null)
        {
            if (!active)
            {
                Debug.LogError("Spawn of " + (obj == null ? "null" : obj.name) + " needs an active server");
                return;
            }
            NetworkIdentity identity = IdentityOf(obj);
            if (identity.netId != 0) return;
            identity.CollectBehaviours();
            identity.netId = nextNetId++;
            identity.isServer = true;
            identity.connectionToClient = ownerConnection;
            if (ownerConnection != null) ownerConnection.owned.Add(identity);
            spawned[identity.netId] = identity;
            foreach (NetworkBehaviour behaviour in identity.NetworkBehaviours) SyncVarHooks.Snapshot(behaviour);
            identity.InvokeEach(b => b.OnStartServer());
            if (NetworkClient.active) NetworkClient.QueueHostSpawn(identity);
        }

        /// <summary>Spawns the active scene objects that carry a NetworkIdentity and are not spawned yet.</summary>
        internal static void SpawnObjects()
        {
            foreach (NetworkIdentity identity in Object.FindObjectsOfType<NetworkIdentity>())
            {
                if (identity.netId != 0) continue;
                identity.sceneObject = true;
                Spawn(identity.gameObject);
            }
        }

        public static void Destroy(GameObject obj)
        {
            if (obj == null) return;
            NetworkIdentity identity = obj.GetComponent<NetworkIdentity>();
            if (identity != null && identity.netId != 0) Unspawn(identity);
            Object.Destroy(obj);
        }

        /// <summary>Runs the stop callbacks and forgets the object; also called when a spawned object is destroyed.</summary>
        internal static void Unspawn(NetworkIdentity identity)
        {
            NetworkClient.RemoveHostObject(identity);
            spawned.Remove(identity.netId);
            if (identity.isServer) identity.InvokeEach(b => b.OnStopServer());
            NetworkConnectionToClient owner = identity.connectionToClient;
            if (owner != null)
            {
                owner.owned.Remove(identity);
                if (owner.identity == identity) owner.identity = null;
            }
            foreach (NetworkBehaviour behaviour in identity.NetworkBehaviours) SyncVarHooks.Forget(behaviour);
            identity.netId = 0;
            identity.isServer = false;
            identity.connectionToClient = null;
        }

        public static bool AddPlayerForConnection(NetworkConnectionToClient conn, GameObject player)
        {
            if (conn.identity != null)
            {
                Debug.LogWarning("Connection " + conn.connectionId + " already has a player");
                return false;
            }
            return ReplacePlayerForConnection(conn, player, true);
        }

        public static bool ReplacePlayerForConnection(NetworkConnectionToClient conn, GameObject player, bool keepAuthority = false)
        {
            NetworkIdentity identity = IdentityOf(player);
            NetworkIdentity previous = conn.identity;
            conn.identity = identity;
            conn.isReady = true;
            identity.becomesLocalPlayer = conn == localConnection;
            if (identity.netId == 0)
            {
                Spawn(player, conn);
            }
            else
            {
                identity.connectionToClient = conn;
                conn.owned.Add(identity);
                if (identity.becomesLocalPlayer && NetworkClient.active) NetworkClient.QueueHostSpawn(identity);
            }
            if (previous != null && previous != identity && !keepAuthority)
            {
                conn.owned.Remove(previous);
                previous.connectionToClient = null;
            }
            return true;
        }

        /// <summary>Destroys every object the connection owns, its player included.</summary>
        public static void DestroyPlayerForConnection(NetworkConnectionToClient conn)
        {
            foreach (NetworkIdentity identity in conn.owned.ToArray())
            {
                if (identity != null) Destroy(identity.gameObject);
            }
            conn.owned.Clear();
            conn.identity = null;
        }

        internal static void SetAllClientsNotReady()
        {
            foreach (NetworkConnectionToClient conn in connections.Values) conn.isReady = false;
            NetworkClient.ready = false;
        }

        internal static void RemoveConnection(NetworkConnectionToClient conn)
        {
            if (!connections.Remove(conn.connectionId)) return;
            if (NetworkManager.singleton != null) NetworkManager.singleton.OnServerDisconnect(conn);
            else DestroyPlayerForConnection(conn);
            if (conn == localConnection)
            {
                localConnection = null;
                NetworkClient.Disconnect();
            }
        }

        public static void DisconnectAll()
        {
            foreach (NetworkConnectionToClient conn in connections.Values.ToArray()) conn.Disconnect();
        }

        /// <summary>Stops the server: connections are dropped, spawned objects stopped, those made at runtime destroyed.</summary>
        public static void Shutdown()
        {
            DisconnectAll();
            foreach (NetworkIdentity identity in spawned.Values.ToArray())
            {
                if (identity == null) continue;
                bool destroy = !identity.sceneObject;
                Unspawn(identity);
                if (destroy) Object.Destroy(identity.gameObject);
            }
            spawned.Clear();
            connections.Clear();
            localConnection = null;
            active = false;
            nextNetId = 1;
            NetworkLoop.Stop();
        }
    }
}
