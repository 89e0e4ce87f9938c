/*
 * Creates the server-side player objects for real players, dummy players and bots, plus each real
 * player's aim cursor, all from prefabs and all network-spawned through Mirror. Every create
 * method instantiates the player prefab and fills in ID, type and related data before calling
 * NetworkServer.Spawn, so those values travel with the spawn to clients. Dummy and bot creation
 * also add the player to a team looked up by number. When the team refuses the player, the object
 * is destroyed, never spawned, and null is returned.
 */
using System;
using UnityEngine;
using Mirror;
using Pathfinding;
using pelverio;

public class NetworkSpawner_Players : NetworkBehaviour {
    // CLIENT // SERVER // DEDICATED SERVER

    public GameObject prefab_Player; // CLIENT // SERVER // DEDICATED SERVER

    public GameObject prefab_Player_AimCursor; // CLIENT // SERVER // DEDICATED SERVER

    //------

    public static ulong NUMBER_OF_DUMMY_PLAYERS;
    public static ulong NUMBER_OF_BOT_PLAYERS;

    void Awake()
    {
        NUMBER_OF_DUMMY_PLAYERS = 0;
        NUMBER_OF_BOT_PLAYERS = 0;
    }

    [Server] // SERVER ONLY
    public Player createPlayer(NetworkInGamePlayer networkInGamePlayer, ENUM_PLAYER_TYPE player_type)
    {
        GameObject playerGameObject = Instantiate(prefab_Player);

        Player player = playerGameObject.GetComponent<Player>();

        // For a real player the ID comes from its in-game network player, and that player's netId
        // is stored as the owner.
        if (player_type == ENUM_PLAYER_TYPE.REAL_PLAYER)
        {
            player.setSyncVar_playerID(networkInGamePlayer.getPlayerID());

            player.setOwner_NetworkInGamePlayer_netId(networkInGamePlayer.netId);

            player.Set_Player_Type(ENUM_PLAYER_TYPE.REAL_PLAYER);

            Debug.Log("[Server] NetworkSpawner_Players: Spawning Player: owner networkInGamePlayer NetID: " + networkInGamePlayer.netId.ToString() + ", Player id: " + player.getSyncVar_playerID().ToString() + ", name: " + player.get_playerName());
        }
        else
        {
            Debug.LogError("[NetworkSpawner_Players] createPlayer() REAL PLAYER - WRONG ENUM_PLAYER_TYPE: " + player_type.ToString());
        }
        
        
        NetworkServer.Spawn(playerGameObject);
        
        return player;
    }

    [Server] // SERVER ONLY
    public Player createPlayer_DUMMY(ENUM_PLAYER_TYPE player_type, Int16 team_number)
    {
        GameObject playerGameObject = Instantiate(prefab_Player);

        Player player = playerGameObject.GetComponent<Player>();

        if (player_type == ENUM_PLAYER_TYPE.DUMMY_PLAYER)
        {
            // Dummy IDs are 1000 plus the dummy counter. With the counter at 0 the ID is 1000 and
            // the name is Dummy0.
            player.setSyncVar_playerID(1000 + NUMBER_OF_DUMMY_PLAYERS);

            player.set_playerName("Dummy" + NUMBER_OF_DUMMY_PLAYERS.ToString());

            player.Set_Player_Type(ENUM_PLAYER_TYPE.DUMMY_PLAYER);

            Team team = GameMaster.GM.getGameManager().teamManager.getTeam_byTeamNumber(team_number);

            // A refused add destroys the object, which Unity does at the end of the frame, and
            // returns null before Spawn. Clients never receive it, and callers must handle the
            // null.
            if (team.addPlayerToTeam(player) == true)
            {

            }
            else
            {
                // could not add player to team
                Destroy(player.gameObject);
                return null;
            }

            Debug.Log("[Server] NetworkSpawner_Players: Spawning DummyPlayer: Player id: " + player.getSyncVar_playerID().ToString() + ", name: " + player.get_playerName());
        }
        else
        {
            Debug.LogError("[NetworkSpawner_Players] createPlayer_DUMMY() - WRONG ENUM_PLAYER_TYPE: " + player_type.ToString());
        }

        
        NetworkServer.Spawn(playerGameObject);

        
        
        return player;
    }

    [Server] // SERVER ONLY
    public Player createPlayer_BOT(ENUM_PLAYER_TYPE player_type, ulong bot_player_ID, Int16 team_number, ENUM_Bot_Difficulty_Setting bot_Difficulty_Setting)
    {
        GameObject playerGameObject = Instantiate(prefab_Player);

        Player player = playerGameObject.GetComponent<Player>();

        if (player_type == ENUM_PLAYER_TYPE.BOT_PLAYER)
        {
            // The caller supplies the bot ID, and this method neither checks nor tracks it.
            player.setSyncVar_playerID(bot_player_ID);

            player.Set_Player_Type(ENUM_PLAYER_TYPE.BOT_PLAYER);

            // Every bot made here gets the drone entity type, and only the difficulty varies.
            player.Set_Bot_Settings(ENUM_BOT_ENTITY_TYPE.BOT_ENTITY_DRONE, bot_Difficulty_Setting);

            Team team = GameMaster.GM.getGameManager().teamManager.getTeam_byTeamNumber(team_number);

            if (team.addPlayerToTeam(player) == true)
            {

            }
            else
            {
                // could not add player to team
                Destroy(player.gameObject);
                return null;
            }
        }
        else
        {
            Debug.LogError("[NetworkSpawner_Players] createPlayer_BOT() - WRONG ENUM_PLAYER_TYPE: " + player_type.ToString());
        }

        
        
        NetworkServer.Spawn(playerGameObject);



        
        
        return player;
    }

    [Server] // SERVER ONLY
    public void createPlayerAimCursor(NetworkInGamePlayer networkInGamePlayer)
    {
        GameObject playerAimCursorGameObject = Instantiate(prefab_Player_AimCursor);

        NetworkInGamePlayer_AimCursor networkInGamePlayer_AimCursor = playerAimCursorGameObject.GetComponent<NetworkInGamePlayer_AimCursor>();

        networkInGamePlayer_AimCursor.setOwner_Player_netId(networkInGamePlayer.netId);

        Debug.Log("[Server] NetworkSpawner_Players: Spawning PlayerAimCursor for Player netID: " + networkInGamePlayer.netId.ToString());

        // Passing the client connection makes that client the owner of the cursor. The player
        // objects above are spawned without an owner.
        NetworkServer.Spawn(playerAimCursorGameObject, networkInGamePlayer.connectionToClient);
    }
}
