using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Mirror;
using Steamworks;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The moderation job: mute, kick and ban through ClickPlayerActions and MutedBannedPlayersManager, the
/// room manager keeping a banned player out, the ban list's limit and expiry, Options → Gameplay's unban
/// and unmute all, and the list kept in ./MutedBannedPlayersStorage.dat across a restart.
/// </summary>
public class ModerationTests : IDisposable
{
    const ulong OtherPlayerID = 76561190000000123;

    private readonly string previousDirectory = Directory.GetCurrentDirectory();
    private readonly string workDirectory = Directory.CreateTempSubdirectory("moderation-").FullName;

    public ModerationTests()
    {
        Directory.SetCurrentDirectory(workDirectory);
    }

    public void Dispose()
    {
        Hosting.Stop();
        Directory.SetCurrentDirectory(previousDirectory);
        Directory.Delete(workDirectory, true);
    }

    private static PointerEventData LeftClick() => new PointerEventData(null) { button = PointerEventData.InputButton.Left };

    private static int ShownChatMessages() =>
        Hosting.Get<List<TextChat_TextMessage>>(GameMaster.GM.getNetworkMaster().getTextChatManager(), "list_TextChat_TextMessages").Count;

    [Fact]
    public void MuteHidesChat_BanKicksAndKeepsOut_ListSurvivesRestart_OptionsUnbanAndUnmuteAll()
    {
        Hosting.HostLobby();
        NetworkConnectionToClient other = Hosting.Connect(1, OtherPlayerID);
        ClickPlayerActions actions = GameMaster.GM.getNetworkMaster().getClickPlayerActions();
        MutedBannedPlayersManager list = GameMaster.GM.getMutedBannedPlayersManager();

        // Muted for a week: that player's chat no longer shows.
        int shown = ShownChatMessages();
        GameMaster.GM.getNetworkMaster().getTextChat_Networked().Cmd_SendTextMessage(Enum_TextChat_MessageType.Chat_All, "hello", other);
        Assert.Equal(shown + 1, ShownChatMessages());
        actions.openPlayerActions(OtherPlayerID, "Other", false);
        actions.OnClickMutePlayer(LeftClick());
        actions.OnClickDuration_1Week(LeftClick());
        Assert.True(list.isPlayerMuted(OtherPlayerID));
        shown = ShownChatMessages();
        GameMaster.GM.getNetworkMaster().getTextChat_Networked().Cmd_SendTextMessage(Enum_TextChat_MessageType.Chat_All, "hello", other);
        Assert.Equal(shown, ShownChatMessages());

        // Banned for good: kicked at once, and kicked again on coming back.
        actions.openPlayerActions(OtherPlayerID, "Other", false);
        actions.OnClickBanPlayer(LeftClick());
        actions.OnClickDuration_Permanently(LeftClick());
        Assert.True(list.isPlayerBanned(OtherPlayerID));
        Assert.False(NetworkServer.connections.ContainsKey(1));
        Hosting.Connect(2, OtherPlayerID);
        Assert.False(NetworkServer.connections.ContainsKey(2));

        // Restart: the list comes back from ./MutedBannedPlayersStorage.dat.
        Assert.True(File.Exists("MutedBannedPlayersStorage.dat"));
        MainMenu mainMenu = Hosting.StartGame();
        list = GameMaster.GM.getMutedBannedPlayersManager();
        Assert.True(list.isPlayerBanned(OtherPlayerID));
        Assert.True(list.isPlayerMuted(OtherPlayerID));

        // Options → Gameplay: unban all, unmute all.
        Options_Gameplay_PlayerFilter filter = Hosting.AddToScene<Options_Gameplay_PlayerFilter>();
        mainMenu.OnClick_Options();
        mainMenu.getOptions_Main().OnClick_Options_Gameplay();
        Assert.Equal("(1/5)", Hosting.Get<TMP_Text>(filter, "tmp_numberOfBannedPlayers").text);
        filter.OnClick_Unban_all_players();
        filter.OnClick_Unmute_all_players();
        Assert.False(list.isPlayerBanned(OtherPlayerID));
        Assert.False(list.isPlayerMuted(OtherPlayerID));
        Assert.Equal("(0/5)", Hosting.Get<TMP_Text>(filter, "tmp_numberOfBannedPlayers").text);
        Assert.Equal("(0)", Hosting.Get<TMP_Text>(filter, "tmp_numberOfMutedPlayers").text);
        Assert.Empty(new MutedBannedPlayersManager().getMutedBannedPlayersStorage().getDictionary_MutedBannedPlayers());
    }

