/*
 * Acts as a persistent hub that other game objects register with and use to look up networking
 * services. Awake waits for GameMaster.GM, then makes this instance the single registered network
 * master; any later copy destroys its own GameObject. It owns the NetworkRoomManagerExt instance
 * and, when a lobby is left, tears it down and creates a fresh one from the prefab. It also holds
 * references to the chat, server-settings, spawn and RPC components passed in through its setters.
 * In-game players are kept both in a list and in a dictionary keyed by netId, and the add and
 * remove methods keep the two in step.
 */
using Mirror;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NetworkMaster : MonoBehaviour
{
    /// <summary>
    /// Template instantiated each time a fresh room manager is needed.
    /// </summary>
    public GameObject prefab_NetworkRoomManagerExt;
    NetworkRoomManagerExt networkRoomManagerExt;
    InGameNetworkSpawnManager inGameNetworkSpawnManager;
    NetworkRpcCaller networkRpcCaller_inGame;
    /// <summary>
    /// Keyed by netId; the list below holds the same players in insertion order.
    /// </summary>
    Dictionary<uint, NetworkInGamePlayer> dictionary_NetworkInGamePlayers = new Dictionary<uint, NetworkInGamePlayer>();
    List<NetworkInGamePlayer> list_NetworkInGamePlayers;
    SteamLobby_Facepunch steamLobby_Facepunch;
    TextChatManager textChatManager;
    TextChat_Networked textChat_Networked;
    ClickPlayerActions clickPlayerActions;
    ServerSettings_Networked serverSettings_Networked;
    ServerSettings_Networked_Weapons serverSettings_Networked_Weapons;
    NetworkObjectSyncManager networkObjectSyncManager;

    public bool isRunningAsServerOnly = false;
    IEnumerator coroutine;
    int TEST_dictionary_NetworkInGamePlayersCount = 0;

    void Awake()
    {
        // Registration can't run directly here because GameMaster.GM may not exist yet; the
        // coroutine polls once per frame until it does.
        StartCoroutine(Coroutine_Add_NetworkMaster_to_GameMaster());
        list_NetworkInGamePlayers = new List<NetworkInGamePlayer>();
        // Expects a NetworkObjectSyncManager on the same object; map objects register with it
        // through getNetworkObjectSyncManager.
        networkObjectSyncManager = transform.GetComponent<NetworkObjectSyncManager>();
    }

    IEnumerator Coroutine_Add_NetworkMaster_to_GameMaster()
    {
        while (GameMaster.GM == null)
        {
            Debug.Log("[NetworkMaster] Coroutine_Add_NetworkMaster_to_GameMaster() - GameMaster.GM == null");
            yield return null;
        }

        // The first instance to reach this point becomes the shared network master; any other copy
        // destroys its own GameObject.
        if (GameMaster.GM.getNetworkMaster() == null)
        {
            GameMaster.GM.setNetworkMaster(this);

        }
        else if (GameMaster.GM.getNetworkMaster() != this)
        {
            Destroy(this.gameObject);
        }
        // Keeps the master alive across scene loads.
        DontDestroyOnLoad(this);
    }

    public void startCoroutine_destroy_and_createNewNetworkRoomManagerExt(Enum_LeavingLobbyReason leavingLobbyReason)
    {
        coroutine = Coroutine_DestroyAndCreateNewNetworkRoomManagerExt(leavingLobbyReason);
        StartCoroutine(coroutine);
    }

    IEnumerator Coroutine_DestroyAndCreateNewNetworkRoomManagerExt(Enum_LeavingLobbyReason leavingLobbyReason)
    {
        Debug.Log("Coroutine_CreateNewNetworkRoomManagerExt()");

        // Shuts down the server and client, leaves the lobby and destroys the old room manager
        // first.
        disconnectServerAndClient_and_destroyNetworkRoomManagerExt(leavingLobbyReason);

        // Destroy only takes effect after the current frame, so waiting for the next fixed step
        // lets the destroyed manager compare equal to null. Without the wait,
        // createNewNetworkRoomManagerExt would still see the old manager and refuse to create a
        // new one.
        yield return new WaitForFixedUpdate();

        createNewNetworkRoomManagerExt();

        // A batch-mode run starts hosting again as a server at once.
        if (GameMaster.isRunningInBatchMode)
        {
            networkRoomManagerExt.StartServer();
        }
    }

    private void createNewNetworkRoomManagerExt()
    {
        Debug.Log("[NetworkMaster] createNewNetworkRoomManagerExt()");
        // Guards against two room managers at once; relies on Unity's null check also being true
        // for a destroyed object.
        if (getNetworkRoomManagerExt() == null)
        {
            Debug.Log("[NetworkMaster] createNewNetworkRoomManagerExt() SUCCESSFUL");
            GameObject go = Instantiate(prefab_NetworkRoomManagerExt);
            networkRoomManagerExt = go.transform.GetComponent<NetworkRoomManagerExt>();
        }
        else
        {
            Debug.Log("[NetworkMaster] createNewNetworkRoomManagerExt() FAILED - getNetworkRoomManagerExt() IS NOT NULL");
        }
    }

    private void destroyNetworkRoomManagerExt(Enum_LeavingLobbyReason leavingLobbyReason)
    {
        if (getNetworkRoomManagerExt() != null)
        {
            // Leaves the joined lobby only when a lobby object exists.
            if (GameMaster.GM.getSteamManager().getSteamLobby_Heathen() != null)
            {
                GameMaster.GM.getSteamManager().getSteamLobby_Heathen().leaveJoinedLobby(leavingLobbyReason);
            }

            // Resets Mirror's NetworkManager static state before the instance is destroyed, so the
            // replacement starts from fresh statics.
            NetworkManager.ResetStatics();
            Destroy(getNetworkRoomManagerExt().gameObject);

            Debug.Log("[NetworkMaster] destroyNetworkRoomManagerExt()");

            // The player list is emptied along with the room manager.
            list_NetworkInGamePlayers.Clear();
        }
    }

    public bool is_any_powerup_items_active_SERVER_ONLY()
    {
        // Returns true at the first weapon type whose base settings mark it as an item pickup,
        // skipping the empty-slot value, and false if none do. Needs the weapon server settings to
        // have been set.
        foreach (Enum_Weapon_Type r in Enum.GetValues(typeof(Enum_Weapon_Type)))
        {

            if (r == Enum_Weapon_Type.NoWeapon_EmptyWeaponSlot)
            {
            }
            else
            {
                if(getServerSettings_Networked_Weapons().Get_SyncVar_Struct_Networked_ServerSettings_Weapon_BaseSettings(r).is_weapon_item_pickup == true)
                {
                    return true;
                }
            }
        }

        return false;
    }

    public void disconnectServerAndClient_and_destroyNetworkRoomManagerExt()
    {
        disconnectServerAndClient_and_destroyNetworkRoomManagerExt(Enum_LeavingLobbyReason.LeavingLobbyReason_NetworkRoomManagerExt_Destroyed);
    }

    private void disconnectServerAndClient_and_destroyNetworkRoomManagerExt(Enum_LeavingLobbyReason leavingLobbyReason)
    {
        Debug.Log("[NetworkMaster] disconnectServerAndClient_and_destroyNetworkRoomManagerExt()");
        // The server is shut down only when one is running; the client side is always disconnected
        // and shut down, which also covers a host.
        if (NetworkServer.active)
        {
            NetworkServer.DisconnectAll();
            NetworkServer.Shutdown();

        }

        NetworkClient.Disconnect();
        NetworkClient.Shutdown();
        // Goes through the registered master instead of this instance.
        GameMaster.GM.getNetworkMaster().destroyNetworkRoomManagerExt(leavingLobbyReason);
    }

    public void setInGameNetworkSpawnManager(InGameNetworkSpawnManager inGameNetworkSpawnManager)
    {
        this.inGameNetworkSpawnManager = inGameNetworkSpawnManager;
    }

    public InGameNetworkSpawnManager getInGameNetworkManager()
    {
        return inGameNetworkSpawnManager;
    }

    public NetworkRoomManagerExt getNetworkRoomManagerExt()
    {
        return networkRoomManagerExt;
    }

    public Dictionary<uint, NetworkInGamePlayer> getDictionary_NetworkInGamePlayers()
    {
        return dictionary_NetworkInGamePlayers;
    }

    public List<NetworkInGamePlayer> getList_NetworkInGamePlayers()
    {
        // Only records the count in a field; the list returned is the live one, so changes made by
        // callers affect it.
        if(TEST_dictionary_NetworkInGamePlayersCount != list_NetworkInGamePlayers.Count)
        {
            TEST_dictionary_NetworkInGamePlayersCount = list_NetworkInGamePlayers.Count;
        }

        return list_NetworkInGamePlayers;
    }

    public void add_NetworkInGamePlayer_to_list_and_dictionary(NetworkInGamePlayer networkInGamePlayer)
    {
        // netId is the duplicate guard: a player already in the dictionary is not added to the
        // list a second time either.
        if (!GameMaster.GM.getNetworkMaster().getDictionary_NetworkInGamePlayers().ContainsKey(networkInGamePlayer.netId))
        {
            Debug.Log("Adding NetworkInGamePlayer to dictionary and list. netID: " + networkInGamePlayer.netId.ToString());
            GameMaster.GM.getNetworkMaster().getDictionary_NetworkInGamePlayers().Add(networkInGamePlayer.netId, networkInGamePlayer);
            GameMaster.GM.getNetworkMaster().getList_NetworkInGamePlayers().Add(networkInGamePlayer);
        }
    }
    public void remove_NetworkInGamePlayer_from_list_and_dictionary(NetworkInGamePlayer networkInGamePlayer)
    {
        // The list entry is removed only when the netId is known, which keeps both collections in
        // step.
        if (GameMaster.GM.getNetworkMaster().getDictionary_NetworkInGamePlayers().ContainsKey(networkInGamePlayer.netId))
        {
            Debug.Log("Removing NetworkInGamePlayer to dictionary and list. netID: " + networkInGamePlayer.netId.ToString());
            GameMaster.GM.getNetworkMaster().getDictionary_NetworkInGamePlayers().Remove(networkInGamePlayer.netId);
            GameMaster.GM.getNetworkMaster().getList_NetworkInGamePlayers().Remove(networkInGamePlayer);
        }
    }

    public NetworkRpcCaller getNetworkRpcCaller()
    {
        return networkRpcCaller_inGame;
    }

    public void setNetworkRpcCaller(NetworkRpcCaller networkRpcCaller)
    {
        this.networkRpcCaller_inGame = networkRpcCaller;
    }

    public SteamLobby_Facepunch getSteamLobby_Facepunch()

    {
        return steamLobby_Facepunch;
    }

    public void setSteamLobby_Facepunch(SteamLobby_Facepunch steamLobby_Facepunch)
    {
        this.steamLobby_Facepunch = steamLobby_Facepunch;
    }

    public TextChatManager getTextChatManager()
    {
        return textChatManager;
    }

    public void setTextChatManager(TextChatManager textChatManager)
    {
        this.textChatManager = textChatManager;
    }

    public void destroyTextChatManager()
    {
        Debug.Log("[NetworkMaster] destroyTextChatManager()");
        if (textChatManager != null)
        {
            Destroy(textChatManager.gameObject);
            // Cleared so the getter reports no manager afterwards.
            textChatManager = null;
        }
    }

    public TextChat_Networked getTextChat_Networked()
    {
        return textChat_Networked;
    }

    public ServerSettings_Networked getServerSettings_Networked()
    {
        return serverSettings_Networked;
    }
    public ServerSettings_Networked_Weapons getServerSettings_Networked_Weapons()
    {
        return serverSettings_Networked_Weapons;
    }

    public void setTextChat_Networked(TextChat_Networked textChat_Networked)
    {
        Debug.Log("[NetworkMaster] setTextChat_Networked()");
        // A second registration logs an error but still replaces the earlier reference.
        if (this.textChat_Networked != null)
        {
            Debug.LogError("[NetworkMaster] setTextChat_Networked() - TextChat_Networked is NOT null");
        }
        this.textChat_Networked = textChat_Networked;
    }

    public void setServerSettings_networked(ServerSettings_Networked serverSettings_Networked)
    {
        Debug.Log("[NetworkMaster] setServerSettings_networked()");
        // Same rule as setTextChat_Networked: an error is logged, and the reference is replaced
        // anyway.
        if (this.serverSettings_Networked != null)
        {
            Debug.LogError("[NetworkMaster] setServerSettings_networked() - ServerSettings_Networked is NOT null");
        }
        this.serverSettings_Networked = serverSettings_Networked;
    }

    public void setServerSettings_networked_Weapons(ServerSettings_Networked_Weapons serverSettings_Networked_Weapons)
    {
        Debug.Log("[NetworkMaster] setServerSettings_networked_Weapons()");
        // Same rule again: the existing reference is logged as an error and then overwritten.
        if (this.serverSettings_Networked_Weapons != null)
        {
            Debug.LogError("[NetworkMaster] setServerSettings_networked_Weapons() - setServerSettings_networked_Weapons is NOT null");
        }
        this.serverSettings_Networked_Weapons = serverSettings_Networked_Weapons;
    }


    public void destroyTextChat_Networked()
    {
        Debug.Log("[NetworkMaster] destroyTextChat_Networked()");
        if (textChat_Networked != null)
        {
            Destroy(textChat_Networked.gameObject);
            // Cleared so getTextChat_Networked returns null after destruction.
            textChat_Networked = null;
        }
    }

    public void destroyServerSettings_Networked()
    {
        Debug.Log("[NetworkMaster] destroyServerSettings_Networked()");
        if (serverSettings_Networked != null)
        {
            Destroy(serverSettings_Networked.gameObject);
            // Cleared so getServerSettings_Networked returns null after destruction.
            serverSettings_Networked = null;
        }
    }

    public void setClickPlayerActions(ClickPlayerActions clickPlayerActions)
    {
        this.clickPlayerActions = clickPlayerActions;
    }

    public ClickPlayerActions getClickPlayerActions()
    {
        return clickPlayerActions;
    }

    private void OnApplicationQuit()
    {
    }

    public NetworkObjectSyncManager getNetworkObjectSyncManager()
    {
       return networkObjectSyncManager;
    }
}
