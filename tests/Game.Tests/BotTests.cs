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

    [Fact]
    public void MatchBot_TakesTheTeamTaskToCaptureTheEnemysPoint_ThenItsStateChangerMovesItOffOnceItsTeamHoldsThePoint()
    {
        using (BotScene scene = new BotScene())
        {
            GameManager game = scene.StartMatch();
            CaptureThePoint_Point point = scene.AddCapturePoint(new Vector2(150f, 0f), FinalSettings.team2Number);
            ulong botID = Static_Bot_Settings.Get_new_BOT_Player_ID();
            game.Get_Bot_Manager().Get_Bot_Spawn_Manager().Spawn_Bot_Player(botID, FinalSettings.team1Number, ENUM_Bot_Difficulty_Setting.Insane);
            Bot_Entity_Drone drone = scene.StartPlayingBotShip(game.playerManager.dictionary_PlayerID_Player[botID], new Vector2(-150f, 0f));
            EngineLoop.RunFrames(60);

            Bot_Entity_Drone_Behaviour_State_Manager states = drone.Get_Behaviour_State_Manager();
            Bot_Task captureTask = drone.Get_currently_doing_bot_team_task_CAN_BE_NULL();
            Assert.Equal(ENUM_Bot_Behaviour_State_Type.Capture_point, states.Get_current_ENUM_Bot_Behaviour_State());
            Assert.Equal(Enum_Bot_Team_Task_Type.Capture_Capture_Point, captureTask.Get_task_Type());
            Assert.Same(point, captureTask.Get_capture_point());
            Assert.Equal(Enum_Bot_Team_Manager_Task_Priority.Critical_Priority, captureTask.Get_task_Priority());
            Assert.Contains(drone, captureTask.Get_list_assigned_bots());
            Assert.False(string.IsNullOrEmpty(states.Get_current_IBot_Behaviour_State().Get_Behavour_State_String()));

            point.setPointCapturedByTeam(FinalSettings.team1Number);
            EngineLoop.RunFrames(120);

            ENUM_Bot_Behaviour_State_Type next = states.Get_current_ENUM_Bot_Behaviour_State();
            Assert.Contains(next, new[] { ENUM_Bot_Behaviour_State_Type.Idle, ENUM_Bot_Behaviour_State_Type.Patrol_whole_map_randomly, ENUM_Bot_Behaviour_State_Type.Defend_point });
            Assert.DoesNotContain(drone, captureTask.Get_list_assigned_bots());
            Bot_Task task = drone.Get_currently_doing_bot_team_task_CAN_BE_NULL();
            if (task != null)
            {
                Assert.Equal(Enum_Bot_Team_Task_Type.Defend_Capture_Point, task.Get_task_Type());
                Assert.Equal(Enum_Bot_Team_Manager_Task_Priority.Low_Priority, task.Get_task_Priority());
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
            game.shipAndSpawnManager.prefab_ShipSpawnPointManager = EngineLoop.CreatePrefab("ShipSpawnPointManager", typeof(ShipSpawnPointManager));
            game.shipAndSpawnManager.init(game);

            foreach (byte teamNumber in new[] { FinalSettings.team1Number, FinalSettings.team2Number })
            {
                GameObject teamObject = new GameObject("Team" + teamNumber, typeof(NetworkIdentity));
                Team team = teamObject.AddComponent<Team>();
                team.setTeamNumber(teamNumber);
                NetworkServer.Spawn(teamObject);
            }

            game.mapManager = new GameObject("MapManager", typeof(TerrainManager)).AddComponent<MapManager>();
            game.mapManager.getTerrainManager().setMapSize(new Vector2(400f, 200f));
            game.gameObjectiveManager = new GameObject("GameObjectiveManager").AddComponent<GameObjectiveManager>();
            new GameObject("CaptureThePointManager", typeof(NetworkIdentity)).AddComponent<CaptureThePointManager>().initOnStart();

            AstarPath astarPath = new GameObject("AstarPath").AddComponent<AstarPath>();
            astarPath.data.graphs = new[] { new Pathfinding.NavGraph { name = FinalSettings.GRID_GRAPH_NAME_BOT_ENTITIES_MEDIUM_SIZE } };
            astarPath.tagNames[0] = "Basic Ground";
            Bot_Pathfinder_Node_Tag_Info[] tags = { Bot_Pathfinder_Manager.NODE_TAG_INFO_SPAWN_POINT_TEAM_1, Bot_Pathfinder_Manager.NODE_TAG_INFO_SPAWN_POINT_TEAM_2, Bot_Pathfinder_Manager.NODE_TAG_INFO_TEAM_SHIELD_TEAM_1, Bot_Pathfinder_Manager.NODE_TAG_INFO_TEAM_SHIELD_TEAM_2, Bot_Pathfinder_Manager.NODE_TAG_INFO_OUTSIDE_MAP_BOUNDS };
            for (int i = 0; i < tags.Length; i++)
            {
                astarPath.tagNames[i + 1] = tags[i].name;
            }

            Bot_Manager botManager = new GameObject("Bot_Manager").AddComponent<Bot_Manager>();
            Set(botManager, "bot_Spawn_Manager", botManager.gameObject.AddComponent<Bot_Spawn_Manager>());
            Set(botManager, "bot_Pathfinder_Manager", botManager.gameObject.AddComponent<Bot_Pathfinder_Manager>());
            foreach (byte teamNumber in new[] { FinalSettings.team1Number, FinalSettings.team2Number })
            {
                IBotEntity_RuntimeSet_SO teamBots = ScriptableObject.CreateInstance<IBotEntity_RuntimeSet_SO>();
                teamBots.Team_Number = teamNumber;
                teamBotSets.Add(teamBots);
                Bot_Team_Manager teamManager = Inactive<Bot_Team_Manager>("Bot_Team_Manager_TEAM_" + teamNumber);
                Set(teamManager, "iBotEntity_Team_RuntimeSet_SO", teamBots);
                teamManager.transform.SetParent(botManager.transform);
                teamManager.gameObject.SetActive(true);
                Set(botManager, "bot_Team_Manager_TEAM_" + teamNumber, teamManager);
            }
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

        readonly List<IBotEntity_RuntimeSet_SO> teamBotSets = new List<IBotEntity_RuntimeSet_SO>();

        /// <summary>
        /// A capture point of the map, unlocked and held by the given team, registered with the
        /// match's capture point manager.
        /// </summary>
        public CaptureThePoint_Point AddCapturePoint(Vector2 position, byte heldByTeam)
        {
            GameObject pointObject = new GameObject("CaptureThePoint_Point", typeof(NetworkIdentity));
            pointObject.SetActive(false);
            pointObject.transform.position = position;
            CaptureThePoint_Point point = pointObject.AddComponent<CaptureThePoint_Point>();
            CircleCollider2D circle = pointObject.AddComponent<CircleCollider2D>();
            circle.radius = 25f;
            Set(point, "circleCollider2D", circle);
            GameObject sprite = new GameObject("Circle");
            sprite.transform.SetParent(pointObject.transform);
            Set(point, "sprite_captureThePointCircle", sprite.AddComponent<SpriteRenderer>());
            pointObject.SetActive(true);
            NetworkServer.Spawn(pointObject);

            point.Set_unlock_point_Server();
            point.setPointCapturedByTeam(heldByTeam);
            return point;
        }

        /// <summary>
        /// The bot's ship with its drone, as the ship prefab holds them: the drone's parts wired
        /// to each other, the ship's main body with its engine at the position. The drone is set on
        /// the ship and starts playing, as the server does when the bot's ship has spawned.
        /// </summary>
        public Bot_Entity_Drone StartPlayingBotShip(Player player, Vector2 position)
        {
            Ship ship = new GameObject("Ship").AddComponent<Ship>();
            ship.player = player;
            ship.shipTeamNumber = (byte)player.getTeamNumber();
            ship.mainShipBody = Inactive<ShipBody>("ShipBody");
            ship.mainShipBody.ship = ship;
            ship.mainShipBody.engineFixture = Inactive<ShipFixture>("EngineFixture");
            ship.mainShipBody.engineFixture.transform.position = position;

            GameObject droneObject = new GameObject("Bot_Entity_Drone", typeof(NetworkIdentity));
            droneObject.SetActive(false);
            foreach (Type part in new[] { typeof(Bot_Entity_Drone), typeof(Bot_Entity_Drone_Networked), typeof(Bot_Entity_Drone_MovementManager), typeof(Bot_Entity_Drone_Thruster), typeof(Pathfinding.Seeker),
                typeof(Bot_Entity_Drone_WeaponManager), typeof(Bot_Entity_Drone_Weapon_Targeting), typeof(Bot_Entity_Drone_Weapon_Aiming), typeof(Bot_Entity_Drone_Weapon_Firing), typeof(Bot_Entity_Drone_Health_Manager), typeof(Bot_Entity_Drone_Health_Visuals),
                typeof(Bot_Entity_Drone_Behaviour_State_Manager), typeof(Bot_Entity_Drone_Behaviour_State_Changer), typeof(Bot_Entity_Drone_Behaviour_State_Idle), typeof(Bot_Entity_Drone_Behaviour_State_Patrol_whole_map_randomly),
                typeof(Bot_Entity_Drone_Behaviour_State_Capture_Capture_Point), typeof(Bot_Entity_Drone_Behaviour_State_Defend_Capture_Point), typeof(Bot_Entity_Drone_Behaviour_State_Hunt_and_Attack_Player) })
            {
                droneObject.AddComponent(part);
            }
            foreach (MonoBehaviour component in droneObject.GetComponents<MonoBehaviour>())
            {
                for (Type type = component.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    {
                        if (typeof(Component).IsAssignableFrom(field.FieldType) && field.GetValue(component) == null && droneObject.GetComponent(field.FieldType) != null)
                        {
                            field.SetValue(component, droneObject.GetComponent(field.FieldType));
                        }
                    }
                }
            }
            Bot_Entity_Drone drone = droneObject.GetComponent<Bot_Entity_Drone>();
            Set(drone, "iBotEntity_Team_1_RuntimeSet_SO", teamBotSets[0]);
            Set(drone, "iBotEntity_Team_2_RuntimeSet_SO", teamBotSets[1]);
            Set(droneObject.GetComponent<Bot_Entity_Drone_MovementManager>(), "t_target_position", new GameObject("TargetPosition").transform);
            droneObject.SetActive(true);

            drone.Set_Ship(ship);
            drone.Do_when_bot_has_finished_spawning_and_starts_playing_SERVER_ONLY();
            return drone;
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