    [Fact]
    public void BanListHoldsAtMostFive_ExpiredBansAreDroppedAtStart_FileReadThroughItsBinder()
    {
        // A previous session banned four players until next week and one until yesterday.
        Hosting.StartGame();
        MutedBannedPlayersManager list = GameMaster.GM.getMutedBannedPlayersManager();
        for (ulong i = 1; i <= 4; i++)
            list.banPlayer(OtherPlayerID + i, "Player" + i, DateTime.Now.AddDays(7));
        list.banPlayer(OtherPlayerID + 5, "Expired", DateTime.Now.AddDays(-1));

        Hosting.HostLobby();
        list = GameMaster.GM.getMutedBannedPlayersManager();
        Assert.Equal((4, 0), list.getNumberOfMutedAndBannedPlayers());
        Assert.False(list.isPlayerBanned(OtherPlayerID + 5));

        // The fifth ban is taken, a sixth is refused and that player stays.
        ClickPlayerActions actions = GameMaster.GM.getNetworkMaster().getClickPlayerActions();
        Hosting.Connect(1, OtherPlayerID);
        Hosting.Connect(2, OtherPlayerID + 6);
        foreach (ulong player in new[] { OtherPlayerID, OtherPlayerID + 6 })
        {
            actions.openPlayerActions(player, "Other", false);
            actions.OnClickBanPlayer(LeftClick());
            actions.OnClickDuration_Session(LeftClick());
        }
        Assert.True(list.isPlayerBanned(OtherPlayerID));
        Assert.False(list.isPlayerBanned(OtherPlayerID + 6));
        Assert.True(NetworkServer.connections.ContainsKey(2));
        Assert.Equal((5, 0), list.getNumberOfMutedAndBannedPlayers());

        // The binder lets no other type out of the file.
        Hosting.Stop();
        using (FileStream file = File.Create("MutedBannedPlayersStorage.dat"))
            new BinaryFormatter().Serialize(file, new List<Version> { new Version(1, 0) });
        Assert.Throws<SerializationException>(() => new MutedBannedPlayersManager());
    }
}

/// <summary>
/// Starting the game and hosting a lobby from the main menu, as a player does it; what the host's
/// scene builders do not hold yet for these jobs is added here (marked below).
/// </summary>
internal static class Hosting
{
    private static readonly int previousNumberOfMaps = MapStorageManager.STATIC_TOTAL_NUMBER_OF_MAPS;

    internal static T Get<T>(object target, string fieldName) =>
        (T)target.GetType().GetField(fieldName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);

    internal static void Set(object target, string fieldName, object value) =>
        target.GetType().GetField(fieldName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);

    /// <summary>An object of the active scene that the scene builder does not add yet.</summary>
    internal static T AddToScene<T>() where T : Component
    {
        var scene = new SceneLoader();
        T added = scene.Add<T>();
        scene.Activate();
        return added;
    }

    internal static MainMenu StartGame()
    {
        Boot.StartAndRun();
        return GameMaster.GM.getMainMenuManager();
    }

    internal static void Stop()
    {
        Boot.Stop();
        MapStorageManager.STATIC_TOTAL_NUMBER_OF_MAPS = previousNumberOfMaps;
    }

