using System;
using System.Collections.Generic;
using System.Linq;
using I2.Loc;
using pelverio;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>
/// Issue 9's bot jobs from the program's start: the host's bot buttons in a lobby hosted from the
/// server list, and a lobby bot in a match hosted from the server list (InMatch).
/// </summary>
public class BotTests : InMatch
{
    public override void Dispose()
    {
        HostedLobby.Stop();
        MultiplayerLobbyManager.STATIC_list_Struct_MultiplayerLobbyPlayer_BOT_PLAYERS_at_game_start = null;
        MultiplayerLobbyManager.STATIC_dictionary_PlayerID_TeamNumber_serverOnly = null;
        MultiplayerLobbyManager.STATIC_count_number_of_slots_reserved_for_team1 = 0;
        MultiplayerLobbyManager.STATIC_count_number_of_slots_reserved_for_team2 = 0;
        Static_Bot_Settings.shipStorage_Multiplayer = null;
        GameSettingsManager.setCurrentGameSettings_to_DefaultSettings();
        base.Dispose();
    }

    [Fact]
    public void LobbyHostAddsBotsUpToTheMapsLimitAndRemovesTheLastOfTeam2_PlayerListHoldsEachBotWithItsIdNameTeamAndDifficulty()
    {
        HostedLobby.Start();
        MultiplayerLobbyManager lobbyManager = GameMaster.GM.getMultiplayerLobbyManager();
        MultiplayerLobby_Networked lobby = lobbyManager.getMultiplayerLobby_Networked();
        GameMaster.GM.GetMapStorageManager().setSelectedMap(new SavedMap_v4 { mapID = 7, mapName = "Arena", numberOfTeam1SpawnPoints = 2, numberOfTeam2SpawnPoints = 2, mapSize = new Vector2_Serializable(200, 200) }, null);
        EngineLoop.RunFrames(1);

        // The host sits in team 1, and the map has two spawn points a team: the second bot for team 1 is refused.
        foreach (Action<BaseEventData> addBot in new Action<BaseEventData>[] { lobbyManager.OnClick_Add_Bot_Team_1, lobbyManager.OnClick_Add_Bot_Team_1, lobbyManager.OnClick_Add_Bot_Team_2, lobbyManager.OnClick_Add_Bot_Team_2 })
        {
            addBot(null);
            EngineLoop.RunFrames(1);
        }
        Assert.Equal((2, 2), (lobby.numberOfPlayersInTeam1, lobby.numberOfPlayersInTeam2));
        ulong lastAddedToTeam2 = lobby.getSyncList_Struct_MultiplayerLobbyPlayer().Where(player => player.playerTeamNumber == FinalSettings.team2Number).Max(player => player.playerID);
        lobbyManager.OnClick_Remove_Bot_Team_2(null);
        EngineLoop.RunFrames(1);

        List<Struct_MultiplayerLobbyPlayer> bots = lobby.getSyncList_Struct_MultiplayerLobbyPlayer().Where(player => player.is_BOT).ToList();
        Assert.Equal(new[] { FinalSettings.team1Number, FinalSettings.team2Number }, bots.Select(bot => bot.playerTeamNumber).OrderBy(team => team));
        Assert.DoesNotContain(lastAddedToTeam2, bots.Select(bot => bot.playerID));
        Assert.Equal(2, bots.Select(bot => bot.playerID).Distinct().Count());
        Assert.All(bots, bot => Assert.InRange(bot.playerID, (ulong)Enum_Player_IDs.PLAYER_ID_BOT_PLAYER_START_ID + 1, (ulong)Enum_Player_IDs.PLAYER_ID_BOT_PLAYER_START_ID + 1000));
        Assert.Equal((2, 1), (lobby.numberOfPlayersInTeam1, lobby.numberOfPlayersInTeam2));

        Dictionary<ulong, MultiplayerLobby_PlayerList_PlayerObject> rows = lobbyManager.getMultiplayerLobbyUI().getMultiplayerLobbyUI_PlayerList_and_Teams().getDictionary_playerID_to_MultiplayerLobby_PlayerList_PlayerObject();
        Assert.DoesNotContain(lastAddedToTeam2, rows.Keys);
        foreach (Struct_MultiplayerLobbyPlayer bot in bots)
        {
            MultiplayerLobby_PlayerList_PlayerObject row = rows[bot.playerID];
            Assert.True(row.Get_is_BOT());
            Assert.Equal("BOT " + (bot.playerID - (ulong)Enum_Player_IDs.PLAYER_ID_BOT_PLAYER_START_ID), row.getPlayerName());
            Assert.Equal(bot.playerTeamNumber, row.getTeamNumber());
            Assert.Equal(StringSettings.MULTIPLAYERLOBBY_SETTINGS_BOTS_DIFFICULTY_NORMAL, Boot.Get<Localize>(row.Get_MultiplayerLobby_PlayerList_PlayerObject_BOT(), "I2_Localize_bot_difficulty").Term);
        }
    }

