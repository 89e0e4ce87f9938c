/*
 * Shows the self-destruct progress overlay. Awake hides it; while shown, Update sizes the fill bar
 * from the local player's self-destruct loading percentage and flashes the label and fill between
 * red and white. Showing and hiding change only the CanvasGroup alpha, so the object stays active.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SelfDestructLoadingBar : MonoBehaviour
{
    [SerializeField] private RectTransform canvas_main;
    [SerializeField] private CanvasGroup canvas_main_canvasGroup;
    [SerializeField] private Image background_main_image;
    [SerializeField] private Image background_secondary_image;
    [SerializeField] private TMP_Text text_activatingSelfDestruct;

    [SerializeField] private RectTransform loadingBar_background_rectTransform;
    [SerializeField] private Image loadingBar_background_image;

    [SerializeField] private RectTransform loadingBar_rectTransform;
    [SerializeField] private Image loadingBar_image;

    /// <summary>
    /// Inset in pixels kept between the fill bar and its background on every side.
    /// </summary>
    private float loadingBar_spaceFromBackground = 4;

    private void Awake()
    {
        setShowSelfDestructLoadingBar(false);
    }

    public void Update()
    {
        if (isShowSelfDestructLoadingBar)
        {
            updateLoadingBarSizeAndPosition();
            updateFlashingColor();
        }
    }

    public void updateLoadingBarSizeAndPosition()
    {
        // Width is the inner background width times percentage / 100, so the percentage is
        // expected in 0..100. For a 208-pixel background at 50%: (208 - 8) * 0.5 = 100. Height is
        // the background height minus 8.
        loadingBar_rectTransform.sizeDelta = new Vector2((loadingBar_background_rectTransform.rect.width - loadingBar_spaceFromBackground * 2) * (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().controls_InGame.getActivateSelfDestructSequence_loadingPercentage() / 100), loadingBar_background_rectTransform.rect.height - loadingBar_spaceFromBackground * 2);

        loadingBar_rectTransform.anchoredPosition = new Vector2(loadingBar_spaceFromBackground, 0);
    }

    private float flashingSpeed = 2;
    public void updateFlashingColor()
    {
        // PingPong(2 * time, 1) cycles green and blue from 0 to 1 and back once a second with red
        // fixed at 1; unscaled time keeps it flashing when the time scale is 0.
        text_activatingSelfDestruct.color = new Color(1, Mathf.PingPong(flashingSpeed * Time.unscaledTime, 1), Mathf.PingPong(flashingSpeed * Time.unscaledTime, 1), 1);

        loadingBar_image.color = new Color(1, Mathf.PingPong(flashingSpeed * Time.unscaledTime, 1), Mathf.PingPong(flashingSpeed * Time.unscaledTime, 1), 1);
    }

    private bool isShowSelfDestructLoadingBar = false;
    public void setShowSelfDestructLoadingBar(bool isShow)
    {
        // This flag gates the per-frame update in Update.
        isShowSelfDestructLoadingBar = isShow;

        if (isShow)
        {
            // The size is computed before the alpha goes to 1, so the first visible frame shows
            // the current fill and not the last one.
            updateLoadingBarSizeAndPosition();
            canvas_main_canvasGroup.alpha = 1;
        }

        else
        {
            canvas_main_canvasGroup.alpha = 0;
        }
    }

    public void hideUIOnGameEnd()
    {
        setShowSelfDestructLoadingBar(false);
    }
}
