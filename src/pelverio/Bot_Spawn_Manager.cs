/*
 * Server-only management of bot players: it spawns bots chosen in the multiplayer lobby, kicks or
 * adds bots so both teams end up the same size, can fill one team with bots, and seeds the test
 * ship scene with bots and dummies. Every public method first checks NetworkServer.active and
 * returns with a warning when the server is not running. At game start in the multiplayer scene,
 * and on each team join or leave, lobby bots are spawned first and balancing, when enabled in the
 * game settings, runs after. Players, teams and spawn points are reached through GameMaster.GM's
 * game manager.
 */
namespace pelverio
{
    using Mirror;
    using System;
    using UnityEngine;
    using UnityEngine.SceneManagement;

    public class Bot_Spawn_Manager : MonoBehaviour
    {
        #region Variables

        #endregion

        #region Set up

        [Server]
        public void Do_When_Game_Starts()
        {
            // Returns before any work when the server is not running, so a client call changes
            // nothing.
            if (!NetworkServer.active)
            {
                Debug.LogWarning("[Server] function 'System.Void pelverio.Bot_Spawn_Manager::Do_When_Game_Starts()' called when server was not active");
                return;
            }

            // With bots disabled in the current game settings, game start spawns and balances
            // nothing.
            if (!GameSettingsManager.getCurrentGameSettings().settings_Bots.is_enable_bots) return;

            if (!NetworkServer.active) return;

            // Only the multiplayer in-game scene runs the join/leave handling at start; other
            // scenes, the test ship scene included, return without spawning here.
            if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_multiplayerInGame)
            {
                Do_When_a_Player_Joins_or_Leaves_a_Team();
                
            }
            else if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_testShipScene)
            {
            }
        }

        #endregion

        #region IN TEST SHIP SCENE

        /// <summary>
        /// This spawns dummies and bots in the test ship scene for host only.
        /// </summary>
        [Server]
        public void Spawn_Enemy_Bots_and_Dummies_in_Test_Ship_Scene()
        {
            if (!NetworkServer.active)
            {
                Debug.LogWarning("[Server] function 'System.Void pelverio.Bot_Spawn_Manager::Spawn_Enemy_Bots_and_Dummies_in_Test_Ship_Scene()' called when server was not active");
                return;
            }

            // Does nothing outside the test ship scene or when the client setting for spawning
            // enemy dummies and bots is off.
            if (SceneManager.GetActiveScene().name != FinalSettings.sceneName_testShipScene) return;

            if (!ClientSettings.IS_SPAWN_ENEMY_DUMMY_AND_BOT_SHIPS_IN_TEST_SHIP_SCENE) return;

            short team2Number = FinalSettings.team2Number;

            // Spawn Bots for Team 2
            for (int i = 0; i < GameMaster.GM.getGameManager().mapManager.getTerrainManager().getList_ShipSpawnPoints().Count; i++)
            {
                // One Normal bot is spawned on team 2 per spawn point flagged as a bot spawn
                // point, each with a new ID from Static_Bot_Settings.Get_new_BOT_Player_ID; e.g.
                // three flagged points out of ten give three bots.
                if (GameMaster.GM.getGameManager().mapManager.getTerrainManager().getList_ShipSpawnPoints()[i].Get_isBOTShipSpawnPoint())
                {
                    Spawn_Bot_Player(Static_Bot_Settings.Get_new_BOT_Player_ID(), team2Number, ENUM_Bot_Difficulty_Setting.Normal);
                }
            }

            // Spawn Dummy Players for Team 2
            int safety_counter = 0;
            // Creates team 2 dummies until createPlayer_Dummy returns null; the counter passes 50
            // on the 51st created dummy, so at most 51 are made per call.
            while (GameMaster.GM.getGameManager().playerManager.createPlayer_Dummy(ENUM_PLAYER_TYPE.DUMMY_PLAYER, FinalSettings.team2Number) != null)
            {
                safety_counter++;
                if (safety_counter > 50)
                {
                    return;
                }
            }
        }
        #endregion


        #region Balancing Existing Team and Adding and Removing BOT Players
        /// <summary>
        /// This function gets called when a player joins or leaves a team. Gets called from PlayerManager.
        /// </summary>
        [Server]
        public void Do_When_a_Player_Joins_or_Leaves_a_Team()
        {
            if (!NetworkServer.active)
            {
                Debug.LogWarning("[Server] function 'System.Void pelverio.Bot_Spawn_Manager::Do_When_a_Player_Joins_or_Leaves_a_Team()' called when server was not active");
                return;
            }

            // Lobby bots are spawned before balancing so they are in place when it runs, and
            // balancing's kicks pass over them.
            Spawn_BOTs_that_were_added_in_multiplayer_lobby_if_possible();
            // Balance Out Teams with BOTs. Add more BOTs to smaller team and remove BOTs from the other team.
            if (GameSettingsManager.getCurrentGameSettings().settings_Bots.is_balance_teams_with_bots)
            {
                Balance_Teams_with_BOTs();
            }

        }

        [Server]
        public bool Spawn_Bot_Player(ulong bot_player_ID, short team_number, ENUM_Bot_Difficulty_Setting bot_Difficulty_Setting)
        {
            if (!NetworkServer.active)
            {
                Debug.LogWarning("[Server] function 'System.Boolean pelverio.Bot_Spawn_Manager::Spawn_Bot_Player(System.UInt64,System.Int16,pelverio.ENUM_Bot_Difficulty_Setting)' called when server was not active");
                // default for bool is false, so a call without an active server reads as a failed
                // spawn.
                return default;
            }
            // Success means only that createPlayer_BOT returned a Player; the balancing and fill
            // loops stop at the first false.
            Player playerBot = GameMaster.GM.getGameManager().playerManager.createPlayer_BOT(ENUM_PLAYER_TYPE.BOT_PLAYER, bot_player_ID, team_number, bot_Difficulty_Setting);
            if (playerBot != null)
            {
                return true;
            }
            else
            {
                return false;
            }

        }

        [Server]
        public void Kick_Bot_Player(Player player)
        {
            if (!NetworkServer.active)
            {
                Debug.LogWarning("[Server] function 'System.Void pelverio.Bot_Spawn_Manager::Kick_Bot_Player(Player)' called when server was not active");
                return;
            }

            player.kickPlayer();
        }

        [Server]
        public bool Kick_last_joined_BOT_from_team(short team_number, bool is_ignore_bots_added_in_multiplayer_lobby)
        {
            if (!NetworkServer.active)
            {
                Debug.LogWarning("[Server] function 'System.Boolean pelverio.Bot_Spawn_Manager::Kick_last_joined_BOT_from_team(System.Int16,System.Boolean)' called when server was not active");
                // Likewise returns false, meaning nothing was kicked.
                return default;
            }

            // remove player at the end of this list first. since the order is round-robin. so first added last spawned player on the team
            for (int i = GameMaster.GM.getGameManager().playerManager.getList_Players().Count - 1; i >= 0; i--)
            {

                // if found player is bot
                if (GameMaster.GM.getGameManager().playerManager.getList_Players()[i].Get_Player_Type() == ENUM_PLAYER_TYPE.BOT_PLAYER)
                {
                    // if found player is in team
                    if (GameMaster.GM.getGameManager().playerManager.getList_Players()[i].getTeamNumber() == team_number)
                    {
                        // if value is true
                        if (is_ignore_bots_added_in_multiplayer_lobby)
                        {
                            // Set when this bot's player ID is in the lobby bot list captured at
                            // game start; such a bot is skipped and the scan moves on to earlier
                            // players.
                            bool isBotAddedInMultiEarlier = false;
                            // check all bots added earlier if we should not kick this player
                            for (int j = 0; j < MultiplayerLobbyManager.STATIC_list_Struct_MultiplayerLobbyPlayer_BOT_PLAYERS_at_game_start.Count; j++)
                            {
                                if (GameMaster.GM.getGameManager().playerManager.getList_Players()[i].getSyncVar_playerID() == MultiplayerLobbyManager.STATIC_list_Struct_MultiplayerLobbyPlayer_BOT_PLAYERS_at_game_start[j].playerID)
                                {
                                    // thisplayer is bot added earlier in multiplayerLobby
                                    isBotAddedInMultiEarlier = true;
                                    break;
                                }
                            }
                            
                            // Example with the flag on: team 2 players in list order humanA,
                            // lobbyBot, newBot; the first call kicks newBot, a second call passes
                            // lobbyBot and humanA and returns false.
                            if(!isBotAddedInMultiEarlier)
                            {
                                Kick_Bot_Player(GameMaster.GM.getGameManager().playerManager.getList_Players()[i]);
                                // Each call kicks at most one bot and returns at once.
                                return true;
                            }
                        }
                        else // if not skipping checking if player was added earlier
                        {
                            // With the flag off, the last listed bot on the team is kicked whether
                            // or not it came from the lobby.
                            Kick_Bot_Player(GameMaster.GM.getGameManager().playerManager.getList_Players()[i]);
                            return true;
                        }
                    }
                }

            }

            // False means no bot on that team qualified; both balancing kick loops stop on it.
            return false;
        }

        [Server]
        public void Balance_Teams_with_BOTs()
        {
            if (!NetworkServer.active)
            {
                Debug.LogWarning("[Server] function 'System.Void pelverio.Bot_Spawn_Manager::Balance_Teams_with_BOTs()' called when server was not active");
                return;
            }

            // get current size of both sides
            int count_team_1 = GameMaster.GM.getGameManager().teamManager.getTeam_byTeamNumber(FinalSettings.team1Number).getSyncListInt_playerIDs_inTeam().Count;
            // Both counts come from each team's synced list of player IDs, so humans and bots
            // count alike.
            int count_team_2 = GameMaster.GM.getGameManager().teamManager.getTeam_byTeamNumber(FinalSettings.team2Number).getSyncListInt_playerIDs_inTeam().Count;

            #region Kick any bots to balance out the teams

            // Kicks run before spawning: the larger team sheds its newest non-lobby bots until
            // sizes match or none qualify; e.g. 5 against 3 with two such bots on team 1 ends at 3
            // against 3 without spawning.
            while (count_team_1 > count_team_2 && GameMaster.GM.getGameManager().playerManager.Get_is_there_any_BOTS_in_team(FinalSettings.team1Number))
            {
                // remove Bot Player from Team 1
                if (Kick_last_joined_BOT_from_team(FinalSettings.team1Number, true))
                {
                    // Counts are adjusted locally after each kick rather than re-read from the
                    // team lists.
                    count_team_1--;
                }
                else
                {
                    // if there are no more bots to kick, then quit loop
                    break;
                }

            }
            // balance out difference by removing bot from other team
            while (count_team_2 > count_team_1 && GameMaster.GM.getGameManager().playerManager.Get_is_there_any_BOTS_in_team(FinalSettings.team2Number))
            {
                // remove Bot Player from Team 2
                if (Kick_last_joined_BOT_from_team(FinalSettings.team2Number, true)) // skip kicking bots added in multiplayerLobby
                {
                    count_team_2--;
                }
                else
                {
                    // if there are no more bots to kick, then quit loop
                    break;
                }
            }
            #endregion


            #region Spawn bots to balance out the teams
            // Any gap left is closed by spawning bots on the smaller team at the default
            // difficulty from the game settings while canAddPlayerToTeam(null) reports room; e.g.
            // 5 against 3 with no kickable bots adds two team 2 bots if there is space.
            while (count_team_1 > count_team_2 && GameMaster.GM.getGameManager().teamManager.getTeam_byTeamNumber(FinalSettings.team2Number).canAddPlayerToTeam(null))
            {

                if (Spawn_Bot_Player(Static_Bot_Settings.Get_new_BOT_Player_ID(), FinalSettings.team2Number, (ENUM_Bot_Difficulty_Setting)GameSettingsManager.getCurrentGameSettings().settings_Bots.default_bot_difficulty))
                {
                    count_team_2++;
                }
                else
                {
                    // A failed spawn ends the loop instead of retrying.
                    break;
                }

            }
            // At most one of the two spawn loops does work, since the first only raises team 2 up
            // to team 1 and so never leaves team 2 larger.
            while (count_team_2 > count_team_1 && GameMaster.GM.getGameManager().teamManager.getTeam_byTeamNumber(FinalSettings.team1Number).canAddPlayerToTeam(null))
            {
                if (Spawn_Bot_Player(Static_Bot_Settings.Get_new_BOT_Player_ID(), FinalSettings.team1Number, (ENUM_Bot_Difficulty_Setting)GameSettingsManager.getCurrentGameSettings().settings_Bots.default_bot_difficulty))
                {
                    count_team_1++;
                }
                else
                {
                    break;
                }



            }
            #endregion

        }

        [Server]
        public void Spawn_BOTs_that_were_added_in_multiplayer_lobby_if_possible()
        {
            if (!NetworkServer.active)
            {
                Debug.LogWarning("[Server] function 'System.Void pelverio.Bot_Spawn_Manager::Spawn_BOTs_that_were_added_in_multiplayer_lobby_if_possible()' called when server was not active");
                return;
            }
            // This runs on every join or leave, so a lobby bot whose team was full earlier is
            // spawned on a later call once its team has room.
            for (int i = 0; i < MultiplayerLobbyManager.STATIC_list_Struct_MultiplayerLobbyPlayer_BOT_PLAYERS_at_game_start.Count; i++)
            {
                if (!GameMaster.GM.getGameManager().teamManager.getTeam_byTeamNumber(MultiplayerLobbyManager.STATIC_list_Struct_MultiplayerLobbyPlayer_BOT_PLAYERS_at_game_start[i].playerTeamNumber).canAddPlayerToTeam(null))
                {
                    // team doesnt have space anymore. then skip
                    continue;
                }

                // The ID lookup keeps those repeated calls from spawning a lobby bot that is
                // already in the game.
                if (GameMaster.GM.getGameManager().playerManager.dictionary_PlayerID_Player.ContainsKey(MultiplayerLobbyManager.STATIC_list_Struct_MultiplayerLobbyPlayer_BOT_PLAYERS_at_game_start[i].playerID))
                {
                    // WE HAVE ALREADY SPAWNED THIS BOT, SKIP THIS BOT!
                    continue;
                }

                // spawn bot that was added in MULTIPLAYER lobby
                Spawn_Bot_Player(MultiplayerLobbyManager.STATIC_list_Struct_MultiplayerLobbyPlayer_BOT_PLAYERS_at_game_start[i].playerID, MultiplayerLobbyManager.STATIC_list_Struct_MultiplayerLobbyPlayer_BOT_PLAYERS_at_game_start[i].playerTeamNumber, (ENUM_Bot_Difficulty_Setting)MultiplayerLobbyManager.STATIC_list_Struct_MultiplayerLobbyPlayer_BOT_PLAYERS_at_game_start[i].bot_difficulty_setting);

            }
        }


        [Server]
        public void fill_team_with_bots(short team_number)
        {
            if (!NetworkServer.active)
            {
                Debug.LogWarning("[Server] function 'System.Void pelverio.Bot_Spawn_Manager::fill_team_with_bots(System.Int16)' called when server was not active");
                return;
            }

            // Spawns bots with that team's fill difficulty until Spawn_Bot_Player returns false,
            // that is until createPlayer_BOT returns null; a team number other than team 1 or team
            // 2 spawns nothing.
            if (team_number == FinalSettings.team1Number)
            {
                while (Spawn_Bot_Player(Static_Bot_Settings.Get_new_BOT_Player_ID(), team_number, GameSettingsManager.getCurrentGameSettings().settings_Bots.fill_bots_team_1_difficulty_setting)) ;
            }
            else if(team_number == FinalSettings.team2Number)
            {
                while (Spawn_Bot_Player(Static_Bot_Settings.Get_new_BOT_Player_ID(), team_number, GameSettingsManager.getCurrentGameSettings().settings_Bots.fill_bots_team_2_difficulty_setting)) ;
            }

        }


        #endregion
    }

}
