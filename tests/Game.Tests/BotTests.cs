using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using I2.Loc;
using Mirror;
using pelverio;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 9's jobs on a host: the lobby's bot buttons, and the bots of a match.
/// </summary>
public class BotTests
{
    [Fact]
    public void LobbyHost_AddsBotsToBothTeamsAndRemovesOne_PlayerListHoldsEachBotWithNameTeamAndDifficulty()
    {
        using (BotScene scene = new BotScene())
        {
            MultiplayerLobbyManager lobby = scene.OpenLobby();

            lobby.OnClick_Add_Bot_Team_1(null);
            lobby.OnClick_Add_Bot_Team_2(null);
            lobby.OnClick_Add_Bot_Team_1(null);
            lobby.OnClick_Remove_Bot_Team_1(null);
            EngineLoop.RunFrames(1);

            List<Struct_MultiplayerLobbyPlayer> bots = lobby.getMultiplayerLobby_Networked().getSyncList_Struct_MultiplayerLobbyPlayer().ToList();
            Assert.Equal(2, bots.Count);
            Assert.All(bots, bot => Assert.True(bot.is_BOT));
            Assert.Equal(new byte[] { FinalSettings.team1Number, FinalSettings.team2Number }, bots.Select(bot => bot.playerTeamNumber));
            Assert.True(bots[0].playerID < bots[1].playerID, "the team 1 bot added last is the one removed");
            Assert.Equal(1, lobby.getMultiplayerLobby_Networked().numberOfPlayersInTeam1);
            Assert.Equal(1, lobby.getMultiplayerLobby_Networked().numberOfPlayersInTeam2);

            Dictionary<ulong, MultiplayerLobby_PlayerList_PlayerObject> rows = lobby.getMultiplayerLobbyUI().getMultiplayerLobbyUI_PlayerList_and_Teams().getDictionary_playerID_to_MultiplayerLobby_PlayerList_PlayerObject();
            Assert.Equal(bots.Select(bot => bot.playerID), rows.Keys.OrderBy(id => id));
            foreach (Struct_MultiplayerLobbyPlayer bot in bots)
            {
                MultiplayerLobby_PlayerList_PlayerObject row = rows[bot.playerID];
                Assert.True(row.Get_is_BOT());
                Assert.Equal("BOT " + (bot.playerID - (ulong)Enum_Player_IDs.PLAYER_ID_BOT_PLAYER_START_ID), row.getPlayerName());
                Assert.Equal(bot.playerTeamNumber, row.getTeamNumber());
                Assert.Equal(StringSettings.MULTIPLAYERLOBBY_SETTINGS_BOTS_DIFFICULTY_NORMAL, Get<Localize>(row.Get_MultiplayerLobby_PlayerList_PlayerObject_BOT(), "I2_Localize_bot_difficulty").Term);
            }
        }
    }

