/*
 * Shows a HUD overlay with two reminder icons. One prompts the player to open the ship selector
 * when the active ship has an unequipped super weapon or empty weapon slots. The other prompts
 * self-destruct when any weapon or thruster fixture is destroyed or disconnected. Each
 * update_should_show_* method walks the game manager chain, decides visibility and calls its
 * setShow_* method. That method sets the CanvasGroup alphas and then moves the self-destruct icon
 * into the first or second slot. Every frame, Update animates the flash images and pulses the
 * warning text using unscaled time, and key labels refresh through a keybind-change event.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using I2.Loc;
using pelverio;
using UnityEngine.SceneManagement;

/// <summary>
/// Every serialized reference below must be assigned in the Inspector, because the methods
/// dereference them without null checks.
/// </summary>
public class Action_Helper_Overlay : MonoBehaviour
{
    // ----------------------------------------------------------------
    // Inspector variables

    [SerializeField] private Transform canvas_main                          = null;
    /// <summary>
    /// Fades the whole overlay; whenever an icon is shown, its alpha is reset from the opacity
    /// percentage option.
    /// </summary>
    [SerializeField] private CanvasGroup canvasGroup_main                    = null;
    /// <summary>
    /// Scaled by Set_Player_Action_Helper_Overlay_Size to resize everything under it at once.
    /// </summary>
    [SerializeField] private RectTransform rt_position_main                 = null;

    [Header("Ship Selecter stuff")]
    [SerializeField] private RectTransform rt_position_ShipSelecter         = null;
    [SerializeField] private CanvasGroup canvasGroup_Icon_ShipSelecter      = null;
    [SerializeField] private CanvasGroup canvasGroup_WarningText_ShipSelecter     = null;
    [SerializeField] private Image image_shipSelector_iconObject_flash1     = null;
    [SerializeField] private Image image_shipSelector_iconObject_flash2     = null;
    [SerializeField] private Image image_shipSelector_iconObject_dark_background  = null;
    [SerializeField] private Image image_shipSelector_iconObject_outline          = null;
    [SerializeField] private Image image_shipSelector_iconObject_iconMain         = null;
    [SerializeField] private TMP_Text text_shipSelector_iconObject_hotkey         = null;
    [SerializeField] private Image image_ShipSelector_warningText_background      = null;
    [SerializeField] private TMP_Text tmp_warningText_ShipSelecter         = null;
    [SerializeField] private LocalizationParamsManager localizationParamsManager_shipSelectorIcon = null;
    
    [Header("Self-destruct stuff")]
    [SerializeField] private RectTransform rt_position_SelfDestruct         = null;
    [SerializeField] private CanvasGroup canvasGroup_Icon_SelfDestruct      = null;
    [SerializeField] private CanvasGroup canvasGroup_WarningText_SelfDestruct     = null;
    [SerializeField] private Image image_SelfDestruct_iconObject_flash1     = null;
    [SerializeField] private Image image_SelfDestruct_iconObject_flash2     = null;
    [SerializeField] private Image image_SelfDestruct_iconObject_dark_background  = null;
    [SerializeField] private Image image_SelfDestruct_iconObject_outline          = null;
    [SerializeField] private Image image_SelfDestruct_iconObject_iconMain         = null;
    [SerializeField] private TMP_Text text_SelfDestruct_iconObject_hotkey         = null;
    [SerializeField] private Image image_SelfDestruct_warningText_background      = null;
    [SerializeField] private TMP_Text tmp_warningText_SelfDestruct         = null;
    [SerializeField] private LocalizationParamsManager localizationParamsManager_SelfDestruct = null;

    // Flash pose variables
    [Header("Other")]
    private float button_ALL_Position_Y     = 120f;
    /// <summary>
    /// Anchored X of the first slot, which the self-destruct icon takes when the ship selector icon
    /// is hidden.
    /// </summary>
    private float button_1_Position_X       = 100f;
    /// <summary>
    /// Anchored X of the second slot, which the self-destruct icon takes when the ship selector
    /// icon is visible.
    /// </summary>
    private float button_2_Position_X       = 280f;

    // Falsh rotation speed variables
    private float flash1_rotationSpeed      = 0.07f;
    /// <summary>
    /// The negative sign makes the second flash turn opposite to the first.
    /// </summary>
    private float flash2_rotationSpeed      = -0.04f;

    // Flash scaling size variables
    private float flash_scale_min = 0.8f;
    private float flash_scale_max = 1f;
    private float flash1_scale_pingPongSpeed = 0.2f;
    private float flash2_scale_pingPongSpeed = 0.3f;
    /// <summary>
    /// Computed once per frame and shared by both icons, so their flashes pulse in step.
    /// </summary>
    private float flash1_scale_multiplier; // Value will go from 0 to 1
    private float flash2_scale_multiplier; // Value will go from 0 to 1

    // Flash opacity variables
    private float flash_alpha_min = 100f / 255f;
    private float flash_alpha_max = 200f / 255f;
    private float flash1_alpha_pingPongSpeed = 0.14f;
    private float flash2_alpha_pingPongSpeed = 0.19f;
    private float flash1_alpha_multiplier; // Value will go from 0 to 1
    private float flash2_alpha_multiplier; // Value will go from 0 to 1

    // Warning text color
    private float warningText_color_flashingSpeed = 2f;
    private Color warningColor;

    // Logic variables
    private bool hasPlayerSelectedTeamAndBeenAskedToSelectShip = false;

    // Displaying the widget icon 
    private bool isShow_shipSelector_iconObject = true;
    private bool isShow_shipSelector_iconObject_flash = true;
    private bool isShow_shipSelector_warningText = true;

    // SelfDestruct UI Displaying the widget icon variables
    public bool isShow_SelfDestruct_iconObject = true;
    private bool isShow_SelfDestruct_iconObject_flash = true;
    private bool isShow_SelfDestruct_warningText = true;

    // Mainly used for self-destruct changes
    private bool check_if_self_destruct_icon_should_show_this_fixed_update = false;


    // ----------------------------------------------------------------
    // Awake, Start, and Update functions

    private void Awake()
    {
        // Both icons start hidden; each setter also calls update_button_positions, which puts the
        // self-destruct icon in the first slot.
        setShow_shipSelector_iconObject(false);
        setShow_SelfDestruct_iconObject(false);

        // In the test ship scene there is no team selection step, so the flag is forced true and
        // the reminders can appear at once.
        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_testShipScene)
        {
            setHasPlayerSelectedTeamAndBeenAskedToSelectShip(true);
        }
    }


    private void OnEnable() 
    {
        // Unsubscribed again in OnDisable, so a disabled or destroyed overlay receives no keybind
        // callbacks.
        Options_Controls_KeyBindsChangedManager.OnKeyBindsChanged += OnKeybindsChanged;
    }


    private void OnDisable() 
    {
        Options_Controls_KeyBindsChangedManager.OnKeyBindsChanged -= OnKeybindsChanged;
    }


    private void Update()
    {
        update_iconObject_flash_rotation();
        update_iconObject_flash_scale();
        update_iconObject_flash_alpha();
        update_warningText_color();
    }


    private void FixedUpdate()
    {
        // Callers only raise the flag, so however many requests arrive, the self-destruct check
        // runs at most once per fixed step, and the flag is cleared after it runs.
        if (check_if_self_destruct_icon_should_show_this_fixed_update)
        {
            update_should_show_SelfDestruct_iconObject();
            check_if_self_destruct_icon_should_show_this_fixed_update = false;
        }
    }


    // ----------------------------------------------------------------
    // Misc functions

    public void OnKeybindsChanged()
    {
        setKeybindString();
    }


    public void setKeybindString()
    {
        string current_key_as_string;

        // Update ship selector keybind
        current_key_as_string = "[ " +
            Options_Controls_KeyBindsChangedManager.current_Options_Controls_KeyBindsChangedManager.krf_OpenShipSelecter.getKeyBindingDisplayString_DisplayUI()
        + " ]";
        // The localized term substitutes its "key" parameter; for example, a display string of Q
        // is shown as "[ Q ]".
        localizationParamsManager_shipSelectorIcon.SetParameterValue("key", current_key_as_string);


        // Update self-destruct keybind
        current_key_as_string = "[ " +
            Options_Controls_KeyBindsChangedManager.current_Options_Controls_KeyBindsChangedManager.krf_ActivateSelfDestruct.getKeyBindingDisplayString_DisplayUI()
        + " ]";
        localizationParamsManager_SelfDestruct.SetParameterValue("key", current_key_as_string);
    }


    public void update_iconObject_flash_rotation()
    {
        // Rotate the icons
        // If ship selector display icon is shown, update it's values
        if (isShow_shipSelector_iconObject)
        {
            if (isShow_shipSelector_iconObject_flash)
            {
                // Only the z angle is written, so x and y become zero. The step is added per frame
                // rather than scaled by delta time, so at 60 fps flash1 turns about 0.07 × 60 =
                // 4.2 degrees per second.
                image_shipSelector_iconObject_flash1.transform.eulerAngles = Vector3.forward * (image_shipSelector_iconObject_flash1.transform.eulerAngles.z + flash1_rotationSpeed);
                image_shipSelector_iconObject_flash2.transform.eulerAngles = Vector3.forward * (image_shipSelector_iconObject_flash2.transform.eulerAngles.z + flash2_rotationSpeed);
            }
        }
        
        // If self-destruct display icon is shown, update it's values
        if (isShow_SelfDestruct_iconObject)
        {
            if (isShow_SelfDestruct_iconObject_flash)
            {
                image_SelfDestruct_iconObject_flash1.transform.eulerAngles = Vector3.forward * (image_SelfDestruct_iconObject_flash1.transform.eulerAngles.z + flash1_rotationSpeed);
                image_SelfDestruct_iconObject_flash2.transform.eulerAngles = Vector3.forward * (image_SelfDestruct_iconObject_flash2.transform.eulerAngles.z + flash2_rotationSpeed);
            }
        }
    }

    public void update_iconObject_flash_scale()
    {
        // If either display icons are shown, update the scale multiplier;
        if ((isShow_shipSelector_iconObject) || (isShow_SelfDestruct_iconObject))
        {
            // PingPong keeps the value in 0..1; with speed 0.2 it rises from 0 to 1 over 5 seconds
            // and falls back over the next 5. Unscaled time keeps it moving while Time.timeScale
            // is 0.
            flash1_scale_multiplier = Mathf.PingPong(flash1_scale_pingPongSpeed * Time.unscaledTime, 1f);
            flash2_scale_multiplier = Mathf.PingPong(flash2_scale_pingPongSpeed * Time.unscaledTime, 1f);
        }


        // If ship selector display icon is shown, update the scaling
        if (isShow_shipSelector_iconObject)
        {
            if (isShow_shipSelector_iconObject_flash)
            {
                // Maps the multiplier into the min..max range; for example, a multiplier of 0.5
                // gives 0.8 + 0.2 × 0.5 = 0.9.
                set_iconObject_image_scale(image_shipSelector_iconObject_flash1, flash_scale_min + (flash_scale_max - flash_scale_min) * flash1_scale_multiplier);
                set_iconObject_image_scale(image_shipSelector_iconObject_flash2, flash_scale_min + (flash_scale_max - flash_scale_min) * flash2_scale_multiplier);
            }
        }
        
        // If self-destruct display icon is shown, update it's values
        if (isShow_SelfDestruct_iconObject)
        {
            if (isShow_SelfDestruct_iconObject_flash)
            {
                set_iconObject_image_scale(image_SelfDestruct_iconObject_flash1, flash_scale_min + (flash_scale_max - flash_scale_min) * flash1_scale_multiplier);
                set_iconObject_image_scale(image_SelfDestruct_iconObject_flash2, flash_scale_min + (flash_scale_max - flash_scale_min) * flash2_scale_multiplier);
            }
        }
    }

    public void update_iconObject_flash_alpha()
    {
        // If either display icons are shown, update the alpha multiplier;
        if ((isShow_shipSelector_iconObject) || (isShow_SelfDestruct_iconObject))
        {
            // Uses speeds different from the scale pulse, so opacity and size drift out of phase.
            flash1_alpha_multiplier = Mathf.PingPong(flash1_alpha_pingPongSpeed * Time.unscaledTime, 1f);
            flash2_alpha_multiplier = Mathf.PingPong(flash2_alpha_pingPongSpeed * Time.unscaledTime, 1f);
        }


        // If ship selector display icon is shown, update the alpha
        if (isShow_shipSelector_iconObject)
        {
            if (isShow_shipSelector_iconObject_flash)
            {
                // Alpha runs from 100/255 to 200/255; a multiplier of 0.5 gives 150/255, about
                // 0.59.
                set_iconObject_image_alpha(image_shipSelector_iconObject_flash1, flash_alpha_min + (flash_alpha_max - flash_alpha_min) * flash1_alpha_multiplier);
                set_iconObject_image_alpha(image_shipSelector_iconObject_flash2, flash_alpha_min + (flash_alpha_max - flash_alpha_min) * flash2_alpha_multiplier);
            }
        }
        
        // If self-destruct display icon is shown, update the alpha
        if (isShow_SelfDestruct_iconObject)
        {
            if (isShow_SelfDestruct_iconObject_flash)
            {
                set_iconObject_image_alpha(image_SelfDestruct_iconObject_flash1, flash_alpha_min + (flash_alpha_max - flash_alpha_min) * flash1_alpha_multiplier);
                set_iconObject_image_alpha(image_SelfDestruct_iconObject_flash2, flash_alpha_min + (flash_alpha_max - flash_alpha_min) * flash2_alpha_multiplier);
            }
        }   
    }

    // Used mainly to pulse warning text colors
    public void update_warningText_color()
    {
        // When neither warning text is shown, warningColor keeps its last value.
        if ((isShow_shipSelector_warningText) || (isShow_SelfDestruct_warningText))
        {
            // Red stays 1 while green and blue ping-pong together at speed 2. The text therefore
            // goes from red to white in 0.5 seconds and back in 0.5 seconds, a one-second cycle.
            warningColor = new Color(1, Mathf.PingPong(warningText_color_flashingSpeed * Time.unscaledTime, 1f), Mathf.PingPong(warningText_color_flashingSpeed * Time.unscaledTime, 1f), 1);
        }

        // If ship selector display icon is shown, update it's warning text
        if (isShow_shipSelector_warningText)
        {
            // The pulsing color is applied to the ship selector warning text only.
            tmp_warningText_ShipSelecter.color = warningColor;
        }
    }

    public void set_iconObject_image_scale(Image image, float scale)
    {
        image.transform.localScale = new Vector2(scale, scale);
    }

    public void set_iconObject_image_alpha(Image image, float alpha)
    {
        // Keeps the image's RGB and replaces only the alpha.
        image.color = new Color(image.color.r, image.color.g, image.color.b, alpha);
    }

    // ----------------------------------------------------------------
    // Helper icon position and visibility calculations

    public void setHasPlayerSelectedTeamAndBeenAskedToSelectShip(bool hasPlayerSelectedTeamAndBeenAskedToSelectShip)
    {
        // Both icons are re-evaluated at once, because each one stays hidden until this flag is
        // true.
        this.hasPlayerSelectedTeamAndBeenAskedToSelectShip = hasPlayerSelectedTeamAndBeenAskedToSelectShip;
        update_should_show_shipSelector_iconObject();
        update_should_show_SelfDestruct_iconObject();
    }

    public void update_button_positions()
    {
        // if the ship selector is being displayed
        if (isShow_shipSelector_iconObject)
        {
            // The ship selector icon holds the first slot, so the self-destruct icon shifts beside
            // it; only the self-destruct position ever changes here.
            rt_position_SelfDestruct.anchoredPosition = new Vector2(button_2_Position_X, button_ALL_Position_Y);
        }
        // if the ship selector isn't being displayed
        else 
        {
            rt_position_SelfDestruct.anchoredPosition = new Vector2(button_1_Position_X, button_ALL_Position_Y);
        }
    }

    public void update_should_show_shipSelector_iconObject()
    {
        // Reset first so that every hide path leaves the warning text off. Only the two warning
        // branches set it true, before setShow_shipSelector_iconObject reads it.
        isShow_shipSelector_warningText = false;

        // If any link from the game manager to the active ship is missing, the icon is hidden; the
        // later calls rely on this chain being non-null.
        if ((GameMaster.GM.getGameManager()                                 == null) || 
            (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer()   == null)  || 
            (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer() == null)  ||
            (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip() == null)
            )
        {
            setShow_shipSelector_iconObject(false);
            return;
        }

        // The reminder is pointless while the ship selector menu is already open.
        if ((GameMaster.GM.getGameManager().inGameUIManager         == null) || 
            (GameMaster.GM.getGameManager().inGameUIManager.getShipSelector() == null) ||
            (GameMaster.GM.getGameManager().inGameUIManager.getShipSelector().isShipSelectorMenuOpen)
            )
        {
            setShow_shipSelector_iconObject(false);
            return;
        }

        if (!hasPlayerSelectedTeamAndBeenAskedToSelectShip)
        {
            setShow_shipSelector_iconObject(false);
            return;
        }

        // This check runs before the weapon slot check, so the super weapon warning wins when both
        // apply.
        if ((GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip() != null) && 
            (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().hasPlayerSuperWeaponThatIsNotEquipped_localOnly)
            )
        {
            tmp_warningText_ShipSelecter.GetComponent<Localize>().SetTerm(StringSettings.INGAME_SCREENBUTTONS_WARNING_EQUIP_SUPER_WEAPON);
            isShow_shipSelector_warningText = true;
            setShow_shipSelector_iconObject(true);
            return;
        }

        // Shown with the weapon warning when at least one weapon slot of the active ship is empty.
        if ((GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip() != null) && 
            (!GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().hasShipWeaponEquippedInAllWeaponSlots_localOnly)
            )
        {
            tmp_warningText_ShipSelecter.GetComponent<Localize>().SetTerm(StringSettings.INGAME_SCREENBUTTONS_WARNING_EQUIP_WEAPONS);
            isShow_shipSelector_warningText = true;
            setShow_shipSelector_iconObject(true);
            return;
        }

        // The ship is fully equipped, so no reminder is needed.
        setShow_shipSelector_iconObject(false);   
    }

    public void setShow_shipSelector_iconObject(bool isShow_shipSelector_iconObject)
    {
        this.isShow_shipSelector_iconObject = isShow_shipSelector_iconObject;
        
        // When this client setting is false, only the field changes. The CanvasGroup alphas and
        // the button positions are left as they were.
        if (!ClientSettings.IS_DISPLAY_SELF_DESTRUCT_ABILITY_ICON)
        {
            return;
        }


        if (isShow_shipSelector_iconObject)
        {
            // The percentage becomes a 0..1 alpha; for example, 75 gives 0.75. Showing either icon
            // makes the main group visible again.
            canvasGroup_main.alpha = Options_Video_Action_Helper.STATIC_OPACITY_PERCENTAGE / 100f;
            canvasGroup_Icon_ShipSelecter.alpha = 1f;

            // The caller must set isShow_shipSelector_warningText before calling this method.
            if (isShow_shipSelector_warningText)
            {
                canvasGroup_WarningText_ShipSelecter.alpha = 1f;
            }   
            else
            {
                canvasGroup_WarningText_ShipSelecter.alpha = 0f;
            }
        }
        else
        {
            canvasGroup_Icon_ShipSelecter.alpha = 0f;
            canvasGroup_WarningText_ShipSelecter.alpha = 0f;
        }
        
        // We always want to update the button positions.
        update_button_positions();
    }

    public void update_should_show_SelfDestruct_iconObject()
    {
        // This is the only assignment of the field, and it is true, like the initial value. The
        // self-destruct warning text therefore appears whenever its icon does.
        isShow_SelfDestruct_warningText = true;

        // Also hidden once the ship's self-destruct sequence has started, so the reminder stops
        // after it is used.
        if ((GameMaster.GM.getGameManager()                                 == null) || 
            (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer()   == null) || 
            (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer() == null)  ||
            (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip() == null) || 
            (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().syncVar_hasActivatedSelfDestructSequence)
            )
        {
            setShow_SelfDestruct_iconObject(false);
            return;
        }

        if ((GameMaster.GM.getGameManager().inGameUIManager         == null) || 
            (GameMaster.GM.getGameManager().inGameUIManager.getShipSelector() == null) ||
            (GameMaster.GM.getGameManager().inGameUIManager.getShipSelector().isShipSelectorMenuOpen)
            )
        {
            setShow_SelfDestruct_iconObject(false);
            return;        
        }

        if (!hasPlayerSelectedTeamAndBeenAskedToSelectShip)
        {
            setShow_SelfDestruct_iconObject(false);
            return;        
        }

        // Either a lost weapon fixture or a lost thruster fixture is enough on its own to show the
        // icon; weapons are checked first.
        if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().weaponManager.Get_has_any_weapon_fixtures_been_destroyed_or_disconnected())
        {
            setShow_SelfDestruct_iconObject(true);
            return;
        }
        
        if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().ship_Thruster_Manager.Get_has_any_thruster_fixtures_been_destroyed_or_disconnected())
        {
            setShow_SelfDestruct_iconObject(true);
            return;
        }

        // No fixture is lost, so the icon is hidden.
        setShow_SelfDestruct_iconObject(false);   
    }


    public void setShow_SelfDestruct_iconObject(bool isShow_SelfDestruct_iconObject)
    {
        // The field is stored even when the reminder option hides the icon. Update therefore keeps
        // animating its flash images, and Set_Player_Action_Helper_Overlay_Opacity counts it as
        // shown.
        this.isShow_SelfDestruct_iconObject = isShow_SelfDestruct_iconObject;
        
        
        // This is on purpose, it will still update the bool though.
        if ((isShow_SelfDestruct_iconObject) && (Options_Video_Action_Helper.STATIC_IS_ENABLE_SELF_DESTRUCT_REMINDER))
        {
            // Runs only when the reminder option is enabled; otherwise the else branch zeroes both
            // groups.
            canvasGroup_main.alpha = Options_Video_Action_Helper.STATIC_OPACITY_PERCENTAGE / 100f;
            canvasGroup_Icon_SelfDestruct.alpha = 1f;
            
            if (isShow_SelfDestruct_warningText)
            {
                canvasGroup_WarningText_SelfDestruct.alpha = 1f;
            }   
            else
            {
                canvasGroup_WarningText_SelfDestruct.alpha = 0f;
            }
        }
        else
        {
            canvasGroup_Icon_SelfDestruct.alpha = 0f;
            canvasGroup_WarningText_SelfDestruct.alpha = 0f;
        }

        // We always want to update the button positions.
        update_button_positions();
    }
    
    /// <summary>
    /// Hides both icons first, which also repositions them. It then zeroes the CanvasGroup found on
    /// canvas_main, which is looked up with GetComponent on each call.
    /// </summary>
    public void hideUIOnGameEnd()
    {
        setShow_shipSelector_iconObject(false);
        setShow_SelfDestruct_iconObject(false);
        canvas_main.GetComponent<CanvasGroup>().alpha = 0;
    }


    /// <summary>
    /// Only the main group alpha changes, so showing again restores whatever icon visibility was
    /// last set.
    /// </summary>
    public void setShow(bool isShow)
    {
        if (isShow)
        {
            canvasGroup_main.alpha = Options_Video_Action_Helper.STATIC_OPACITY_PERCENTAGE / 100f;
        }
        else
        {
            canvasGroup_main.alpha = 0f;
        }
    }


    /// <summary>
    /// Set to true to defer a self-destruct re-evaluation to the next FixedUpdate, which clears the
    /// flag after running it.
    /// </summary>
    public void Set_check_if_self_destruct_icon_should_show_this_fixed_update(bool check_if_self_destruct_icon_should_show_this_fixed_update)
    {
        this.check_if_self_destruct_icon_should_show_this_fixed_update = check_if_self_destruct_icon_should_show_this_fixed_update;
    }

    public void Set_Player_Action_Helper_Overlay_Size()
    {
        // Uniform scale from the size percentage option; for example, 80 gives 0.8 on both axes.
        rt_position_main.transform.localScale = new Vector2(1f * (Options_Video_Action_Helper.STATIC_SIZE_PERCENTAGE / 100f), 1f * (Options_Video_Action_Helper.STATIC_SIZE_PERCENTAGE / 100f));
    }

    public void Set_Player_Action_Helper_Overlay_Opacity()
    {
        // Leaves the main group alpha untouched when the HUD is off or both icons are hidden, so
        // an opacity change cannot make a hidden overlay visible.
        if (!ClientSettings.IS_SHOW_SCREEN_HUD)                 return;
        if ((!isShow_shipSelector_iconObject) && (!isShow_SelfDestruct_iconObject))         return;
        
        canvasGroup_main.alpha = Options_Video_Action_Helper.STATIC_OPACITY_PERCENTAGE / 100f;
    }
}
