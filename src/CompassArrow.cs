/*
 * Drives one on-screen compass arrow. Its type picks the arrow colour, its base scale and which
 * centre icon exists, and the player's compass options scale and fade it. The arrow shows only
 * when three flags agree: the global HUD setting, the show flag and the active flag.
 * setShowCompassArrow and setCompassArrowActive therefore both end in setShow, and deactivating
 * also clears the show flag. Awake leaves the arrow active but hidden with every centre icon off,
 * and setCompassArrowType then turns on the icon its type uses. update is not a Unity message, so
 * a caller has to invoke it.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using HeathenEngineering.SteamworksIntegration;
using Mirror;
using Steamworks;
using UnityEngine.SceneManagement;

public class CompassArrow : MonoBehaviour
{
    [SerializeField] private Transform transform_to_point_towards;
    [SerializeField] private CompassArrowType compassArrowType;
    private bool isShowing = false;
    [SerializeField] private bool isCompassArrowActive = true;
    private bool isShowCompassArrow = true;
    private Color color_arrow;
    /// <summary>
    /// Base scale before the options percentage is applied. Types with no case in
    /// setScaleToCompassArrow, such as LocalPlayerSpawnPoint, keep this default.
    /// </summary>
    private float compassArrowScale = 0.1f;

    [SerializeField] private Canvas canvas;
    [SerializeField] private CanvasGroup canvasGroup;

    [SerializeField] private RectTransform rectTransform_arrow;
    [SerializeField] private Image image_arrow;
    [SerializeField] private TMP_Text centerIcon_text;
    [SerializeField] private Image centerIcon_img_background;
    [SerializeField] private Image centerIcon_img;

    public CompassObject_InsideCameraBoundsChecker insideCameraBoundsChecker;

    void Awake()
    {
        setCompassArrowActive(true);
        // Runs after activation, so every arrow starts hidden whatever the HUD setting.
        setShowCompassArrow(false);

        canvas.sortingOrder = FinalSettings.Canvas_Sorting_Order_CompassArrows;

        centerIcon_text.gameObject.SetActive(false);
        centerIcon_img_background.gameObject.SetActive(false);
        centerIcon_img.gameObject.SetActive(false);
    }

    void Start()
    {
        setCompassArrowOpacity();
    }

    public void setShowCompassArrow(bool isShow)
    {
        isShowCompassArrow = isShow;

        // With the HUD setting off, a request to show still hides the arrow, but the show flag
        // stays true.
        if (ClientSettings.IS_SHOW_SCREEN_HUD && isShowCompassArrow && isCompassArrowActive)
        {
            setShow(true);
        }
        else
        {
            setShow(false);
        }
    }

    public void update()
    {
        if (compassArrowType == CompassArrowType.GameObjective_CaptureThePoint)
        {
            // Sets the label's local z angle to minus the arrow's world z angle. An arrow at 90°
            // gives the label -90°, so a label that turns with the arrow stays upright.
            centerIcon_text.transform.localEulerAngles = -Vector3.forward * rectTransform_arrow.eulerAngles.z;
        }
        else if (compassArrowType == CompassArrowType.PowerupSpawnArea)
        {

        }
    }

    public void setCompassArrowActive(bool isActive)
    {
        isCompassArrowActive = isActive;

        if (!isActive)
        {
            // Clears the show flag as well. Calling setCompassArrowActive(true) later does not
            // bring the arrow back; setShowCompassArrow(true) is also needed.
            setShowCompassArrow(false);
        }    
    }
    public bool getIsCompassArrowActive()
    { return isCompassArrowActive; }

    public RectTransform getRectTransform()
    { return rectTransform_arrow; }

    public Image getImage_arrow()
    { return image_arrow; }

    public Transform getTransform_to_point_towards()
    { return transform_to_point_towards; }
    public void setTransform_to_point_towards(Transform transform_to_point_towards)
    { this.transform_to_point_towards = transform_to_point_towards; }

    public void setCompassArrowType(CompassArrowType compassArrowType)
    {
        this.compassArrowType = compassArrowType;
        // Colour and scale are read from the type, so they must run after the field is assigned.
        setColorToCompassArrow();
        setScaleToCompassArrow();

        if (compassArrowType == CompassArrowType.GameObjective_CaptureThePoint)
        {
            centerIcon_text.gameObject.SetActive(true);
        }
        else if (compassArrowType == CompassArrowType.PowerupSpawnArea)
        {
            centerIcon_img_background.gameObject.SetActive(true);
            centerIcon_img.gameObject.SetActive(true);
        }
    }

    public void setColorToCompassArrow()
    {
        // Types with no branch here keep whatever colour the arrow already has.
        if (compassArrowType == CompassArrowType.LocalPlayerSpawnPoint)
        {
            setColor(StaticColorVariables.teamColor_friendly);
        }
        else if (compassArrowType == CompassArrowType.GameObjective_CaptureThePoint)
        {
            setColor(StaticColorVariables.color_objective_neutral);
        }
        else if (compassArrowType == CompassArrowType.SpawnArea_Team1)
        {
            // Compares against the friendly team number at call time. The result is fixed until
            // this method runs again.
            if (GameManager.static_FriendlyTeamNumber == FinalSettings.team1Number)
            {
                setColor(StaticColorVariables.teamColor_friendly);
            }
            else
            {
                setColor(StaticColorVariables.teamColor_enemy);
            }
        }
        else if (compassArrowType == CompassArrowType.SpawnArea_Team2)
        {
            if (GameManager.static_FriendlyTeamNumber == FinalSettings.team2Number)
            {
                setColor(StaticColorVariables.teamColor_friendly);
            }
            else
            {
                setColor(StaticColorVariables.teamColor_enemy);
            }
        }
        else if (compassArrowType == CompassArrowType.PowerupSpawnArea)
        {
            setColor(StaticColorVariables.color_item_pickup_capture_area_compassArrow_active);
        }
    }
    public void setColor(Color color)
    {
        // Only the hue is taken from the argument. Alpha is always replaced with the shared arrow
        // alpha.
        image_arrow.color = new Color(color.r, color.g, color.b, StaticColorVariables.color_compassArrow_alpha);
    }

    public void setScaleToCompassArrow()
    {
        if (compassArrowType == CompassArrowType.GameObjective_CaptureThePoint)
        {
            compassArrowScale = 0.12f;
        }
        else if (compassArrowType == CompassArrowType.SpawnArea_Team1 ||
                compassArrowType == CompassArrowType.SpawnArea_Team2)
        {
            compassArrowScale = 0.1f;
        }
        else if (compassArrowType == CompassArrowType.PowerupSpawnArea)
        {
            compassArrowScale = 0.07f;
        }

        // Applies the new base together with the current size option.
        setCompassArrowScale();
    }

    public void hideUIOnGameEnd()
    {
        setCompassArrowActive(false);
    }

    public void setShow(bool isShow)
    {
        isShowing = isShow;

        if (isShow)
        {
            // If the show flag is false, showing enables nothing. This can only happen through a
            // direct call to setShow.
            if (isShowCompassArrow)
            {
                image_arrow.enabled = true;
                centerIcon_text.enabled = true;
                centerIcon_img_background.enabled = true;
                centerIcon_img.enabled = true;
            }
        }
        else
        {
            image_arrow.enabled = false;
            centerIcon_text.enabled = false;
            centerIcon_img_background.enabled = false;
            // Resets the progress fill, so a hidden icon comes back empty.
            centerIcon_img.fillAmount = 0;
            centerIcon_img.enabled = false;
        }
    }

    public void set_centerIcon_text(string s)
    {
        centerIcon_text.text = s;
    }

    public void set_CenterIcon_img_fillAmount(float fillAmount)
    {
        centerIcon_img.fillAmount = fillAmount;

        // Hides the background at zero fill, so an empty progress icon has no backdrop.
        if (fillAmount > 0)
        {
            centerIcon_img_background.enabled = true;
        }
        else
        {
            centerIcon_img_background.enabled = false;
        }
    }

    public bool getIsShowCompassArrow()
    {
        return isShowCompassArrow;
    }

    public void setCompassArrowOpacity()
    {
        // A 75 percent option gives an alpha of 0.75 for the arrow and its icons. Public so it can
        // be applied again after Start.
        canvasGroup.alpha = (Options_Video_Compass_UI.STATIC_OPACITY_PERCENTAGE / 100f);
    }

    public void setCompassArrowScale()
    {
        // Uniform scale of base times the size percentage: a capture point at 150 percent gives
        // 0.12 × 1.5 = 0.18.
        rectTransform_arrow.localScale = new Vector2(compassArrowScale * (Options_Video_Compass_UI.STATIC_SIZE_PERCENTAGE / 100f), 
                                                    compassArrowScale * (Options_Video_Compass_UI.STATIC_SIZE_PERCENTAGE / 100f));
    }
}
