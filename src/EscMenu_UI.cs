/*
 * Drives the in-game Escape menu: a canvas group that fades in and out, a column of main buttons,
 * and four confirmation windows that replace those buttons while one is shown. Opening or closing
 * goes through setOpen_EscMenu, which passes input to or from the map maker UI or the local
 * player, closes any open window, may reopen the ship selector, and ends by refreshing the cursor
 * and chat raycasting. Button labels, and which buttons are hidden or disabled, depend on the
 * active scene name and the local player's team state, and setDisabledButtons is re-run after
 * every window change. The confirm handlers end the session through coroutines that close the
 * menu, set the loading-screen text, and then either disconnect and load a scene or send the room
 * back to the lobby.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Mirror;
using UnityEngine.SceneManagement;

public class EscMenu_UI : MonoBehaviour
{
    // #### MAIN ESC MENU ####

    [SerializeField] private Canvas canvas_main;
    /// <summary>
    /// The whole menu is shown and hidden through this group's alpha, blocksRaycasts and
    /// interactable, not by disabling the canvas.
    /// </summary>
    [SerializeField] private CanvasGroup canvas_main_canvasGroup;
    [SerializeField] private RectTransform screenCenterPos;
    /// <summary>
    /// Hidden together with the five main buttons while any confirmation window is shown, and shown
    /// again when one closes.
    /// </summary>
    [SerializeField] private Image image_buttons_background;
    [SerializeField] private RectTransform UI_buttton_backToGame;
    [SerializeField] private RectTransform UI_buttton_options;
    [SerializeField] private RectTransform UI_buttton_changeTeam;
    [SerializeField] private RectTransform UI_buttton_returnToLobby;
    [SerializeField] private RectTransform UI_buttton_disconnect;
    /// <summary>
    /// Backdrop behind whichever confirmation window is open; its visibility is always the opposite
    /// of the main buttons'.
    /// </summary>
    [SerializeField] private Image image_confirmationWindow_background;
    /// <summary>
    /// Each window is shown and hidden only through setShowConfirmationWindow, both in Awake and in
    /// the setOpen methods below.
    /// </summary>
    [SerializeField] private UI_ConfirmationWindow UI_confirmationWindow_changeTeam;
    [SerializeField] private UI_ConfirmationWindow UI_confirmationWindow_returnToLobby;
    [SerializeField] private UI_ConfirmationWindow UI_confirmationWindow_disconnect;
    /// <summary>
    /// Reached only from the map maker exit path, when the map has unsaved changes.
    /// </summary>
    [SerializeField] private UI_ConfirmationWindow UI_confirmationWindow_disconnect_MapMaker_saveMapChanges;

    // BUTTON TEXTS

    [SerializeField] private TMP_Text tmp_returnToLobby_main;
    [SerializeField] private TMP_Text tmp_returnToLobby_info;
    [SerializeField] private TMP_Text tmp_disconnect_main;
    [SerializeField] private TMP_Text tmp_disconnect_info;

    // CONFIRMATION WINDOW TEXTS

    [SerializeField] private TMP_Text tmp_confirmationWindow_returnToLobby_or_shipBuilder_question;
    [SerializeField] private TMP_Text tmp_confirmationWindow_returnToLobby_or_shipBuilder_confirm;
    [SerializeField] private TMP_Text tmp_confirmationWindow_returnToLobby_or_shipBuilder_confirm_info;
    [SerializeField] private TMP_Text tmp_confirmationWindow_returnToLobby_or_shipBuilder_decline;
    [SerializeField] private TMP_Text tmp_confirmationWindow_returnToLobby_or_shipBuilder_decline_info;

    [SerializeField] private Options_Main options_main;

    // RETURN TO LOBBY COUNTDOWN

    [SerializeField] private TMP_Text tmp_returnToLobby_countdown;
    /// <summary>
    /// Cleared when the return-to-lobby countdown starts and set again when it finishes.
    /// </summary>
    bool is_allowed_to_return_to_lobby = true;
    /// <summary>
    /// Seconds passed to the countdown coroutine; with 10 the label shows (10) down to (1), one
    /// real second each.
    /// </summary>
    int time_to_wait_before_allowing_return_to_lobby = 10;

    /// <summary>
    /// Holds the last value given to setOpen_EscMenu and is read through getIsEscMenu_open.
    /// </summary>
    private bool isEscMenu_open;

    /// <summary>
    /// Each of these four flags holds the last value its setOpen method received; three of them
    /// have getters.
    /// </summary>
    private bool isChangeTeam_ConfirmationWindow_open;
    private bool isReturnToLobby_ConfirmationWindow_open;
    private bool isDisconnect_ConfirmationWindow_open;
    private bool isDisconnect_MapMaker_saveMapChanges_ConfirmationWindow_open;

    public delegate void Event_DisconnectFromGame();
    /// <summary>
    /// Static, so handlers can subscribe without a reference to this instance; both exit coroutines
    /// raise it before the network is shut down.
    /// </summary>
    public static event Event_DisconnectFromGame OnEvent_DisconnectFromGame;

    private void Awake()
    {
        canvas_main.sortingOrder = FinalSettings.Canvas_Sorting_Order_EscMenu_UI;

        // The countdown label stays hidden until the host's countdown starts.
        tmp_returnToLobby_countdown.enabled = false;

        // All four windows start hidden; Start then runs the closing path, which hides them again
        // and restores the main buttons.
        UI_confirmationWindow_changeTeam.setShowConfirmationWindow(false);
        UI_confirmationWindow_returnToLobby.setShowConfirmationWindow(false);
        UI_confirmationWindow_disconnect.setShowConfirmationWindow(false);
        UI_confirmationWindow_disconnect_MapMaker_saveMapChanges.setShowConfirmationWindow(false);
    }

    void Start()
    {
        // Closing here also runs the closing branch's ship selector check and the cursor and chat
        // refresh, so those apply as soon as the scene starts.
        setOpen_EscMenu(false);
        setDisabledButtons();
        setTexts();
    }

    void setTexts()
    {
        // Matched by exact scene name; in any other scene every Localize component keeps the term
        // it already has.
        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_multiplayerInGame)
        {
            // Each text carries an I2 Localize component; SetTerm swaps its term key, and the
            // string shown comes from that term.
            tmp_returnToLobby_main.GetComponent<I2.Loc.Localize>().SetTerm(StringSettings.INGAME_ESC_MENU_RETURN_TO_LOBBY);
            tmp_returnToLobby_info.GetComponent<I2.Loc.Localize>().SetTerm(StringSettings.INGAME_ESC_MENU_RETURN_TO_LOBBY_INFO);
            tmp_confirmationWindow_returnToLobby_or_shipBuilder_question.GetComponent<I2.Loc.Localize>().SetTerm(StringSettings.INGAME_ESC_MENU_RETURN_TO_LOBBY_CONFIRMATION_WINDOW_MAIN_TEXT);
            tmp_confirmationWindow_returnToLobby_or_shipBuilder_confirm.GetComponent<I2.Loc.Localize>().SetTerm(StringSettings.INGAME_ESC_MENU_RETURN_TO_LOBBY_CONFIRMATION_WINDOW_CONFIRM);
            tmp_confirmationWindow_returnToLobby_or_shipBuilder_confirm_info.GetComponent<I2.Loc.Localize>().SetTerm(StringSettings.INGAME_ESC_MENU_RETURN_TO_LOBBY_CONFIRMATION_WINDOW_CONFIRM_INFO);
            tmp_confirmationWindow_returnToLobby_or_shipBuilder_decline.GetComponent<I2.Loc.Localize>().SetTerm(StringSettings.INGAME_ESC_MENU_RETURN_TO_LOBBY_CONFIRMATION_WINDOW_DECLINE);
            tmp_confirmationWindow_returnToLobby_or_shipBuilder_decline_info.GetComponent<I2.Loc.Localize>().SetTerm(StringSettings.INGAME_ESC_MENU_RETURN_TO_LOBBY_CONFIRMATION_WINDOW_DECLINE_INFO);
            tmp_disconnect_main.GetComponent<I2.Loc.Localize>().SetTerm(StringSettings.INGAME_ESC_MENU_BUTTON_DISCONNECT);
            tmp_disconnect_info.GetComponent<I2.Loc.Localize>().SetTerm(StringSettings.INGAME_ESC_MENU_BUTTON_DISCONNECT_INFO);
        }
        else if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_testShipScene)
        {
            // In the test ship scene the lobby button leads back to the ship builder, and
            // disconnect leads to the main menu.
            tmp_returnToLobby_main.GetComponent<I2.Loc.Localize>().SetTerm(StringSettings.INGAME_ESC_MENU_RETURN_TO_SHIP_BUILDER);
            tmp_returnToLobby_info.GetComponent<I2.Loc.Localize>().SetTerm(StringSettings.INGAME_ESC_MENU_RETURN_TO_SHIP_BUILDER_INFO);
            tmp_confirmationWindow_returnToLobby_or_shipBuilder_question.GetComponent<I2.Loc.Localize>().SetTerm(StringSettings.INGAME_ESC_MENU_RETURN_TO_SHIP_BUILDER_CONFIRMATION_WINDOW_MAIN_TEXT);
            tmp_confirmationWindow_returnToLobby_or_shipBuilder_confirm.GetComponent<I2.Loc.Localize>().SetTerm(StringSettings.INGAME_ESC_MENU_RETURN_TO_SHIP_BUILDER_CONFIRMATION_WINDOW_CONFIRM);
            tmp_confirmationWindow_returnToLobby_or_shipBuilder_confirm_info.GetComponent<I2.Loc.Localize>().SetTerm(StringSettings.INGAME_ESC_MENU_RETURN_TO_SHIP_BUILDER_CONFIRMATION_WINDOW_CONFIRM_INFO);
            tmp_confirmationWindow_returnToLobby_or_shipBuilder_decline.GetComponent<I2.Loc.Localize>().SetTerm(StringSettings.INGAME_ESC_MENU_RETURN_TO_SHIP_BUILDER_CONFIRMATION_WINDOW_DECLINE);
            tmp_confirmationWindow_returnToLobby_or_shipBuilder_decline_info.GetComponent<I2.Loc.Localize>().SetTerm(StringSettings.INGAME_ESC_MENU_RETURN_TO_SHIP_BUILDER_CONFIRMATION_WINDOW_DECLINE_INFO);
            tmp_disconnect_main.GetComponent<I2.Loc.Localize>().SetTerm(StringSettings.INGAME_ESC_MENU_BUTTON_EXIT_TO_MAIN_MENU);
            tmp_disconnect_info.GetComponent<I2.Loc.Localize>().SetTerm(StringSettings.INGAME_ESC_MENU_BUTTON_EXIT_TO_MAIN_MENU_INFO);
        }
        else if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_mapMakerScene)
        {
            // Only the disconnect pair changes here, because setDisabledButtons hides the lobby
            // and team buttons in this scene.
            tmp_disconnect_main.GetComponent<I2.Loc.Localize>().SetTerm(StringSettings.INGAME_ESC_MENU_BUTTON_EXIT_TO_MAIN_MENU);
            tmp_disconnect_info.GetComponent<I2.Loc.Localize>().SetTerm(StringSettings.INGAME_ESC_MENU_BUTTON_EXIT_TO_MAIN_MENU_INFO);
        }
    }

    public void setDisabledButtons()
    {
        // In the map maker the two buttons are hidden with SetActive rather than marked disabled,
        // so the confirmation-window closers, which reactivate every button, must call this method
        // again afterwards.
        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_mapMakerScene) // MAPMAKERSCENE
        {
            UI_buttton_changeTeam.transform.gameObject.SetActive(false);
            UI_buttton_returnToLobby.transform.gameObject.SetActive(false);
        }
        else // MULTIPLAYERSCENE & TESTSHIPSCENE
        {
            // A client without a running server gets the lobby button disabled; nothing here
            // enables it again, so on the host its state is left to the countdown coroutine.
            if (!NetworkServer.active)
            {
                UI_buttton_returnToLobby.transform.GetComponent<UI_Button_ChangeColorOnPointerEnter>().setDisableButton(true);
            }

            // The conditions are checked left to right, so the null checks guard the later calls;
            // a player with teamNumber_noTeamSelected, or one already leaving a team, gets a
            // disabled button.
            if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer() == null
            || GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer() == null
            || GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getSyncVar_isPlayerLeavingTeam()
            || GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getTeamNumber() == FinalSettings.teamNumber_noTeamSelected
            || SceneManager.GetActiveScene().name == FinalSettings.sceneName_testShipScene)
            {
                UI_buttton_changeTeam.transform.GetComponent<UI_Button_ChangeColorOnPointerEnter>().setDisableButton(true);
            }
            else
            {
                // Enabled again when no condition holds, so a player who picks a team gets the
                // button back the next time this runs.
                UI_buttton_changeTeam.transform.GetComponent<UI_Button_ChangeColorOnPointerEnter>().setDisableButton(false);
            }
        }
    }

    public void setOpen_EscMenu(bool setEscMenuOpen)
    {
        isEscMenu_open = setEscMenuOpen;

        if (isEscMenu_open)
        {
            // Full alpha plus raycast blocking and interactable make the menu visible and
            // clickable; the closing branch reverses all three.
            canvas_main_canvasGroup.alpha = 1;
            canvas_main_canvasGroup.blocksRaycasts = true;
            canvas_main_canvasGroup.interactable = true;

            if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_mapMakerScene)
            {
                // In the map maker, selection is cleared and the editor's own canvas group stops
                // taking input while the menu covers it; the closing branch turns that input back
                // on.
                GameMaster.GM.getMapMakerManager().deSelectAllMapObjects();
                GameMaster.GM.getMapMakerManager().getMapMakerUIManager().getCanvasGroup().interactable = false;
                GameMaster.GM.getMapMakerManager().getMapMakerUIManager().getCanvasGroup().blocksRaycasts = false;
            } else
            {
                if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer() != null)
                {
                    // In the other scenes the local player's in-game controls are released; this
                    // is skipped when no local player exists yet.
                    GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().controls_InGame.releaseAllPlayerInput();
                }
            }

            // Run on each opening because team state may have changed while the menu was closed.
            setDisabledButtons();
        }
        else
        {
            // Every confirmation window is closed so the menu reopens on its main buttons; each
            // closer also re-runs setDisabledButtons.
            setOpen_ChangeTeam_ConfirmationWindow(false);
            setOpen_ReturnToLobby_ConfirmationWindow(false);
            setOpen_Disconnect_ConfirmationWindow(false);
            setOpen_Disconnect_MapMaker_saveMapChanges_ConfirmationWindow(false);

            canvas_main_canvasGroup.alpha = 0;
            canvas_main_canvasGroup.blocksRaycasts = false;
            canvas_main_canvasGroup.interactable = false;

            if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_mapMakerScene)
            {
                GameMaster.GM.getMapMakerManager().getMapMakerUIManager().getCanvasGroup().interactable = true;
                GameMaster.GM.getMapMakerManager().getMapMakerUIManager().getCanvasGroup().blocksRaycasts = true;
            } else
            {
                // Reopens the ship selector only when the local player is on a real team and still
                // needs a ship: none selected since choosing the team, forced to reselect after
                // ship storage removal with no active ship, or set to respawn instantly with no
                // active ship and no server-confirmed selection pending. The call toggles the
                // selector rather than opening it, so this condition alone decides when it fires.
                if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer() != null
                    && GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer() != null
                    && FinalSettings.get_is_teamNumber_a_real_team(GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getTeamNumber())
                    && (!GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getSyncVar_hasPlayerSelectedShipAfterSelectingTeam()
                        || (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getSyncVar_isPlayerForcedToSelectNewShipAfterShipStorageRemoval()
                            && GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip() == null)
                        || (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().Get_syncVar_ENUM_ShipSelecter_Select_What_To_Do_When_Respawning() == pelverio.ENUM_ShipSelecter_Select_What_To_Do_When_Respawning.Respawn_Instantly && GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip() == null && !GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().Get_has_Server_Confirmed_New_Ship_Selection_Waiting_To_Respawn_LocalOnly())
                    )
                    )
                {
                    // IF SHOULD OPEN SHIPSELECTOR
                    GameMaster.GM.getGameManager().inGameUIManager.getShipSelector().toggleShipSelectorMenu();
                }
            }
        }

        // Only the multiplayer scene refreshes the team selector; the map maker has none, and the
        // test ship scene fails the scene check below.
        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_mapMakerScene)
        {
            // DONT SHOW TEAMSELECTOR
        }
        else
        {
            // OPEN TEAM SELECTOR
            if (GameMaster.GM.getGameManager().inGameUIManager != null
            && GameMaster.GM.getGameManager().inGameUIManager.getTeamSelector() != null
            && SceneManager.GetActiveScene().name == FinalSettings.sceneName_multiplayerInGame)
            {
                // Passes the selector its own current open flag, so its state stays the same but
                // its setter runs again after the menu toggles.
                GameMaster.GM.getGameManager().inGameUIManager.getTeamSelector().setOpenTeamSelector(GameMaster.GM.getGameManager().inGameUIManager.getTeamSelector().getIsTeamSelectorOpen());
            }
        }

        // Runs on both opening and closing, after every panel has been switched.
        doWhenEscMenu_Opens_Or_Closes();
    }

    public void doWhenEscMenu_Opens_Or_Closes()
    {
        // Null-guarded, so it does nothing when GameMaster, the network master or the chat manager
        // is missing.
        if (GameMaster.GM != null) GameMaster.GM.checkIfCursorShouldShowOrHide();
        
        if (GameMaster.GM != null
            && GameMaster.GM.getNetworkMaster() != null
            && GameMaster.GM.getNetworkMaster().getTextChatManager() != null)
        {
            GameMaster.GM.getNetworkMaster().getTextChatManager().checkEnableCanvasRaycasting();
        }
    }

    // #### ChangeTeam_ConfirmationWindow ####

    public void setOpen_ChangeTeam_ConfirmationWindow(bool isChangeTeam_ConfirmationWindow_open)
    {
        // Opening hides the six main elements and shows the shared backdrop; closing does the
        // reverse whichever window was open, so the last of the four setters to run decides
        // whether the main buttons are visible.
        this.isChangeTeam_ConfirmationWindow_open = isChangeTeam_ConfirmationWindow_open;

        if (isChangeTeam_ConfirmationWindow_open)
        {
            image_buttons_background.gameObject.SetActive(false);
            UI_buttton_backToGame.gameObject.SetActive(false);
            UI_buttton_options.gameObject.SetActive(false);
            UI_buttton_changeTeam.gameObject.SetActive(false);
            UI_buttton_returnToLobby.gameObject.SetActive(false);
            UI_buttton_disconnect.gameObject.SetActive(false);
            image_confirmationWindow_background.gameObject.SetActive(true);
        }
        else
        {
            image_buttons_background.gameObject.SetActive(true);
            UI_buttton_backToGame.gameObject.SetActive(true);
            UI_buttton_options.gameObject.SetActive(true);
            UI_buttton_changeTeam.gameObject.SetActive(true);
            UI_buttton_returnToLobby.gameObject.SetActive(true);
            UI_buttton_disconnect.gameObject.SetActive(true);
            image_confirmationWindow_background.gameObject.SetActive(false);
        }

        UI_confirmationWindow_changeTeam.setShowConfirmationWindow(isChangeTeam_ConfirmationWindow_open);

        // Needed after closing because the branch above reactivates every button, including the
        // ones the map maker must keep hidden.
        setDisabledButtons();
    }

    // #### ConfirmationWindow_returnToLobby_or_shipBuilder ####

    public void setOpen_ReturnToLobby_ConfirmationWindow(bool isReturnToLobby_ConfirmationWindow_open)
    {
        // Same layout switch as the team window, for the shared lobby or ship builder window.
        this.isReturnToLobby_ConfirmationWindow_open = isReturnToLobby_ConfirmationWindow_open;

        if (isReturnToLobby_ConfirmationWindow_open)
        {
            image_buttons_background.gameObject.SetActive(false);
            UI_buttton_backToGame.gameObject.SetActive(false);
            UI_buttton_options.gameObject.SetActive(false);
            UI_buttton_changeTeam.gameObject.SetActive(false);
            UI_buttton_returnToLobby.gameObject.SetActive(false);
            UI_buttton_disconnect.gameObject.SetActive(false);
            image_confirmationWindow_background.gameObject.SetActive(true);
        }
        else
        {
            image_buttons_background.gameObject.SetActive(true);
            UI_buttton_backToGame.gameObject.SetActive(true);
            UI_buttton_options.gameObject.SetActive(true);
            UI_buttton_changeTeam.gameObject.SetActive(true);
            UI_buttton_returnToLobby.gameObject.SetActive(true);
            UI_buttton_disconnect.gameObject.SetActive(true);
            image_confirmationWindow_background.gameObject.SetActive(false);
        }

        UI_confirmationWindow_returnToLobby.setShowConfirmationWindow(isReturnToLobby_ConfirmationWindow_open);

        setDisabledButtons();
    }

    // #### Disconnect_ConfirmationWindow ####

    public void setOpen_Disconnect_ConfirmationWindow(bool isDisconnect_ConfirmationWindow_open)
    {
        // Same layout switch again; in the map maker this window can lead on to the save-changes
        // window.
        this.isDisconnect_ConfirmationWindow_open = isDisconnect_ConfirmationWindow_open;

        if (isDisconnect_ConfirmationWindow_open)
        {
            image_buttons_background.gameObject.SetActive(false);
            UI_buttton_backToGame.gameObject.SetActive(false);
            UI_buttton_options.gameObject.SetActive(false);
            UI_buttton_changeTeam.gameObject.SetActive(false);
            UI_buttton_returnToLobby.gameObject.SetActive(false);
            UI_buttton_disconnect.gameObject.SetActive(false);
            image_confirmationWindow_background.gameObject.SetActive(true);
        }
        else
        {
            image_buttons_background.gameObject.SetActive(true);
            UI_buttton_backToGame.gameObject.SetActive(true);
            UI_buttton_options.gameObject.SetActive(true);
            UI_buttton_changeTeam.gameObject.SetActive(true);
            UI_buttton_returnToLobby.gameObject.SetActive(true);
            UI_buttton_disconnect.gameObject.SetActive(true);
            image_confirmationWindow_background.gameObject.SetActive(false);
        }

        UI_confirmationWindow_disconnect.setShowConfirmationWindow(isDisconnect_ConfirmationWindow_open);

        setDisabledButtons();
    }

    // #### MapMaker_saveMapChanges_ConfirmationWindow ####

    public void setOpen_Disconnect_MapMaker_saveMapChanges_ConfirmationWindow(bool isOpen)
    {
        isDisconnect_MapMaker_saveMapChanges_ConfirmationWindow_open = isOpen;

        if (isDisconnect_MapMaker_saveMapChanges_ConfirmationWindow_open)
        {
            // The plain disconnect window is closed first; its closing branch shows the main
            // buttons, and the lines below hide them again.
            setOpen_Disconnect_ConfirmationWindow(false);
            image_buttons_background.gameObject.SetActive(false);
            UI_buttton_backToGame.gameObject.SetActive(false);
            UI_buttton_options.gameObject.SetActive(false);
            UI_buttton_changeTeam.gameObject.SetActive(false);
            UI_buttton_returnToLobby.gameObject.SetActive(false);
            UI_buttton_disconnect.gameObject.SetActive(false);
            image_confirmationWindow_background.gameObject.SetActive(true);
        } else
        {
            image_buttons_background.gameObject.SetActive(true);
            UI_buttton_backToGame.gameObject.SetActive(true);
            UI_buttton_options.gameObject.SetActive(true);
            UI_buttton_changeTeam.gameObject.SetActive(true);
            UI_buttton_returnToLobby.gameObject.SetActive(true);
            UI_buttton_disconnect.gameObject.SetActive(true);
            image_confirmationWindow_background.gameObject.SetActive(false);
        }

        UI_confirmationWindow_disconnect_MapMaker_saveMapChanges.setShowConfirmationWindow(isOpen);

        setDisabledButtons();
    }

    /// <summary>
    /// Started on the host once the game scene has loaded; it holds the lobby button disabled for
    /// the given number of seconds.
    /// </summary>
    IEnumerator Coroutine_is_allowed_to_return_to_lobby_countdown(int time_to_wait_before_allowing_return_to_lobby)
    {
        is_allowed_to_return_to_lobby = false;
        tmp_returnToLobby_countdown.enabled = true;
        UI_buttton_returnToLobby.transform.GetComponent<UI_Button_ChangeColorOnPointerEnter>().setDisableButton(true);
        // With 10 the label reads (10), (9) and so on down to (1); the loop ends after the tenth
        // one-second wait, so the button stays disabled for about ten seconds.
        for (int i = 0; i < time_to_wait_before_allowing_return_to_lobby; i++)
        {
            tmp_returnToLobby_countdown.text = "(" + (time_to_wait_before_allowing_return_to_lobby - i).ToString() + ")";
            // A realtime wait, so the countdown keeps running when Time.timeScale changes.
            yield return new WaitForSecondsRealtime(1);
        }

        // Enabling the button again here is the only way its countdown disable is lifted on the
        // host, because setDisabledButtons never enables it.
        is_allowed_to_return_to_lobby = true;
        tmp_returnToLobby_countdown.enabled = false;
        UI_buttton_returnToLobby.transform.GetComponent<UI_Button_ChangeColorOnPointerEnter>().setDisableButton(false);
    }

    #region Network Script

    /// <summary>
    /// Mirror's Server attribute stops the call on a non-server, and the explicit check below also
    /// returns when no server is active.
    /// </summary>
    [Server]
    public void Set_host_finished_loading_game_scene()
    {
        if (!NetworkServer.active) return;

        #region Enable ReturnToLobbyTimer

        // The countdown starts only when the Steam lobby holds more than one player; with one
        // player the button is left as it was.
        if (GameMaster.GM.getSteamManager().getSteamLobby_Heathen().getNumberOfPlayersInLobby() > 1)
        {
            StartCoroutine(Coroutine_is_allowed_to_return_to_lobby_countdown(time_to_wait_before_allowing_return_to_lobby));
        }

        #endregion
    }

    #endregion

    #region Buttons

    // #### MAIN ESC MENU ####

    public void OnClick_CloseEscMenu()
    {
        setOpen_EscMenu(false);
    }

    public void OnClick_Options()
    {
        // The options panel opens on top; the Esc menu's own flags are not changed.
        options_main.setOpenOptions(true);
    }

    public void OnClick_ChangeTeam()
    {
        if (UI_buttton_changeTeam.transform.GetComponent<UI_Button_ChangeColorOnPointerEnter>().getIsDisableButton())
        {
            return; // IF THE BUTTON HAVE BEEN DISABBLED, DONT PRESS IT
        }

        setOpen_ChangeTeam_ConfirmationWindow(true);
    }
    public void OnClick_ReturnToLobby()
    {
        // The mark comes either from setDisabledButtons on a client or from the host countdown.
        if (UI_buttton_returnToLobby.transform.GetComponent<UI_Button_ChangeColorOnPointerEnter>().getIsDisableButton())
        {
            return; // IF THE BUTTON HAVE BEEN DISABBLED, DONT PRESS IT
        }

        setOpen_ReturnToLobby_ConfirmationWindow(true);
    }
    public void OnClick_Disconnect()
    {
        if (UI_buttton_disconnect.transform.GetComponent<UI_Button_ChangeColorOnPointerEnter>().getIsDisableButton())
        {
            return; // IF THE BUTTON HAVE BEEN DISABBLED, DONT PRESS IT
        }

        setOpen_Disconnect_ConfirmationWindow(true);
    }

    // #### ChangeTeam_ConfirmationWindow ####

    public void OnClick_ChangeTeam_ConfirmationWindow_Confirm()
    {
        // The leaving flag is set locally before the command, so the window closers run by
        // setOpen_EscMenu below already see it and setDisabledButtons disables the team button at
        // once.
        GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().setSyncVar_isPlayerLeavingTeam(true);

        GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().network_commands.Cmd_leaveTeam_and_open_teamSelecter();

        setOpen_EscMenu(false);
    }
    public void OnClick_ChangeTeam_ConfirmationWindow_Decline()
    {
        setOpen_ChangeTeam_ConfirmationWindow(false);
    }

    // #### ConfirmationWindow_returnToLobby_or_shipBuilder ####

    public void OnClick_ReturnToLobby_ConfirmationWindow_Confirm()
    {
        // The same window serves both scenes; in any other scene confirm does nothing.
        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_multiplayerInGame)
        {
            StartCoroutine(Coroutine_Disconnect_and_Return_to_Multiplayer_Lobby());
        }
        else if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_testShipScene)
        {
            StartCoroutine(Coroutine_Disconnect_and_ReturnToShipBuilder());
        }
    }

    private IEnumerator Coroutine_Disconnect_and_Return_to_Multiplayer_Lobby()
    {
        // The RPC goes out before the menu closes and the loading text is blanked; returnToRoom
        // runs after the half-second pause, which uses scaled time.
        GameMaster.GM.getNetworkMaster().getInGameNetworkManager().getNetworkRpcCaller().Rpc_Host_Clicked_to_Return_Everyone_to_Multiplayer_Lobby();
        setOpen_EscMenu(false);
        GameMaster.GM.getLoadingScreenUI().setLoadingInfo(LoadingScreen_LoadingInfo.LoadingInfo_NoText, LoadingScreen_LoadingInfo.LoadingInfo_NoText);
        yield return new WaitForSeconds(0.5f);

        // DONT RESTART THE SERVER - RETURN TO ROOM
        GameMaster.GM.getNetworkMaster().getNetworkRoomManagerExt().returnToRoom();
    }

    private IEnumerator Coroutine_Disconnect_and_ReturnToShipBuilder()
    {
        // As in the main-menu path, the event is only raised when it has subscribers.
        if (OnEvent_DisconnectFromGame != null)
        {
            OnEvent_DisconnectFromGame();
        }
        setOpen_EscMenu(false);
        GameMaster.GM.getLoadingScreenUI().setLoadingInfo(LoadingScreen_LoadingInfo.LoadingInfo_LoadingShipBuilderScene, LoadingScreen_LoadingInfo.LoadingInfo_NoText);

        // Static, so the value survives the scene load below.
        ShipBuilderManager.STATIC_IS_RETURNING_FROM_TEST_SHIP_SCENE = true;

        // One frame passes between setting the loading info and shutting down the network and
        // loading the scene.
        yield return null;
        GameMaster.GM.getNetworkMaster().disconnectServerAndClient_and_destroyNetworkRoomManagerExt();
        SceneManager.LoadScene(FinalSettings.sceneName_shipBuilder);
    }

    public void OnClick_ReturnToLobby_ConfirmationWindow_Decline()
    {
        setOpen_ReturnToLobby_ConfirmationWindow(false);
    }

    // #### DISCONNECT ####
    public void OnClick_Disconnect_ConfirmationWindow_Confirm()
    {
        // In the map maker, unsaved changes lead to the save-changes window instead of leaving;
        // every other case exits to the main menu.
        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_mapMakerScene)
        {
            if (GameMaster.GM.getMapMakerManager().getIsMapGotUnsavedChanges())
            {
                // SHOW CHANGE CONFIRMATION WINDOW
                setOpen_Disconnect_MapMaker_saveMapChanges_ConfirmationWindow(true);
            }
            else
            {
                StartCoroutine(Coroutine_Disconnect_and_ReturnToMainMenu());
            }
        } else
        {
            StartCoroutine(Coroutine_Disconnect_and_ReturnToMainMenu());
        }
    }

    private IEnumerator Coroutine_Disconnect_and_ReturnToMainMenu()
    {
        // Subscribers are notified before the menu closes and before the network is torn down.
        if(OnEvent_DisconnectFromGame != null)
        {
            OnEvent_DisconnectFromGame();
        }

        setOpen_EscMenu(false);
        GameMaster.GM.getLoadingScreenUI().setLoadingInfo(LoadingScreen_LoadingInfo.LoadingInfo_MainMenu, LoadingScreen_LoadingInfo.LoadingInfo_NoText);
        yield return null;
        // The network is shut down before the scene load that follows.
        GameMaster.GM.getNetworkMaster().disconnectServerAndClient_and_destroyNetworkRoomManagerExt();
        SceneManager.LoadScene(FinalSettings.sceneName_mainMenu);
    }
    public void OnClick_Disconnect_ConfirmationWindow_Decline()
    {
        setOpen_Disconnect_ConfirmationWindow(false);
    }

    // #### DISCONNECT SAVE CHANGES ####
    public void OnClick_Disconnect_MapMaker_saveMapChanges_ConfirmationWindow_Confirm()
    {
        // The menu closes first, and the exit-after-saving flag is set before saveMapAsNew runs,
        // so it is already set when saving starts; the save uses the currently selected map name.
        setOpen_EscMenu(false);
        GameMaster.GM.getMapMakerManager().setIsExitMapMakerScene_after_saving(true);
        GameMaster.GM.getMapMakerManager().saveMapAsNew(GameMaster.GM.getMapMakerManager().getCurrentSelected_mapName(), null, false);
    }
    public void OnClick_Disconnect_MapMaker_saveMapChanges_ConfirmationWindow_Decline()
    {
        // Declining to save leaves by the same main-menu path as a map with no changes, without
        // saving.
        StartCoroutine(Coroutine_Disconnect_and_ReturnToMainMenu());
    }

    #endregion

    #region Getters

    public bool getIsEscMenu_open()
    {
        return isEscMenu_open;
    }

    public bool getIsChangeTeam_ConfirmationWindow_open()
    {
        return isChangeTeam_ConfirmationWindow_open;
    }

    public bool getIsDisconnect_ConfirmationWindow_open()
    {
        return isDisconnect_ConfirmationWindow_open;
    }

    public bool getIsReturnToLobby_ConfirmationWindow_open()
    {
        return isReturnToLobby_ConfirmationWindow_open;
    }

    public Options_Main getOptions_Main()
    {
        return options_main;
    }

    #endregion
}
