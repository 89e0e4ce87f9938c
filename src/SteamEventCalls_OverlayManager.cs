/*
 * Opens Steam overlay dialogs for user profiles, friend requests, lobby invites and the store
 * page, and reacts to overlay events. When the user accepts a friend's invite, a coroutine moves
 * the game from the active scene to the server list and joins the invited lobby. Each scene that
 * must be exited first gets its own leave, back or disconnect action, followed by a wait of one or
 * two frames. The active scene is read again after those waits. A static in-progress flag on
 * SteamManager stops a second invite from starting while one is being handled.
 */
using System.Collections;
using UnityEngine;

using HeathenEngineering.SteamworksIntegration;
using HeathenEngineering.Events;
using Steamworks;
using UnityEngine.SceneManagement;

public class SteamEventCalls_OverlayManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in the inspector; every overlay call below goes through it.
    /// </summary>
    [SerializeField]
    private OverlayManager overlayManager;

    /*Opens the users profile*/
    public void OpenUserProfile(ulong steamId)
    {
        overlayManager.OpenUser(FriendDialog.steamid, new CSteamID(steamId));
    }

    /*Opens the dialog with the 'add user' pane forced open*/
    public void AddUserAsFriend(ulong steamId)
    {
        overlayManager.OpenUser(FriendDialog.friendadd, new CSteamID(steamId));
    }

    /*Shows the send game invite dialog for only the current lobby*/
    public void OpenInviteFriends()
    {
        // The invite dialog targets the lobby that the lobby manager has recorded as joined, which
        // the lobby event handlers set.
        overlayManager.OpenLobbyInvite(GameMaster.GM.getSteamManager().getSteamLobby_Heathen().getJoinedLobby());
    }

    /*Open the game store page*/
    public void OpenGameStorePage()
    {
        Application.OpenURL("steam://advertise/YOUR_APP_ID");
    }

    #region                             Heathen Event Calls

    /*When the overlay is activated or deactivated*/
    public void OnOverlayActivated(bool isActivated)
    {
        Debug.Log("[SteamEventCalls_OverlayManager] OnOverlayActivated() - is open: " + isActivated);
    }

    /*When the user accepts an invitation to play the game from friend*/
    public void OnGameLobbyJoinRequested(LobbyData lobby, UserData user)
    {
        Debug.Log("[SteamEventCalls_OverlayManager] OnGameLobbyJoinRequested() - lobbyId: " + lobby.SteamId.m_SteamID + ", userId: " + user.SteamId);

        // The join is handed to a coroutine because it waits across frames for scene managers to
        // exist.
        StartCoroutine(Coroutine_OnGameLobbyJoinRequested(lobby, user));
    }
    #endregion

    /// <summary>
    /// Suppresses repeated in-game invite messages. It is set when the message is shown and cleared
    /// after the next fixed update, so invites that arrive in between show nothing.
    /// </summary>
    private bool _did_prompt_user_to_disconnect_from_current_game_before_joining_a_new_game_recently = false;

    IEnumerator Coroutine_OnGameLobbyJoinRequested(LobbyData lobby, UserData user)
    {
        #region                         Map Maker Scene
        // The map editor only shows a message and returns before the in-progress flag is touched.
        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_mapMakerScene)
        {
            Debug.Log("[SteamEventCalls_OverlayManager] Coroutine_OnGameLobbyJoinRequested() - sceneName_mapMakerScene");

            GameMaster.GM.getScreenMessagesUIManager().addSreenMessage(ScreenMessageType.STEAM_GAME_INVITE_ACCEPTED_IN_MAP_EDITOR, null);

            yield break;
        }
        #endregion

        #region                         In-Game Scene
        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_multiplayerInGame)
        {
            // Waits frame by frame until the game manager exists, then compares lobbies.
            while (GameMaster.GM.getGameManager() == null)
            {
                Debug.Log("[SteamEventCalls_OverlayManager] Coroutine_OnGameLobbyJoinRequested() - wait for GameManager: yield return null");
                yield return null;
            }

            // An invite to the lobby already joined is ignored. A different lobby only produces a
            // message; the player stays where they are.
            if (GameMaster.GM.getSteamManager().getSteamLobby_Heathen().getJoinedLobby().SteamId.m_SteamID == lobby.SteamId.m_SteamID)
            {
                Debug.Log("[SteamEventCalls_OverlayManager] Coroutine_OnGameLobbyJoinRequested() - sceneName_multiplayerInGame - already in lobby: do nothing");
                yield break;
            }

            Debug.Log("[SteamEventCalls_OverlayManager] Coroutine_OnGameLobbyJoinRequested() - sceneName_multiplayerInGame - in another multiplayer lobby");

            if (!_did_prompt_user_to_disconnect_from_current_game_before_joining_a_new_game_recently) //this is to prevent the person from getting spammed by screen messages
            {
                GameMaster.GM.getScreenMessagesUIManager().addSreenMessage(ScreenMessageType.STEAM_GAME_INVITE_ACCEPTED_IN_ANOTHER_GAME, null);

                _did_prompt_user_to_disconnect_from_current_game_before_joining_a_new_game_recently = true;

                yield return new WaitForFixedUpdate();

                _did_prompt_user_to_disconnect_from_current_game_before_joining_a_new_game_recently = false;
            }
            yield break;
        }
        #endregion

        // Guards against overlapping joins from the remaining scenes. Both exits after the flag is
        // set clear it again.
        if (SteamManager.GET_IS_IN_THE_PROGRESS_OF_JOINING_LOBBY_FROM_FRIEND_INVITE() == true)
        {
            Debug.Log("[SteamEventCalls_OverlayManager] Coroutine_OnGameLobbyJoinRequested() - GET_IS_IN_THE_PROGRESS_OF_JOINING_LOBBY_FROM_FRIEND_INVITE == true - do nothing and exit coroutine");
            yield break;
        }

        SteamManager.SET_IS_IN_THE_PROGRESS_OF_JOINING_LOBBY_FROM_FRIEND_INVITE(true);

        #region                         Lobby Scenes
        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_multiplayerLobby)
        {
            // Both managers must exist before leaving, since the leave goes through the lobby
            // manager.
            while ((GameMaster.GM.getMultiplayerLobbyManager() == null) || (GameMaster.GM.getMultiplayerLobbyManager().getMultiplayerLobbyUI() == null))
            {
                Debug.Log("[SteamEventCalls_OverlayManager] Coroutine_OnGameLobbyJoinRequested() - wait for MultiplayerLobbyManager: yield return null");
                yield return null;
            }

            // The flag is cleared here because this exit skips the end of the coroutine.
            if (GameMaster.GM.getSteamManager().getSteamLobby_Heathen().getJoinedLobby().SteamId.m_SteamID == lobby.SteamId.m_SteamID)
            {
                Debug.Log("[SteamEventCalls_OverlayManager] Coroutine_OnGameLobbyJoinRequested() - sceneName_multiplayerLobby - already in lobby: do nothing");
                SteamManager.SET_IS_IN_THE_PROGRESS_OF_JOINING_LOBBY_FROM_FRIEND_INVITE(false);
                yield break;
            }

            Debug.Log("[SteamEventCalls_OverlayManager] Coroutine_OnGameLobbyJoinRequested() - sceneName_multiplayerLobby - in another multiplayer lobby");

            // Leaves the current lobby and waits one frame before the checks below read the active
            // scene again.
            GameMaster.GM.getMultiplayerLobbyManager().OnClick_LeaveLobby();
            yield return null;
        }
        else if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_shipBuilder)
        {
            Debug.Log("[SteamEventCalls_OverlayManager] Coroutine_OnGameLobbyJoinRequested() - sceneName_shipBuilder");
            while (GameMaster.GM.getShipBuilderManager() == null)
            {
                Debug.Log("[SteamEventCalls_OverlayManager] Coroutine_OnGameLobbyJoinRequested() - wait for Ship Builder scene to load: yield return null");
                yield return null;
            }

            GameMaster.GM.getShipBuilderManager().OnClick_Back();
            yield return null;
        }
        else if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_testShipScene)
        {
            Debug.Log("[SteamEventCalls_OverlayManager] Coroutine_OnGameLobbyJoinRequested() - sceneName_testShipScene");
            while (GameMaster.GM.getGameManager() == null || GameMaster.GM.getGameManager().inGameUIManager == null || GameMaster.GM.getGameManager().inGameUIManager.getEscMenu_UI() == null)
            {
                Debug.Log("[SteamEventCalls_OverlayManager] Coroutine_OnGameLobbyJoinRequested() - wait for Test Ship scene to load: yield return null");
                yield return null;
            }

            // Calls the disconnect confirm handler directly, then waits two frames before the
            // scene is checked again.
            GameMaster.GM.getGameManager().inGameUIManager.getEscMenu_UI().OnClick_Disconnect_ConfirmationWindow_Confirm();
            yield return null;
            yield return null;
        }
        #endregion

        #region                         Try to Enter Lobby... run in different scenes
        // Reached from the main menu directly, or after one of the exit actions above;
        // OnClick_Play heads toward the server list, then one frame is waited.
        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_mainMenu)
        {
            Debug.Log("[SteamEventCalls_OverlayManager] Coroutine_OnGameLobbyJoinRequested() - sceneName_mainMenu");
            while ((GameMaster.GM == null) || (GameMaster.GM.getMainMenuManager() == null))
            {
                Debug.Log("[SteamEventCalls_OverlayManager] Coroutine_OnGameLobbyJoinRequested() - wait for main menu to load: yield return null");
                yield return null;
            }

            Debug.Log("[SteamEventCalls_OverlayManager] Coroutine_OnGameLobbyJoinRequested() - enter server list scene");
            GameMaster.GM.getMainMenuManager().OnClick_Play();
            yield return null;
        }

        // If the active scene is still not the server list at this point, no join is attempted and
        // the flag is simply cleared below.
        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_serverList)
        {
            Debug.Log("[SteamEventCalls_OverlayManager] OnGameLobbyJoinRequested() - sceneName_serverList");
            while ((GameMaster.GM.getServerListManager() == null) || (GameMaster.GM.getSteamManager().getSteamLobby_Heathen() == null))
            {
                Debug.Log("[SteamEventCalls_OverlayManager] Coroutine_OnGameLobbyJoinRequested() - wait until server list manager and steam lobby manager has loaded: yield return null");
                yield return null;
            }

            Debug.Log("[SteamEventCalls_OverlayManager] Coroutine_OnGameLobbyJoinRequested() - enter server");
            // Joins by the lobby's 64-bit SteamID; success or failure then arrives through the
            // lobby enter events.
            GameMaster.GM.getSteamManager().getSteamLobby_Heathen().joinLobbyUsingSteamID(lobby.SteamId.m_SteamID); //network manager is also started deeper inside frameworks code
        }
        #endregion

        // Cleared as soon as the join request is issued, not when the join completes.
        SteamManager.SET_IS_IN_THE_PROGRESS_OF_JOINING_LOBBY_FROM_FRIEND_INVITE(false);
    }
}
