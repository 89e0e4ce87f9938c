// Stand-in for Mirror's network message structs, SceneOperation and NetworkBehaviourSyncVar: the fields GeneratedNetworkCode writes and reads.
using System;
using UnityEngine;

namespace Mirror
{
    /// <summary>
    /// Message structs that carry only the fields GeneratedNetworkCode reads and writes; unlike
    /// Mirror's, none of them implements the NetworkMessage interface, so here they are plain data.
    /// </summary>
    public enum SceneOperation : byte { Normal, LoadAdditive, UnloadAdditive }

    public struct TimeSnapshotMessage { }
    public struct ReadyMessage { }
    public struct NotReadyMessage { }
    public struct AddPlayerMessage { }
    public struct ObjectSpawnStartedMessage { }
    public struct ObjectSpawnFinishedMessage { }

    public struct SceneMessage
    {
        public string sceneName;
        public SceneOperation sceneOperation;
        public bool customHandling;
    }

    public struct CommandMessage
    {
        public uint netId;
        public byte componentIndex;
        public ushort functionHash;
        public ArraySegment<byte> payload;
    }

    public struct RpcMessage
    {
        public uint netId;
        public byte componentIndex;
        public ushort functionHash;
        public ArraySegment<byte> payload;
    }

    public struct SpawnMessage
    {
        public uint netId;
        public bool isLocalPlayer;
        public bool isOwner;
        public ulong sceneId;
        public uint assetId;
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 scale;
        public ArraySegment<byte> payload;
    }

    public struct ChangeOwnerMessage
    {
        public uint netId;
        public bool isOwner;
        public bool isLocalPlayer;
    }

    public struct ObjectDestroyMessage
    {
        public uint netId;
    }

    public struct ObjectHideMessage
    {
        public uint netId;
    }

    public struct EntityStateMessage
    {
        public uint netId;
        public ArraySegment<byte> payload;
    }

    public struct NetworkPingMessage
    {
        public double localTime;
        public double predictedTimeAdjusted;
    }

    public struct NetworkPongMessage
    {
        public double localTime;
        public double predictionErrorUnadjusted;
        public double predictionErrorAdjusted;
    }

    /// <summary>A reference to a NetworkBehaviour by its object's netId and its index on that object.</summary>
    public struct NetworkBehaviourSyncVar
    {
        public uint netId;
        public byte componentIndex;

        public NetworkBehaviourSyncVar(uint netId, int componentIndex)
        {
            this.netId = netId;
            this.componentIndex = (byte)componentIndex;
        }
    }
}
