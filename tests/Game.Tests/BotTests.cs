/*
 * Drives a lobby hosted from the server list through the host's bot buttons, then checks the
 * result in two places: the lobby's synced player list and the lobby UI's player rows. The test
 * selects a map with two spawn points per team, presses add-bot twice for each team, then removes
 * one team-2 bot, running one engine frame after each step. Dispose stops the lobby and resets the
 * static lobby, bot and game-settings state the run leaves behind, so the next test starts from
 * defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using I2.Loc;
using pelverio;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>
/// The bot jobs from the program's start: the host's bot buttons in a lobby hosted from the
/// server list (the lobby's bot in a match is in MatchFromStartTests).
/// </summary>
public class BotTests : InMatch
{
    /// <summary>
    /// xUnit makes a new instance for each test and calls Dispose after it. The statics cleared
    /// here outlive the instance, so a later test would otherwise see this test's bots, team map
    /// and slot counts. base.Dispose runs last, after the lobby-specific cleanup.
    /// </summary>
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
        // One frame runs after the map is selected and after each click, so every later step and
        // assertion sees the state the engine loop has produced.
        EngineLoop.RunFrames(1);

        // The host sits in team 1, and the map has two spawn points a team: the second bot for team 1 is refused.
        foreach (Action<BaseEventData> addBot in new Action<BaseEventData>[] { lobbyManager.OnClick_Add_Bot_Team_1, lobbyManager.OnClick_Add_Bot_Team_1, lobbyManager.OnClick_Add_Bot_Team_2, lobbyManager.OnClick_Add_Bot_Team_2 })
        {
            addBot(null);
            EngineLoop.RunFrames(1);
        }
        // Trace: team 1 holds the host plus the first bot, which is 2, and the second team-1 click
        // is refused at the two-spawn-point limit. Team 2 takes both of its bots, which is 2.
        Assert.Equal((2, 2), (lobby.numberOfPlayersInTeam1, lobby.numberOfPlayersInTeam2));
        // The host is in team 1, so team 2 holds only bots here. The highest ID there is taken to
        // be the last bot added.
        ulong lastAddedToTeam2 = lobby.getSyncList_Struct_MultiplayerLobbyPlayer().Where(player => player.playerTeamNumber == FinalSettings.team2Number).Max(player => player.playerID);
        lobbyManager.OnClick_Remove_Bot_Team_2(null);
        EngineLoop.RunFrames(1);

        List<Struct_MultiplayerLobbyPlayer> bots = lobby.getSyncList_Struct_MultiplayerLobbyPlayer().Where(player => player.is_BOT).ToList();
        // After the removal, one bot is left in each team. Ordering the team numbers makes the
        // check independent of list order.
        Assert.Equal(new[] { FinalSettings.team1Number, FinalSettings.team2Number }, bots.Select(bot => bot.playerTeamNumber).OrderBy(team => team));
        Assert.DoesNotContain(lastAddedToTeam2, bots.Select(bot => bot.playerID));
        Assert.Equal(2, bots.Select(bot => bot.playerID).Distinct().Count());
        // Every bot ID lies in the 1000 values just above the bot start ID, and the start ID
        // itself is excluded.
        Assert.All(bots, bot => Assert.InRange(bot.playerID, (ulong)Enum_Player_IDs.PLAYER_ID_BOT_PLAYER_START_ID + 1, (ulong)Enum_Player_IDs.PLAYER_ID_BOT_PLAYER_START_ID + 1000));
        // The removal brings team 2 down from 2 to 1, and team 1 stays at the host plus one bot.
        Assert.Equal((2, 1), (lobby.numberOfPlayersInTeam1, lobby.numberOfPlayersInTeam2));

        Dictionary<ulong, MultiplayerLobby_PlayerList_PlayerObject> rows = lobbyManager.getMultiplayerLobbyUI().getMultiplayerLobbyUI_PlayerList_and_Teams().getDictionary_playerID_to_MultiplayerLobby_PlayerList_PlayerObject();
        Assert.DoesNotContain(lastAddedToTeam2, rows.Keys);
        foreach (Struct_MultiplayerLobbyPlayer bot in bots)
        {
            MultiplayerLobby_PlayerList_PlayerObject row = rows[bot.playerID];
            Assert.True(row.Get_is_BOT());
            // The shown name is "BOT " plus the ID's offset from the start ID. For example, an ID
            // of start + 3 shows as "BOT 3".
            Assert.Equal("BOT " + (bot.playerID - (ulong)Enum_Player_IDs.PLAYER_ID_BOT_PLAYER_START_ID), row.getPlayerName());
            Assert.Equal(bot.playerTeamNumber, row.getTeamNumber());
            // The bot's difficulty label is a Localize component on the row's bot object. Its term
            // must be the normal-difficulty term, so new bots start at normal.
            Assert.Equal(StringSettings.MULTIPLAYERLOBBY_SETTINGS_BOTS_DIFFICULTY_NORMAL, Boot.Get<Localize>(row.Get_MultiplayerLobby_PlayerList_PlayerObject_BOT(), "I2_Localize_bot_difficulty").Term);
        }
    }
}
