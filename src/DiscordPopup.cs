/*
 * Shows or hides a Discord invite popup by switching its CanvasGroup's alpha, raycast blocking and
 * interactivity. On Awake it shows the popup only when the saved do-not-show preference is off, it
 * has not yet been shown this session and the build is not a demo. The buttons open the invite or
 * close the popup, and the toggle writes the preference back to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class DiscordPopup : MonoBehaviour
{
    /// <summary>
    /// Static, so it persists across scene loads within one run; only the show path sets it, so a
    /// later Awake keeps the popup hidden.
    /// </summary>
    public static bool hasShownDiscordPopupThisSession = false;

    [SerializeField] CanvasGroup canvasGroup;
    [SerializeField] Toggle toggle_doNotShowAgain;


    const string PlayerPrefKey_DiscordPopUpDoNotShowAgain = "DiscordPopUpDoNotShowAgain";


    void Awake()
    {
        // CanvasGroup control
        {
            // Any stored value above 0 means do not show, and a missing key reads as 0.
            toggle_doNotShowAgain.isOn = (PlayerPrefs.GetInt(PlayerPrefKey_DiscordPopUpDoNotShowAgain, 0) > 0) ? true : false;
            if (!toggle_doNotShowAgain.isOn && !hasShownDiscordPopupThisSession && !pelverio.Static_SteamMethods.IsDemo())
            {
                setShowPopup(true);
            }
            else
            {   // Not shown again, already shown this session, or is demo
                setShowPopup(false);
            }
        }
    }

    /// <summary>
    /// Subscribing here, after Awake has set isOn from the saved value, keeps that initial
    /// assignment from reaching OnToggle_DoNotShowAgain.
    /// </summary>
    private void Start()
    {
        // Do not show again toggle
        toggle_doNotShowAgain.onValueChanged.AddListener(OnToggle_DoNotShowAgain);
    }

    public void setShowPopup(bool isShow)
    {
        if (isShow)
        {
            // Show
            {
                canvasGroup.alpha = 1.0f;
                canvasGroup.blocksRaycasts = true;
                canvasGroup.interactable = true;
                hasShownDiscordPopupThisSession = true;
            }
        }
        else
        {
            // Hide
            {
                canvasGroup.alpha = 0.0f;
                canvasGroup.blocksRaycasts = false;
                canvasGroup.interactable = false;
            }
        }
    }

    #region Popup always showing control
    public void OnClick_OpenDiscordPopup()
    {
        setShowPopup(true);
    }
    #endregion

    public void OnClick_JoinDiscord()
    {
        Application.OpenURL("https://discord.gg/example-invite");

        setShowPopup(false);
    }

    public void OnClick_Close()
    {
        setShowPopup(false);
    }







    public void OnToggle_DoNotShowAgain(bool value)
    {
        Debug.Log("OnToggle_DoNotShowAgain " + value.ToString());

        PlayerPrefs.SetInt(PlayerPrefKey_DiscordPopUpDoNotShowAgain, value ? 1 : 0);
    }
}
