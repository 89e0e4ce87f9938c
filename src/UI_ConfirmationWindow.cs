/*
 * Shows or hides a confirmation window by toggling a CanvasGroup rather than deactivating its
 * GameObject.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UI_ConfirmationWindow : MonoBehaviour
{            
    [SerializeField] private CanvasGroup canvasGroup;

    /// <summary>
    /// Hiding keeps the object active, and turning off blocksRaycasts lets clicks reach the UI
    /// behind it.
    /// </summary>
    public void setShowConfirmationWindow(bool isShow)
    {
        if (isShow == true)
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
        }
    }
}
