// Stand-in for Mirror's NetworkConnection and NetworkConnectionToClient: a connection's id, address, player object and owned objects; the host's own connection has the address "localhost".
using System.Collections.Generic;

namespace Mirror
{
    public abstract class NetworkConnection
    {
        public readonly int connectionId;
        public bool isReady;
        public readonly HashSet<NetworkIdentity> owned = new HashSet<NetworkIdentity>();

        protected NetworkConnection(int connectionId)
        {
            this.connectionId = connectionId;
        }

        /// <summary>The player object of this connection.</summary>
        public NetworkIdentity identity { get; internal set; }

        public abstract string address { get; }

        public abstract void Disconnect();
    }

    public class NetworkConnectionToClient : NetworkConnection
    {
        readonly string clientAddress;

        public NetworkConnectionToClient(int connectionId, string clientAddress) : base(connectionId)
        {
            this.clientAddress = clientAddress;
        }

        public override string address { get { return clientAddress; } }

        /// <summary>The server drops the connection: OnServerDisconnect runs, and the host's own client disconnects too.</summary>
        public override void Disconnect()
        {
            isReady = false;
            NetworkServer.RemoveConnection(this);
        }
    }
}
