/*
 * Acts as the in-game hub for network spawning. On wake it registers itself with the network
 * master, caches the map-object, team and player spawner components from its own GameObject, and,
 * if the Mirror server is already active, instantiates and network-spawns the RPC caller. Other
 * code reaches the spawners and the RPC caller through the getters. On start, outside batch mode,
 * it sets the display status from the active scene name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Mirror;
using Pathfinding;
using pelverio;

public class InGameNetworkSpawnManager : NetworkBehaviour {
    // CLIENT // SERVER // DEDICATED SERVER


    [SerializeField]
    private GameObject prefab_NetworkRpcCaller;

    // CLASS VARIABLES
    NetworkSpawner_MapObjects networkSpawner_MapObjects;
    NetworkSpawner_Teams networkSpawner_Teams;
    NetworkSpawner_Players networkSpawner_Players;
    NetworkRpcCaller networkRpcCaller;

    void Awake()
    {
        GameMaster.GM.getNetworkMaster().setInGameNetworkSpawnManager(this);

        networkSpawner_MapObjects = transform.GetComponent<NetworkSpawner_MapObjects>();
        networkSpawner_Teams = transform.GetComponent<NetworkSpawner_Teams>();
        networkSpawner_Players = transform.GetComponent<NetworkSpawner_Players>();

        

        // Only the server creates the RPC caller and clients receive the spawned copy through
        // Mirror. On a pure client the private networkRpcCaller field therefore stays null unless
        // SERVER_create_and_spawn_NetworkRpcCaller is called there.
        if (NetworkServer.active) // SERVER ONLY
        {
            SERVER_create_and_spawn_NetworkRpcCaller();
        }
        
    }

    void Start()
    {
        // Batch mode skips the display status entirely. Any scene other than the two named ones
        // leaves it unchanged.
        if(GameMaster.isRunningInBatchMode == false)
        {
            if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_multiplayerInGame)
            {
                GameMaster.GM.setSteamDisplay(FinalSettings.steamDiscplayStatus_InMultiplayerGame);
            }
            else if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_testShipScene)
            {
                GameMaster.GM.setSteamDisplay(FinalSettings.steamDiscplayStatus_InTestingShipScene);
            }
        }        
    }

    // NetworkServer.active Only
    public void SERVER_create_and_spawn_NetworkRpcCaller()
    {
        GameObject NetworkRpcCaller = Instantiate(prefab_NetworkRpcCaller);
        networkRpcCaller = NetworkRpcCaller.GetComponent<NetworkRpcCaller>();
        NetworkServer.Spawn(NetworkRpcCaller);
    }
    

    public NetworkSpawner_MapObjects getNetworkSpawner_MapObjects()
    {
        return networkSpawner_MapObjects;
    }

    public NetworkSpawner_Teams getNetworkSpawner_Teams()
    {
        return networkSpawner_Teams;
    }

    public NetworkSpawner_Players getNetworkSpawner_Players()
    {
        return networkSpawner_Players;
    }

    public NetworkRpcCaller getNetworkRpcCaller()
    {
        return networkRpcCaller;
    }
}
