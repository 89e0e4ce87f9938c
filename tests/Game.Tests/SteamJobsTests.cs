using System;
using System.IO;
using System.Reflection;
using AeLa.EasyFeedback;
using HeathenEngineering.SteamworksIntegration;
using Mirror;
using Mirror.FizzySteam;
using pelverio;
using Steamworks;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Issue 5's jobs through the offline Steam stand-ins: hosting a lobby, the server list, the three
/// achievements, the feedback form and its daily limit, and the demo edition's limits.
/// </summary>
public class SteamJobsTests
{
    const ulong OtherHostID = 76561190000000777;

    [Fact]
    public void HostGame_CreatesLobbyWithHostMetadataAndStartsHost_AndRefusesTwoCharacterName()
    {
        using (SteamScene scene = new SteamScene())
        {
            ServerListManager serverList = scene.OpenServerList();
            scene.SelectOneShipAndOneMap();

            SetServerName(serverList, "ab");
            serverList.OnClick_HostGame();
            Assert.Equal(0ul, scene.steamLobby.getJoinedLobby().SteamId.m_SteamID);
            Assert.False(NetworkServer.active);

            SetServerName(serverList, "abc");
            serverList.OnClick_HostGame();
            LobbyData lobby = scene.steamLobby.getJoinedLobby();
            Assert.NotEqual(0ul, lobby.SteamId.m_SteamID);
            Assert.True(NetworkServer.active);
            Assert.True(scene.steamLobby.isHost);
            Assert.Equal(SteamUser.GetSteamID().m_SteamID.ToString(), lobby[SteamLobby_DataKeys.Key_HostAddress]);
            Assert.Equal("abc", lobby[SteamLobby_DataKeys.Key_ServerName]);
            Assert.Equal(Static_Local_ServerSettings.struct_Networked_ServerSettings_GameMode.game_mode.ToString(), lobby[SteamLobby_DataKeys.Key_GameMode]);
            Assert.Equal(GameMaster.gameVersionNumber.ToString(), lobby[SteamLobby_DataKeys.Key_ServerGameVersionNumber]);
            Assert.Equal(FinalSettings.ServerStatus_InLobby.ToString(), lobby[SteamLobby_DataKeys.Key_GameStatus]);
        }
    }

    [Fact]
    public void Refresh_ListsAnotherHostsLobbyAsVersionMismatch_AndLeavesOutOwnLobby()
    {
        using (SteamScene scene = new SteamScene())
        {
            LobbyData otherLobby = scene.MakePublicLobby(OtherHostID, GameMaster.gameVersionNumber + 1);
            LobbyData ownLobby = scene.MakePublicLobby(SteamUser.GetSteamID().m_SteamID, GameMaster.gameVersionNumber);
            ServerListManager serverList = scene.OpenServerList();

            serverList.OnClick_Refresh();

            Assert.Single(serverList.getServerListCanvas().getList_entries());
            ServerDetailsEntry_Steam entry = serverList.getServerListCanvas().getList_entries()[0];
            Assert.Equal(otherLobby.SteamId.m_SteamID, entry.getLobbyID());
            entry.OnClick_Button();
            Assert.Equal(0ul, serverList.getSelected_lobbyID());
            Assert.Equal(0, ownLobby.MemberCount);
        }
    }

    [Fact]
    public void AchievementRules_UnlockTheirAchievements_AndNotOnOtherEvents()
    {
        using (SteamScene scene = new SteamScene())
        {
            AchievementChecker checker = scene.achievementManager.getAchievementChecker();
            ulong me = SteamUser.GetSteamID().m_SteamID;
            scene.StartHost();
            checker.CheckAchievement_GET_KILLED_BY_A_TEAMMATE(me);
            scene.LoadScene(FinalSettings.sceneName_multiplayerInGame);
            scene.AddLocalInGamePlayer();
            checker.CheckAchievement_IMMOBILIZE_ENEMY_SPACECRAFT(OtherHostID, (ulong)Enum_Player_IDs.Terrain);
            Assert.False(scene.Achievement("GET_KILLED_BY_A_TEAMMATE").IsAchieved);
            Assert.False(scene.Achievement("IMMOBILIZE_ENEMY_SPACECRAFT").IsAchieved);

            checker.CheckAchievement_IMMOBILIZE_ENEMY_SPACECRAFT(OtherHostID, me);
            checker.CheckAchievement_LOSE_ALL_THRUSTERS(me);
            checker.CheckAchievement_GET_KILLED_BY_A_TEAMMATE(me);

            Assert.True(scene.Achievement("IMMOBILIZE_ENEMY_SPACECRAFT").IsAchieved);
            Assert.True(scene.Achievement("LOSE_ALL_THRUSTERS").IsAchieved);
            Assert.True(scene.Achievement("GET_KILLED_BY_A_TEAMMATE").IsAchieved);
        }
    }

