using System.Linq;
using Mirror;
using UnityEngine;
using Xunit;

/// <summary>
/// Overtime, from the start: the player's ship spawns on the capture point and takes it for team 1,
/// which leads; once the bot's drone sits on the point too, the player flies off, the bot takes the
/// point for team 2, and time runs out with team 2 holding the point but behind. The match goes
/// into overtime instead of ending, and ends once team 2, still scoring, leads: team 2 wins.
/// </summary>
public class MatchOvertimeTests : InMatch
{
    [Fact]
    public void TimeRunsOutWhileTheTeamHoldingThePointIsBehind_OvertimeLastsUntilItLeads()
    {
        SaveShipAndMap(capturePoint: new Vector2(-400f, 0f), spawnDistance: 400f);
        GameManager game = HostMatch(matchMinutes: 2);
        game.inGameUIManager.getShipSelector().OnClick_SelectNewShipToSpawnWith(null);
        GameSyncVars match = game.getGameSyncVars();
        CaptureThePointManager captureThePointManager = game.gameObjectiveManager.getCaptureThePointManager();
        CaptureThePoint_Point point = captureThePointManager.Get_list_CaptureThePoint_Points().Single();
        int team1_score_when_it_lost_the_point = -1;
        (int team1, int team2, short holder)? scores_when_overtime_began = null;
        float progress_toward_team2 = 0f;
        for (int step = 0; step < 600 && !match.getSyncVar_isGameEnded(); step++)
        {
            EngineLoop.RunFrames(30);
            double matchTime = match.hasGameStarted() ? NetworkTime.time - match.getSyncVar_gameTime_gameStarted() : 0;
            // Late in the match, with team 1 holding the point and the bot's drone on it too, the player flies off.
            if (team1_score_when_it_lost_the_point < 0 && matchTime > 75 && point.getSyncVar_Struct_CaptureThePoint_PointCaptureData().numberOfTeam2PlayersOnPoint == 1 && point.getSyncVar_pointCapturedByTeamNumber() == FinalSettings.team1Number)
            {
                team1_score_when_it_lost_the_point = captureThePointManager.getSyncVar_score_team1();
                Boot.Action(pelverio.Player_Input_Manager.STATIC_Action_Map_name_In_Game_Controls, "InGame_MoveForward").Trigger(true);
                EngineLoop.RunFrames(30);
                Boot.Action(pelverio.Player_Input_Manager.STATIC_Action_Map_name_In_Game_Controls, "InGame_MoveForward").Trigger(false);
            }
            if (team1_score_when_it_lost_the_point >= 0) progress_toward_team2 = Mathf.Min(progress_toward_team2, point.getPointCaptureProgress());
            if (scores_when_overtime_began == null && match.getSyncVar_isMatchInOvertime())
                scores_when_overtime_began = (captureThePointManager.getSyncVar_score_team1(), captureThePointManager.getSyncVar_score_team2(), point.getSyncVar_pointCapturedByTeamNumber());
        }

        Assert.True(team1_score_when_it_lost_the_point > 0, "team 1 held the point and scored before the player flew off");
        Assert.True(progress_toward_team2 < 0f, "with only the bot on it, the capture progress moved toward team 2");
        Assert.NotNull(scores_when_overtime_began);
        Assert.Equal(FinalSettings.team2Number, scores_when_overtime_began.Value.holder);
        Assert.True(scores_when_overtime_began.Value.team2 <= scores_when_overtime_began.Value.team1, "team 2 held the point but did not lead when time ran out");
        Assert.True(match.getSyncVar_isGameEnded());
        Assert.Equal(Enum_GameState.GAME_ENDED, (Enum_GameState)match.get_GAME_STATE_NUMBER());
        Assert.Equal(FinalSettings.team2Number, match.getSyncVar_winningTeamNumber());
        Assert.True(captureThePointManager.getSyncVar_score_team2() > captureThePointManager.getSyncVar_score_team1());
    }

    /// <summary>
    /// Time runs out with overtime off, the only point never taken (the player stays at its spawn, and
    /// there is no bot) and no score: the match ends as a draw, and the match-end view opens.
    /// </summary>
    [Fact]
    public void TimeRunsOutWithoutOvertime_ThePointNeverTakenAndNoScore_TheMatchIsADraw()
    {
        SaveShipAndMap();
        GameManager game = HostMatch(withBot: false, lobbySettings: () =>
        {
            Struct_Networked_ServerSettings_GameMode gameMode = Static_Local_ServerSettings.struct_Networked_ServerSettings_GameMode;
            gameMode.is_enable_overtime = false;
            Static_Local_ServerSettings.struct_Networked_ServerSettings_GameMode = gameMode;
            pelverio.Struct_Networked_ServerSettings_Bots bots = Static_Local_ServerSettings.struct_Networked_ServerSettings_Bots;
            bots.is_balance_teams_with_bots = false;
            Static_Local_ServerSettings.struct_Networked_ServerSettings_Bots = bots;
        });
        game.inGameUIManager.getShipSelector().OnClick_SelectNewShipToSpawnWith(null);
        GameSyncVars match = game.getGameSyncVars();
        CaptureThePointManager captureThePointManager = game.gameObjectiveManager.getCaptureThePointManager();
        for (int step = 0; step < 100 && !match.getSyncVar_isGameEnded(); step++) EngineLoop.RunFrames(60);
        EngineLoop.RunFrames(300);

        Assert.Equal(FinalSettings.teamNumber_Neutral, captureThePointManager.Get_list_CaptureThePoint_Points().Single().getSyncVar_pointCapturedByTeamNumber());
        Assert.Equal((0, 0), (captureThePointManager.getSyncVar_score_team1(), captureThePointManager.getSyncVar_score_team2()));
        Assert.True(match.getSyncVar_isGameEnded());
        Assert.Equal(FinalSettings.teamNumber_noTeamSelected, match.getSyncVar_winningTeamNumber());
        Assert.True(game.inGameUIManager.getScoreboard().get_isScoreboardOpen(), "the match-end view opened");
    }
}
