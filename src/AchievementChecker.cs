/*
 * Turns gameplay events, given as player IDs, into achievement unlock requests. Each check scans
 * the network master's in-game player list for the matching player ID and calls that player's
 * network_commands unlock method. The immobilize check skips IDs defined in Enum_Player_IDs and
 * stops at the first match. The other two checks unlock for every matching entry, and the teamkill
 * check runs only on an active server in the multiplayer in-game scene.
 */
using System.Collections.Generic; //for using lists
using System.Collections.Specialized; //for list dictionary
using UnityEngine; //for GameObject
using Mirror; //for NetworkServer, NetworkClient, NetworkManager, NetworkBehaviour
using System; //for serializable
using UnityEngine.SceneManagement;

public class AchievementChecker : MonoBehaviour
{
    public void CheckAchievement_IMMOBILIZE_ENEMY_SPACECRAFT ( ulong steamID_of_player_who_lost_thrusters, ulong steamID_of_player_that_last_destroyed_a_ThrusterFixture_on_Main_ShipBody_this_update )
    {
        Debug.Log ( "[AchievementChecker] CheckAchievement_IMMOBILIZE_ENEMY_SPACECRAFT playerID: " + steamID_of_player_that_last_destroyed_a_ThrusterFixture_on_Main_ShipBody_this_update );

        // Enum.IsDefined is true when the killer's ID equals any value of Enum_Player_IDs, which
        // the log reports as environmental damage; such kills earn no achievement.
        if ( Enum.IsDefined( typeof(Enum_Player_IDs), steamID_of_player_that_last_destroyed_a_ThrusterFixture_on_Main_ShipBody_this_update ) )
        {
            Debug.Log ( "[AchievementChecker] CheckAchievement_IMMOBILIZE_ENEMY_SPACECRAFT playerID is Enviromental_Damage_ID. returning." );
            return;
        }

        // The player list is read through GameMaster on every pass, and the loop returns at the
        // first player whose getPlayerID matches.
        for ( int i = 0; i < GameMaster.GM.getNetworkMaster().getList_NetworkInGamePlayers().Count; i++ )
        {
            if ( steamID_of_player_that_last_destroyed_a_ThrusterFixture_on_Main_ShipBody_this_update == GameMaster.GM.getNetworkMaster().getList_NetworkInGamePlayers()[i].getPlayerID() ) 
            {
                GameMaster.GM.getNetworkMaster().getList_NetworkInGamePlayers()[i].network_commands.UnlockAchievement_IMMOBILIZE_ENEMY_SPACECRAFT();
                return;
            }
        }

        // Reached only when no listed player has the ID, so nothing is unlocked.
        Debug.Log ( "[AchievementChecker] CheckAchievement_IMMOBILIZE_ENEMY_SPACECRAFT - Could NOT find player with playerID: " + steamID_of_player_that_last_destroyed_a_ThrusterFixture_on_Main_ShipBody_this_update );
    }


    public void CheckAchievement_LOSE_ALL_THRUSTERS ( ulong steamID_of_player_who_lost_thrusters )
    {
        Debug.Log ( "[AchievementChecker] CheckAchievement_LOSE_ALL_THRUSTERS playerID: " + steamID_of_player_who_lost_thrusters );

        // There is no early return here, so every list entry with this ID gets the unlock call.
        for ( int i = 0; i < GameMaster.GM.getNetworkMaster().getList_NetworkInGamePlayers().Count; i++ )
        {
            if ( steamID_of_player_who_lost_thrusters == GameMaster.GM.getNetworkMaster().getList_NetworkInGamePlayers()[i].getPlayerID() ) 
            {
                GameMaster.GM.getNetworkMaster().getList_NetworkInGamePlayers()[i].network_commands.UnlockAchievement_LOSE_ALL_THRUSTERS();
            }
        }
    }
    
    
    public void CheckAchievement_GET_KILLED_BY_A_TEAMMATE ( ulong steamID_of_player_who_got_teamKilled )
    {
        Debug.Log ( "[AchievementChecker] CheckAchievement_GET_KILLED_BY_A_TEAMMATE playerID: " + steamID_of_player_who_got_teamKilled );

        //server only
        if ( NetworkServer.active == false) return;

        //only count ingame
        if (SceneManager.GetActiveScene().name != FinalSettings.sceneName_multiplayerInGame ) return;

        for ( int i = 0; i < GameMaster.GM.getNetworkMaster().getList_NetworkInGamePlayers().Count; i++ )
        {
            if ( steamID_of_player_who_got_teamKilled == GameMaster.GM.getNetworkMaster().getList_NetworkInGamePlayers()[i].getPlayerID() ) 
            {
                GameMaster.GM.getNetworkMaster().getList_NetworkInGamePlayers()[i].network_commands.UnlockAchievement_GET_KILLED_BY_A_TEAMMATE();
            }
        }
    }
    
    
}
