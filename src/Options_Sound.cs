using UnityEngine;

/// <summary>
/// Sound category panel, shown or hidden by Options_Main.
/// </summary>
public class Options_Sound : MonoBehaviour
{
    private CanvasGroup canvasGroup;


    private bool isOpen;

    void Awake()
    {
        // Depends on child order: child 2 must carry the sound panel's CanvasGroup.
        canvasGroup = transform.GetChild(2).GetComponent<CanvasGroup>();
    }






    //  called:
    //  - outside of this script, to open or close the options menu. (depending on bool value passed)
    public void setOpenOptionsCategory(bool setOpenOptions)
    {
        //  set whether the options are known to be open or closed.
        isOpen = setOpenOptions;

        //  close or open the options menu.
        if(isOpen == true)
        {
            //  opens options
            openOptions();
        }
        else
        {
            //  closes options
            closeOptions();
        }
    }
    //  called:
    //  - from setOpenOptionsCategory (this script) to open the Sound Category options.
    //  opens the sound options and makes it intractable.
    public void openOptions()
    {
        canvasGroup.alpha = 1f;         // full visibility
        canvasGroup.blocksRaycasts = true; // ...can receive clicks
        canvasGroup.interactable = true;  // ...can receive hover events and button selection
    }
    //  called:
    //  - from setOpenOptionsCategory (this script) to close the Sound Category options.
    //  closes the sound options and makes it not intractable.
    public void closeOptions()
    {
        canvasGroup.alpha = 0f;         // no visibility
        canvasGroup.blocksRaycasts = false; // ...cannot receive clicks
        canvasGroup.interactable = false;  // ...cannot receive hover events and button selection
    }
}