    [Fact]
    public void FeedbackSubmit_WritesReport_FourthWithin24HoursRefused_ErrorReportSkipsLimit()
    {
        using (SteamScene scene = new SteamScene())
        {
            EasyFeedback_Customized feedback = scene.OpenFeedbackWindowObject();
            for (int i = 0; i < 3; i++)
            {
                feedback.Open_Feedback_Window(false);
                feedback.OnClick_Submit();
            }
            Assert.Equal(3, Directory.GetFiles(FeedbackForm.FeedbackFolder).Length);

            feedback.Open_Feedback_Window(false);
            feedback.OnClick_Submit();
            Assert.Equal(3, Directory.GetFiles(FeedbackForm.FeedbackFolder).Length);

            feedback.Open_Feedback_Window(true);
            feedback.OnClick_Submit();
            Assert.Equal(4, Directory.GetFiles(FeedbackForm.FeedbackFolder).Length);
        }
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void DemoAppId_KeepsHostedLobbyPrivateAndJoiningInProgressClosed_DefaultIdDoesNot(bool isDemo)
    {
        using (SteamScene scene = new SteamScene())
        {
            if (isDemo) SteamStandIn.SetAppId(new AppId_t(Static_SteamMethods.APP_ID_DEMO));
            ServerListManager serverList = scene.OpenServerList();
            scene.SelectOneShipAndOneMap();
            SetServerName(serverList, "abc");
            serverList.setServerPublic_Private_FriendsOnly(0);

            serverList.OnClick_HostGame();
            scene.steamLobby.setServerPublic_after_setting_serverPingLocation_and_selectedMap();

            Assert.Equal(isDemo, Static_SteamMethods.IsDemo());
            Assert.Equal(isDemo ? "2" : "0", scene.steamLobby.getJoinedLobby()[SteamLobby_DataKeys.Key_JoinGameInProgressMode]);
            LobbyData[] found = null;
            LobbyManager otherPlayersSearch = new GameObject("OtherPlayersLobbyManager").AddComponent<LobbyManager>();
            otherPlayersSearch.evtFound.AddListener(lobbies => found = lobbies);
            otherPlayersSearch.Search();
            Assert.Equal(isDemo ? 0 : 1, found.Length);
        }
    }

    static void SetServerName(ServerListManager serverList, string name)
    {
        Get<TMP_InputField>(serverList, "tmp_InputField_serverName").text = name;
        serverList.inputField_serverName_OnEndEdit();
    }

    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);

    static T Get<T>(object target, string field) =>
        (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);

    static T Inactive<T>(string name) where T : Component
    {
        GameObject gameObject = new GameObject(name);
        gameObject.SetActive(false);
        return gameObject.AddComponent<T>();
    }

    /// <summary>A boot scene object that keeps across scene loads, as its Awake would make it.</summary>
    static T Persistent<T>(string name) where T : Component
    {
        T component = Inactive<T>(name);
        UnityEngine.Object.DontDestroyOnLoad(component.gameObject);
        return component;
    }

    /// <summary>
    /// What the boot scene holds for these jobs (the GameMaster, the Steam managers with the lobby
    /// manager's events wired to SteamEventCalls_Lobby, the network master), in a temporary working
    /// directory; Dispose puts back every static it set.
    /// </summary>
    sealed class SteamScene : IDisposable
    {
        readonly string previousDirectory = Directory.GetCurrentDirectory();
        readonly string testDirectory = Directory.CreateTempSubdirectory("steam-jobs-").FullName;
        readonly string previousServerName = StaticServerSettings.serverName;
        public readonly SteamLobbyManager_Heathen steamLobby;
        public readonly LobbyManager lobbyManager;
        public readonly AchievementManager achievementManager;
        readonly NetworkMaster networkMaster;

