using System.IO;
using System.Linq;
using AeLa.EasyFeedback;
using HeathenEngineering.SteamworksIntegration;
using Mirror;
using pelverio;
using Steamworks;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>
/// The Steam jobs through the offline Steam stand-ins, from the program's start: hosting a lobby, the server list, the
/// three achievements, the feedback form and its daily limit, and the demo edition's limits.
/// </summary>
public class SteamJobsTests : InOwnDirectory
{
    /// <summary>
    /// A Steam ID other than the local user's, so lobbies made with it count as another host's.
    /// </summary>
    const ulong OtherHostID = 76561190000000777;

    /// <summary>
    /// Static server settings outlive a test, so they are put back to defaults after the base
    /// cleanup.
    /// </summary>
    public override void Dispose()
    {
        HostedLobby.Stop();
        base.Dispose();
        StaticServerSettings.setStaticServerSettings_To_DefaultSettings_ALL_SETTINGS();
    }

    /// <summary>
    /// Writes the server name straight into the private input field, found by name through
    /// Boot.Get, which the host click handler then reads.
    /// </summary>
    static void TypeServerName(ServerListManager serverList, string name) => Boot.Get<TMP_InputField>(serverList, "tmp_InputField_serverName").text = name;

    static SteamLobbyManager_Heathen SteamLobby() => GameMaster.GM.getSteamManager().getSteamLobby_Heathen();

    [Fact]
    public void HostGame_CreatesLobbyWithHostMetadataAndStartsHost_AndRefusesTwoCharacterName()
    {
        Boot.StartAndRun();
        ServerListManager serverList = HostedLobby.OpenServerList();

        // "ab" is refused while "abc" is accepted below. The refusal leaves the joined lobby ID at
        // 0 and no Mirror server running.
        TypeServerName(serverList, "ab");
        serverList.OnClick_HostGame();
        Assert.Equal(0ul, SteamLobby().getJoinedLobby().SteamId.m_SteamID);
        Assert.False(NetworkServer.active);

        TypeServerName(serverList, "abc");
        serverList.OnClick_HostGame();
        LobbyData lobby = SteamLobby().getJoinedLobby();
        Assert.NotEqual(0ul, lobby.SteamId.m_SteamID);
        Assert.True(NetworkServer.active);
        Assert.True(SteamLobby().isHost);
        // Lobby metadata values are strings, so the host address is the local Steam ID written in
        // decimal.
        Assert.Equal(SteamUser.GetSteamID().m_SteamID.ToString(), lobby[SteamLobby_DataKeys.Key_HostAddress]);
        Assert.Equal("abc", lobby[SteamLobby_DataKeys.Key_ServerName]);
        Assert.Equal(Static_Local_ServerSettings.struct_Networked_ServerSettings_GameMode.game_mode.ToString(), lobby[SteamLobby_DataKeys.Key_GameMode]);
        Assert.Equal(GameMaster.gameVersionNumber.ToString(), lobby[SteamLobby_DataKeys.Key_ServerGameVersionNumber]);
        Assert.Equal(FinalSettings.ServerStatus_InLobby.ToString(), lobby[SteamLobby_DataKeys.Key_GameStatus]);
    }

    /// <summary>Another game's lobby as Steam would list it: public, with the metadata its host wrote.</summary>
    static LobbyData MakePublicLobby(ulong hostID, int versionNumber)
    {
        // A separate LobbyManager on its own GameObject creates the lobby, so it is not the game's
        // own joined lobby. The member limit of 8 is what later shows as "1 / 8".
        LobbyManager otherManager = new GameObject("LobbyManager_" + hostID).AddComponent<LobbyManager>();
        otherManager.Create(ELobbyType.k_ELobbyTypePublic, 8);
        LobbyData lobby = otherManager.Lobby;
        lobby[SteamLobby_DataKeys.Key_HostAddress] = hostID.ToString();
        lobby[SteamLobby_DataKeys.Key_ServerName] = "Server" + hostID;
        lobby[SteamLobby_DataKeys.Key_GameMode] = "1";
        lobby[SteamLobby_DataKeys.Key_GameStatus] = FinalSettings.ServerStatus_InLobby.ToString();
        lobby[SteamLobby_DataKeys.Key_ServerGameVersionNumber] = versionNumber.ToString();
        return lobby;
    }