    [Fact]
    public void MatchStart_SpawnsTheLobbysBotsAsPlayersInTheirTeams_WithTheBotsShipSelected()
    {
        using (BotScene scene = new BotScene())
        {
            ulong botOnTeam1 = Static_Bot_Settings.Get_new_BOT_Player_ID();
            ulong botOnTeam2 = Static_Bot_Settings.Get_new_BOT_Player_ID();
            MultiplayerLobbyManager.STATIC_list_Struct_MultiplayerLobbyPlayer_BOT_PLAYERS_at_game_start = new List<Struct_MultiplayerLobbyPlayer>
            {
                new Struct_MultiplayerLobbyPlayer { playerID = botOnTeam1, playerTeamNumber = FinalSettings.team1Number, is_BOT = true, bot_difficulty_setting = (byte)ENUM_Bot_Difficulty_Setting.Hard },
                new Struct_MultiplayerLobbyPlayer { playerID = botOnTeam2, playerTeamNumber = FinalSettings.team2Number, is_BOT = true, bot_difficulty_setting = (byte)ENUM_Bot_Difficulty_Setting.Easy },
            };
            GameManager game = scene.StartMatch();

            game.Get_Bot_Manager().Get_Bot_Spawn_Manager().Do_When_Game_Starts();
            EngineLoop.RunFrames(2);

            Assert.Equal(2, game.playerManager.getList_Players().Count);
            foreach ((ulong id, byte team, ENUM_Bot_Difficulty_Setting difficulty) in new[] { (botOnTeam1, FinalSettings.team1Number, ENUM_Bot_Difficulty_Setting.Hard), (botOnTeam2, FinalSettings.team2Number, ENUM_Bot_Difficulty_Setting.Easy) })
            {
                Player bot = game.playerManager.dictionary_PlayerID_Player[id];
                Assert.Equal(ENUM_PLAYER_TYPE.BOT_PLAYER, bot.Get_Player_Type());
                Assert.Equal(difficulty, bot.Get_BOT_Difficulty_Setting());
                Assert.Equal(team, bot.getTeamNumber());
                Assert.Contains(id, game.teamManager.getTeam_byTeamNumber(team).getSyncListInt_playerIDs_inTeam());
                Assert.Equal("BOT " + (id - (ulong)Enum_Player_IDs.PLAYER_ID_BOT_PLAYER_START_ID) + " (" + difficulty + ")", bot.get_playerName());

                SelectedShipStruct selectedShip = bot.getSyncVar_selectedShipStruct();
                Assert.Equal((ulong)Enum_Player_IDs.Bot_ShipStorage_Player_ID, selectedShip.playerID);
                Assert.NotNull(game.multiplayer_shipStorageManager.getShipStorageByPlayerID(selectedShip.playerID).getShipByShipID(selectedShip.shipID));
            }
        }
    }

    static void Set(object target, string field, object value) =>
        Field(target.GetType(), field).SetValue(target, value);

    static T Get<T>(object target, string field) =>
        (T)Field(target.GetType(), field).GetValue(target);

    static FieldInfo Field(Type type, string field)
    {
        for (; type != null; type = type.BaseType)
        {
            FieldInfo info = type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
            if (info != null) return info;
        }
        throw new MissingFieldException(field);
    }

    static T Inactive<T>(string name) where T : Component
    {
        GameObject gameObject = new GameObject(name);
        gameObject.SetActive(false);
        return gameObject.AddComponent<T>();
    }

    static TMP_Text Text(string name) => new GameObject(name).AddComponent<TextMeshProUGUI>();

    /// <summary>
    /// A host with the GameMaster and the network master's server settings (two players a team),
    /// in a temporary working directory; Dispose puts back every static it set.
    /// </summary>
    sealed class BotScene : IDisposable
    {
        readonly string previousDirectory = Directory.GetCurrentDirectory();
        readonly string testDirectory = Directory.CreateTempSubdirectory("bot-jobs-").FullName;
        readonly NetworkMaster networkMaster;

        public BotScene()
        {
            Directory.SetCurrentDirectory(testDirectory);
            EngineLoop.Reset();
            GameSettingsManager.setCurrentGameSettings_to_DefaultSettings();
            StaticServerSettings.setStaticServerSettings_To_DefaultSettings_ALL_SETTINGS();

            GameMaster.GM = Inactive<GameMaster>("GameMaster");
            Set(GameMaster.GM, "list_transforms_not_finished_setting_up", new List<Transform>());
            UnityEngine.Object.DontDestroyOnLoad(GameMaster.GM.gameObject);
            networkMaster = Inactive<NetworkMaster>("NetworkMaster");
            UnityEngine.Object.DontDestroyOnLoad(networkMaster.gameObject);
            GameMaster.GM.setNetworkMaster(networkMaster);

            ServerSettings_Networked serverSettings = Inactive<ServerSettings_Networked>("ServerSettings_Networked");
            Struct_Networked_ServerSettings_GameMode gameMode = Static_Local_ServerSettings.struct_Networked_ServerSettings_GameMode;
            gameMode.max_players_set_by_map_in_Team1 = 2;
            gameMode.max_players_set_by_map_in_Team2 = 2;
            Set(serverSettings, "syncVar_Struct_Networked_ServerSettings_GameMode", gameMode);
            Set(serverSettings, "syncVar_Struct_Networked_ServerSettings_Server", Static_Local_ServerSettings.struct_Networked_ServerSettings_Server);
            Set(networkMaster, "serverSettings_Networked", serverSettings);

            NetworkManager networkManager = new GameObject("NetworkManager").AddComponent<NetworkManager>();
            networkManager.autoCreatePlayer = false;
            networkManager.StartHost();
        }