    /// <summary>Main menu → Play → Host Game with a server name: the lobby as its host sees it.</summary>
    internal static void HostLobby()
    {
        MainMenu mainMenu = StartGame();
        WireLobbyScene();
        // What hosting checks for, where the player has none: a ship selected for combat and a map on disk.
        if (ShipsSelectedForCombatManager.STATIC_LOCAL_SHIPSTORAGE_MULTIPLAYER.getShipList().Count == 0)
        {
            var ships = new ShipStorage_Multiplayer(SteamUser.GetSteamID().m_SteamID);
            ships.addShipToList(new ShipStorageSavedShip_Multiplayer(1, new short[24, 24], "Ship", "", 0, 0f, true));
            ShipsSelectedForCombatManager.STATIC_LOCAL_SHIPSTORAGE_MULTIPLAYER = ships;
        }
        if (MapStorageManager.STATIC_TOTAL_NUMBER_OF_MAPS == 0) MapStorageManager.STATIC_TOTAL_NUMBER_OF_MAPS = 1;

        mainMenu.OnClick_Play();
        EngineLoop.RunFrames(3);
        ServerListManager serverList = Boot.Find<ServerListManager>();
        Get<TMP_InputField>(serverList, "tmp_InputField_serverName").text = "Moderation";
        serverList.inputField_serverName_OnEndEdit();
        serverList.OnClick_HostGame();
        EngineLoop.RunFrames(5);
        Assert.Equal(FinalSettings.sceneName_multiplayerLobby, SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Host gaps, filled here for now: the room manager prefab's online scene (the lobby), the server
    /// list's three privacy options, and in the lobby the chat box, the player menu and the networked
    /// chat and settings prefabs.
    /// </summary>
    internal static void WireLobbyScene()
    {
        GameMaster.GM.getNetworkMaster().prefab_NetworkRoomManagerExt.GetComponent<NetworkRoomManagerExt>().onlineScene = FinalSettings.sceneName_multiplayerLobby;
        Action buildServerList = SceneManager.SceneBuilders[FinalSettings.sceneName_serverList];
        SceneManager.SceneBuilders[FinalSettings.sceneName_serverList] = () =>
        {
            buildServerList();
            TMP_Dropdown privacy = Get<TMP_Dropdown>(Boot.Find<ServerListManager>(), "TMP_Dropdown_isServerPublic_Private_FriendsOnly");
            if (privacy.options.Count == 0) privacy.AddOptions(new List<string> { "Public", "Friends only", "Private" });
        };
        Action buildLobby = SceneManager.SceneBuilders[FinalSettings.sceneName_multiplayerLobby];
        SceneManager.SceneBuilders[FinalSettings.sceneName_multiplayerLobby] = () =>
        {
            buildLobby();
            MultiplayerLobbyManager lobby = Boot.Find<MultiplayerLobbyManager>();
            if (Get<GameObject>(lobby, "prefab_TextChat_Networked").GetComponent<TextChat_Networked>() == null)
                Set(lobby, "prefab_TextChat_Networked", SceneLoader.Prefab("TextChat_Networked", typeof(NetworkIdentity), typeof(TextChat_Networked)));
            if (Get<GameObject>(lobby, "prefab_ServerSettings_Networked").GetComponent<ServerSettings_Networked>() == null)
                Set(lobby, "prefab_ServerSettings_Networked", SceneLoader.Prefab("ServerSettings_Networked", typeof(NetworkIdentity), typeof(ServerSettings_Networked), typeof(ServerSettings_Networked_Weapons)));
            if (Boot.Find<TextChatManager>() == null || Boot.Find<ClickPlayerActions>() == null)
            {
                var scene = new SceneLoader();
                if (Boot.Find<TextChatManager>() == null) scene.Add<TextChatManager>();
                scene.Wire<TextChatManager>(chat => Get<UnityEngine.UI.ScrollRect>(chat, "scrollRect_messages").content = Get<RectTransform>(chat, "rt_messages_content"));
                if (Boot.Find<ClickPlayerActions>() == null) scene.Add<ClickPlayerActions>();
                scene.Activate();
            }
        };
    }

    /// <summary>Another player's connection as the transport hands it to the server (its address is the Steam id).</summary>
    internal static NetworkConnectionToClient Connect(int connectionId, ulong playerID)
    {
        var connection = new NetworkConnectionToClient(connectionId, playerID.ToString());
        NetworkServer.connections[connectionId] = connection;
        NetworkManager.singleton.OnServerConnect(connection);
        return connection;
    }
}
