using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The player ship action recorder, a developer's tool (only while GameMaster.isDevTesting), in a
/// hosted match without bots filling the teams: the host's recording key starts recording its
/// ship's inputs, the host flies forward, and the key again saves the recording as a .psar file in
/// the folder the code names (a Windows desktop path, relative to the working directory here).
/// (Replaying it needs a dummy made for the file in no team, which the dummy spawner does not make:
/// only teams 1 and 2 exist.)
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

    static GameManager HostMatchWithoutBotBalancing() => HostMatch(withBot: false, lobbySettings: () =>
    {
        pelverio.Struct_Networked_ServerSettings_Bots bots = Static_Local_ServerSettings.struct_Networked_ServerSettings_Bots;
        bots.is_balance_teams_with_bots = false;
        Static_Local_ServerSettings.struct_Networked_ServerSettings_Bots = bots;
    });

    [Fact]
    public void RecordedInputsAreSavedAsPsar()
    {
        string dev = pelverio.Player_Input_Manager.STATIC_Action_Map_name_Dev_Input;
        GameMaster.isDevTesting = true;
        Directory.CreateDirectory(PlayerShipActionRecorder.folderPath);
        SaveShipAndMap();
        GameManager game = HostMatchWithoutBotBalancing();
        game.inGameUIManager.getShipSelector().OnClick_SelectNewShipToSpawnWith(null);
        ActiveShip(game.getLocalNetworkInGamePlayer().getPlayer());
        Press(dev, "DevInput_Input_3");
        Assert.True(PlayerShipActionRecorder.STATIC_is_Recording_Player_Ship);
        Boot.Action(pelverio.Player_Input_Manager.STATIC_Action_Map_name_In_Game_Controls, "InGame_MoveForward").Trigger(true);
        EngineLoop.RunFrames(20);
        Boot.Action(pelverio.Player_Input_Manager.STATIC_Action_Map_name_In_Game_Controls, "InGame_MoveForward").Trigger(false);
        EngineLoop.RunFrames(40);
        Press(dev, "DevInput_Input_3");
        Assert.False(PlayerShipActionRecorder.STATIC_is_Recording_Player_Ship);
        string file = Assert.Single(Directory.GetFiles(PlayerShipActionRecorder.folderPath));
        Assert.Equal("T1-1" + PlayerShipActionRecorder.fileExtension_PlayerShipActionRecorder, Path.GetFileName(file));
    }
}
