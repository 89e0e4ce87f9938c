/*
 * Lists the loading-screen messages, one per scene being loaded, with the multiplayer in-game
 * scene split into finer steps such as waiting for the server, receiving map, settings and ship
 * storages, sending the local ship, creating ships and setting up, plus a wait after the game
 * ends.
 */
using UnityEngine;

public enum LoadingScreen_LoadingInfo
{
    /// <summary>
    /// The first member, value 0, so a default LoadingScreen_LoadingInfo shows no text.
    /// </summary>
    LoadingInfo_NoText,
    LoadingInfo_MainMenu,
    LoadingInfo_LoadingShipBuilderScene,
    LoadingInfo_LoadingTestShipScene,
    LoadingInfo_LoadingTestShipScene_LoadingMap,
    LoadingInfo_LoadingTestShipScene_ShipCreated,
    LoadingInfo_LoadingServerListScene,
    LoadingInfo_LoadingMapEditorScene,
    LoadingInfo_LoadingMultiplayerInGameScene,
    LoadingInfo_LoadingMultiplayerInGameScene_WaitingForServer,
    LoadingInfo_LoadingMultiplayerInGameScene_ReceivingMapAndSettings,
    LoadingInfo_LoadingMultiplayerInGameScene_ReceivingShipStoragesFromAllPlayers,
    LoadingInfo_LoadingMultiplayerInGameScene_SendLocalShipStorageToServer,
    LoadingInfo_LoadingMultiplayerInGameScene_CreatingShips,
    LoadingInfo_LoadingMultiplayerInGameScene_SettingUpStuff,
    LoadingInfo_MultiplayerInGameScene_GameEnded_Waiting_for_server_to_return_to_lobby,
    LoadingInfo_LoadingTutorial,
    LoadingInfo_LoadingGameLobby
}
