// Stand-in for Mirror's NetworkTransform: on a host the transform is already where the server put it; a teleport moves it at once.
using UnityEngine;

namespace Mirror
{
    public class NetworkTransform : NetworkBehaviour
    {
        [ClientRpc]
        public void RpcTeleport(Vector3 destination)
        {
            transform.position = destination;
        }
    }
}
