using Mirror;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The escape menu job in a hosted match: Escape opens it, Options opens the options, "change team"
/// waits for a team, the host returns everyone to the lobby, and disconnecting leads to the main menu.
/// </summary>
public class EscMenuTests : InOwnDirectory
{
    public override void Dispose()
    {
        HostedLobby.Stop();
        base.Dispose();
    }

    /// <summary>The host starts the match (what the lobby's start countdown ends with) and presses Escape there.</summary>
    private static EscMenu_UI StartMatchAndPressEscape()
    {
        GameMaster.GM.getMultiplayerLobbyManager().hostStartGame();
        EngineLoop.RunFrames(10);
        Assert.Equal(FinalSettings.sceneName_multiplayerInGame, SceneManager.GetActiveScene().name);
        Boot.Action(pelverio.Player_Input_Manager.STATIC_Action_Map_name_In_Game_Controls, "InGame_EscapeButton").Trigger(true);
        EscMenu_UI escMenu = GameMaster.GM.getGameManager().inGameUIManager.getEscMenu_UI();
        Assert.True(escMenu.getIsEscMenu_open());
        return escMenu;
    }

    [Fact]
    public void OptionsChangeTeamReturnToLobbyAndDisconnect()
    {
        HostedLobby.Start();
        EscMenu_UI escMenu = StartMatchAndPressEscape();

        escMenu.OnClick_Options();
        Assert.True(escMenu.getOptions_Main().getIsOptionsOpen());
        escMenu.getOptions_Main().setOpenOptions(false);

        // Not in a team yet: there is no team to change.
        escMenu.OnClick_ChangeTeam();
        Assert.False(escMenu.getIsChangeTeam_ConfirmationWindow_open());

        // The host sends everyone back to the lobby; the server keeps running.
        escMenu.OnClick_ReturnToLobby();
        Assert.True(escMenu.getIsReturnToLobby_ConfirmationWindow_open());
        escMenu.OnClick_ReturnToLobby_ConfirmationWindow_Confirm();
        EngineLoop.RunFrames(40);
        Assert.Equal(FinalSettings.sceneName_multiplayerLobby, SceneManager.GetActiveScene().name);
        Assert.True(NetworkServer.active);

        escMenu = StartMatchAndPressEscape();
        escMenu.OnClick_Disconnect();
        Assert.True(escMenu.getIsDisconnect_ConfirmationWindow_open());
        escMenu.OnClick_Disconnect_ConfirmationWindow_Confirm();
        EngineLoop.RunFrames(3);
        Assert.Equal(FinalSettings.sceneName_mainMenu, SceneManager.GetActiveScene().name);
        Assert.False(NetworkServer.active);
        Assert.False(NetworkClient.active);
    }
}
