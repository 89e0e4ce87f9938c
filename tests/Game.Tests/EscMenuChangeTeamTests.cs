using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The escape menu's change team with a real team: in a hosted match the host flies for team 1;
/// Escape, "change team" and its confirmation self-destruct the host's ship, take the host out of
/// team 1 and open the team selector, where joining team 2 puts the host in team 2.
/// </summary>
public class EscMenuChangeTeamTests : InMatch
{
    [Fact]
    public void ChangeTeamFromTeam1_DestroysTheShip_TheTeamSelectorPutsThePlayerInTeam2()
    {
        SaveShipAndMap();
        GameManager game = HostMatch(withBot: false);
        game.inGameUIManager.getShipSelector().OnClick_SelectNewShipToSpawnWith(null);
        Player host = game.getLocalNetworkInGamePlayer().getPlayer();
        Ship ship = ActiveShip(host);
        Assert.NotNull(ship);
        Assert.Equal(FinalSettings.team1Number, host.getTeamNumber());

        // The first Escape closes the ship selector, still open from choosing the ship; the second opens the escape menu.
        Assert.True(game.inGameUIManager.getShipSelector().isShipSelectorMenuOpen);
        Boot.Action(pelverio.Player_Input_Manager.STATIC_Action_Map_name_In_Game_Controls, "InGame_EscapeButton").Trigger(true);
        Assert.False(game.inGameUIManager.getShipSelector().isShipSelectorMenuOpen);
        Boot.Action(pelverio.Player_Input_Manager.STATIC_Action_Map_name_In_Game_Controls, "InGame_EscapeButton").Trigger(true);
        EscMenu_UI escMenu = game.inGameUIManager.getEscMenu_UI();
        escMenu.OnClick_ChangeTeam();
        Assert.True(escMenu.getIsChangeTeam_ConfirmationWindow_open());
        escMenu.OnClick_ChangeTeam_ConfirmationWindow_Confirm();
        Assert.False(escMenu.getIsEscMenu_open());
        TeamSelector teamSelector = game.inGameUIManager.getTeamSelector();
        for (int step = 0; step < 100 && !teamSelector.getIsTeamSelectorOpen(); step++) EngineLoop.RunFrames(10);
        Assert.True(ship.mainShipBody.isDestroyed, "the ship self-destructed");
        Assert.Null(host.getActiveShip());
        Assert.True(teamSelector.getIsTeamSelectorOpen());
        Assert.DoesNotContain(host.getSyncVar_playerID(), game.teamManager.getTeam_byTeamNumber(FinalSettings.team1Number).getSyncListInt_playerIDs_inTeam());

        teamSelector.OnClick_RequestToJoin_Team2();
        EngineLoop.RunFrames(5);
        Assert.Equal(FinalSettings.team2Number, host.getTeamNumber());
        Assert.Contains(host.getSyncVar_playerID(), game.teamManager.getTeam_byTeamNumber(FinalSettings.team2Number).getSyncListInt_playerIDs_inTeam());
    }
}
