/*
 * Drives the on-screen marker for one capture point, reading state from its CaptureThePoint_Point
 * and showing lock or owner colour, capture progress, per-team player counts, a contested warning
 * and the unlock timer. The point reference must be set with setCaptureThePoint_Point before
 * Start, which dereferences it and registers this UI back on the point. After that, another object
 * must call update and fixedUpdate. fixedUpdate re-evaluates which parts are visible and refreshes
 * counts. update resizes the bar and animates the warning only while those parts are visible.
 * Overall opacity comes from a video option and a HUD setting, and is zeroed when the game ends.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CaptureThePoint_PointUI : MonoBehaviour
{
    /// <summary>
    /// These start true so that the first call to each change-guarded setter with false really
    /// disables the elements; if they started false, that first hide would be skipped.
    /// </summary>
    bool isShow_PointCaptureProgressBar = true;
    bool isShow_NumberOfPlayersOnPointArea = true;
    bool isShow_ContestedWarning = true;
    /// <summary>
    /// Remembers the user's show/hide choice from setShow so setPointUIOpacity does not bring back
    /// a marker the user turned off.
    /// </summary>
    bool is_display_capture_the_point_point_UI = true;

    [SerializeField] RectTransform canvas_main;
    [SerializeField] CanvasGroup canvasGroup_main;


    [SerializeField] Image image_background_point_main;
    [SerializeField] Image image_background_point_secondary;

    [SerializeField] TMP_Text text_timeUntilPointUnlocks;
    [SerializeField] TMP_Text text_identificationLetter;

    [SerializeField] Image image_background_left_friendlyNumberOfPlayers_main;
    [SerializeField] Image image_background_left_friendlyNumberOfPlayers_secondary;
    [SerializeField] TMP_Text text_friendlyNumberOfPlayers;

    [SerializeField] Image image_background_right_enemyNumberOfPlayers_main;
    [SerializeField] Image image_background_right_enemyNumberOfPlayers_secondary;
    [SerializeField] TMP_Text text_enemyNumberOfPlayers;

    [SerializeField] Image image_background_captureProgress_main;
    [SerializeField] Image image_background_captureProgress_secondary;
    [SerializeField] RectTransform rectTransform_background_captureProgress_bar;
    [SerializeField] Image image_background_captureProgress_bar;

    [SerializeField] Image image_background_contested_warning;
    [SerializeField] TMP_Text text_contested_warning;

    /// <summary>
    /// Multiplier on unscaled time for the contested warning. At 2 the tint completes one full
    /// cycle each second.
    /// </summary>
    float flashingSpeed = 2f;

    /// <summary>
    /// Last count written to each text. The initial 99 makes the first comparison write the real
    /// count, unless a team truly has 99 players on the point.
    /// </summary>
    byte numberOfFriendlyPlayersOnPoint = 99;
    byte numberOfEnemyPlayersOnPoint = 99;

    CaptureThePoint_Point captureThePoint_point;


    /// <summary>
    /// Runs before Start, so the unlock timer stays hidden until setPointUIColorsAtStart finds the
    /// point locked.
    /// </summary>
    private void Awake()
    {
        setShowText_TimeUntilPointUnlocks(false);
    }

    void Start()
    {
        checkIfNumberOfPlayersOnPointAreaShouldShow();
        checkIfContestedWarningShouldShow();
        updateNumberOfPlayersOnPointAreaText();
        updateCaptureProgressBarSize();
        setCaptureProgressBarColor();
        setPointUIColorsAtStart();
        // Registers this UI on the point so the point can push later changes to it. This line and
        // the calls above it all need captureThePoint_point set beforehand.
        captureThePoint_point.setCaptureThePoint_PointUI(this);
        setText_TimeUntilPointUnlocks(captureThePoint_point.getInt_timeUntilPointUnlocks());
        setText_Point_IdentificationLetter(captureThePoint_point.getPoint_identificationLetter());
        setPointUIOpacity();
    }

    /// <summary>
    /// Unity does not call this by itself because the name is lower-case; it runs only when invoked
    /// explicitly, typically once per frame.
    /// </summary>
    public void update()
    {
        if (isShow_PointCaptureProgressBar)
        {
            updateCaptureProgressBarSize();
        }
        if (isShow_ContestedWarning)
        {
            update_contested_warning_text_flashing_color();
        }
    }

    /// <summary>
    /// Visibility is re-checked here first, so the count text is refreshed only when the area is
    /// showing.
    /// </summary>
    public void fixedUpdate()
    {
        checkIfPointCaptureProgressBarShouldShow();
        checkIfNumberOfPlayersOnPointAreaShouldShow();
        checkIfContestedWarningShouldShow();
        if (isShow_NumberOfPlayersOnPointArea)
        {
            updateNumberOfPlayersOnPointAreaText();
        }
    }

    public void setPointUIPosition(Vector2 position)
    {
        image_background_point_main.GetComponent<RectTransform>().anchoredPosition = position;
    }

    /// <summary>
    /// A lock takes precedence over ownership, and a captured-by team number of 0 is treated as not
    /// captured, giving the neutral colour.
    /// </summary>
    public void setPointUIColorsAtStart()
    {
        if (captureThePoint_point.getSyncVar_isPointLocked())
        {
            setLockPoint();
        }
        else if (captureThePoint_point.getSyncVar_pointCapturedByTeamNumber() != 0)
        {
            setPointCapturedByTeam();
        }
        else
        {
            setUnlockPoint();
        }
        setCaptureProgressBarColor();
    }

    /// <summary>
    /// Colours the bar by which side is capturing, so any case that is not friendly capturing,
    /// including no one, gets the enemy colour.
    /// </summary>
    public void setCaptureProgressBarColor()
    {
        if (captureThePoint_point.getIsFriendlyTeamCapturing())
        {
            setNewCaptureProgressBarColor(StaticColorVariables.teamColor_friendly);
        }
        else
        {
            setNewCaptureProgressBarColor(StaticColorVariables.teamColor_enemy);
        }
    }

    public void setUnlockPoint()
    {
        setNewPointColor(StaticColorVariables.color_objective_neutral);
        setShowText_TimeUntilPointUnlocks(false);
    }

    public void setLockPoint()
    {
        setNewPointColor(StaticColorVariables.color_objective_locked);
        setShowText_TimeUntilPointUnlocks(true);
    }

    /// <summary>
    /// Leaves the colour unchanged when the point is owned by no team (0). Any owner other than the
    /// local friendly team is drawn as enemy.
    /// </summary>
    public void setPointCapturedByTeam()
    {
        if (captureThePoint_point.getSyncVar_pointCapturedByTeamNumber() != 0)
        {
            if (captureThePoint_point.getSyncVar_pointCapturedByTeamNumber() == GameManager.static_FriendlyTeamNumber)
            {
                setNewPointColor(StaticColorVariables.color_objective_captured_friendly);
            }
            else
            {
                setNewPointColor(StaticColorVariables.color_objective_captured_enemy);
            }
        }
    }

    public void setNewPointColor(Color color)
    {
        image_background_point_secondary.color = color;
    }

    public void setNewCaptureProgressBarColor(Color color)
    {
        image_background_captureProgress_bar.color = color;
    }

    /// <summary>
    /// Shows the bar when there is partial progress in either direction. It also shows when players
    /// of a team stand on a point that team does not already own. For example, two team1 players on
    /// a team1-owned point at zero progress hide it, but one team2 player there shows it.
    /// </summary>
    public void checkIfPointCaptureProgressBarShouldShow()
    {
        if (captureThePoint_point.getPointCaptureProgress() != 0 || (captureThePoint_point.getSyncVar_Struct_CaptureThePoint_PointCaptureData().numberOfTeam1PlayersOnPoint > 0 && captureThePoint_point.getSyncVar_pointCapturedByTeamNumber() != FinalSettings.team1Number) || (captureThePoint_point.getSyncVar_Struct_CaptureThePoint_PointCaptureData().numberOfTeam2PlayersOnPoint > 0 && captureThePoint_point.getSyncVar_pointCapturedByTeamNumber() != FinalSettings.team2Number))
        {
            setShowPointCaptureProgressBar(true);
        }
        else
        {
            setShowPointCaptureProgressBar(false);
        }
    }

    /// <summary>
    /// Contested means both teams have at least one player on the point at the same time.
    /// </summary>
    public void checkIfContestedWarningShouldShow()
    {
        if (captureThePoint_point.getSyncVar_Struct_CaptureThePoint_PointCaptureData().numberOfTeam1PlayersOnPoint > 0 && captureThePoint_point.getSyncVar_Struct_CaptureThePoint_PointCaptureData().numberOfTeam2PlayersOnPoint > 0)
        {
            setShow_ContestedWarning(true);
        }
        else
        {
            setShow_ContestedWarning(false);
        }
    }

    /// <summary>
    /// Acts only on an actual change, so repeated calls each tick do not touch the components.
    /// </summary>
    public void setShow_ContestedWarning(bool isShow)
    {
        if (isShow_ContestedWarning != isShow)
        {
            isShow_ContestedWarning = isShow;

            if (isShow_ContestedWarning)
            {
                image_background_contested_warning.enabled = true;
                text_contested_warning.enabled = true;
            }
            else
            {
                image_background_contested_warning.enabled = false;
                text_contested_warning.enabled = false;
            }
        }
    }

    /// <summary>
    /// Red stays at 1 while green and blue ping-pong between 0 and 1, so the text pulses between
    /// red and white. Unscaled time keeps it pulsing even when the time scale is 0.
    /// </summary>
    public void update_contested_warning_text_flashing_color()
    {
        text_contested_warning.color = new Color(1f, Mathf.PingPong(flashingSpeed * Time.unscaledTime, 1f), Mathf.PingPong(flashingSpeed * Time.unscaledTime, 1f), 1f);
    }

    /// <summary>
    /// The count badges appear as soon as either team has one or more players on the point.
    /// </summary>
    public void checkIfNumberOfPlayersOnPointAreaShouldShow()
    {
        if (captureThePoint_point.getSyncVar_Struct_CaptureThePoint_PointCaptureData().numberOfTeam1PlayersOnPoint > 0 || captureThePoint_point.getSyncVar_Struct_CaptureThePoint_PointCaptureData().numberOfTeam2PlayersOnPoint > 0)
        {
            setShowNumberOfPlayersOnPointArea(true);
        }
        else
        {
            setShowNumberOfPlayersOnPointArea(false);
        }
    }

    public void setShowPointCaptureProgressBar(bool isShow)
    {
        if (isShow_PointCaptureProgressBar != isShow)
        {
            isShow_PointCaptureProgressBar = isShow;

            if (isShow_PointCaptureProgressBar)
            {
                image_background_captureProgress_main.enabled = true;
                image_background_captureProgress_secondary.enabled = true;
                image_background_captureProgress_bar.enabled = true;
            }
            else
            {
                image_background_captureProgress_main.enabled = false;
                image_background_captureProgress_secondary.enabled = false;
                image_background_captureProgress_bar.enabled = false;
            }
        }
    }

    /// <summary>
    /// Unlike the other show setters, this has no change guard and sets the component every call.
    /// </summary>
    public void setShowText_TimeUntilPointUnlocks(bool isShow)
    {
        if (isShow)
        {
            text_timeUntilPointUnlocks.enabled = true;
        }
        else
        {
            text_timeUntilPointUnlocks.enabled = false;
        }
    }

    public void setText_TimeUntilPointUnlocks(int time)
    {
        text_timeUntilPointUnlocks.text = time.ToString();
    }

    public void setShowNumberOfPlayersOnPointArea(bool isShow)
    {
        if (isShow_NumberOfPlayersOnPointArea != isShow)
        {
            isShow_NumberOfPlayersOnPointArea = isShow;

            if (isShow_NumberOfPlayersOnPointArea)
            {
                image_background_left_friendlyNumberOfPlayers_main.enabled = true;
                image_background_left_friendlyNumberOfPlayers_secondary.enabled = true;
                text_friendlyNumberOfPlayers.enabled = true;

                image_background_right_enemyNumberOfPlayers_main.enabled = true;
                image_background_right_enemyNumberOfPlayers_secondary.enabled = true;
                text_enemyNumberOfPlayers.enabled = true;
            }
            else
            {
                image_background_left_friendlyNumberOfPlayers_main.enabled = false;
                image_background_left_friendlyNumberOfPlayers_secondary.enabled = false;
                text_friendlyNumberOfPlayers.enabled = false;

                image_background_right_enemyNumberOfPlayers_main.enabled = false;
                image_background_right_enemyNumberOfPlayers_secondary.enabled = false;
                text_enemyNumberOfPlayers.enabled = false;
            }
        }
    }

    /// <summary>
    /// The sign of the progress only tells which side is gaining. The bar width uses its magnitude
    /// out of 100, so a progress of -40 or 40 both give an x scale of 0.4.
    /// </summary>
    public void updateCaptureProgressBarSize()
    {
        if (captureThePoint_point.getPointCaptureProgress() >= 0)
        {
             rectTransform_background_captureProgress_bar.localScale = new Vector2(captureThePoint_point.getPointCaptureProgress() / 100f, 1);
        }
        else
        {
             rectTransform_background_captureProgress_bar.localScale = new Vector2(- captureThePoint_point.getPointCaptureProgress() / 100f, 1);
        }
    }

    /// <summary>
    /// Maps team1/team2 counts to the friendly (left) and enemy (right) badges based on the local
    /// team. If the local team matches neither number, nothing is updated. Text is rewritten only
    /// when a count differs from the cached value.
    /// </summary>
    public void updateNumberOfPlayersOnPointAreaText()
    {
        if (GameManager.static_FriendlyTeamNumber == FinalSettings.team1Number)
        {
            if (captureThePoint_point.getSyncVar_Struct_CaptureThePoint_PointCaptureData().numberOfTeam1PlayersOnPoint != numberOfFriendlyPlayersOnPoint)
            {
                numberOfFriendlyPlayersOnPoint = captureThePoint_point.getSyncVar_Struct_CaptureThePoint_PointCaptureData().numberOfTeam1PlayersOnPoint;
                text_friendlyNumberOfPlayers.text = numberOfFriendlyPlayersOnPoint.ToString();
            }
            if (captureThePoint_point.getSyncVar_Struct_CaptureThePoint_PointCaptureData().numberOfTeam2PlayersOnPoint != numberOfEnemyPlayersOnPoint)
            {
                numberOfEnemyPlayersOnPoint = captureThePoint_point.getSyncVar_Struct_CaptureThePoint_PointCaptureData().numberOfTeam2PlayersOnPoint;
                text_enemyNumberOfPlayers.text = numberOfEnemyPlayersOnPoint.ToString();
            }
        }
        else if (GameManager.static_FriendlyTeamNumber == FinalSettings.team2Number)
        {
            if (captureThePoint_point.getSyncVar_Struct_CaptureThePoint_PointCaptureData().numberOfTeam2PlayersOnPoint != numberOfFriendlyPlayersOnPoint)
            {
                numberOfFriendlyPlayersOnPoint = captureThePoint_point.getSyncVar_Struct_CaptureThePoint_PointCaptureData().numberOfTeam2PlayersOnPoint;
                text_friendlyNumberOfPlayers.text = numberOfFriendlyPlayersOnPoint.ToString();
            }
            if (captureThePoint_point.getSyncVar_Struct_CaptureThePoint_PointCaptureData().numberOfTeam1PlayersOnPoint != numberOfEnemyPlayersOnPoint)
            {
                numberOfEnemyPlayersOnPoint = captureThePoint_point.getSyncVar_Struct_CaptureThePoint_PointCaptureData().numberOfTeam1PlayersOnPoint;
                text_enemyNumberOfPlayers.text = numberOfEnemyPlayersOnPoint.ToString();
            }
        }
    }

    public void setCaptureThePoint_Point(CaptureThePoint_Point captureThePoint_Point)
    {
        captureThePoint_point = captureThePoint_Point;
    }

    public void setText_Point_IdentificationLetter( string letter)
    {
        text_identificationLetter.text = letter;
    }

    /// <summary>
    /// Only zeroes the alpha and leaves the show flag untouched, so a later setPointUIOpacity call
    /// can make the marker visible again.
    /// </summary>
    public void hideUIOnGameEnd()
    {
        canvasGroup_main.alpha = 0;
    }


    //SETTING METHODS
    public void setShow(bool isShow)
    {
        is_display_capture_the_point_point_UI = isShow;
        if (isShow)
        {
            canvasGroup_main.alpha = Options_Video_Game_Overview_Panel_UI.STATIC_OPACITY_PERCENTAGE / 100f;
        }
        else
        {
            canvasGroup_main.alpha = 0;
        }
    }

    public void setPointUISize(float value)
    {
        // Scales uniformly around the marker's own pivot; a value of 1 restores the default size.
        image_background_point_main.transform.localScale = new Vector2(1 * value, 1 * value);
    }

    /// <summary>
    /// Re-applies the configured opacity only when the screen HUD is enabled and the user has not
    /// hidden this marker. Otherwise the current alpha is kept as is.
    /// </summary>
    public void setPointUIOpacity()
    {
        if (!ClientSettings.IS_SHOW_SCREEN_HUD)
        {
            return;
        }
        if (!is_display_capture_the_point_point_UI)
        {
            return;
        }
        canvasGroup_main.alpha = Options_Video_Game_Overview_Panel_UI.STATIC_OPACITY_PERCENTAGE / 100f;
    }
}