    [Fact]
    public void Refresh_ListsAnotherHostsLobbyAsVersionMismatch_AndLeavesOutOwnLobby()
    {
        Boot.StartAndRun();
        // One version above the game's, so the entry is listed but cannot be selected.
        LobbyData otherLobby = MakePublicLobby(OtherHostID, GameMaster.gameVersionNumber + 1);
        // Its host address equals the local Steam ID, so the refresh must drop it.
        LobbyData ownLobby = MakePublicLobby(SteamUser.GetSteamID().m_SteamID, GameMaster.gameVersionNumber);
        ServerListManager serverList = HostedLobby.OpenServerList();

        serverList.OnClick_Refresh();

        Assert.Single(serverList.getServerListCanvas().getList_entries());
        ServerDetailsEntry_Steam entry = serverList.getServerListCanvas().getList_entries()[0];
        Assert.Equal(otherLobby.SteamId.m_SteamID, entry.getLobbyID());
        entry.OnClick_Button();
        // Clicking the mismatched entry leaves the selection at 0.
        Assert.Equal(0ul, serverList.getSelected_lobbyID());
        Assert.Equal(0, ownLobby.MemberCount);
    }

    [Fact]
    public void Refresh_ListsALobbyWithoutGameModeOrStatus_AndFillsTheLobbyListedAfterIt()
    {
        Boot.StartAndRun();
        LobbyData bareLobby = MakePublicLobby(OtherHostID, GameMaster.gameVersionNumber);
        // Empty values stand for a host that never wrote game mode or status. The entry must still
        // be listed and must not stop the lobby after it from being filled in.
        bareLobby[SteamLobby_DataKeys.Key_GameMode] = "";
        bareLobby[SteamLobby_DataKeys.Key_GameStatus] = "";
        LobbyData laterLobby = MakePublicLobby(OtherHostID + 1, GameMaster.gameVersionNumber);
        ServerListManager serverList = HostedLobby.OpenServerList();

        serverList.OnClick_Refresh();

        var entries = serverList.getServerListCanvas().getList_entries();
        // Entries keep the order in which the lobbies were created.
        Assert.Equal(new[] { bareLobby.SteamId.m_SteamID, laterLobby.SteamId.m_SteamID }, entries.Select(entry => entry.getLobbyID()));
        Assert.Equal("1 / 8", Boot.Get<TextMeshProUGUI>(entries[0], "_players").text);
        Assert.Equal("1 / 8", Boot.Get<TextMeshProUGUI>(entries[1], "_players").text);
        // Game mode "1" from MakePublicLobby shows as this label, and ServerStatus_InLobby as "In
        // lobby".
        Assert.Equal("Capture the Point", Boot.Get<TextMeshProUGUI>(entries[1], "_gameMode").text);
        Assert.Equal("In lobby", Boot.Get<TextMeshProUGUI>(entries[1], "_serverStatus").text);
    }

    [Fact]
    public void AchievementRules_UnlockTheirAchievements_AndNotOnOtherEvents()
    {
        HostedLobby.Start();
        AchievementManager achievements = GameMaster.GM.getSteamManager().getAchievementManager();
        AchievementChecker checker = achievements.getAchievementChecker();
        // Reads the unlock flag of the AchievementObject field named "ACH_" plus the id.
        bool IsAchieved(string id) => Boot.Get<AchievementObject>(achievements, "ACH_" + id).IsAchieved;
        ulong me = SteamUser.GetSteamID().m_SteamID;

        // In the lobby a team kill does not count; in the match, terrain immobilizing a ship is no one's.
        checker.CheckAchievement_GET_KILLED_BY_A_TEAMMATE(me);
        // Starting the match and running ten frames moves the game out of the lobby, where the
        // team-kill check above was ignored.
        GameMaster.GM.getMultiplayerLobbyManager().hostStartGame();
        EngineLoop.RunFrames(10);
        checker.CheckAchievement_IMMOBILIZE_ENEMY_SPACECRAFT(OtherHostID, (ulong)Enum_Player_IDs.Terrain);
        Assert.False(IsAchieved("GET_KILLED_BY_A_TEAMMATE"));
        Assert.False(IsAchieved("IMMOBILIZE_ENEMY_SPACECRAFT"));

        checker.CheckAchievement_IMMOBILIZE_ENEMY_SPACECRAFT(OtherHostID, me);
        Assert.True(IsAchieved("IMMOBILIZE_ENEMY_SPACECRAFT"));
        // Unlocking one achievement leaves the others untouched.
        Assert.False(IsAchieved("LOSE_ALL_THRUSTERS"));
        checker.CheckAchievement_LOSE_ALL_THRUSTERS(me);
        // The same team-kill call that did nothing in the lobby now unlocks.
        checker.CheckAchievement_GET_KILLED_BY_A_TEAMMATE(me);
        Assert.True(IsAchieved("LOSE_ALL_THRUSTERS"));
        Assert.True(IsAchieved("GET_KILLED_BY_A_TEAMMATE"));
    }