        public SteamScene()
        {
            Directory.SetCurrentDirectory(testDirectory);
            EngineLoop.Reset();
            SteamStandIn.Reset();
            GameSettingsManager.setCurrentGameSettings_to_DefaultSettings();
            StaticServerSettings.setStaticServerSettings_To_DefaultSettings_ALL_SETTINGS();

            GameMaster.GM = Persistent<GameMaster>("GameMaster");
            Set(GameMaster.GM, "mutedBannedPlayersManager", new MutedBannedPlayersManager());
            Set(GameMaster.GM, "screenMessagesUIManager", Persistent<ScreenMessagesUIManager>("ScreenMessagesUIManager"));
            SteamManager steamManager = Persistent<SteamManager>("SteamManager");
            Set(GameMaster.GM, "steamManager", steamManager);

            achievementManager = Persistent<AchievementManager>("AchievementManager");
            Set(achievementManager, "achievementChecker", achievementManager.gameObject.AddComponent<AchievementChecker>());
            Set(achievementManager, "steamEventCalls_Achievements", achievementManager.gameObject.AddComponent<SteamEventCalls_Achievements>());
            foreach (string id in new[] { "IMMOBILIZE_ENEMY_SPACECRAFT", "LOSE_ALL_THRUSTERS", "GET_KILLED_BY_A_TEAMMATE" })
            {
                AchievementObject achievement = ScriptableObject.CreateInstance<AchievementObject>();
                achievement.Id = id;
                Set(achievementManager, "ACH_" + id, achievement);
            }
            Set(steamManager, "achievementManager", achievementManager);

            networkMaster = Persistent<NetworkMaster>("NetworkMaster");
            Set(networkMaster, "list_NetworkInGamePlayers", new System.Collections.Generic.List<NetworkInGamePlayer>());
            GameMaster.GM.setNetworkMaster(networkMaster);

            GameObject lobbyObject = new GameObject("SteamLobbyManager_Heathen");
            lobbyObject.SetActive(false);
            lobbyManager = lobbyObject.AddComponent<LobbyManager>();
            SteamEventCalls_Lobby steamEventCalls = lobbyObject.AddComponent<SteamEventCalls_Lobby>();
            steamLobby = lobbyObject.AddComponent<SteamLobbyManager_Heathen>();
            Set(steamLobby, "lobbyManager", lobbyManager);
            lobbyManager.evtCreated.AddListener(steamEventCalls.OnLobbyCreated);
            lobbyManager.evtEnterSuccess.AddListener(steamEventCalls.OnLobbyEnterSuccess);
            lobbyManager.evtEnterFailed.AddListener(steamEventCalls.OnLobbyEnterFailed);
            lobbyManager.evtFound.AddListener(steamEventCalls.OnLobbyDataListEvent);
            lobbyObject.SetActive(true);
            achievementManager.gameObject.SetActive(true);
            EngineLoop.RunFrames(1);
        }

        public AchievementObject Achievement(string id) => Get<AchievementObject>(achievementManager, "ACH_" + id);

        public void LoadScene(string sceneName)
        {
            SceneManager.LoadScene(sceneName);
            EngineLoop.RunFrames(1);
        }

