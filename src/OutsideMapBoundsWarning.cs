/*
 * Shows a flashing warning with a countdown while the local player's ship is outside the map
 * bounds. The owner calls update_should_display_OutsideMapBounds_Warning to decide visibility from
 * the ship's state. While the warning is shown, Update refreshes the remaining seconds and the
 * flashing colours each frame. Turning the warning on or off also starts or stops the global
 * warning sound.
 */
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class OutsideMapBoundsWarning : MonoBehaviour
{
    private bool isShowOutsideMapBoundsWarning = false;

    [SerializeField]
    private Transform canvas_main;
    [SerializeField]
    private CanvasGroup canvas_main_canvasGroup;
    [SerializeField]
    private Image background_main_image;
    [SerializeField]
    private Image background_secondary_image;
    [SerializeField]
    private TMP_Text text_returnToBattlefield;
    [SerializeField]
    private Image warningSign_left;
    [SerializeField]
    private Image warningSign_right;

    [SerializeField]
    private LocalizationParamsManager localizationParamsManager;

    /// <summary>
    /// Seconds left before the ship is destroyed, worked out from the game setting minus the ship's
    /// time outside the bounds.
    /// </summary>
    private float countdown_returnToBattlefieldWithinSeconds;
    /// <summary>
    /// Stores the displayed value, which is the truncated remaining seconds plus one, so the text
    /// is only rewritten when that whole number changes.
    /// </summary>
    private float lastShownCountdown = 0;

    private float flashingSpeed = 1f;

    private bool isLocalPlayerShipOutsideMapBounds = false;


    /// <summary>
    /// Hiding at startup also calls the global audio manager, so GameMaster's game manager must
    /// already exist when this Awake runs.
    /// </summary>
    void Awake()
    {
        setShowOutsideMapBoundsWarning(false);
    }

    void Update()
    {
        if (isShowOutsideMapBoundsWarning)
        {
            updateWarningText();

            updateFlashingColors();
        }
    }

    public void updateWarningText()
    {
        if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip() == null) return;
        countdown_returnToBattlefieldWithinSeconds = GameSettingsManager.getCurrentGameSettings().time_outsideMapBounds_beforeDestroyed - GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().time_counter_timeSpentOutsideMapBounds;

        // Example: a limit of 10 with 3.4 seconds spent gives 6.6, which truncates to 6, so 7 is
        // shown. Later frames where the value still truncates to 6 skip the update.
        if (lastShownCountdown-1 != (int)countdown_returnToBattlefieldWithinSeconds)
        {
            lastShownCountdown = ((int)countdown_returnToBattlefieldWithinSeconds)+1;
            localizationParamsManager.SetParameterValue("secColor", "<color=red>");
            localizationParamsManager.SetParameterValue("seconds", (lastShownCountdown.ToString()));
        }
    }

    public void updateFlashingColors()
    {
        // Red stays at 1 while green and blue move between 0 and 1 and back, so the colour cycles
        // between red and white. Unscaled time keeps it flashing even when the time scale is 0.
        warningSign_left.color = new Color(1f, Mathf.PingPong(flashingSpeed * Time.unscaledTime, 1f), Mathf.PingPong(flashingSpeed * Time.unscaledTime, 1f), 1f);
        warningSign_right.color = new Color(1f, Mathf.PingPong(flashingSpeed * Time.unscaledTime, 1f), Mathf.PingPong(flashingSpeed * Time.unscaledTime, 1f), 1f);
        text_returnToBattlefield.color = new Color(1f, Mathf.PingPong(flashingSpeed * Time.unscaledTime, 1f), Mathf.PingPong(flashingSpeed * Time.unscaledTime, 1f), 1f);
    }

    /// <summary>
    /// The warning is shown only when the active ship exists, has an engine fixture whose ship
    /// fixture is not destroyed, and is flagged outside the bounds. The setter runs on every call,
    /// not only on a change, so the warning sound is played or stopped each time.
    /// </summary>
    public void update_should_display_OutsideMapBounds_Warning()
    {
            if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip() == null)
            {
                isLocalPlayerShipOutsideMapBounds = false;
            }
            else if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().engineFixture == null)
            {
                isLocalPlayerShipOutsideMapBounds = false;
            }
            else if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().engineFixture.shipFixture.isDestroyed)
            {
                isLocalPlayerShipOutsideMapBounds = false;
            }
            else if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().isOutsideMapBounds == true)
            {
                isLocalPlayerShipOutsideMapBounds = true;
            }
            else
            {
                isLocalPlayerShipOutsideMapBounds = false;
            }
            setShowOutsideMapBoundsWarning(isLocalPlayerShipOutsideMapBounds);
    }

    public void setShowOutsideMapBoundsWarning(bool isShow)
    {
        isShowOutsideMapBoundsWarning = isShow;
        if (isShow)
        {
            GameMaster.GM.getGameManager().getGlobalAudioManager().playWarningSound();
            canvas_main_canvasGroup.alpha = 1;
        }
        else
        {
            GameMaster.GM.getGameManager().getGlobalAudioManager().stopWarningSound();
            canvas_main_canvasGroup.alpha = 0;
        }

    }

    public void hideUIOnGameEnd()
    {
        setShowOutsideMapBoundsWarning(false);
    }
}
