// Stand-in for Mirror's NetworkRoomPlayer: a player's ready state in the room (a SyncVar with the ReadyStateChanged hook) and the enter/exit room callbacks.
namespace Mirror
{
    public class NetworkRoomPlayer : NetworkBehaviour
    {
        [SyncVar(hook = nameof(ReadyStateChanged))]
        public bool readyToBegin;

        [SyncVar]
        public int index;

        /// <summary>The new room player's client has entered the room.</summary>
        public virtual void Start()
        {
            if (NetworkClient.active && NetworkManager.singleton is NetworkRoomManager room) room.CallOnClientEnterRoom();
        }

        public virtual void OnDisable() { }

        /// <summary>Sets this player's ready state on the server and lets the room manager check whether all are ready.</summary>
        [Command]
        public void CmdChangeReadyState(bool readyState)
        {
            SetReadyToBegin(readyState);
            if (NetworkManager.singleton is NetworkRoomManager room) room.ReadyStatusChanged();
        }

        internal void SetReadyToBegin(bool readyState)
        {
            SetSyncVar(readyState, ref readyToBegin, nameof(readyToBegin), ReadyStateChanged);
        }

        public virtual void ReadyStateChanged(bool oldReadyState, bool newReadyState) { }
        public virtual void OnClientEnterRoom() { }
        public virtual void OnClientExitRoom() { }
    }
}
