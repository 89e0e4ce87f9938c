/*
 * Shows or hides one video options category by switching the CanvasGroup on this object's second
 * child, and hands out a serialized background-settings reference. setOpenOptionsCategory records
 * the requested state and routes to openOptions or closeOptions, which all rely on the CanvasGroup
 * cached in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Options_Video : MonoBehaviour
{

    [SerializeField]
    private Options_Video_BackgroundSettings options_Video_BackgroundSettings;

    private CanvasGroup canvasGroup;

    private bool isOpen = false;

    void Awake()
    {
        // Child index 1 is the second child in hierarchy order; the open and close methods use
        // this cached group, so Awake must run before they do.
        canvasGroup = transform.GetChild(1).GetComponent<CanvasGroup>();
    }

    public void setOpenOptionsCategory(bool setOpenOptions)
    {
        isOpen = setOpenOptions;

        if (isOpen)
        {
            openOptions();
        }
        else
        {
            closeOptions();
        }
    }

    public void openOptions()
    {
        // Alpha, raycast blocking and interactability change together, so a hidden panel neither
        // shows nor catches clicks.
        canvasGroup.alpha = 1f;
        canvasGroup.blocksRaycasts = true;
        canvasGroup.interactable = true;
    }

    public void closeOptions()
    {
        canvasGroup.alpha = 0f;
        canvasGroup.blocksRaycasts = false;
        canvasGroup.interactable = false;
    }


    public Options_Video_BackgroundSettings getOptions_Video_BackgroundSettings()
    {
        return options_Video_BackgroundSettings;
    }
}
