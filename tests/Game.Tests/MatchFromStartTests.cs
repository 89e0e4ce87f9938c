using System;
using System.Collections.Generic;
using System.Linq;
using pelverio;
using UnityEngine;
using Xunit;

/// <summary>
/// A whole match on the host from the program's start: the player hosts from the server list,
/// takes team 1 in the lobby against a bot on team 2, starts, picks a ship and waits; the bot's
/// drone flies to the capture point, takes it, scores, and its team wins when the time is up.
/// </summary>
public class MatchFromStartTests : InMatch
{
    [Fact]
    public void HostedMatchAgainstALobbyBot_TheBotCapturesThePointAndItsTeamWins()
    {
        SaveShipAndMap();
        GameManager game = HostMatch();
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
}
