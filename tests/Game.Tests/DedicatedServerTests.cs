using Mirror;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The dedicated server job: started with the batch-mode flag, the game starts a server without Steam
/// lobbies, goes to the lobby, and starts the match three seconds after everyone is ready.
/// </summary>
public class DedicatedServerTests : InOwnDirectory
{
    const ulong PlayerID = 76561190000000321;


    [Fact]
    public void BatchModeStartsServerWithoutSteamLobby_AndMatchThreeSecondsAfterEveryoneIsReady()
    {
        Boot.Start();
        Application.isBatchMode = true;
        EngineLoop.RunFrames(11);

        Assert.True(GameMaster.isRunningInBatchMode);
        Assert.Equal(FinalSettings.sceneName_multiplayerLobby, SceneManager.GetActiveScene().name);
        Assert.True(NetworkServer.active);
        Assert.False(NetworkClient.active);
        Assert.Equal(0ul, GameMaster.GM.getSteamManager().getSteamLobby_Heathen().getJoinedLobby().SteamId.m_SteamID);

        // A player joins and readies up.
        NetworkServer.ConnectRemoteClient(1, PlayerID.ToString());
        GameMaster.GM.getNetworkMaster().getNetworkRoomManagerExt().roomSlots[0].CmdChangeReadyState(true);

        EngineLoop.RunFrames(3 * 60 - 10);
        Assert.Equal(FinalSettings.sceneName_multiplayerLobby, SceneManager.GetActiveScene().name);
        EngineLoop.RunFrames(20);
        Assert.Equal(FinalSettings.sceneName_multiplayerInGame, SceneManager.GetActiveScene().name);
    }
}
