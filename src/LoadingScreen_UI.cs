/*
 * Drives a full-screen loading overlay: callers pass a main loading stage and an optional
 * sub-stage, and the overlay is shown with its info text switched to the matching localization
 * term. Showing raises the static OnShowLoadingScreen event only when the overlay goes from hidden
 * to shown. Hiding is deferred by a coroutine to the next fixed update and can be cancelled by a
 * show that arrives first. A static counter tracks how many ships have been created while a test
 * ship scene loads, for display against Ship.static_TotalNumberOfShips.
 */
using TMPro;
using UnityEngine;

public class LoadingScreen_UI : MonoBehaviour
{
    [SerializeField] Canvas canvas;
    [SerializeField] CanvasGroup canvasGroup;
    [SerializeField] TMP_Text tmp_Loading;
    [SerializeField] TMP_Text tmp_Loading_info;

    [SerializeField] I2.Loc.LocalizationParamsManager localizationParamsManager_loading_info;

    /// <summary>
    /// Reset to 0 when the test ship map starts loading and incremented once per ship-created call;
    /// being static, it is shared by all instances.
    /// </summary>
    public static int static_TotalNumberOfShipsCreated;

    public delegate void ShowLoadingScreen();
    public static event ShowLoadingScreen OnShowLoadingScreen;


    void Awake()
    {
        // Set in Awake so the sorting order is in place before the overlay is first shown.
        canvas.sortingOrder = FinalSettings.Canvas_Sorting_Order_LoadingScreen;
    }

    /// <summary>
    /// Clears on-screen messages and hides the text chat, when one exists, before showing the
    /// overlay. It then picks the info term from loadingInfo and, for the test ship and multiplayer
    /// stages, from extraInfo. When no branch matches, the info text keeps whatever term it had
    /// before.
    /// </summary>
    public void setLoadingInfo(LoadingScreen_LoadingInfo loadingInfo, LoadingScreen_LoadingInfo extraInfo)
    {
        GameMaster.GM.getScreenMessagesUIManager().destroyAllScreenMessages();


        if (GameMaster.GM.getNetworkMaster().getTextChatManager() != null)
        {
            GameMaster.GM.getNetworkMaster().getTextChatManager().setShow(false);
        }


        setShowLoadingScreen(true);



        if (loadingInfo == LoadingScreen_LoadingInfo.LoadingInfo_MainMenu)
        {
            tmp_Loading_info.GetComponent<I2.Loc.Localize>().SetTerm(StringSettings.LOADING_SCREEN_LOADING_MAIN_MENU);
        }
        else if (loadingInfo == LoadingScreen_LoadingInfo.LoadingInfo_LoadingShipBuilderScene)
        {
            tmp_Loading_info.GetComponent<I2.Loc.Localize>().SetTerm(StringSettings.LOADING_SCREEN_LOADING_SHIP_BUILDER);
        }
        else if (loadingInfo == LoadingScreen_LoadingInfo.LoadingInfo_LoadingTestShipScene)
        {
            // Only these two sub-stages change the text here; any other extraInfo leaves the
            // previous term in place.
            if (extraInfo == LoadingScreen_LoadingInfo.LoadingInfo_LoadingTestShipScene_LoadingMap)
            {
                tmp_Loading_info.GetComponent<I2.Loc.Localize>().SetTerm(StringSettings.LOADING_SCREEN_LOADING_SHIP_TESTING_MAP);


                static_TotalNumberOfShipsCreated = 0;
            }
            else if (extraInfo == LoadingScreen_LoadingInfo.LoadingInfo_LoadingTestShipScene_ShipCreated)
            {
                // Example: with Ship.static_TotalNumberOfShips at 5, the third ship-created call
                // makes the counter 3 and the parameter "(3/5)".
                static_TotalNumberOfShipsCreated++;

                string valueParam = "(" + static_TotalNumberOfShipsCreated.ToString() + "/" + Ship.static_TotalNumberOfShips.ToString() + ")";

                localizationParamsManager_loading_info.SetParameterValue("shipsCreated", valueParam, true);
                tmp_Loading_info.GetComponent<I2.Loc.Localize>().SetTerm(StringSettings.LOADING_SCREEN_CREATING_SHIPS);
            }
        }
        else if (loadingInfo == LoadingScreen_LoadingInfo.LoadingInfo_LoadingServerListScene)
        {
            tmp_Loading_info.GetComponent<I2.Loc.Localize>().SetTerm(StringSettings.LOADING_SCREEN_LOADING_SERVER_LIST);
        }
        else if (loadingInfo == LoadingScreen_LoadingInfo.LoadingInfo_LoadingMapEditorScene)
        {
            tmp_Loading_info.GetComponent<I2.Loc.Localize>().SetTerm(StringSettings.LOADING_SCREEN_LOADING_MAP_EDITOR);
        }
        else if (loadingInfo == LoadingScreen_LoadingInfo.LoadingInfo_LoadingMultiplayerInGameScene)
        {
            if (extraInfo == LoadingScreen_LoadingInfo.LoadingInfo_LoadingMultiplayerInGameScene_WaitingForServer)
            {
                tmp_Loading_info.GetComponent<I2.Loc.Localize>().SetTerm(StringSettings.LOADING_SCREEN_LOADING_INGAME_WAITING_FOR_SERVER);
            }
            else if (extraInfo == LoadingScreen_LoadingInfo.LoadingInfo_LoadingMultiplayerInGameScene_ReceivingMapAndSettings)
            {
                tmp_Loading_info.GetComponent<I2.Loc.Localize>().SetTerm(StringSettings.LOADING_SCREEN_LOADING_INGAME_RECEIVING_MAP_AND_SETTINGS);
            }
            else if (extraInfo == LoadingScreen_LoadingInfo.LoadingInfo_LoadingMultiplayerInGameScene_ReceivingShipStoragesFromAllPlayers)
            {
                tmp_Loading_info.GetComponent<I2.Loc.Localize>().SetTerm(StringSettings.LOADING_SCREEN_LOADING_INGAME_RECEIVING_SHIP_STORAGES);
            }
            else if (extraInfo == LoadingScreen_LoadingInfo.LoadingInfo_LoadingMultiplayerInGameScene_SendLocalShipStorageToServer)
            {
                tmp_Loading_info.GetComponent<I2.Loc.Localize>().SetTerm(StringSettings.LOADING_SCREEN_LOADING_INGAME_SENDING_SHIP_STORAGE);
            }
            else if (extraInfo == LoadingScreen_LoadingInfo.LoadingInfo_LoadingMultiplayerInGameScene_CreatingShips)
            {
                tmp_Loading_info.GetComponent<I2.Loc.Localize>().SetTerm(StringSettings.LOADING_SCREEN_LOADING_INGAME_CREATING_SHIPS);
            }
            else if (extraInfo == LoadingScreen_LoadingInfo.LoadingInfo_LoadingMultiplayerInGameScene_SettingUpStuff)
            {
                tmp_Loading_info.GetComponent<I2.Loc.Localize>().SetTerm(StringSettings.LOADING_SCREEN_LOADING_INGAME_FINISHING_UP);
            }
            else if (extraInfo == LoadingScreen_LoadingInfo.LoadingInfo_MultiplayerInGameScene_GameEnded_Waiting_for_server_to_return_to_lobby)
            {
                tmp_Loading_info.GetComponent<I2.Loc.Localize>().SetTerm(StringSettings.LOADING_SCREEN_LOADING_INGAME_GAME_HAS_ENDED_WAITING_TO_RETURN_TO_LOBBY);
            }
        }
        else if (loadingInfo == LoadingScreen_LoadingInfo.LoadingInfo_LoadingTutorial)
        {
            tmp_Loading_info.GetComponent<I2.Loc.Localize>().SetTerm(StringSettings.LOADING_SCREEN_LOADING_TUTORIAL);
        }
        else if (loadingInfo == LoadingScreen_LoadingInfo.LoadingInfo_LoadingGameLobby)
        {
            tmp_Loading_info.GetComponent<I2.Loc.Localize>().SetTerm(StringSettings.LOADING_SCREEN_LOADING_GAME_LOBBY);
        }

        // Checked after the term selection, so LoadingInfo_NoText in extraInfo blanks the text
        // whichever stage set a term above.
        if (extraInfo == LoadingScreen_LoadingInfo.LoadingInfo_NoText)
        {
            tmp_Loading_info.text = "";
        }
    }





