/*
 * Lists why the local player leaves a lobby: the host disconnecting or lacking address data,
 * connecting to self, key objects being destroyed, another scene starting, a client disconnect,
 * receiving a self-created lobby, or idling as host.
 */
using UnityEngine;

public enum Enum_LeavingLobbyReason
{
    LeavingLobbyReason_HostDisconnected,
    LeavingLobbyReason_LobbyDoesNotContainHostAddressData,
    LeavingLobbyReason_TryingToConnectToSelf,
    LeavingLobbyReason_SteamLobbyFacepunch_objectDestroyed,
    LeavingLobbyReason_MainMenuSceneStart,
    LeavingLobbyReason_ServerListSceneStart,
    LeavingLobbyReason_ShipBuilderSceneStart,
    LeavingLobbyReason_NetworkRoomManagerExt_Destroyed,
    LeavingLobbyReason_OnClientDisconnect,
    LeavingLobbyReason_ReceivedLobbyHasBeenCreatedBySelf,
    LeavingLobbyReason_YouHaveBeenIdleAsHost
}
