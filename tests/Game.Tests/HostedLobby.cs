using Steamworks;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Hosting from the program's start, as a player does it: main menu → Play → a server name → Host Game, which opens the
/// host's multiplayer lobby. The player has what hosting checks for: a ship selected for combat and a map.
/// </summary>
internal static class HostedLobby
{
    public static void Start()
    {
        Boot.StartAndRun();
        ServerListManager servers = OpenServerList();
        Boot.Get<TMP_InputField>(servers, "tmp_InputField_serverName").text = "Lobby";
        servers.OnClick_HostGame();
        EngineLoop.RunFrames(5);
        Assert.Equal(FinalSettings.sceneName_multiplayerLobby, SceneManager.GetActiveScene().name);
    }

    /// <summary>Main menu → Play, with the ship selected for combat and the map found on disk that hosting checks for.</summary>
    public static ServerListManager OpenServerList()
    {
        var ships = new ShipStorage_Multiplayer(SteamUser.GetSteamID().m_SteamID);
        ships.addShipToList(new ShipStorageSavedShip_Multiplayer(1, new short[24, 24], "Ship", "", 0, 0f, true));
        ShipsSelectedForCombatManager.STATIC_LOCAL_SHIPSTORAGE_MULTIPLAYER = ships;
        MapStorageManager.STATIC_TOTAL_NUMBER_OF_MAPS = 1;
        GameMaster.GM.getMainMenuManager().OnClick_Play();
        EngineLoop.RunFrames(3);
        return Boot.Find<ServerListManager>();
    }

    /// <summary>Ends the run and clears the ship and map counts hosting set.</summary>
    public static void Stop()
    {
        Boot.Stop();
        ShipsSelectedForCombatManager.STATIC_LOCAL_SHIPSTORAGE_MULTIPLAYER = null;
        MapStorageManager.STATIC_TOTAL_NUMBER_OF_MAPS = 0;
    }
}
