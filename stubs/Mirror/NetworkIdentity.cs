// Stand-in for Mirror's NetworkIdentity: a spawned object's netId, its owner connection, and its server/client/local-player state.
using UnityEngine;

namespace Mirror
{
    public sealed class NetworkIdentity : MonoBehaviour
    {
        NetworkBehaviour[] behaviours;

        public uint netId { get; internal set; }
        public bool isServer { get; internal set; }
        public bool isClient { get; internal set; }
        public NetworkConnectionToClient connectionToClient { get; internal set; }

        /// <summary>On a host the local client owns what the host's own connection owns.</summary>
        public bool isOwned { get { return isClient && connectionToClient != null && connectionToClient == NetworkServer.localConnection; } }
        public bool isLocalPlayer { get { return NetworkClient.localPlayer == this; } }

        public NetworkBehaviour[] NetworkBehaviours
        {
            get
            {
                if (behaviours == null) behaviours = GetComponentsInChildren<NetworkBehaviour>(true);
                return behaviours;
            }
        }

        // Found in the scene by SpawnObjects: reset, not destroyed, when the server stops.
        internal bool sceneObject;
        // The host client's start callbacks have run / OnStartLocalPlayer has run / it becomes the local player.
        internal bool clientStarted;
        internal bool localPlayerStarted;
        internal bool becomesLocalPlayer;

        internal void CollectBehaviours() { behaviours = GetComponentsInChildren<NetworkBehaviour>(true); }

        /// <summary>Calls one callback on each behaviour; an exception is logged and the others still run.</summary>
        internal void InvokeEach(System.Action<NetworkBehaviour> callback)
        {
            foreach (NetworkBehaviour behaviour in NetworkBehaviours)
            {
                if ((object)behaviour == null) continue;
                try
                {
                    callback(behaviour);
                }
                catch (System.Exception exception)
                {
                    Debug.LogException(exception);
                }
            }
        }

        void OnDestroy()
        {
            if (netId != 0) NetworkServer.Unspawn(this);
        }
    }
}