        /// <summary>
        /// The lobby scene's manager with the player list (its row prefab with the bot child, the
        /// three team titles and the counts) and the networked lobby object.
        /// </summary>
        public MultiplayerLobbyManager OpenLobby()
        {
            MultiplayerLobbyManager lobby = Inactive<MultiplayerLobbyManager>("MultiplayerLobbyManager");
            GameMaster.GM.setMultiplayerLobbyManager(lobby);

            MultiplayerLobbyUI lobbyUI = Inactive<MultiplayerLobbyUI>("MultiplayerLobbyUI");
            Set(lobby, "multiplayerLobbyUI", lobbyUI);
            MultiplayerLobbyUI_Ready_and_Start readyAndStart = Inactive<MultiplayerLobbyUI_Ready_and_Start>("Ready_and_Start");
            Set(readyAndStart, "multiplayerLobbyUI", lobbyUI);
            Set(readyAndStart, "UI_Button_ChangeColorOnPointerEnter_StartGameButton", new GameObject("StartGameButton").AddComponent<UI_Button_ChangeColorOnPointerEnter>());
            Set(lobbyUI, "multiplayerLobbyUI_Ready_and_Start", readyAndStart);

            MultiplayerLobbyUI_PlayerList_and_Teams playerList = Inactive<MultiplayerLobbyUI_PlayerList_and_Teams>("PlayerList_and_Teams");
            Set(lobbyUI, "multiplayerLobbyUI_PlayerList_and_Teams", playerList);
            Set(playerList, "multiplayerLobbyUI", lobbyUI);
            Transform content = new GameObject("Content").transform;
            Set(playerList, "playerList_ContentHolder", content);
            foreach (string title in new[] { "playerList_TEAM_JOINABLE_TEAM1", "playerList_TEAM_JOINABLE_TEAM2", "playerList_TEAM_JOINABLE_TEAM_SPECTATOR" })
            {
                Transform titleRow = new GameObject(title).transform;
                titleRow.SetParent(content);
                Set(playerList, title, titleRow);
            }
            foreach (string count in new[] { "tmp_playerList_totalPlayerCount", "tmp_Team1_playerCount", "tmp_Team2_playerCount" })
            {
                Set(playerList, count, Text(count));
            }
            playerList.prefab_Lobby_PlayerList_PlayerObject = PlayerRowPrefab();

            GameObject networkedObject = new GameObject("MultiplayerLobby_Networked", typeof(NetworkIdentity));
            MultiplayerLobby_Networked networked = networkedObject.AddComponent<MultiplayerLobby_Networked>();
            lobby.setMultiplayerLobby_Networked(networked);
            EngineLoop.RunFrames(1);
            return lobby;
        }

        /// <summary>
        /// The match scene on the host: the game manager with its team, player and spawn managers,
        /// the two teams, the bots' ship storage, the bot manager and the player spawner with its
        /// player prefab.
        /// </summary>
        public GameManager StartMatch()
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(FinalSettings.sceneName_multiplayerInGame);
            EngineLoop.RunFrames(1);

            GameManager game = Inactive<GameManager>("GameManager");
            GameMaster.GM.setGameManager(game);
            Static_Bot_Settings.Create_ShipStorage_Multiplayer();
            game.multiplayer_shipStorageManager = new ShipStorageManager_Multiplayer();
            game.setAvailableWeapons();
            GameObject gameSyncVarsObject = new GameObject("GameSyncVars", typeof(NetworkIdentity));
            game.setGameSyncVars(gameSyncVarsObject.AddComponent<GameSyncVars>());
            NetworkServer.Spawn(gameSyncVarsObject);
            game.teamManager = new GameObject("TeamManager").AddComponent<TeamManager>();
            game.playerManager = new GameObject("PlayerManager").AddComponent<PlayerManager>();
            game.shipAndSpawnManager = Inactive<ShipAndSpawnManager>("ShipAndSpawnManager");
            game.shipAndSpawnManager.shipSpawnPointManager = Inactive<ShipSpawnPointManager>("ShipSpawnPointManager");
            game.shipAndSpawnManager.shipSpawnPointManager.init(game.shipAndSpawnManager);

