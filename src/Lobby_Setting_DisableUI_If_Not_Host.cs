/*
 * Locks lobby setting controls for non-host players and, in demo builds, for everyone, and makes a
 * trigger overlay flash when it is clicked. In Start, a client without an active server gets a
 * read-only input field, and the listed images stop taking pointer clicks. The same lock applies
 * when the demo check and the inspector flag are both true, and only then is the trigger object
 * shown. A click on the trigger raises a static event, so every enabled instance tints its trigger
 * image red and fades it back to the cached original color with a DOTween tween. A screen message
 * is also posted. Enabling or disabling the component kills any running flash and restores the
 * original color.
 */
using System.Collections.Generic;
using DG.Tweening;
using Mirror;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class Lobby_Setting_DisableUI_If_Not_Host : MonoBehaviour
{
    [SerializeField] private TMP_InputField tmpInputField_inputFieldToDisableIfNotHost;
    [SerializeField] private List<Image> list_imagesToDisableIfNotHost;

    [Header("DEMO APP SETTINGS")]
    [SerializeField] private bool is_Disable_UI_when_running_DEMO_APP = true;
    [SerializeField] private GameObject obj_DEMO_APP_TRIGGER;
    [SerializeField] private Image img_DEMO_APP_TRIGGER;
    /// <summary>
    /// Captured only once, guarded by the cached flag below, so a later call made mid-flash cannot
    /// store the red flash color as the original.
    /// </summary>
    private Color color_DEMO_APP_TRIGGER_OriginalColor;
    private float DEMO_APP_TRIGGER_Flash_Duration = 0.5f;
    /// <summary>
    /// Red at alpha 50/255, about 0.2, so the flash is a faint tint over the trigger.
    /// </summary>
    private Color color_DEMP_APP_TRIGGER_Flash_Color = new Color(1, 0, 0, 50f/255f);
    private Tween tween_DEMO_APP_TRIGGER_Flash;
    private bool is_DEMO_APP_TRIGGER_OriginalColor_Cached = false;


   
    /// <summary>
    /// Static, so a click on one instance's trigger notifies every instance currently subscribed
    /// through OnEnable.
    /// </summary>
    private static event System.Action DemoAppTriggerClicked_Event;
   

    private void OnEnable()
    {
        DemoAppTriggerClicked_Event += On_DEMO_APP_TRIGGER_clicked_Event;

        // Restoring here means an object disabled in the middle of a flash comes back with its
        // original color, not a half-faded red.
        Kill_DEMO_APP_TRIGGER_Tween(true);
    }

    private void OnDisable()
    {
        DemoAppTriggerClicked_Event -= On_DEMO_APP_TRIGGER_clicked_Event;
        Kill_DEMO_APP_TRIGGER_Tween(true);
    }

    private void OnDestroy()
    {
        // No color restore here, because the object is going away and only the tween needs
        // stopping.
        Kill_DEMO_APP_TRIGGER_Tween(false);
    }

    private void Start()
    {
        // NetworkServer.active is false on a pure client, so only the host keeps editable
        // controls.
        if (!NetworkServer.active)
        {
            if (tmpInputField_inputFieldToDisableIfNotHost != null)
            {
                tmpInputField_inputFieldToDisableIfNotHost.readOnly = true;
            }

            if (list_imagesToDisableIfNotHost != null)
            {
                for (int i = 0; i < list_imagesToDisableIfNotHost.Count; i++)
                {
                    // With raycastTarget off, the image still draws but no longer receives clicks,
                    // which blocks interaction behind it.
                    list_imagesToDisableIfNotHost[i].raycastTarget = false;
                }
            }
        }

        // In the demo app this lock runs even on the host, and the trigger overlay is shown
        // instead of being hidden.
        bool show_DEMO_APP_TRIGGER = (pelverio.Static_SteamMethods.IsDemo() && is_Disable_UI_when_running_DEMO_APP);
        
        if (show_DEMO_APP_TRIGGER)
        {
            if (tmpInputField_inputFieldToDisableIfNotHost != null)
            {
                tmpInputField_inputFieldToDisableIfNotHost.readOnly = true;
            }

            if (list_imagesToDisableIfNotHost != null)
            {
                for (int i = 0; i < list_imagesToDisableIfNotHost.Count; i++)
                {
                    list_imagesToDisableIfNotHost[i].raycastTarget = false;
                }
            }
        }

        if (obj_DEMO_APP_TRIGGER == null)
        {
            Debug.Log("obj_DEMO_APP_TRIGGER == null", gameObject);
        }
        else
        {
            obj_DEMO_APP_TRIGGER.SetActive(show_DEMO_APP_TRIGGER);
            // This replaces any inspector reference with the Image on the trigger object itself,
            // which may be null if it has none.
            img_DEMO_APP_TRIGGER = obj_DEMO_APP_TRIGGER.GetComponent<Image>();
            // Caching before any click ensures the original color is stored while the image still
            // shows it.
            CacheOriginalTriggerColorIfNeeded();
        }
    }

    /// <summary>
    /// Wired to a UI event; the event data is not read, and the shared event makes all instances
    /// flash before the message is posted.
    /// </summary>
    public void Do_when_DEMO_APP_TRIGGER_is_clicked(BaseEventData data)
    {
        DemoAppTriggerClicked_Event?.Invoke();

        GameMaster.GM.getScreenMessagesUIManager().addSreenMessage(ScreenMessageType.DEMO_APP_GameLobby_Some_Server_Settings_Are_Locked, null);
    }

    private void On_DEMO_APP_TRIGGER_clicked_Event()
    {
        if (img_DEMO_APP_TRIGGER == null) return;

        CacheOriginalTriggerColorIfNeeded();
        // Stops a previous flash without restoring, so rapid clicks restart cleanly from the red
        // color.
        Kill_DEMO_APP_TRIGGER_Tween(false);

        img_DEMO_APP_TRIGGER.color = color_DEMP_APP_TRIGGER_Flash_Color;

        // Fades from red back to the original over 0.5 s with OutQuad. OnKill also fires on the
        // auto-kill at completion and clears the field, so Kill_DEMO_APP_TRIGGER_Tween never
        // touches a finished tween.
        tween_DEMO_APP_TRIGGER_Flash = img_DEMO_APP_TRIGGER
            .DOColor(color_DEMO_APP_TRIGGER_OriginalColor, DEMO_APP_TRIGGER_Flash_Duration)
            .SetEase(Ease.OutQuad)
            .SetAutoKill(true)
            .OnKill(delegate
            {
                tween_DEMO_APP_TRIGGER_Flash = null;
            });
    }

    private void CacheOriginalTriggerColorIfNeeded()
    {
        if (img_DEMO_APP_TRIGGER == null) return;

        if (!is_DEMO_APP_TRIGGER_OriginalColor_Cached)
        {
            color_DEMO_APP_TRIGGER_OriginalColor = img_DEMO_APP_TRIGGER.color;
            is_DEMO_APP_TRIGGER_OriginalColor_Cached = true;
        }
    }

    private void Kill_DEMO_APP_TRIGGER_Tween(bool restoreOriginalColor)
    {
        if (tween_DEMO_APP_TRIGGER_Flash != null)
        {
            tween_DEMO_APP_TRIGGER_Flash.Kill();
            tween_DEMO_APP_TRIGGER_Flash = null;
        }

        if (restoreOriginalColor && img_DEMO_APP_TRIGGER != null)
        {
            CacheOriginalTriggerColorIfNeeded();
            if (is_DEMO_APP_TRIGGER_OriginalColor_Cached)
            {
                img_DEMO_APP_TRIGGER.color = color_DEMO_APP_TRIGGER_OriginalColor;
            }
        }
    }
}
