using System;
using System.Collections.Generic;
using System.Linq;
using pelverio;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>
/// A whole match on the host from the program's start: the player hosts from the server list,
/// takes team 1 in the lobby against a bot on team 2, starts, picks a ship and waits; the bot's
/// drone flies to the capture point, takes it, turns to another task once its team holds it, and
/// its team scores and wins when the time is up. The player's first ship, given a weapon in the
/// ship selector, shows the active weapons bar; the compass points at the player's own spawn point
/// only while it is the player's.
/// </summary>
public class MatchFromStartTests : InMatch
{
    [Fact]
    public void HostedMatchAgainstALobbyBot_TheBotCapturesThePointThenTurnsOffIt_AndItsTeamWins()
    {
        SaveShipAndMap();
        GameManager game = HostMatch();
        Struct_MultiplayerLobbyPlayer lobbyBot = MultiplayerLobbyManager.STATIC_list_Struct_MultiplayerLobbyPlayer_BOT_PLAYERS_at_game_start.Single();
        var states = new List<Enum_GameState> { (Enum_GameState)game.getGameSyncVars().get_GAME_STATE_NUMBER() };
        game.inGameUIManager.getShipSelector().OnClick_SelectNewShipToSpawnWith(null);
        CaptureThePointManager captureThePointManager = game.gameObjectiveManager.getCaptureThePointManager();
        CaptureThePoint_Point point = captureThePointManager.Get_list_CaptureThePoint_Points().Single();
        float progress_toward_team2 = 0f;
        // Each behaviour the drone takes: the step it began, whether its team held the point then, and its team task.
        var behaviours = new List<(ENUM_Bot_Behaviour_State_Type state, int step, bool teamHeldPoint, Bot_Task task)>();
        int stepTeamFirstHeldPoint = -1;
        for (int step = 0; step < 500 && !game.getGameSyncVars().getSyncVar_isGameEnded(); step++)
        {
            EngineLoop.RunFrames(10);
            states.Add((Enum_GameState)game.getGameSyncVars().get_GAME_STATE_NUMBER());
            progress_toward_team2 = Math.Min(progress_toward_team2, point.getPointCaptureProgress());
            bool teamHeldPoint = point.getSyncVar_pointCapturedByTeamNumber() == FinalSettings.team2Number;
            if (teamHeldPoint && stepTeamFirstHeldPoint < 0) stepTeamFirstHeldPoint = step;
            Bot_Entity_Drone drone = game.playerManager.dictionary_PlayerID_Player.GetValueOrDefault(lobbyBot.playerID)?.getActiveShip()?.Get_Bot_Entity_Drone();
            Bot_Entity_Drone_Behaviour_State_Manager droneStates = drone?.Get_Behaviour_State_Manager();
            if (droneStates?.Get_current_IBot_Behaviour_State() != null && (behaviours.Count == 0 || behaviours[^1].state != droneStates.Get_current_ENUM_Bot_Behaviour_State()))
                behaviours.Add((droneStates.Get_current_ENUM_Bot_Behaviour_State(), step, teamHeldPoint, drone.Get_currently_doing_bot_team_task_CAN_BE_NULL()));
        }

        Assert.Equal(new[] { Enum_GameState.IS_WAITING_FOR_ENOUGH_PLAYERS_TO_SELECT_SHIP_TO_START_COUNTDOWN, Enum_GameState.IS_COUNTING_DOWN,
            Enum_GameState.IS_COUNTING_DOWN_AND_HAS_STARTED_SPAWNING_SHIPS_BEFORE_GAME_STARTS, Enum_GameState.GAME_IN_PROGRESS, Enum_GameState.GAME_ENDED },
            states.Distinct().Where(state => state != Enum_GameState.GAME_IN_OVERTIME));
        Player bot = game.playerManager.dictionary_PlayerID_Player[lobbyBot.playerID];
        Assert.Equal(2, game.playerManager.getList_Players().Count);
        Assert.Equal(ENUM_PLAYER_TYPE.BOT_PLAYER, bot.Get_Player_Type());
        Assert.Equal(ENUM_Bot_Difficulty_Setting.Normal, bot.Get_BOT_Difficulty_Setting());
        Assert.Equal(FinalSettings.team2Number, bot.getTeamNumber());
        Assert.Contains(lobbyBot.playerID, game.teamManager.getTeam_byTeamNumber(FinalSettings.team2Number).getSyncListInt_playerIDs_inTeam());
        Assert.Equal("BOT " + (lobbyBot.playerID - (ulong)Enum_Player_IDs.PLAYER_ID_BOT_PLAYER_START_ID) + " (Normal)", bot.get_playerName());
        Assert.Equal((ulong)Enum_Player_IDs.Bot_ShipStorage_Player_ID, bot.getSyncVar_selectedShipStruct().playerID);
        Bot_Entity_Drone botDrone = bot.getActiveShip().Get_Bot_Entity_Drone();
        Assert.True(botDrone.Get_has_set_up_ship_on_both_Server_and_Client());
        Assert.Same(bot.getActiveShip(), botDrone.Get_Ship());

        // While the point was the other team's or nobody's, the drone changed from another behaviour to capturing it;
        // once its team held the point, its state changer soon took it off capturing, to a behaviour of its own choice
        // (the team's task manager gave it none).
        int firstWhileHeld = behaviours.FindIndex(behaviour => behaviour.teamHeldPoint);
        Assert.True(firstWhileHeld > 1, string.Join(", ", behaviours));
        Assert.Equal(ENUM_Bot_Behaviour_State_Type.Capture_point, behaviours[firstWhileHeld - 1].state);
        Assert.Contains(behaviours[firstWhileHeld].state, new[] { ENUM_Bot_Behaviour_State_Type.Idle, ENUM_Bot_Behaviour_State_Type.Patrol_whole_map_randomly, ENUM_Bot_Behaviour_State_Type.Defend_point });
        Assert.InRange(behaviours[firstWhileHeld].step - stepTeamFirstHeldPoint, 0, 25);
        Assert.Null(behaviours[firstWhileHeld].task);

        Assert.True(progress_toward_team2 < 0f, "the capture progress moved toward team 2");
        Assert.Equal(FinalSettings.team2Number, point.getSyncVar_pointCapturedByTeamNumber());
        Assert.True(captureThePointManager.getSyncVar_score_team2() > 0);
        Assert.Equal(0, captureThePointManager.getSyncVar_score_team1());
        Assert.True(game.getGameSyncVars().getSyncVar_isGameEnded());
        Assert.Equal(FinalSettings.team2Number, game.getGameSyncVars().getSyncVar_winningTeamNumber());
    }

