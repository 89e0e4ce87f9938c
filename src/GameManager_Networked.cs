/*
 * Runs the networked setup of a match through Mirror's start callbacks. The server path applies
 * game settings, then creates and spawns the shared GameSyncVars object with its mode and initial
 * state. It then creates two teams, spawns map objects by game mode type, sets the available
 * weapons and marks the Steam lobby as starting. Each client then creates its camera follow and
 * client managers.
 */
using Mirror;
using UnityEngine;
using UnityEngine.SceneManagement;
using pelverio;

public class GameManager_Networked: NetworkBehaviour
{
    [SerializeField]
    private GameManager gameManager;
    [SerializeField]
    private GameObject prefab_GameSyncVars;
    public override void OnStartClient()
    {
        base.OnStartClient();
        Debug.Log("GameManager OnStartClient");
        // On a host NetworkServer.active is true and the server path calls setGameSettings itself,
        // so only remote clients apply settings here.
        if (!NetworkServer.active)
        {
            gameManager.setGameSettings();
        }
        gameManager.createCameraFollowPlayer();
        gameManager.createClientManagers();
    }

    public override void OnStartServer()
    {
        base.OnStartServer();
        Debug.Log("GameManager OnStartServer");

        gameManager.setGameSettings();

        //create GameSyncVars
        GameObject gameSyncVarsGO = GameObject.Instantiate(prefab_GameSyncVars);
        // Mode and state are set on the instance before NetworkServer.Spawn, so the spawned object
        // already carries them.
        gameManager.setGameSyncVars(gameSyncVarsGO.GetComponent<GameSyncVars>());
        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_testShipScene)
            gameManager.getGameSyncVars().set_GAME_MODE(Enum_GameMode.TESTING_SHIP);
        else
            gameManager.getGameSyncVars().set_GAME_MODE(Enum_GameMode.CAPTURE_THE_POINT);
        gameManager.getGameSyncVars().set_GAME_STATE(Enum_GameState.IS_WAITING_FOR_ENOUGH_PLAYERS_TO_SELECT_SHIP_TO_START_COUNTDOWN);
        NetworkServer.Spawn(gameSyncVarsGO);

        //create 2 teams
        GameMaster.GM.getNetworkMaster().getInGameNetworkManager().getNetworkSpawner_Teams().createTwoTeams();

        //Create and Spawn MAP OBJECTS:
        if (gameManager.getGameSyncVars().get_GAME_MODE_TYPE_ID() == 2)
        {
            // Game mode type id 2 gets only the item pickup manager.
            GameMaster.GM.getNetworkMaster().getInGameNetworkManager().getNetworkSpawner_MapObjects().create_and_spawn_ItemPickupManager();
        }

        if (gameManager.getGameSyncVars().get_GAME_MODE_TYPE_ID() == 1)
        {
            // Game mode type id 1 gets the capture point manager. It also gets item pickups, but
            // only when a powerup item is active and powerup spawning is enabled in the server
            // settings.
            GameMaster.GM.getNetworkMaster().getInGameNetworkManager().getNetworkSpawner_MapObjects().create_and_spawn_CaptureThePointManager();
            if (GameMaster.GM.getNetworkMaster().is_any_powerup_items_active_SERVER_ONLY() && GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Get_syncVar_Struct_Networked_ServerSettings_PowerupArea().is_enable_powerup_spawning)
            {
                GameMaster.GM.getNetworkMaster().getInGameNetworkManager().getNetworkSpawner_MapObjects().create_and_spawn_ItemPickupManager();
            }
        }

        //set all client's available weapon buttons, based on setting
        gameManager.setAvailableWeapons();

        //set game server status
        if (GameMaster.GM.getSteamManager().getSteamLobby_Heathen() != null)
        {
            // Skipped when there is no Steam lobby object.
            GameMaster.GM.getSteamManager().getSteamLobby_Heathen().setServerStatus(FinalSettings.ServerStatus_GameStarting);
        }
    }
}
