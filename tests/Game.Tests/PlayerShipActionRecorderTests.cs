using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The player ship action recorder, a developer's tool (only while GameMaster.isDevTesting), in
/// hosted matches without bots filling the teams: the host's recording key starts recording its
/// ship's inputs, the host flies forward, and the key again saves the recording as a .psar file in
/// the folder the code names (a Windows desktop path, relative to the working directory here). In
/// the next session a dummy player is made for that file; the load key makes it read the file
/// back through its binder, take the recorded team and ship and put the ship where the recording
/// starts; the play key replays the inputs, and the dummy's ship flies the same way.
/// </summary>
public class PlayerShipActionRecorderTests : InMatch
{
    public override void Dispose()
    {
        GameMaster.isDevTesting = false;
        PlayerShipActionRecorder.has_created_DummyPlayers_for_every_saved_file = false;
        base.Dispose();
    }

    static void Press(string map, string action)
    {
        Boot.Action(map, action).Trigger(true);
        Boot.Action(map, action).Trigger(false);
    }

    static GameManager HostMatchWithoutBotBalancing(bool joinTeam2) => HostMatch(withBot: false, joinTeam2: joinTeam2, lobbySettings: () =>
    {
        pelverio.Struct_Networked_ServerSettings_Bots bots = Static_Local_ServerSettings.struct_Networked_ServerSettings_Bots;
        bots.is_balance_teams_with_bots = false;
        Static_Local_ServerSettings.struct_Networked_ServerSettings_Bots = bots;
    });

    [Fact]
    public void RecordedInputsAreSavedAsPsar_ADummyLoadsThemThroughTheBinderAndReplaysThem()
    {
        string dev = pelverio.Player_Input_Manager.STATIC_Action_Map_name_Dev_Input;
        GameMaster.isDevTesting = true;
        Directory.CreateDirectory(PlayerShipActionRecorder.folderPath);
        SaveShipAndMap();
        GameManager game = HostMatchWithoutBotBalancing(joinTeam2: false);
        game.inGameUIManager.getShipSelector().OnClick_SelectNewShipToSpawnWith(null);
        Ship ship = ActiveShip(game.getLocalNetworkInGamePlayer().getPlayer());
        Vector2 recordedStart = ship.mainShipBody.transform.position;
        Press(dev, "DevInput_Input_3");
        Assert.True(PlayerShipActionRecorder.STATIC_is_Recording_Player_Ship);
        Boot.Action(pelverio.Player_Input_Manager.STATIC_Action_Map_name_In_Game_Controls, "InGame_MoveForward").Trigger(true);
        EngineLoop.RunFrames(20);
        Boot.Action(pelverio.Player_Input_Manager.STATIC_Action_Map_name_In_Game_Controls, "InGame_MoveForward").Trigger(false);
        EngineLoop.RunFrames(40);
        Press(dev, "DevInput_Input_3");
        Vector2 recordedFlight = (Vector2)ship.mainShipBody.transform.position - recordedStart;
        Assert.False(PlayerShipActionRecorder.STATIC_is_Recording_Player_Ship);
        string file = Assert.Single(Directory.GetFiles(PlayerShipActionRecorder.folderPath));
        Assert.Equal("T1-1" + PlayerShipActionRecorder.fileExtension_PlayerShipActionRecorder, Path.GetFileName(file));

        // The next session (a new launch of the game): the host takes team 2, the dummy the recorded team 1.
        PlayerShipActionRecorder.has_created_DummyPlayers_for_every_saved_file = false;
        game = HostMatchWithoutBotBalancing(joinTeam2: true);
        game.inGameUIManager.getShipSelector().OnClick_SelectNewShipToSpawnWith(null);
        Player dummy = game.playerManager.getList_Players().Single(player => player.Get_Player_Type() == ENUM_PLAYER_TYPE.DUMMY_PLAYER);
        Press(dev, "DevInput_Input_1");
        Ship dummyShip = ActiveShip(dummy);
        Assert.Equal(FinalSettings.team1Number, dummy.getTeamNumber());
        Assert.Equal(ship.getShipID(), dummyShip.getShipID());
        EngineLoop.RunFrames(12 * 60);
        Assert.Equal(recordedStart, (Vector2)dummyShip.mainShipBody.transform.position);
        Press(dev, "DevInput_Input_2");
        EngineLoop.RunFrames(60);
        Vector2 replayedFlight = (Vector2)dummyShip.mainShipBody.transform.position - recordedStart;
        Assert.True(Vector2.Distance(recordedFlight, replayedFlight) < 0.05f * recordedFlight.magnitude, recordedFlight + " replayed as " + replayedFlight);
    }
}
