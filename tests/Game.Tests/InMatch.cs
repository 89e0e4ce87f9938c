using System;
using System.IO;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>
/// What the in-match tests share: their own working directory (InOwnDirectory) with a saved ship and map (as the
/// hangar and the map editor save them), and hosting a match on that map from the server list
/// against a lobby bot.
/// </summary>
public abstract class InMatch : InOwnDirectory
{
    public override void Dispose()
    {
        base.Dispose();
        StaticServerSettings.setStaticServerSettings_To_DefaultSettings_ALL_SETTINGS();
    }

    /// <summary>
    /// A reactor with a thruster pushing each way; weapon slots (2x2, top-mounted) can be added at
    /// the given cells' top-left corners.
    /// </summary>
    public static short[,] Fighter(params (int row, int column)[] weaponSlots)
    {
        short[,] blocks = new short[24, 24];
        blocks[10, 10] = (short)(BlockSettings.bigEngine_topLeft_main * 10);
        blocks[10, 11] = (short)(BlockSettings.bigEngine_topRight_filler * 10);
        blocks[11, 10] = (short)(BlockSettings.bigEngine_bottomLeft_filler * 10);
        blocks[11, 11] = (short)(BlockSettings.bigEngine_bottomRight_filler * 10);
        blocks[10, 12] = (short)(BlockSettings.smallThruster * 10);
        blocks[12, 11] = (short)(BlockSettings.smallThruster * 10 + 1);
        blocks[11, 9] = (short)(BlockSettings.smallThruster * 10 + 2);
        blocks[9, 10] = (short)(BlockSettings.smallThruster * 10 + 3);
        foreach (var (row, column) in weaponSlots)
            for (int cell = 0; cell < 4; cell++)
                blocks[row + cell / 2, column + cell % 2] = (short)((BlockSettings.weaponSlot_topMounted_topLeft_main + cell) * 10);
        return blocks;
    }

    /// <summary>
    /// A ship saved in the ship folder, and a map with a spawn point for each team (team 1 to the
    /// left, team 2 to the right, each spawnDistance from the middle), the ships' creation area, a
    /// capture point at the given place, a small asteroid below the middle and the given other
    /// objects, saved in the map folder, as the hangar and the map editor would.
    /// </summary>
    public static void SaveShipAndMap(short[,] blocks = null, Vector2 capturePoint = default, float spawnDistance = 100f, params MapData_v4[] more)
    {
        GameSettingsManager.setCurrentGameSettings_to_DefaultSettings();
        Directory.CreateDirectory("Ships/Custom ships");
        SavedShip_v1 ship = ShipCreater_Ship_v1.create_SavedShip_from_shipBlockIntArray(blocks ?? Fighter(), "Fighter", "");
        Assert.True(ship.isShipRequirementsMet);
        ShipStorageManager_ShipFileManager.Save_SavedShip_v1_to_file(0, ship, Path.GetFullPath("Ships/Custom ships"), SaveShipFile_Type.Save_after_checking_for_duplicate_shipID_and_ship_requirements);

        SavedMap_v4 map = new SavedMap_v4 { mapID = 4242, mapName = "Duel", mapDescription = "", last_edited_by_playerName = "", mapBuildVersionNumber = MapSaver_Map_v4.current_mapBuildVersionNumber,
            mapSize = new Vector2_Serializable(3f * spawnDistance, 200f), numberOfTeam1SpawnPoints = 1, numberOfTeam2SpawnPoints = 1, isMapPlayable = true };
        map.addMapData(new MapData_v4_ShipSpawnPoint(MapObject(MapSettings.MAP_OBJECT_CATEGORY_SPAWN_POINT, MapSettings.MAP_OBJECT_ID_SPAWN_POINT_NORMAL1, 1), new Vector2_Serializable(-spawnDistance, 0f), 0f, 1, FinalSettings.team1Number, false, 0, 0, 0f));
        map.addMapData(new MapData_v4_ShipSpawnPoint(MapObject(MapSettings.MAP_OBJECT_CATEGORY_SPAWN_POINT, MapSettings.MAP_OBJECT_ID_SPAWN_POINT_NORMAL1, 2), new Vector2_Serializable(spawnDistance, 0f), 0f, 1, FinalSettings.team2Number, false, 0, 0, 0f));
        map.addMapData(new MapData_v4_CreateShipArea(MapObject(MapSettings.MAP_OBJECT_CATEGORY_CREATING_SHIP_AREA, MapSettings.MAP_OBJECT_ID_CREATING_SHIP_AREA_TYPE_NORMAL, 3), new Vector2_Serializable(0f, -1000f)));
        map.addMapData(new MapData_v4_DynamicTerrainObject(MapObject(MapSettings.MAP_OBJECT_CATEGORY_DYNAMIC_TERRAIN_OBJECT, TerrainObjectType.ENUM_TERRAIN_OBJECT_TYPE_CAPTURETHEPOINT_POINT_ONLY, 4),
            TerrainObjectType.ENUM_TYPE_CAPTURE_THE_POINT__POINT, true, new Vector2_Serializable(capturePoint.x, capturePoint.y), 0f, new Vector2_Serializable(1f, 1f), 0f, new Vector2_Serializable(0f, 0f), 0, 0, 0, 0, 0f, 0f));
        map.addMapData(new MapData_v4_DynamicTerrainObject(MapObject(MapSettings.MAP_OBJECT_CATEGORY_DYNAMIC_TERRAIN_OBJECT, MapSettings.MAP_OBJECT_ID_ASTEROID_SMALL_1, 5),
            TerrainObjectType.ENUM_TYPE_ASTEROID, false, new Vector2_Serializable(0f, -80f), 0f, new Vector2_Serializable(1f, 1f), 0f, new Vector2_Serializable(0f, 0f), 0, 0, 0, 0, 0f, 0f));
        foreach (MapData_v4 mapObject in more) map.addMapData(mapObject);
        map.gameModeType = MapSaver_Map_v4.setGameMode_to_Map(map);
        Directory.CreateDirectory("Maps/Custom maps");
        Assert.True(MapSaver_Map_v4.save_SavedMap_to_file(map, Path.GetFullPath("Maps/Custom maps"), false));
    }