    [Fact]
    public void MatchStartSpawnsTheLobbysBotWithAShip_ItsStateChangerTurnsItToCaptureThePointThenOffItOnceItsTeamHoldsIt()
    {
        SaveShipAndMap();
        GameManager game = HostMatch(matchMinutes: 2);
        Struct_MultiplayerLobbyPlayer lobbyBot = MultiplayerLobbyManager.STATIC_list_Struct_MultiplayerLobbyPlayer_BOT_PLAYERS_at_game_start.Single();
        game.inGameUIManager.getShipSelector().OnClick_SelectNewShipToSpawnWith(null);
        CaptureThePoint_Point point = game.gameObjectiveManager.getCaptureThePointManager().Get_list_CaptureThePoint_Points().Single();
        Bot_Entity_Drone drone = null;
        var behaviours = new List<ENUM_Bot_Behaviour_State_Type>();
        void RunAndRecordTheDronesBehaviour()
        {
            EngineLoop.RunFrames(10);
            drone = game.playerManager.dictionary_PlayerID_Player.GetValueOrDefault(lobbyBot.playerID)?.getActiveShip()?.Get_Bot_Entity_Drone();
            Bot_Entity_Drone_Behaviour_State_Manager states = drone?.Get_Behaviour_State_Manager();
            if (states?.Get_current_IBot_Behaviour_State() != null && (behaviours.Count == 0 || behaviours[^1] != states.Get_current_ENUM_Bot_Behaviour_State()))
            {
                behaviours.Add(states.Get_current_ENUM_Bot_Behaviour_State());
            }
        }
        for (int step = 0; step < 600 && point.getSyncVar_pointCapturedByTeamNumber() != FinalSettings.team2Number; step++)
        {
            RunAndRecordTheDronesBehaviour();
        }
        int behavioursBeforeTeamHeldThePoint = behaviours.Count;
        for (int step = 0; step < 25 && behaviours.Count == behavioursBeforeTeamHeldThePoint; step++)
        {
            RunAndRecordTheDronesBehaviour();
        }

        Player bot = game.playerManager.dictionary_PlayerID_Player[lobbyBot.playerID];
        Assert.Equal(2, game.playerManager.getList_Players().Count);
        Assert.Equal(ENUM_PLAYER_TYPE.BOT_PLAYER, bot.Get_Player_Type());
        Assert.Equal(ENUM_Bot_Difficulty_Setting.Normal, bot.Get_BOT_Difficulty_Setting());
        Assert.Equal(FinalSettings.team2Number, bot.getTeamNumber());
        Assert.Contains(lobbyBot.playerID, game.teamManager.getTeam_byTeamNumber(FinalSettings.team2Number).getSyncListInt_playerIDs_inTeam());
        Assert.Equal("BOT " + (lobbyBot.playerID - (ulong)Enum_Player_IDs.PLAYER_ID_BOT_PLAYER_START_ID) + " (Normal)", bot.get_playerName());
        Assert.Equal((ulong)Enum_Player_IDs.Bot_ShipStorage_Player_ID, bot.getSyncVar_selectedShipStruct().playerID);
        Assert.NotNull(drone);
        Assert.Same(bot.getActiveShip(), drone.Get_Ship());

        // While the point was the other team's or nobody's, the drone changed from another behaviour to capturing it;
        // once its team held the point, its state changer soon took it off capturing.
        Assert.Equal(FinalSettings.team2Number, point.getSyncVar_pointCapturedByTeamNumber());
        Assert.True(behavioursBeforeTeamHeldThePoint > 1, string.Join(", ", behaviours));
        Assert.Equal(behavioursBeforeTeamHeldThePoint + 1, behaviours.Count);
        Assert.Equal(ENUM_Bot_Behaviour_State_Type.Capture_point, behaviours[behavioursBeforeTeamHeldThePoint - 1]);
        Assert.Contains(behaviours.Last(), new[] { ENUM_Bot_Behaviour_State_Type.Idle, ENUM_Bot_Behaviour_State_Type.Patrol_whole_map_randomly, ENUM_Bot_Behaviour_State_Type.Defend_point });
        Bot_Task task = drone.Get_currently_doing_bot_team_task_CAN_BE_NULL();
        if (task != null)
        {
            Assert.Equal((Enum_Bot_Team_Task_Type.Defend_Capture_Point, Enum_Bot_Team_Manager_Task_Priority.Low_Priority), (task.Get_task_Type(), task.Get_task_Priority()));
        }
    }

    [Fact]
    public void EachDifficultyHasItsOwnSettings_AnUnknownOneGetsNormals()
    {
        Assert.IsType<Bot_Difficulty_Settings_BRAINDEAD>(Static_Bot_Settings.Get_Bot_Difficulty_Settings(ENUM_Bot_Difficulty_Setting.Braindead));
        Assert.IsType<Bot_Difficulty_Settings_EASY>(Static_Bot_Settings.Get_Bot_Difficulty_Settings(ENUM_Bot_Difficulty_Setting.Easy));
        Assert.IsType<Bot_Difficulty_Settings_NORMAL>(Static_Bot_Settings.Get_Bot_Difficulty_Settings(ENUM_Bot_Difficulty_Setting.Normal));
        Assert.IsType<Bot_Difficulty_Settings_HARD>(Static_Bot_Settings.Get_Bot_Difficulty_Settings(ENUM_Bot_Difficulty_Setting.Hard));
        Assert.IsType<Bot_Difficulty_Settings_INSANE>(Static_Bot_Settings.Get_Bot_Difficulty_Settings(ENUM_Bot_Difficulty_Setting.Insane));
        Assert.IsType<Bot_Difficulty_Settings_NORMAL>(Static_Bot_Settings.Get_Bot_Difficulty_Settings((ENUM_Bot_Difficulty_Setting)200));
    }
}