    [Fact]
    public void HostedMatchAgainstALobbyBot_TheDroneRepathsAboutTwiceASecond_AndTheRateDoesNotGrowAsItFlies()
    {
        SaveShipAndMap();
        GameManager game = HostMatch();
        Struct_MultiplayerLobbyPlayer lobbyBot = MultiplayerLobbyManager.STATIC_list_Struct_MultiplayerLobbyPlayer_BOT_PLAYERS_at_game_start.Single();
        game.inGameUIManager.getShipSelector().OnClick_SelectNewShipToSpawnWith(null);
        Bot_Entity_Drone drone = null;
        for (int frame = 0; frame < 5000 && drone?.Get_Behaviour_State_Manager().Get_current_IBot_Behaviour_State() == null; frame++)
        {
            EngineLoop.RunFrames(1);
            drone = game.playerManager.dictionary_PlayerID_Player.GetValueOrDefault(lobbyBot.playerID)?.getActiveShip()?.Get_Bot_Entity_Drone();
        }
        Bot_Entity_Drone_Thruster thruster = drone.GetComponent<Bot_Entity_Drone_Thruster>();

        // After ten seconds of flying, in which its behaviours set new destinations, the drone still
        // gets a path only from its one half-second repath and from those destinations.
        EngineLoop.RunFrames(600);
        int paths = 0;
        object lastPath = Boot.Get<object>(thruster, "path");
        for (int frame = 0; frame < 600; frame++)
        {
            EngineLoop.RunFrames(1);
            if (!ReferenceEquals(lastPath, lastPath = Boot.Get<object>(thruster, "path"))) paths++;
        }
        Assert.InRange(paths, 10, 60);
    }

