/*
 * Receives Steam startup and lobby-invite events. Successful initialization logs the local user
 * name and asks SteamManager to set the local ping location; an initialization error is only
 * logged. A detected lobby invite argument starts a coroutine that waits frame by frame for
 * GameMaster and the main menu, presses Play, then waits for the server list manager and the
 * Heathen lobby object before joining the lobby by its Steam ID.
 */
using System.Collections;
using System.Collections.Generic;
using Steamworks;
using UnityEngine;
using HeathenEngineering.SteamworksIntegration;
using HeathenEngineering.SteamworksIntegration.UI;
using pelverio;


public class SteamEventCalls : MonoBehaviour
{
    [SerializeField] private SteamManager steamManager;

    public void OnSteamInitialized()
    {
        Debug.Log( "[SteamEventCalls] OnSteamInitialized() - local user name: " + UserData.Me.Name);
        steamManager.SetLocalPingLocation();
    }
    
    
    public void OnSteamInitializationError( string error )
    {
        Debug.Log( "[SteamEventCalls] OnSteamInitializationError() - error: " + error );
    }


    public void OnSteamLobbyInviteArgumentDetected ( LobbyData lobby )
    {
        Debug.Log ( "[SteamEventCalls] OnSteamLobbyInviteArgumentDetected() - lobbyId: " + lobby.SteamId.m_SteamID );
        StartCoroutine ( Coroutine_SteamLobbyInviteArgumentDetected ( lobby ) );
    }

    IEnumerator Coroutine_SteamLobbyInviteArgumentDetected ( LobbyData lobby )
    {
        Debug.Log ( "[SteamEventCalls] Coroutine_SteamLobbyInviteArgumentDetected() - lobbyId: " + lobby.SteamId.m_SteamID );

        // GM is tested first so getMainMenuManager is never called on a missing GameMaster;
        // neither wait loop has a timeout.
        while ( GameMaster.GM == null  ||  GameMaster.GM.getMainMenuManager() == null ) 
        {
            Debug.Log ( "[SteamEventCalls] Coroutine_SteamLobbyInviteArgumentDetected() - wait for main menu to load: yield return null" );
            yield return null;
        }

        Debug.Log ( "[SteamEventCalls] Coroutine_SteamLobbyInviteArgumentDetected() - enter server list scene" );
        // Play is expected to open the server list scene, whose managers the next loop waits for.
        GameMaster.GM.getMainMenuManager().OnClick_Play();
        

        while ( GameMaster.GM.getServerListManager() == null  ||  GameMaster.GM.getSteamManager().getSteamLobby_Heathen() == null ) 
        {
            Debug.Log ( "[SteamEventCalls] Coroutine_SteamLobbyInviteArgumentDetected() - wait until server list manager and steam lobby manager has loaded: yield return null" );
            yield return null;
        }

        Debug.Log ( "[SteamEventCalls] Coroutine_SteamLobbyInviteArgumentDetected() - enter server" );
        GameMaster.GM.getSteamManager().getSteamLobby_Heathen().joinLobbyUsingSteamID ( lobby.SteamId.m_SteamID );
    }

    

}
