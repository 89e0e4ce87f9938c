using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Mirror;
using pelverio;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>
/// A whole match on the host from the program's start: the player hosts from the server list,
/// takes team 1 in the lobby against a bot on team 2, starts, picks a ship and waits; the bot's
/// drone flies to the capture point, takes it, scores, and its team wins when the time is up.
/// </summary>
public class MatchFromStartTests : IDisposable
{
    private readonly string previousDirectory = Directory.GetCurrentDirectory();
    private readonly string workDirectory = Directory.CreateTempSubdirectory("match-").FullName;

    public MatchFromStartTests()
    {
        Directory.SetCurrentDirectory(workDirectory);
    }

    public void Dispose()
    {
        Boot.Stop();
        StaticServerSettings.setStaticServerSettings_To_DefaultSettings_ALL_SETTINGS();
        Directory.SetCurrentDirectory(previousDirectory);
        Directory.Delete(workDirectory, true);
    }

    [Fact]
    public void HostedMatchAgainstALobbyBot_TheBotCapturesThePointAndItsTeamWins()
    {
        SaveShipAndMap();
        Boot.StartAndRun(5);
        // One minute of match time, as the host would set it in the lobby.
        Struct_Networked_ServerSettings_GameMode gameMode = Static_Local_ServerSettings.struct_Networked_ServerSettings_GameMode;
        gameMode.match_time = 1;
        Static_Local_ServerSettings.struct_Networked_ServerSettings_GameMode = gameMode;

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
        lobby.OnClick_Join_Team1(null);
        lobby.OnClick_Add_Bot_Team_2(null);
        EngineLoop.RunFrames(5);
        lobby.getMultiplayerLobbyUI().getMultiplayerLobbyUI_Ready_and_Start().OnClick_ReadyButton(null);
        EngineLoop.RunFrames(5);
        lobby.getMultiplayerLobbyUI().getMultiplayerLobbyUI_Ready_and_Start().OnClick_StartGameButton(null);
        EngineLoop.RunFrames(200);

        GameManager game = GameMaster.GM.getGameManager();
        Assert.Equal(FinalSettings.sceneName_multiplayerInGame, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        var states = new List<Enum_GameState> { (Enum_GameState)game.getGameSyncVars().get_GAME_STATE_NUMBER() };
        game.inGameUIManager.getShipSelector().OnClick_SelectNewShipToSpawnWith(null);
        CaptureThePointManager captureThePointManager = game.gameObjectiveManager.getCaptureThePointManager();
        CaptureThePoint_Point point = captureThePointManager.Get_list_CaptureThePoint_Points().Single();
        float progress_toward_team2 = 0f;
        for (int step = 0; step < 500 && !game.getGameSyncVars().getSyncVar_isGameEnded(); step++)
        {
            EngineLoop.RunFrames(10);
            states.Add((Enum_GameState)game.getGameSyncVars().get_GAME_STATE_NUMBER());
            progress_toward_team2 = Math.Min(progress_toward_team2, point.getPointCaptureProgress());
        }

        Assert.Equal(new[] { Enum_GameState.IS_WAITING_FOR_ENOUGH_PLAYERS_TO_SELECT_SHIP_TO_START_COUNTDOWN, Enum_GameState.IS_COUNTING_DOWN,
            Enum_GameState.IS_COUNTING_DOWN_AND_HAS_STARTED_SPAWNING_SHIPS_BEFORE_GAME_STARTS, Enum_GameState.GAME_IN_PROGRESS, Enum_GameState.GAME_ENDED },
            states.Distinct().Where(state => state != Enum_GameState.GAME_IN_OVERTIME));
        Player bot = game.playerManager.getList_Players().Single(player => player.Get_Player_Type() == ENUM_PLAYER_TYPE.BOT_PLAYER);
        Assert.Equal(FinalSettings.team2Number, bot.getTeamNumber());
        Bot_Entity_Drone drone = bot.getActiveShip().Get_Bot_Entity_Drone();
        Assert.True(drone.Get_has_set_up_ship_on_both_Server_and_Client());
        Assert.Same(bot.getActiveShip(), drone.Get_Ship());
        Assert.True(progress_toward_team2 < 0f, "the capture progress moved toward team 2");
        Assert.Equal(FinalSettings.team2Number, point.getSyncVar_pointCapturedByTeamNumber());
        Assert.True(captureThePointManager.getSyncVar_score_team2() > 0);
        Assert.Equal(0, captureThePointManager.getSyncVar_score_team1());
        Assert.True(game.getGameSyncVars().getSyncVar_isGameEnded());
        Assert.Equal(FinalSettings.team2Number, game.getGameSyncVars().getSyncVar_winningTeamNumber());
    }

    /// <summary>
    /// A ship (a reactor with a thruster pushing each way) saved in the ship folder, and a map with
    /// a spawn point for each team, the ships' creation area and a capture point between them,
    /// saved in the map folder, as the hangar and the map editor would.
    /// </summary>
    static void SaveShipAndMap()
    {
        GameSettingsManager.setCurrentGameSettings_to_DefaultSettings();
        short[,] blocks = new short[24, 24];
        blocks[10, 10] = (short)(BlockSettings.bigEngine_topLeft_main * 10);
        blocks[10, 11] = (short)(BlockSettings.bigEngine_topRight_filler * 10);
        blocks[11, 10] = (short)(BlockSettings.bigEngine_bottomLeft_filler * 10);
        blocks[11, 11] = (short)(BlockSettings.bigEngine_bottomRight_filler * 10);
        blocks[10, 12] = (short)(BlockSettings.smallThruster * 10);
        blocks[12, 11] = (short)(BlockSettings.smallThruster * 10 + 1);
        blocks[11, 9] = (short)(BlockSettings.smallThruster * 10 + 2);
        blocks[9, 10] = (short)(BlockSettings.smallThruster * 10 + 3);
        Directory.CreateDirectory("Ships/Custom ships");
        SavedShip_v1 ship = ShipCreater_Ship_v1.create_SavedShip_from_shipBlockIntArray(blocks, "Fighter", "");
        Assert.True(ship.isShipRequirementsMet);
        ShipStorageManager_ShipFileManager.Save_SavedShip_v1_to_file(0, ship, Path.GetFullPath("Ships/Custom ships"), SaveShipFile_Type.Save_after_checking_for_duplicate_shipID_and_ship_requirements);

        SavedMap_v4 map = new SavedMap_v4 { mapID = 4242, mapName = "Duel", mapDescription = "", last_edited_by_playerName = "", mapBuildVersionNumber = MapSaver_Map_v4.current_mapBuildVersionNumber,
            mapSize = new Vector2_Serializable(300f, 200f), numberOfTeam1SpawnPoints = 1, numberOfTeam2SpawnPoints = 1, isMapPlayable = true };
        map.addMapData(new MapData_v4_ShipSpawnPoint(MapObject(MapSettings.MAP_OBJECT_CATEGORY_SPAWN_POINT, MapSettings.MAP_OBJECT_ID_SPAWN_POINT_NORMAL1, 1), new Vector2_Serializable(-100f, 0f), 0f, 1, FinalSettings.team1Number, false, 0, 0, 0f));
        map.addMapData(new MapData_v4_ShipSpawnPoint(MapObject(MapSettings.MAP_OBJECT_CATEGORY_SPAWN_POINT, MapSettings.MAP_OBJECT_ID_SPAWN_POINT_NORMAL1, 2), new Vector2_Serializable(100f, 0f), 0f, 1, FinalSettings.team2Number, false, 0, 0, 0f));
        map.addMapData(new MapData_v4_CreateShipArea(MapObject(MapSettings.MAP_OBJECT_CATEGORY_CREATING_SHIP_AREA, MapSettings.MAP_OBJECT_ID_CREATING_SHIP_AREA_TYPE_NORMAL, 3), new Vector2_Serializable(0f, -1000f)));
        map.addMapData(new MapData_v4_DynamicTerrainObject(MapObject(MapSettings.MAP_OBJECT_CATEGORY_DYNAMIC_TERRAIN_OBJECT, TerrainObjectType.ENUM_TERRAIN_OBJECT_TYPE_CAPTURETHEPOINT_POINT_ONLY, 4),
            TerrainObjectType.ENUM_TYPE_CAPTURE_THE_POINT__POINT, true, new Vector2_Serializable(0f, 0f), 0f, new Vector2_Serializable(1f, 1f), 0f, new Vector2_Serializable(0f, 0f), 0, 0, 0, 0, 0f, 0f));
        map.gameModeType = MapSaver_Map_v4.setGameMode_to_Map(map);
        Directory.CreateDirectory("Maps/Custom maps");
        Assert.True(MapSaver_Map_v4.save_SavedMap_to_file(map, Path.GetFullPath("Maps/Custom maps"), false));
    }

    static MapData_v4 MapObject(ushort category, ushort prefabID, ushort worldID) =>
        new MapData_v4 { mapObject_prefab_category_ID = category, mapObject_prefab_ID = prefabID, mapObject_world_ID = worldID };
}
