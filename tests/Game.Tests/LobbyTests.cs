using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The lobby job on a host: the player joins the spectators, then team 1; the host can start
/// only once a map has room for the team and everyone is ready, and the start loads the game scene.
/// </summary>
public class LobbyTests : InOwnDirectory
{
    public override void Dispose()
    {
        HostedLobby.Stop();
        base.Dispose();
        StaticServerSettings.setStaticServerSettings_To_DefaultSettings_ALL_SETTINGS();
        MultiplayerLobbyManager.STATIC_dictionary_PlayerID_TeamNumber_serverOnly = null;
        MultiplayerLobbyManager.STATIC_list_Struct_MultiplayerLobbyPlayer_BOT_PLAYERS_at_game_start = null;
        MultiplayerLobbyManager.STATIC_count_number_of_slots_reserved_for_team1 = 0;
        MultiplayerLobbyManager.STATIC_count_number_of_slots_reserved_for_team2 = 0;
    }

    [Fact]
    public void JoinTeams_StartOnlyWhenMapHasRoomAndAllReady_StartLoadsGameScene()
    {
        HostedLobby.Start();
        MultiplayerLobbyManager lobbyManager = GameMaster.GM.getMultiplayerLobbyManager();
        MultiplayerLobby_Networked lobby = lobbyManager.getMultiplayerLobby_Networked();
        MultiplayerLobbyUI_Ready_and_Start readyAndStart = lobbyManager.getMultiplayerLobbyUI().getMultiplayerLobbyUI_Ready_and_Start();

        lobbyManager.OnClick_Join_TeamSpectator(null);
        EngineLoop.RunFrames(1);
        Assert.Equal((1, 0), (lobby.numberOfPlayersInTeam_Spectator, lobby.numberOfPlayersInTeam1));
        lobbyManager.OnClick_Join_Team1(null);
        EngineLoop.RunFrames(1);
        Assert.Equal((0, 1), (lobby.numberOfPlayersInTeam_Spectator, lobby.numberOfPlayersInTeam1));

        // Ready, but no map is selected, so team 1 has room for nobody.
        readyAndStart.OnClick_ReadyButton(null);
        EngineLoop.RunFrames(1);
        Assert.True(lobbyManager.getIsLocalClientReadyState());
        Assert.True(readyAndStart.getUI_Button_ChangeColorOnPointerEnter_StartGameButton().getIsDisableButton());

        // A map with five spawn points a team; choosing it cancels the ready state.
        var map = new SavedMap_v4 { mapID = 7, mapName = "Arena", numberOfTeam1SpawnPoints = 5, numberOfTeam2SpawnPoints = 5, mapSize = new Vector2_Serializable(200, 200) };
        GameMaster.GM.GetMapStorageManager().setSelectedMap(map, null);
        EngineLoop.RunFrames(1);
        Assert.False(lobbyManager.getIsLocalClientReadyState());
        Assert.True(readyAndStart.getUI_Button_ChangeColorOnPointerEnter_StartGameButton().getIsDisableButton());

        readyAndStart.OnClick_ReadyButton(null);
        EngineLoop.RunFrames(1);
        Assert.False(readyAndStart.getUI_Button_ChangeColorOnPointerEnter_StartGameButton().getIsDisableButton());

        // The start counts down three seconds, then the server changes to the game scene.
        readyAndStart.OnClick_StartGameButton(null);
        for (int frame = 0; frame < 600 && SceneManager.GetActiveScene().name != FinalSettings.sceneName_multiplayerInGame; frame++)
        {
            EngineLoop.RunFrames(1);
        }
        Assert.Equal(FinalSettings.sceneName_multiplayerInGame, SceneManager.GetActiveScene().name);
        Assert.Equal(1, MultiplayerLobbyManager.STATIC_count_number_of_slots_reserved_for_team1);
    }
}