    [Fact]
    public void HostedMatch_TheFirstShipGivenAWeaponInTheShipSelector_ShowsTheActiveWeaponsBar()
    {
        SaveShipAndMap(Fighter((7, 10)));
        GameManager game = HostMatch();
        ShipSelector selector = game.inGameUIManager.getShipSelector();
        // The player picks up a laser gun from the inventory, clicks it into the ship's weapon slot, selects the
        // ship and closes the selector before the match starts.
        PointerEventData left = new PointerEventData(null) { button = PointerEventData.InputButton.Left };
        Boot.Get<List<WeaponInInventoryData>>(selector, "list_weaponsInInventory").Single(weapon => weapon.weaponID == FinalSettings.weapon_LaserGun_itemID)
            .GetComponent<EventTrigger>().OnPointerDown(left);
        Boot.Get<List<ShipPreviewWeaponSlotData>>(selector, "list_ShipPreview_CurrentWeaponSlotButtons").Single().GetComponent<EventTrigger>().OnPointerClick(left);
        selector.OnClick_SelectNewShipToSpawnWith(null);
        EngineLoop.RunFrames(5);
        selector.OnClick_ScreenBackground(null);
        Assert.False(selector.isShipSelectorMenuOpen);

        Assert.NotNull(ActiveShip(game.getLocalNetworkInGamePlayer().getPlayer()));
        EngineLoop.RunFrames(2);
        ActiveWeaponsBar bar = game.inGameUIManager.getActiveWeaponsBar();
        Assert.Equal(FinalSettings.weapon_LaserGun_itemID, Assert.Single(Boot.Get<List<ActiveWeaponIDGroup>>(bar, "list_weaponSelectionGroups")).getWeaponID());
        Assert.True(Boot.Get<bool>(bar, "isShowActiveWeaponsBar"));
    }

    [Fact]
    public void HostedMatch_ChangingTeams_TheCompassPointsOnlyAtThePlayersCurrentSpawnPoint()
    {
        SaveShipAndMap();
        GameManager game = HostMatch(withBot: false);
        Player host = game.getLocalNetworkInGamePlayer().getPlayer();
        ShipSelector selector = game.inGameUIManager.getShipSelector();
        ShipSpawnPoint[] SpawnPointsOnCompass() => Boot.Get<List<CompassArrow>>(game.inGameUIManager.getCompass(), "list_compassArrows")
            .Select(arrow => arrow.getTransform_to_point_towards().GetComponentInParent<ShipSpawnPoint>()).Where(point => point != null).ToArray();
        // The player flies a ship, then leaves the team from the escape menu (Escape closes the ship selector first).
        void FlyThenLeaveTeam()
        {
            selector.OnClick_SelectNewShipToSpawnWith(null);
            Assert.NotNull(ActiveShip(host));
            if (selector.isShipSelectorMenuOpen) Boot.Action(Player_Input_Manager.STATIC_Action_Map_name_In_Game_Controls, "InGame_EscapeButton").Trigger(true);
            Boot.Action(Player_Input_Manager.STATIC_Action_Map_name_In_Game_Controls, "InGame_EscapeButton").Trigger(true);
            game.inGameUIManager.getEscMenu_UI().OnClick_ChangeTeam();
            game.inGameUIManager.getEscMenu_UI().OnClick_ChangeTeam_ConfirmationWindow_Confirm();
            for (int step = 0; step < 100 && !game.inGameUIManager.getTeamSelector().getIsTeamSelectorOpen(); step++) EngineLoop.RunFrames(10);
        }

        ShipSpawnPoint team1Point = host.shipSpawnPoint;
        Assert.Equal(new[] { team1Point }, SpawnPointsOnCompass());
        FlyThenLeaveTeam();
        Assert.Empty(SpawnPointsOnCompass());
        game.inGameUIManager.getTeamSelector().OnClick_RequestToJoin_Team2();
        EngineLoop.RunFrames(5);
        ShipSpawnPoint team2Point = host.shipSpawnPoint;
        Assert.NotSame(team1Point, team2Point);
        Assert.Equal(new[] { team2Point }, SpawnPointsOnCompass());

        // Back in team 1, its spawn point is the player's again and the compass points at it again.
        FlyThenLeaveTeam();
        Assert.Empty(SpawnPointsOnCompass());
        game.inGameUIManager.getTeamSelector().OnClick_RequestToJoin_Team1();
        EngineLoop.RunFrames(5);
        Assert.Same(team1Point, host.shipSpawnPoint);
        Assert.Equal(new[] { team1Point }, SpawnPointsOnCompass());
    }
}
