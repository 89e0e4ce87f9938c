/*
 * Controls the end-of-match overlay that shows a localized returning-to-lobby countdown and a hint
 * with the scoreboard key. The overlay is hidden on Awake and shown by each countdown update. It
 * removes itself entirely in the test ship scene. Key-binding changes reach it through an event
 * subscribed while the component is enabled, which rebuilds the key hint.
 */
using Mirror;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;
using I2.Loc;

public class GameEndedUI : MonoBehaviour
{
    bool isShowGameEndedUI;
    [SerializeField] Canvas canvas_main;
    [SerializeField] CanvasGroup canvasGroup_main;
    [SerializeField] RectTransform rt_toggleScoreboard;
    [SerializeField] Image image_toggleScoreboard_background;
    [SerializeField] TMP_Text tmp_toggleScoreboard_text;
    [SerializeField] RectTransform rt_returningToLobbyCountdown;
    [SerializeField] Image image_returningToLobbyCountdown_background;
    [SerializeField] TMP_Text tmp_returningToLobbyCountdown_text;

    [SerializeField] LocalizationParamsManager localizationParamsManager_toggleScoreboard;
    [SerializeField] LocalizationParamsManager localizationParamsManager_returningToLobbyCountdown;

    void Awake()
    {
        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_testShipScene)
        {
            // The return skips setShowGameEndedUI, which would otherwise run on an object already
            // marked for destruction.
            Destroy(gameObject);
            return;
        }

        setShowGameEndedUI(false);
    }

    private void OnEnable()
    {
        // Subscribed on enable and removed on disable so a disabled or destroyed overlay receives
        // no key-binding events.
        Options_Controls_KeyBindsChangedManager.OnKeyBindsChanged += OnKeybindsChanged;
    }

    private void OnDisable()
    {
        Options_Controls_KeyBindsChangedManager.OnKeyBindsChanged -= OnKeybindsChanged;
    }

    void Start()
    {
        canvas_main.sortingOrder = FinalSettings.Canvas_Sorting_Order_GameEndedUI;
    }

    public void OnKeybindsChanged()
    {
        setKeybindString();
    }

    public void setKeybindString()
    {
        // Wraps the key's display string in brackets, so a binding shown as K becomes "[ K ]".
        string keyString = "[ " + Options_Controls_KeyBindsChangedManager.current_Options_Controls_KeyBindsChangedManager.krf_ShowScoreboard.getKeyBindingDisplayString_DisplayUI() + " ]";
        localizationParamsManager_toggleScoreboard.SetParameterValue("key", keyString, true);
    }

    /// <summary>
    /// Each countdown tick also shows the overlay, so no separate show call is needed. The seconds
    /// value is inserted after an opening green colour tag.
    /// </summary>
    public void setReturningToLobbyCountdown_text(int timeRemaining)
    {
        setShowGameEndedUI(true);
        localizationParamsManager_returningToLobbyCountdown.SetParameterValue("secColor", "<color=green>", true);
        localizationParamsManager_returningToLobbyCountdown.SetParameterValue("seconds", timeRemaining.ToString(), true);
    }

    public void setShowGameEndedUI(bool isShow)
    {
        // While the loading screen is up, the scoreboard hint stays hidden and the loading screen
        // shows a waiting-for-server message instead. The countdown still follows isShow either
        // way.
        if (GameMaster.GM.getLoadingScreenUI().getIsShowing())
        {
            rt_toggleScoreboard.gameObject.SetActive(false);
            GameMaster.GM.getLoadingScreenUI().setLoadingInfo(LoadingScreen_LoadingInfo.LoadingInfo_LoadingMultiplayerInGameScene, LoadingScreen_LoadingInfo.LoadingInfo_MultiplayerInGameScene_GameEnded_Waiting_for_server_to_return_to_lobby);
        }
        else
        {
            rt_toggleScoreboard.gameObject.SetActive(isShow);
        }
        rt_returningToLobbyCountdown.gameObject.SetActive(isShow);
    }

    public void setToggleScoreboard_Keybind(string keyBind)
    {
        localizationParamsManager_toggleScoreboard.SetParameterValue("key", keyBind, true);
    }
}
