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
            GameSettingsManager.setCurrentGameSettings_to_DefaultSettings();
            StaticServerSettings.setStaticServerSettings_To_DefaultSettings_ALL_SETTINGS();
            Directory.SetCurrentDirectory(previousDirectory);
            Directory.Delete(testDirectory, true);
        }
    }
}
