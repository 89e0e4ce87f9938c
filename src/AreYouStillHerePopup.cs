using UnityEngine;
using UnityEngine.SceneManagement;
using Mirror.FizzySteam;
using UnityEngine.UI;
using Mirror;
using TMPro;
using UnityEngine.EventSystems;

public class AreYouStillHerePopup : MonoBehaviour
{
    [SerializeField]
    private CanvasGroup canvasGroup;

    /// <summary>
    /// Set only once, in Start, from NetworkServer.active. It does not change later if the server
    /// starts or stops.
    /// </summary>
    private bool isHost = false;
    private bool isShowingPopup = false;
    private Vector3 lastCursorPosition = new Vector3();
    private float elapsedTime_idleTime = 0;
    /// <summary>
    /// Both limits are in seconds and are compared against the summed Time.deltaTime. The timer is
    /// not reset when the popup opens, so closing comes 300 seconds after the popup appears.
    /// </summary>
    private float time_idleTime_before_showing_popup = 300;
    private float time_idleTime_before_closing_server = 600;

    private void Awake()
    {
        setShowPopup(false);
    }
    private void Start()
    {
        //Set isHost
        if (NetworkServer.active)
        {
            isHost = true;
        }
    }

    private void Update()
    {
        if(isHost && Static_Local_ServerSettings.struct_Networked_ServerSettings_Server.is_server_Public_FriendsOnly_Private == 0)
        {
            update_idleTime();
        }

        
    }

    public void update_idleTime()
    {
        if(!isShowingPopup)
        {
            //Check if cursor is idle
            if (lastCursorPosition == GameMaster.GM.cursorScreenPosition)
            {
                elapsedTime_idleTime = elapsedTime_idleTime + Time.deltaTime;
                if (!isShowingPopup && elapsedTime_idleTime > time_idleTime_before_showing_popup)
                {
                    setShowPopup(true);
                }
            }
            else
            {
                lastCursorPosition = GameMaster.GM.cursorScreenPosition;
                elapsedTime_idleTime = 0;
            }
        }
        else // isShowingPopup == true
        {
            // Cursor movement is not checked while the popup shows; only hiding it through
            // setShowPopup(false) stops this countdown.
            elapsedTime_idleTime = elapsedTime_idleTime + Time.deltaTime;

            if (elapsedTime_idleTime > time_idleTime_before_closing_server)
            {
                // The server is disconnected before the scene change, and the loading screen text
                // is set before LoadScene is called.
                GameMaster.GM.getNetworkMaster().disconnectServerAndClient_and_destroyNetworkRoomManagerExt();

                GameMaster.GM.getLoadingScreenUI().setLoadingInfo(LoadingScreen_LoadingInfo.LoadingInfo_LoadingServerListScene, LoadingScreen_LoadingInfo.LoadingInfo_NoText);
                SceneManager.LoadScene(FinalSettings.sceneName_serverList);
            }
        }
    }

    public void setShowPopup(bool isShow)
    {
        isShowingPopup = isShow;

        if (isShow)
        {
            canvasGroup.alpha = 1;
            canvasGroup.blocksRaycasts = true;
            canvasGroup.interactable = true;
        }
        else
        {
            canvasGroup.alpha = 0;
            canvasGroup.blocksRaycasts = false;
            canvasGroup.interactable = false;

            // Clearing the timer here means dismissing the popup starts a full new 300-second
            // wait.
            elapsedTime_idleTime = 0;
        }
    }

    //OnClick of "I'm here" button. isShowingPopup = false
    public void OnClick_ImHere()
    {
        setShowPopup(false);
    }
}
