using System.IO;
using System.Linq;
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

    /// <summary>
    /// A map with its outer border (300 by 200) and the portal enclosure around it (500 by 400), selected in
    /// the dedicated server's lobby: in the match the server's map size is the outer border's.
    /// </summary>
    [Fact]
    public void BatchModeMatch_MapSizeIsTheOuterBordersNotThePortalEnclosures()
    {
        MapData_v4 Border(ushort prefabID, ushort worldID, float width, float height) => new MapData_v4_OuterMapBorder(InMatch.MapObject(MapSettings.MAP_OBJECT_CATEGORY_OUTER_MAP_BORDER, prefabID, worldID),
            new Vector2_Serializable(0f, 0f), 0f, 5f, new Vector2_Serializable(0f, 0f), new[] { (-1f, 0.5f), (-1f, -1f), (1f, -1f), (1f, 1f), (-1f, 1f), (-1f, 0.5f) }
            .Select(corner => new Vector2_Serializable(corner.Item1 * width / 2, corner.Item2 * height / 2)).ToList());
        InMatch.SaveShipAndMap(more: new[] { Border(MapSettings.MAP_OBJECT_ID_OUTER_MAP_BORDER_TYPE_NORMAL, 13, 300f, 200f),
            Border(MapSettings.MAP_OBJECT_ID_OUTER_MAP_BORDER_TYPE_PORTAL_ENCLOSURE, 14, 500f, 400f) });
        Boot.Start();
        Application.isBatchMode = true;
        EngineLoop.RunFrames(11);
        Boot.Find<MultiplayerLobbyManager>().OnClick_MapSelecter(null);
        GameMaster.GM.GetMapStorageManager().OnClick_FolderObject(Path.GetFullPath("Maps/Custom maps"));
        Boot.Find<MapSelecter_MapObject>().OnPointerClick(null);
        GameMaster.GM.GetMapStorageManager().OnClick_SelectMap(null);
        NetworkServer.ConnectRemoteClient(1, PlayerID.ToString());
        GameMaster.GM.getNetworkMaster().getNetworkRoomManagerExt().roomSlots[0].CmdChangeReadyState(true);
        EngineLoop.RunFrames(3 * 60 + 10);

        Assert.Equal(FinalSettings.sceneName_multiplayerInGame, SceneManager.GetActiveScene().name);
        Assert.Equal(2, GameMaster.GM.getGameManager().mapManager.getTerrainManager().getList_outerMapBorders().Count);
        Assert.Equal(new Vector2(300f, 200f), GameMaster.GM.getGameManager().mapManager.getTerrainManager().getMapSize());
    }
}
