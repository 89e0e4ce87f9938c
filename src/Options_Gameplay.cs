/*
 * Shows and hides the Gameplay page of the options menu through its CanvasGroup. It announces each
 * opening through a static event, which Options_Gameplay_PlayerFilter uses to refresh its counts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/*
  Position in CanvasGroup List.
  
  1) Options_Main
  2) Options_Audio
  3) Options_Video
  4) Options_Controls
  5) Options_Gameplay
  
  GameObjectHolder_Options
 */
public class Options_Gameplay : MonoBehaviour
{
    private CanvasGroup canvasGroup;

    private bool isOpen;

    public delegate void Options_Gameplay_Opened();
    public static event Options_Gameplay_Opened OnOptions_Gameplay_Opened;

    private void Awake() {
        // Zero-based index 4 is the fifth child, matching this page's place in the list above.
        canvasGroup = transform.GetChild(4).GetComponent<CanvasGroup>();
    }

    //=========================================================================================================
    //	Open/Closing Settings

    public void setOpenOptionsCategory(bool setOpenOptions){
        isOpen = setOpenOptions;

        if (isOpen){
            openOptions();
        }
        else{
            closeOptions();
        }
    }

    public void openOptions() {
        canvasGroup.alpha = 1;
        canvasGroup.blocksRaycasts = true;
        canvasGroup.interactable = true;

        // Raised on every open, after the panel is visible; the null check skips it when nobody
        // has subscribed.
        if(OnOptions_Gameplay_Opened != null)
        {
            OnOptions_Gameplay_Opened();
        }
    }

    public void closeOptions(){
        canvasGroup.alpha = 0;
        canvasGroup.blocksRaycasts = false;
        canvasGroup.interactable = false;
    }
}