    [Fact]
    public void FeedbackSubmit_WritesReport_FourthWithin24HoursRefused_ErrorReportSkipsLimit()
    {
        Boot.StartAndRun();
        EasyFeedback_Customized feedback = EasyFeedback_Customized.easyFeedback_Customized;
        FeedbackForm form = Boot.Find<FeedbackForm>();
        for (int i = 0; i < 3; i++)
        {
            feedback.Open_Feedback_Window(false);
            // i % 2 gives dropdown values 0, 1, 0, which the reports below record as Bug,
            // Feedback, Bug.
            Boot.Get<TMP_Dropdown>(feedback, "dropdown_Feedback_Type").value = i % 2;
            form.TitleField.text = "Title " + i;
            form.TextField.text = "Text " + i;
            feedback.OnClick_Submit();
        }
        // Sorting the contents makes the check independent of file names. Ordinal order puts both
        // "Type: Bug" reports before "Type: Feedback".
        Assert.Equal(new[] { "Type: Bug\nTitle: Title 0\n\nText 0\n", "Type: Bug\nTitle: Title 2\n\nText 2\n", "Type: Feedback\nTitle: Title 1\n\nText 1\n" },
            Directory.GetFiles(FeedbackForm.FeedbackFolder).Select(File.ReadAllText).OrderBy(report => report));

        // A fourth submission on the same day, with whatever text the form still holds, writes no
        // file.
        feedback.Open_Feedback_Window(false);
        feedback.OnClick_Submit();
        Assert.Equal(3, Directory.GetFiles(FeedbackForm.FeedbackFolder).Length);

        // Opening the window with true makes an error report, which is written despite the three
        // earlier reports.
        feedback.Open_Feedback_Window(true);
        feedback.OnClick_Submit();
        Assert.Equal(4, Directory.GetFiles(FeedbackForm.FeedbackFolder).Length);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void DemoAppId_KeepsHostedLobbyPrivateAndJoiningInProgressClosed_DefaultIdDoesNot(bool isDemo)
    {
        // Boot.Start without running frames lets the app ID change before the game reads it.
        Boot.Start();
        if (isDemo) SteamStandIn.SetAppId(new AppId_t(Static_SteamMethods.APP_ID_DEMO));
        EngineLoop.RunFrames(2);
        ServerListManager serverList = HostedLobby.OpenServerList();
        TypeServerName(serverList, "abc");
        serverList.OnClick_HostGame();
        EngineLoop.RunFrames(10);
        // The lobby opens to others once the host has chosen a map.
        GameMaster.GM.GetMapStorageManager().setSelectedMap(new SavedMap_v4 { mapID = 7, mapName = "Arena", numberOfTeam1SpawnPoints = 5, numberOfTeam2SpawnPoints = 5, mapSize = new Vector2_Serializable(200, 200) }, null);
        EngineLoop.RunFrames(10);

        // The demo edition records join-in-progress mode "2" and the full edition "0".
        Assert.Equal(isDemo ? "2" : "0", SteamLobby().getJoinedLobby()[SteamLobby_DataKeys.Key_JoinGameInProgressMode]);
        LobbyData[] found = null;
        // A new LobbyManager searches as another player would. The evtFound listener must have
        // fired during Search, since found is read straight after. The demo lobby is not found,
        // while the full edition's lobby is the one result.
        LobbyManager otherPlayersSearch = new GameObject("OtherPlayersLobbyManager").AddComponent<LobbyManager>();
        otherPlayersSearch.evtFound.AddListener(lobbies => found = lobbies);
        otherPlayersSearch.Search();
        Assert.Equal(isDemo ? 0 : 1, found.Length);
    }
}
