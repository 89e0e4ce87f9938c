// Stand-in for Mirror's NetworkBehaviour: the state a spawned object's scripts read (isServer, isOwned, netId, ...), the start/stop callbacks, and the SyncVar setter the weaver's Network<field> properties use.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Mirror
{
    public class NetworkBehaviour : MonoBehaviour
    {
        NetworkIdentity identity;

        /// <summary>The NetworkIdentity on this object or the nearest parent that has one.</summary>
        public NetworkIdentity netIdentity
        {
            get
            {
                if (identity == null)
                {
                    for (Transform current = transform; current != null && identity == null; current = current.parent)
                    {
                        identity = current.GetComponent<NetworkIdentity>();
                    }
                }
                return identity;
            }
        }

        public uint netId { get { return netIdentity == null ? 0 : netIdentity.netId; } }
        public bool isServer { get { return netIdentity != null && netIdentity.isServer; } }
        public bool isClient { get { return netIdentity != null && netIdentity.isClient; } }
        public bool isLocalPlayer { get { return netIdentity != null && netIdentity.isLocalPlayer; } }
        public bool isOwned { get { return netIdentity != null && netIdentity.isOwned; } }
        public NetworkConnectionToClient connectionToClient { get { return netIdentity == null ? null : netIdentity.connectionToClient; } }

        /// <summary>This behaviour's place among its identity's behaviours, as references to it are sent.</summary>
        public int ComponentIndex { get { return netIdentity == null ? -1 : Array.IndexOf(netIdentity.NetworkBehaviours, this); } }

        public virtual void OnStartServer() { }
        public virtual void OnStopServer() { }
        public virtual void OnStartClient() { }
        public virtual void OnStopClient() { }
        public virtual void OnStartLocalPlayer() { }
        public virtual void OnStartAuthority() { }

        /// <summary>
        /// What a weaver-made Network&lt;field&gt; setter does: a different value is stored, and on a
        /// host (server and local client) the hook is called with (old, new) at once. The per-frame
        /// check in SyncVarHooks is told the new value, so it does not call the hook a second time.
        /// A hook that sets its own field again does not call itself again.
        /// </summary>
        protected void SetSyncVar<T>(T value, ref T field, string fieldName, Action<T, T> hook)
        {
            if (EqualityComparer<T>.Default.Equals(field, value)) return;
            T oldValue = field;
            field = value;
            SyncVarHooks.Record(this, fieldName, value);
            if (hook != null && NetworkServer.active && NetworkClient.active)
            {
                SyncVarHooks.CallHook(this, fieldName, () => hook(oldValue, value));
            }
        }
    }
}
