/*
 * Drives a race timer display: callers push the elapsed time, text color and flawless state, and
 * toggle visibility, while Start hides the display first. The methods keep no state of their own
 * and write straight into the serialized text, image and canvas group references.
 */
using I2.Loc;
using TMPro;
using UnityEngine;

public class RaceTrackUI : MonoBehaviour
{
    [SerializeField] private CanvasGroup canvasGroup;
    [SerializeField] private TMP_Text tmp_time_seconds;
    [SerializeField] private TMP_Text tmp_time_decimals;
    [SerializeField] private TMP_Text tmp_time_seperator;
    [SerializeField] private TMP_Text tmp_isFlawless;
    [SerializeField] private UnityEngine.UI.Image img_cross;

    // Start is called before the first frame update
    void Start()
    {
        // Hidden until a caller shows it.
        setShowRaceTrackUI(false);
    }

    public void setTimeText(float time)
    {
        // Whole seconds are truncated, so 12.7 shows "12" while the decimals show 70.
        tmp_time_seconds.text = ((int)time).ToString("00");
        // Like the seconds, the hundredths are truncated rather than rounded, so 3.459 shows "45".
        // A negative time shows "-01" and "-50" for -1.5.
        int decimals = (int)(((decimal)time % 1) * 100);
        tmp_time_decimals.text = decimals.ToString("00");
    }

    public void setTextColor(Color color)
    {
        tmp_time_seconds.color = color;
        tmp_time_decimals.color = color;
        tmp_time_seperator.color = color;

    }

    public void setFlawless(bool isFlawless)
    {
        if (isFlawless)
        {
            tmp_isFlawless.color = Color.green;
            // The cross image is visible only on a non-flawless run.
            img_cross.enabled = false;
        }
        else
        {
            tmp_isFlawless.color = Color.red;
            img_cross.enabled = true;
        }
    }

    /// <summary>
    /// Only alpha changes, so the objects stay active and updates to the text still apply while
    /// hidden.
    /// </summary>
    public void setShowRaceTrackUI(bool isShow)
    {
        if (isShow)
        {
            canvasGroup.alpha = 1f;

        }
        else
        {
            canvasGroup.alpha = 0f;
        }
    }
}
