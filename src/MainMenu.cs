/*
 * Drives the main menu scene. Awake registers the menu with GameMaster, waiting until
 * GameMaster.GM exists if necessary, and tidies state left from a game. Start rebuilds per-scene
 * input and ship data, tears down any lobby and text chat, and sets playtest or demo markers. In a
 * normal run it shows the buttons and may open patch notes; in batch mode it goes straight to
 * OnClick_Play. The OnClick methods are button handlers that load scenes, open panels or open
 * external pages. Social links are throttled by a short disable coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using pelverio;

public class MainMenu : MonoBehaviour {

    // ░░░░░░░░░░░░ VARIABLES ░░░░░░░░░░░░


    [SerializeField]
    private CanvasGroup canvasGroup_mainButtons = null;
    [SerializeField]
    private CanvasGroup canvasGroup_patchnotes = null;
    [SerializeField]
    private OpenClose_TransformAndFadeUI patchNotes_OpenClose_TransformAndFadeUI = null;

    [SerializeField]
    private UI_Button_ChangeColorOnPointerEnter button_Discord = null;
    [SerializeField]
    private UI_Button_ChangeColorOnPointerEnter button_Reddit = null;
    [SerializeField]
    private UI_Button_ChangeColorOnPointerEnter button_Twitter = null;
    [SerializeField]
    private UI_Button_ChangeColorOnPointerEnter button_Facebook = null;

    [SerializeField]
    private Options_Main options_Main = null;
    
    [SerializeField]
    private CreditsUI creditsUI = null;
    [SerializeField]
    private LanguageSelection languageSelection = null;

    [SerializeField]
    private MapStorageManager mapStorageManager = null;

    [SerializeField]
    private GameObject obj_Playtest_text = null;
    [SerializeField]
    private GameObject obj_Demo_text = null;

    [SerializeField]
    private GameObject obj_Wishlist_on_Steam_button = null;
    [SerializeField]
    private GameObject obj_Demp_App_Notice = null;

    /// <summary>
    /// Stored on each call to setShowMainMenuButtons but never read in this class.
    /// </summary>
    private bool isShowMainMenuButtons = false;




    // ░░░░░░░░░░░░ START & AWAKE ░░░░░░░░░░░░
    private void Awake()
    {
        Debug.Log("[MainMenu] Awake() START");

        // set self
        StartCoroutine(Coroutine_Set_self_to_GameMaster());

        // Everything in Awake except the registration coroutine is skipped when GameMaster.GM is
        // missing. Start, by contrast, uses GameMaster.GM without a null check in several places,
        // so it relies on GM existing by then.
        if (GameMaster.GM != null)
        {
            GameMaster.GM.checkIfCursorShouldShowOrHide();
            GameMaster.GM.Do_when_exiting_a_game();
            if (GameMaster.GM.getScreenMessagesUIManager() != null)
            {
                GameMaster.GM.getScreenMessagesUIManager().destroyAllScreenMessages();

            }
        }

        Debug.Log("[MainMenu] Awake() END");
    }

    private IEnumerator Coroutine_Set_self_to_GameMaster() {

        // Polls once per frame until GameMaster.GM appears. If it never does, the coroutine keeps
        // running until this object is disabled or destroyed.
        while (GameMaster.GM == null) {
            yield return null;
        }

        GameMaster.GM.setMainMenuManager(this);
        
    }

    private void Start()
    {
        Debug.Log("[MainMenu] Start() START");

        // Input action maps are refreshed on every main menu load.
        Player_Input_Manager.player_Input_Manager.Set_Update_Action_Maps_On_Scene_Change();

        // The multiplayer ship storage is rebuilt from the current combat selection. OnClick_Play
        // later checks its count in the demo build.
        ShipsSelectedForCombatManager.Create_ShipStorageMultiplayer_from_ships_selected_for_combat(false);

        if (GameMaster.GM != null)
            GameMaster.GM.checkIfCursorShouldShowOrHide();



        // The flag is static, so it would persist across scene loads. Resetting it here stops a
        // no-cooldown setting from leaking out of the test ship scene.
        GameSettingsManager.static_isNoWeaponCooldowns_inTestShipScene = false;
        
        // if main scene (non batch)
        if (!GameMaster.isRunningInBatchMode)
        {

            // set steam display
            GameMaster.GM.setSteamDisplay(FinalSettings.steamDiscplayStatus_AtMainMenu);

            // Buttons and the patch notes check only apply to interactive runs. A batch run calls
            // OnClick_Play instead, which loads the server list scene straight away.
            setShowMainMenuButtons(true);

            // check if the player has seen the patchnotes of the new update
            showPatchnotesIfNewUpdate();
        }
        // if running batch (dedicated server)
        else {

            // start map
            OnClick_Play();
        }

        // destroy lobby if has one
        if (GameMaster.GM.getNetworkMaster() != null)
        {
            // Only checked when a network master exists. The joined lobby is left before its game
            // object is destroyed.
            if (GameMaster.GM.getSteamManager().getSteamLobby_Heathen() != null)
            {
                GameMaster.GM.getSteamManager().getSteamLobby_Heathen().leaveJoinedLobby(Enum_LeavingLobbyReason.LeavingLobbyReason_MainMenuSceneStart);
                GameObject.Destroy(GameMaster.GM.getSteamManager().getSteamLobby_Heathen().gameObject);
            }
        }

        // destroy textchat manager
        if (GameMaster.GM.getNetworkMaster() != null)
        {
            // Text chat is torn down through the network master whenever one exists.
            GameMaster.GM.getNetworkMaster().destroyTextChatManager();
        }

        check_if_build_is_PLAYTEST_OR_DEMO_APP();

        // The loading screen is hidden last, after teardown and the build markers are applied.
        GameMaster.GM.getLoadingScreenUI().setShowLoadingScreen(false);

        Debug.Log("[MainMenu] Start() END");
    }

    private void check_if_build_is_PLAYTEST_OR_DEMO_APP()
    {



        // All four markers are hidden first, so a build that is neither playtest nor demo shows
        // none of them. Playtest is tested before demo, so it wins if both report true.
        obj_Playtest_text.SetActive(false);
        obj_Demo_text.SetActive(false);
        obj_Wishlist_on_Steam_button.SetActive(false);
        obj_Demp_App_Notice.SetActive(false);
        

        if (Static_SteamMethods.IsPlaytest()) {

            obj_Playtest_text.SetActive(true);
            obj_Wishlist_on_Steam_button.SetActive(true);
        }
        else if (Static_SteamMethods.IsDemo()) { 
            
            Static_SteamMethods.IsDemo();

            obj_Demo_text.SetActive(true);
            obj_Wishlist_on_Steam_button.SetActive(true);
            obj_Demp_App_Notice.SetActive(true);
        }
    }

    /// <summary>
    /// Patch notes open once per version, and only after the player has chosen a language. If no
    /// language is set, it returns before saving anything, so the notes still open on a later
    /// start. Example: stored 0 and current 42 opens the notes and stores 42, so the next start
    /// with 42 skips them.
    /// </summary>
    public void showPatchnotesIfNewUpdate() {

        // check that the player has selected a language first ; patchnotes could otherwise show weirdly
        int lastReadPatchnoteVersion = PlayerPrefs.GetInt(FinalSettings.PlayerPrefKey_lastReadPatchnoteVersion, 0);

        // if the player have not set their language yet do not open the changenotes
        int hasSetLanguage = PlayerPrefs.GetInt(FinalSettings.PlayerPrefKey_localization_hasSetLanguageOnFirstGameStart, 0);
        if (hasSetLanguage == 0) return;

        if (lastReadPatchnoteVersion != GameMaster.gameVersionNumber)
        {
            OnClick_Patchnotes();
            PlayerPrefs.SetInt(FinalSettings.PlayerPrefKey_lastReadPatchnoteVersion, GameMaster.gameVersionNumber);
        }

    }

    // ░░░░░░░░░░░░ OTHER ░░░░░░░░░░░░
    public void setShowMainMenuButtons(bool isShowMainMenuButtons) {

        // Alpha, raycast blocking and interactivity change together, so hidden buttons also stop
        // taking clicks.
        this.isShowMainMenuButtons = isShowMainMenuButtons;

        if (isShowMainMenuButtons)
        {

            canvasGroup_mainButtons.alpha = 1;
            canvasGroup_mainButtons.blocksRaycasts = true;
            canvasGroup_mainButtons.interactable = true;
        }
        else {

            canvasGroup_mainButtons.alpha = 0;
            canvasGroup_mainButtons.blocksRaycasts = false;
            canvasGroup_mainButtons.interactable = false;
        }
    }

    // ░░░░░░░░░░░░ MENU BUTTONS ░░░░░░░░░░░░

    public void OnClick_TestScene() {
        
    }

    public void OnClick_Play()
    {
        // Only the demo build runs these pre-checks. An empty combat ship list shows a message and
        // returns before the map check. No maps anywhere shows a different message and returns.
        // Either way the scene does not load.
        if (Static_SteamMethods.IsDemo())
        {

            // show error message if have no ships on the team selected
            if (ShipsSelectedForCombatManager.STATIC_LOCAL_SHIPSTORAGE_MULTIPLAYER.getShipList().Count == 0)
            {

                GameMaster.GM.getScreenMessagesUIManager().addSreenMessage(ScreenMessageType.LobbyList_UnableToHostGame_Reason_No_Playable_Spacecrafts_Selected_For_Combat, null);
                return;
            }

            // if no maps at all, do not root to server list
            if (MapStorageManager.STATIC_DOES_MAP_FOLDERS_CONTAIN_ANY_MAPS() == false)
            {
                GameMaster.GM.getScreenMessagesUIManager().addSreenMessage(ScreenMessageType.LobbyList_UnableToHostGame_Reason_No_Playable_Maps_Available, null);
                return;
            }
        }

        // In the demo build, the server list scene is told through a static action to host a game
        // at once, and the loading screen shows no text. Other builds just show the server list
        // loading text.
        if (Static_SteamMethods.IsDemo())
        {
            GameMaster.GM.getLoadingScreenUI().setLoadingInfo(LoadingScreen_LoadingInfo.LoadingInfo_NoText, LoadingScreen_LoadingInfo.LoadingInfo_NoText);
            Static_SteamMethods.DEMO_APP_Do_When_Entering_ServerListScene_Action = ENUM_DEMO_APP_ServerList_Action.INSTANTLY_HOST_GAME;
        }
        else {
            GameMaster.GM.getLoadingScreenUI().setLoadingInfo(LoadingScreen_LoadingInfo.LoadingInfo_LoadingServerListScene, LoadingScreen_LoadingInfo.LoadingInfo_NoText);
        }


        // Loads by name in single mode, which unloads this menu scene.
        SceneManager.LoadScene(FinalSettings.sceneName_serverList);
    }

    public void OnClick_Hangar()
    {
        GameMaster.GM.getLoadingScreenUI().setLoadingInfo(LoadingScreen_LoadingInfo.LoadingInfo_LoadingShipBuilderScene, LoadingScreen_LoadingInfo.LoadingInfo_NoText);
        SceneManager.LoadScene(FinalSettings.sceneName_shipBuilder);
    }

    public void OnClick_Maps()
    {
        Debug.Log("OnClick_Maps()");
        mapStorageManager.setOpenMapSelecter(true, true);
    }

    public void OnClick_Options() {
        getOptions_Main().setOpenOptions(true);
        // Opening options hides the main buttons, so they cannot be clicked behind the options
        // panel.
        setShowMainMenuButtons(false);
    }

    public void OnClick_Tutorial()
    {

        GameMaster.GM.getLoadingScreenUI().setLoadingInfo(LoadingScreen_LoadingInfo.LoadingInfo_LoadingTutorial, LoadingScreen_LoadingInfo.LoadingInfo_NoText);
        SceneManager.LoadScene(FinalSettings.sceneName_tutorial);
    }

    public void OnClick_Quit()
    {
        Application.Quit();
    }

    public void OnClick_Wishlist_On_Steam() {
        GameMaster.GM.getSteamManager().getSteamEventCalls_OverlayManager().OpenGameStorePage();
    }

    public void OnClick_Discord()
    {

        // A button still inside its 3 second disable window ignores the click, so rapid clicks do
        // not open the page repeatedly.
        if (button_Discord.getIsDisableButton() == true)
            return;

        Application.OpenURL("https://chat.example/invite");
        StartCoroutine(Coroutine_DisableButton_And_EnableButtonAfterSeconds(button_Discord, 3));
    }

    public void OnClick_Reddit()
    {

        if (button_Reddit.getIsDisableButton() == true)
            return;

        Application.OpenURL("https://forum.example/community/");
        StartCoroutine(Coroutine_DisableButton_And_EnableButtonAfterSeconds(button_Reddit, 3));
    }

    public void OnClick_Twitter()
    {
        if (button_Twitter.getIsDisableButton() == true)
            return;

        Application.OpenURL("https://social.example/profile");
        StartCoroutine(Coroutine_DisableButton_And_EnableButtonAfterSeconds(button_Twitter, 3));
    }

    public void OnClick_Facebook()
    {
        if (button_Facebook.getIsDisableButton() == true)
            return;

        // This handler only starts the disable window; it opens no page.
        StartCoroutine(Coroutine_DisableButton_And_EnableButtonAfterSeconds(button_Facebook, 3));
    }

    public void OnClick_Patchnotes() {

        patchNotes_OpenClose_TransformAndFadeUI.open();
    }

    public void OnClick_ClosePatchnotes()
    {

        patchNotes_OpenClose_TransformAndFadeUI.close();
    }

    /// <summary>
    /// The button is disabled, then re-enabled after the given seconds. WaitForSeconds uses scaled
    /// time, so with Time.timeScale at 0 the button stays disabled. If this object is destroyed or
    /// deactivated first, for example by a scene load, the coroutine stops and never re-enables the
    /// button.
    /// </summary>
    IEnumerator Coroutine_DisableButton_And_EnableButtonAfterSeconds(UI_Button_ChangeColorOnPointerEnter button, float seconds) {

        button.setDisableButton(true);
        yield return new WaitForSeconds(seconds);
        button.setDisableButton(false);

    }



    // ░░░░░░░░░░░░ SETTERS/GETTERS ░░░░░░░░░░░░

    public Options_Main getOptions_Main()
    {
        return options_Main;
    }

    public CreditsUI getCreditsUI()
    {
        return creditsUI;
    }

    public LanguageSelection getLanguageSelection()
    {

        return languageSelection;
    }
}