            foreach (byte teamNumber in new[] { FinalSettings.team1Number, FinalSettings.team2Number })
            {
                GameObject teamObject = new GameObject("Team" + teamNumber, typeof(NetworkIdentity));
                Team team = teamObject.AddComponent<Team>();
                team.setTeamNumber(teamNumber);
                NetworkServer.Spawn(teamObject);
            }

            Bot_Manager botManager = new GameObject("Bot_Manager").AddComponent<Bot_Manager>();
            Set(botManager, "bot_Spawn_Manager", botManager.gameObject.AddComponent<Bot_Spawn_Manager>());
            Set(game, "bot_Manager", botManager);

            InGameNetworkSpawnManager spawner = Inactive<InGameNetworkSpawnManager>("InGameNetworkSpawnManager");
            NetworkSpawner_Players playerSpawner = spawner.gameObject.AddComponent<NetworkSpawner_Players>();
            GameObject playerPrefab = EngineLoop.CreatePrefab("Player", typeof(NetworkIdentity));
            Set(playerPrefab.AddComponent<Player>(), "botPlayer_runtimeSet", ScriptableObject.CreateInstance<BotPlayer_RuntimeSet_SO>());
            playerSpawner.prefab_Player = playerPrefab;
            Set(spawner, "networkSpawner_Players", playerSpawner);
            networkMaster.setInGameNetworkSpawnManager(spawner);

            EngineLoop.RunFrames(2);
            return game;
        }

        static GameObject PlayerRowPrefab()
        {
            GameObject prefab = EngineLoop.CreatePrefab("MultiplayerLobby_PlayerList_PlayerObject");
            MultiplayerLobby_PlayerList_PlayerObject row = prefab.AddComponent<MultiplayerLobby_PlayerList_PlayerObject>();
            foreach (string text in new[] { "tmp_playerName", "tmp_ping" })
            {
                TMP_Text child = Text(text);
                child.transform.SetParent(prefab.transform);
                Set(row, text, child);
            }
            GameObject readyIcon = new GameObject("img_readyIcon");
            readyIcon.transform.SetParent(prefab.transform);
            Set(row, "img_readyIcon", readyIcon.AddComponent<UnityEngine.UI.Image>());
            GameObject mutedIcon = new GameObject("obj_mutedIconGameObject");
            mutedIcon.transform.SetParent(prefab.transform);
            Set(row, "obj_mutedIconGameObject", mutedIcon);

            GameObject botChild = new GameObject("BOT");
            botChild.transform.SetParent(prefab.transform);
            MultiplayerLobby_PlayerList_PlayerObject_BOT bot = botChild.AddComponent<MultiplayerLobby_PlayerList_PlayerObject_BOT>();
            Set(bot, "I2_Localize_bot_difficulty", botChild.AddComponent<Localize>());
            Set(row, "multiplayerLobby_PlayerList_PlayerObject_BOT", bot);
            return prefab;
        }

        public void Dispose()
        {
            EngineLoop.Reset();
            NetworkServer.Shutdown();
            NetworkManager.ResetStatics();
            GameMaster.GM = null;
            MultiplayerLobbyManager.STATIC_list_Struct_MultiplayerLobbyPlayer_BOT_PLAYERS_at_game_start = null;
            Static_Bot_Settings.shipStorage_Multiplayer = null;
            GameSettingsManager.setCurrentGameSettings_to_DefaultSettings();
            StaticServerSettings.setStaticServerSettings_To_DefaultSettings_ALL_SETTINGS();
            Directory.SetCurrentDirectory(previousDirectory);
            Directory.Delete(testDirectory, true);
        }
    }
}
