// Stand-in for the Steam integration's OverlayManager and FriendDialog: the overlay is not there, so nothing opens (a log line).
using Steamworks;
using UnityEngine;

namespace HeathenEngineering.SteamworksIntegration
{
    public enum FriendDialog
    {
        steamid,
        friendadd,
    }

    public class OverlayManager : MonoBehaviour
    {
        public void OpenUser(FriendDialog dialog, CSteamID user)
        {
            Debug.Log("[OverlayManager] Steam overlay not available: " + dialog + " " + user);
        }

        public void OpenLobbyInvite(LobbyData lobby)
        {
            Debug.Log("[OverlayManager] Steam overlay not available: lobby invite " + lobby);
        }
    }
}