    public static MapData_v4 MapObject(ushort category, ushort prefabID, ushort worldID) =>
        new MapData_v4 { mapObject_prefab_category_ID = category, mapObject_prefab_ID = prefabID, mapObject_world_ID = worldID };

    /// <summary>
    /// From the start: the player hosts from the server list, selects the saved map, takes team 1
    /// (or team 2) against a bot on team 2 (when asked), readies and starts; the game scene loads.
    /// The match time and the other settings are the host's, as set in the lobby.
    /// </summary>
    public static GameManager HostMatch(int matchMinutes = 1, bool withBot = true, Action lobbySettings = null, bool joinTeam2 = false)
    {
        Boot.StartAndRun(5);
        Struct_Networked_ServerSettings_GameMode gameMode = Static_Local_ServerSettings.struct_Networked_ServerSettings_GameMode;
        gameMode.match_time = (short)matchMinutes;
        Static_Local_ServerSettings.struct_Networked_ServerSettings_GameMode = gameMode;
        lobbySettings?.Invoke();

        GameMaster.GM.getMainMenuManager().OnClick_Play();
        EngineLoop.RunFrames(5);
        ServerListManager servers = Boot.Find<ServerListManager>();
        Boot.Get<TMP_InputField>(servers, "tmp_InputField_serverName").text = "Match";
        servers.inputField_serverName_OnValueChanged();
        servers.OnClick_HostGame();
        EngineLoop.RunFrames(30);

        MultiplayerLobbyManager lobby = Boot.Find<MultiplayerLobbyManager>();
        lobby.OnClick_MapSelecter(null);
        GameMaster.GM.GetMapStorageManager().OnClick_FolderObject(Path.GetFullPath("Maps/Custom maps"));
        Boot.Find<MapSelecter_MapObject>().OnPointerClick(null);
        GameMaster.GM.GetMapStorageManager().OnClick_SelectMap(null);
        if (joinTeam2) lobby.OnClick_Join_Team2(null);
        else lobby.OnClick_Join_Team1(null);
        if (withBot) lobby.OnClick_Add_Bot_Team_2(null);
        EngineLoop.RunFrames(5);
        lobby.getMultiplayerLobbyUI().getMultiplayerLobbyUI_Ready_and_Start().OnClick_ReadyButton(null);
        EngineLoop.RunFrames(5);
        lobby.getMultiplayerLobbyUI().getMultiplayerLobbyUI_Ready_and_Start().OnClick_StartGameButton(null);
        EngineLoop.RunFrames(200);
        Assert.Equal(FinalSettings.sceneName_multiplayerInGame, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        return GameMaster.GM.getGameManager();
    }

    /// <summary>Runs frames until the player's ship has spawned (at most 1000 frames) and gives it.</summary>
    public static Ship ActiveShip(Player player)
    {
        for (int step = 0; step < 100 && player.getActiveShip() == null; step++) EngineLoop.RunFrames(10);
        return player.getActiveShip();
    }
}