        /// <summary>Another game's lobby as Steam would list it: public, with the metadata its host wrote.</summary>
        public LobbyData MakePublicLobby(ulong hostID, int versionNumber)
        {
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

        /// <summary>The ship selected for combat and the map found on disk that hosting checks for.</summary>
        public void SelectOneShipAndOneMap()
        {
            ShipStorage_Multiplayer ships = new ShipStorage_Multiplayer(SteamUser.GetSteamID().m_SteamID);
            ships.addShipToList(new ShipStorageSavedShip_Multiplayer(1, new short[24, 24], "Ship", "", 0, 0f, true));
            ShipsSelectedForCombatManager.STATIC_LOCAL_SHIPSTORAGE_MULTIPLAYER = ships;
            MapStorageManager.STATIC_TOTAL_NUMBER_OF_MAPS = 1;
        }

        /// <summary>The server list scene: the manager with its buttons and name field, the list canvas and its entry prefab.</summary>
        public ServerListManager OpenServerList()
        {
            LoadScene(FinalSettings.sceneName_serverList);
            CreatePlayerInputManager();
            NetworkRoomManagerExt roomManager = new GameObject("NetworkRoomManagerExt", typeof(FizzySteamworks)).AddComponent<NetworkRoomManagerExt>();
            roomManager.RoomScene = FinalSettings.sceneName_multiplayerLobby;
            roomManager.onlineScene = FinalSettings.sceneName_multiplayerLobby;
            Set(networkMaster, "networkRoomManagerExt", roomManager);

            GameObject serverListObject = new GameObject("ServerListManager");
            serverListObject.SetActive(false);
            ServerListManager serverList = serverListObject.AddComponent<ServerListManager>();
            foreach (string button in new[] { "UI_button_connect", "UI_button_host", "UI_button_connectToSteamID", "UI_button_refresh" })
            {
                Set(serverList, button, new GameObject(button).AddComponent<UI_Button_ChangeColorOnPointerEnter>());
            }
            Set(serverList, "img_UI_button_refresh_Arrows", new GameObject("Arrows").AddComponent<UnityEngine.UI.Image>());
            Set(serverList, "tmp_InputField_serverName", new GameObject("ServerName").AddComponent<TMP_InputField>());
            Set(serverList, "tmp_InputField_connectToSteamID_SteamID", new GameObject("SteamID").AddComponent<TMP_InputField>());

            GameObject canvasObject = new GameObject("ServerListCanvas");
            canvasObject.transform.SetParent(serverListObject.transform);
            ServerListCanvas_Steam canvas = canvasObject.AddComponent<ServerListCanvas_Steam>();
            Set(canvas, "_content", canvasObject.transform);
            Set(canvas, "_entryPrefab", EntryPrefab());

            serverListObject.SetActive(true);
            return serverList;
        }

        static ServerDetailsEntry_Steam EntryPrefab()
        {
            GameObject prefab = EngineLoop.CreatePrefab("ServerDetailsEntry", typeof(UI_Button_ChangeColorOnPointerEnter));
            ServerDetailsEntry_Steam entry = prefab.AddComponent<ServerDetailsEntry_Steam>();
            foreach (string text in new[] { "_serverName", "_gameMode", "_serverStatus", "_players", "_ping", "_isPasswordProtected" })
            {
                GameObject textObject = new GameObject(text, typeof(I2.Loc.Localize));
                textObject.transform.SetParent(prefab.transform);
                Set(entry, text, textObject.AddComponent<TextMeshProUGUI>());
            }
            Set(entry, "image_keylock", prefab.AddComponent<UnityEngine.UI.Image>());
            Set(entry, "localizationParamsManager_serverStatus", prefab.AddComponent<I2.Loc.LocalizationParamsManager>());
            return entry;
        }

        /// <summary>The boot scene's input manager with the action maps its asset holds.</summary>
        static void CreatePlayerInputManager()
        {
            InputActionAsset actions = ScriptableObject.CreateInstance<InputActionAsset>();
            foreach (string map in new[] { "No_Input", "Main_Menu", "Tutorial", "Hangar", "Map_Editor", "Server_List", "Multiplayer_Lobby", "In_Game_Controls", "Always_Enabled", "Dev_Input" })
            {
                actions.AddActionMap(map);
            }
            GameObject inputObject = new GameObject("Player_Input_Manager");
            inputObject.SetActive(false);
            PlayerInput playerInput = inputObject.AddComponent<PlayerInput>();
            playerInput.actions = actions;
            Set(inputObject.AddComponent<Player_Input_Manager>(), "playerInput", playerInput);
            inputObject.SetActive(true);
        }

        public void StartHost()
        {
            NetworkManager networkManager = new GameObject("NetworkManager").AddComponent<NetworkManager>();
            networkManager.autoCreatePlayer = false;
            networkManager.StartHost();
        }

        /// <summary>The local player's in-game player on this host, as a match has it.</summary>
        public void AddLocalInGamePlayer()
        {
            GameObject playerObject = new GameObject("NetworkInGamePlayer", typeof(NetworkIdentity));
            playerObject.SetActive(false);
            NetworkInGamePlayer player = playerObject.AddComponent<NetworkInGamePlayer>();
            NetworkInGamePlayer_Commands commands = playerObject.AddComponent<NetworkInGamePlayer_Commands>();
            commands.setNetworkInGamePlayer(player);
            player.network_commands = commands;
            Set(player, "syncVar_playerID", SteamUser.GetSteamID().m_SteamID);
            networkMaster.getList_NetworkInGamePlayers().Add(player);
        }

        /// <summary>The persistent feedback window with its form; the form's submitted event is wired as in the scene.</summary>
        public EasyFeedback_Customized OpenFeedbackWindowObject()
        {
            GameObject windowObject = new GameObject("EasyFeedback_Customized");
            windowObject.SetActive(false);
            EasyFeedback_Customized window = windowObject.AddComponent<EasyFeedback_Customized>();
            FeedbackForm form = windowObject.AddComponent<FeedbackForm>();
            form.Form = new GameObject("Form").AddComponent<RectTransform>();
            form.OnSubmissionSucceeded.AddListener(window.OnSubmissionSucceeded);
            Set(window, "feedbackForm", form);
            Set(window, "canvas", windowObject.AddComponent<Canvas>());
            Set(window, "dropdown_Feedback_Type", new GameObject("Type").AddComponent<TMP_Dropdown>());
            foreach (string field in new[] { "fullscreen_raycast_blocker", "textArea_error_occured_please_submit_bug_report", "obj_Disclaimer_Information_Box", "obj_Submission_limit_reached_warning" })
            {
                Set(window, field, new GameObject(field));
            }
            windowObject.SetActive(true);
            return window;
        }

        public void Dispose()
        {
            EngineLoop.Reset();
            NetworkServer.Shutdown();
            NetworkManager.ResetStatics();
            SteamStandIn.Reset();
            GameMaster.GM = null;
            Player_Input_Manager.player_Input_Manager = null;
            EasyFeedback_Customized.easyFeedback_Customized = null;
            ShipsSelectedForCombatManager.STATIC_LOCAL_SHIPSTORAGE_MULTIPLAYER = null;
            MapStorageManager.STATIC_TOTAL_NUMBER_OF_MAPS = 0;
            StaticServerSettings.serverName = previousServerName;
            Directory.SetCurrentDirectory(previousDirectory);
            Directory.Delete(testDirectory, true);
        }
    }
}
