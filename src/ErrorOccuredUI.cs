/*
 * Full-screen panel that displays an error message with its stack trace and hides again through a
 * close button. Visibility is driven entirely by the canvas group, and Awake starts it hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ErrorOccuredUI : MonoBehaviour
{
    [SerializeField] Canvas canvas;
    [SerializeField] CanvasGroup canvasGroup_main;
    [SerializeField] Image image_textBackground;
    [SerializeField] TMP_Text tmp_title_text;
    [SerializeField] TMP_Text tmp_error_message_text;
    [SerializeField] Button button_close;

    private void Awake()
    {
        canvas.sortingOrder = FinalSettings.Canvas_Sorting_Order_ErrorOccuredUI;
        showErrorOccuredUI(false);
    }

    /// <summary>
    /// The signature matches a Unity log-message callback. The log type is ignored, and rich-text
    /// tags colour the message yellow and the stack trace white.
    /// </summary>
    public void setError(string condition, string stackTrace, LogType type)
    {
        tmp_error_message_text.text = "<color=yellow>" + condition + "\n\n<color=white>" + stackTrace;
        showErrorOccuredUI(true);
    }

    public void OnClick_CloseButton()
    {
        showErrorOccuredUI(false);
    }

    public void showErrorOccuredUI(bool isShow)
    {
        // Alpha, raycast blocking and interactivity change together, so the hidden panel neither
        // shows nor intercepts clicks.
        if (isShow)
        {
            canvasGroup_main.alpha = 1;
            canvasGroup_main.blocksRaycasts = true;
            canvasGroup_main.interactable = true;
        }
        else
        {
            canvasGroup_main.alpha = 0;
            canvasGroup_main.blocksRaycasts = false;
            canvasGroup_main.interactable = false;
        }
    }
}