    /// <summary>
    /// Tracks the requested state, not what is visible: it turns false as soon as a hide is
    /// requested, while the canvas stays visible until the hide coroutine runs.
    /// </summary>
    bool isShowing = false;

    public void setShowLoadingScreen(bool isShow)
    {
        if (isShow)
        {
            // Show
            {
                // Only send onShow if was not showing before.
                if (isShowing != isShow)
                {
                    // The null check is needed because invoking an event with no subscribers would
                    // throw a NullReferenceException.
                    if (OnShowLoadingScreen != null)
                    {
                        OnShowLoadingScreen();
                    }
                }


                isShowing = true;


                // Cancels a hide queued by an earlier setShowLoadingScreen(false); without this, a
                // show right after a hide would be blanked at the next fixed update. Stopping by
                // name works because the coroutine is started with the same string.
                StopCoroutine("Coroutine_HideLoadingScreenNextFixedUpdate");

                canvasGroup.alpha = 1;
                canvasGroup.interactable = true;
                canvasGroup.blocksRaycasts = true;
            }
        }
        else
        {
            // Hide
            {
                // While a lobby is being joined from a friend invite, hide requests are ignored
                // entirely, leaving both the overlay and isShowing as they were.
                if (SteamManager.GET_IS_IN_THE_PROGRESS_OF_JOINING_LOBBY_FROM_FRIEND_INVITE())
                {
                    return;
                }


                isShowing = false;


                StartCoroutine("Coroutine_HideLoadingScreenNextFixedUpdate");
            }
        }
    }

    /// <summary>
    /// Waits for the next FixedUpdate before fading out the canvas, so a show in between can stop
    /// it first.
    /// </summary>
    System.Collections.IEnumerator Coroutine_HideLoadingScreenNextFixedUpdate()
    {
        yield return new WaitForFixedUpdate();

        canvasGroup.alpha = 0;
        canvasGroup.interactable = false;
        canvasGroup.blocksRaycasts = false;
    }



    public bool getIsShowing()
    {
        return isShowing;
    }
}
