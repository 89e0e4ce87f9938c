using System;
using Mirror;
using UnityEngine;

public class LocalPlayerAnnouncer : NetworkBehaviour
{
    /// <summary>
    /// NetworkIdentity will be null when the local player disconnects, or starts a new menu.
    /// </summary>
    public static event Action<NetworkIdentity> OnLocalPlayerUpdated;

    public override void OnStartLocalPlayer()
    {
        base.OnStartLocalPlayer();
        
        OnLocalPlayerUpdated?.Invoke(netIdentity);
    }

    // unhook when object is destroyed
    void OnDestroy()
    {
        // Only the local player's object announces its own removal. Destroying remote player
        // objects raises nothing.
        if (isLocalPlayer)
        {
            OnLocalPlayerUpdated?.Invoke(null);
        }
    }
}
