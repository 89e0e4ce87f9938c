/*
 * Drives the capture-the-point match HUD: the match clock, the two team score panels, a flashing
 * overtime banner and one marker widget per capture point. Point widgets are created from a prefab
 * in addPoint, kept in a list, laid out in a centered row below the main area, and stepped each
 * frame and physics tick from Update and FixedUpdate. Scores and the clock are read from the
 * capture-the-point manager and game sync vars through GameMaster, and the score text is refreshed
 * on the next setTimerText call after setTeamScoreTextNeedUpdating(true). Visibility combines a
 * CanvasGroup alpha, the game-started and HUD settings, and the opacity percentage from the video
 * options.
 */
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class CaptureThePoint_UI : MonoBehaviour
{
    /// <summary>
    /// Template for each point widget; its root must carry a CaptureThePoint_PointUI component,
    /// because addPoint reads that component straight after instantiating.
    /// </summary>
    public GameObject prefab_captureThePoint_PointUI;
    
    /// <summary>
    /// Created in Awake, so addPoint and the per-frame loops have a list even if they run before
    /// Start.
    /// </summary>
    private List<CaptureThePoint_PointUI> list_captureThePoint_PointUI;
    
    [SerializeField] private Canvas canvas;
    
    [SerializeField] private RectTransform canvas_main;
    [SerializeField] private CanvasGroup canvas_main_canvasGroup;
    
    [SerializeField] private RectTransform rt_main_area;
    [SerializeField] private Image image_background_timer_main;
    [SerializeField] private TMPro.TMP_Text text_timer;
    
    [SerializeField] private Image image_background_main_scoreLeft;
    [SerializeField] private Image image_background_secondary_scoreLeft;
    [SerializeField] private TMPro.TMP_Text text_scoreLeft;
    
    [SerializeField] private Image image_background_main_scoreRight;
    [SerializeField] private Image image_background_secondary_scoreRight;
    [SerializeField] private TMPro.TMP_Text text_scoreRight;
    
    [SerializeField] private Image image_background_textOverMatchTime;
    [SerializeField] private TMPro.TMP_Text text_overMatchTimeArea;
    
    /// <summary>
    /// Vertical position shared by every point widget. It is recomputed from rt_main_area each time
    /// positions are laid out, so this initial value is replaced on the first layout.
    /// </summary>
    private float point_y_position = -60f;
    
    /// <summary>
    /// Set through setTeamScoreTextNeedUpdating and cleared by setTimerText, which defers the score
    /// refresh to the next clock update.
    /// </summary>
    private bool doesTeamScoreTextNeedUpdating = false;
    
    /// <summary>
    /// Set to true here and changed by nothing in this class, so updateTeamScoreAreaColors takes
    /// its first branch.
    /// </summary>
    private bool isShowScoreAreaBackgroundWithColorAtAllTimes = true;
    /// <summary>
    /// Remembered so setShow can restore the overtime banner's own state instead of tying it to the
    /// general show flag.
    /// </summary>
    private bool isShowOvertimeArea = false;
    
    /// <summary>
    /// Result of update_if_should_display_capture_the_point_UI. It is handed to newly added point
    /// widgets and gates set_UI_Opacity.
    /// </summary>
    private bool is_display_capture_the_point_UI = false;
    
    /// <summary>
    /// Multiplier on unscaled time for the overtime flash. At 2, the PingPong value covers a full 0
    /// to 1 to 0 swing each second.
    /// </summary>
    private float flashingSpeed = 2f;

    void Awake ()
    {
        list_captureThePoint_PointUI = new List<CaptureThePoint_PointUI>();
    }
    
    // Start is called before the first frame update
    void Start()
    {
        // A client that joins after the match has ended starts with the HUD hidden.
        if (GameMaster.GM.getGameManager().getGameSyncVars().getSyncVar_isGameEnded())
        {
            hideUIOnGameEnd();
        }
        
        if (!GameMaster.GM.getGameManager().getGameSyncVars().getSyncVar_isMatchInOvertime())
        {
            setShowOvertimeArea(false);
        }
        
        // Fills both score labels and colors from the synced scores before the first clock tick.
        updateBothTeamsScoreAreaTextAndColor();
        
        setShowOvertimeArea(GameMaster.GM.getGameManager().getGameSyncVars().getSyncVar_isMatchInOvertime());
        
        // Asks the manager to push the current remaining time, which reaches this UI through
        // setTimerText.
        GameMaster.GM.getGameManager().gameObjectiveManager.getCaptureThePointManager().setMatchTimeRemainingClock();
        
        // On a fresh object is_display_capture_the_point_UI is still false here, so this returns
        // early. The alpha is then set by the display check on the next line through setShow.
        set_UI_Opacity();
        
        update_if_should_display_capture_the_point_UI();
    }

    // Update is called once per frame
    void Update()
    {
        // Polled every frame so the banner and timer keep flashing for as long as the synced
        // overtime flag is set.
        if (GameMaster.GM.getGameManager().getGameSyncVars().getSyncVar_isMatchInOvertime())
        {
            updateOvertimeTextFlashingColor();
        }
        
        for (int i = 0; i < list_captureThePoint_PointUI.Count; i++)
        {
            // Point widgets are plain components driven from here, not by their own Unity
            // callbacks.
            list_captureThePoint_PointUI[i].update();
        }
    }
    
    void FixedUpdate()
    {
        for (int i = 0; i < list_captureThePoint_PointUI.Count; i++)
        {
            list_captureThePoint_PointUI[i].fixedUpdate();
        }
    }

    public void addPoint(CaptureThePoint_Point point)
    {
        // The instance is not parented here, so where it appears depends on the prefab and on what
        // setCaptureThePoint_PointUI and setPointUIPosition do.
        GameObject go = Instantiate(prefab_captureThePoint_PointUI);
        
        CaptureThePoint_PointUI captureThePoint_PointUI = go.transform.GetComponent<CaptureThePoint_PointUI>();
        
        captureThePoint_PointUI.setCaptureThePoint_Point(point);
        
        list_captureThePoint_PointUI.Add(captureThePoint_PointUI);
        
        // A point added while the HUD is hidden starts hidden too, matching the current display
        // decision.
        captureThePoint_PointUI.setShow(is_display_capture_the_point_UI);
        
        sortList_captureThePoint_PointUIs();
        
        // Every point is repositioned, because adding one changes the row's centering.
        setCaptureThePoint_PointUI_positions();
        
        Debug.Log("[CaptureThePoint_UI] addPoint");
    }
    
    public List<CaptureThePoint_PointUI> getList_captureThePoint_PointUI()
    {
        // Returns the live list, not a copy, so a caller that changes it changes what this class
        // iterates.
        return list_captureThePoint_PointUI;
    }
    
    public void sortList_captureThePoint_PointUIs()
    {
        
    }
    
    public void setCaptureThePoint_PointUI_positions()
    {
        float distance_x = 100f;
        
        float point_y_position_offset = 5f;
        
        // Places the row just under the bottom of the scaled main area. Example: anchored y -20,
        // height 80, scale 1.5 gives -20 - 120 - 5 = -145.
        point_y_position = rt_main_area.anchoredPosition.y - (rt_main_area.sizeDelta.y * rt_main_area.localScale.y) - point_y_position_offset;
        
        for (int i = 0; i < list_captureThePoint_PointUI.Count; i++)
        {
            // Centers the row on x = 0 with 100-unit spacing. With 3 points this gives -100, 0 and
            // 100; with 2 points -50 and 50; a single point sits at 0.
            float x_position = -(distance_x * (list_captureThePoint_PointUI.Count - 1) / 2) + (distance_x * i);
            
            list_captureThePoint_PointUI[i].setPointUIPosition(new Vector2(x_position, point_y_position));
        }
    }
    
    public void setTimerText(int clock_minutes, int clock_seconds)
    {
        // Negative values are shown by magnitude, so an overrun clock of -1 minute and -5 seconds
        // reads "01:05".
        text_timer.text = make_clock_number_two_digits_and_positive (clock_minutes) + ":" + make_clock_number_two_digits_and_positive (clock_seconds);
        
        if (doesTeamScoreTextNeedUpdating)
        {
            // The flag is cleared before the refresh, so one request leads to exactly one refresh
            // on the next tick.
            setTeamScoreTextNeedUpdating(false);
            
            updateBothTeamsScoreAreaTextAndColor();
        }
    }
    
    public static string make_clock_number_two_digits_and_positive (int clockNumber)
    {
        // Only the magnitude is formatted. Example: -7 becomes 7, which is then padded to "07".
        if (clockNumber < 0) clockNumber *= -1;
        
        string clockNumberString = "";
        
        if (clockNumber < 10 && clockNumber >= 0)
        {
            clockNumberString = "0" + clockNumber;
        }
        else
        {
            // Values of 10 or more are not padded or trimmed, so 125 stays "125".
            clockNumberString = clockNumber.ToString();
        }

        return clockNumberString;
    }
    
    public void updateTeamScoreText(byte teamNumber)
    {
        // The left label always shows the local player's team and the right label the other team.
        // Example: with the friendly team equal to team2, passing team2 writes score_team2 to the
        // left label and passing team1 writes score_team1 to the right label.
        if (GameManager.static_FriendlyTeamNumber == teamNumber)
        {
            if (teamNumber == FinalSettings.team1Number)
            {
                text_scoreLeft.text = GameMaster.GM.getGameManager().gameObjectiveManager.getCaptureThePointManager().getSyncVar_score_team1().ToString();
            }
            else if (teamNumber == FinalSettings.team2Number)
            {
                text_scoreLeft.text = GameMaster.GM.getGameManager().gameObjectiveManager.getCaptureThePointManager().getSyncVar_score_team2().ToString();
            }
        }
        else
        {
            if (teamNumber == FinalSettings.team1Number)
            {
                text_scoreRight.text = GameMaster.GM.getGameManager().gameObjectiveManager.getCaptureThePointManager().getSyncVar_score_team1().ToString();
            }
            else if (teamNumber == FinalSettings.team2Number)
            {
                text_scoreRight.text = GameMaster.GM.getGameManager().gameObjectiveManager.getCaptureThePointManager().getSyncVar_score_team2().ToString();
            }
        }
        
        // Colors are recomputed on every call, so updateBothTeamsScoreAreaTextAndColor applies
        // them twice.
        updateTeamScoreAreaColors();
    }
    
    public void updateTeamScoreAreaColors()
    {
        CaptureThePointManager captureThePointManager = GameMaster.GM.getGameManager().gameObjectiveManager.getCaptureThePointManager();
        
        // In this mode the colors do not depend on the score: the left panel always uses the
        // friendly background and the right panel the enemy background, both with neutral text.
        if (isShowScoreAreaBackgroundWithColorAtAllTimes)
        {
            setColorToArea_Background_ScoreLeft(StaticColorVariables.color_captureThePointUI_teamScoreArea_background_friendly);
            text_scoreLeft.color = StaticColorVariables.color_captureThePointUI_teamScoreArea_scoreText_neutral;
            
            setColorToArea_Background_ScoreRight(StaticColorVariables.color_captureThePointUI_teamScoreArea_background_enemy);
            text_scoreRight.color = StaticColorVariables.color_captureThePointUI_teamScoreArea_scoreText_neutral;
        }
        else if (captureThePointManager.getSyncVar_score_team1() > captureThePointManager.getSyncVar_score_team2())
        {
            if (GameManager.static_FriendlyTeamNumber == FinalSettings.team1Number)
            {
                setColorToArea_Background_ScoreLeft(StaticColorVariables.color_captureThePointUI_teamScoreArea_background_friendly);
                text_scoreLeft.color = StaticColorVariables.color_captureThePointUI_teamScoreArea_scoreText_neutral;
                
                setColorToArea_Background_ScoreRight(StaticColorVariables.color_captureThePointUI_teamScoreArea_background_neutral);
                text_scoreRight.color = StaticColorVariables.color_captureThePointUI_teamScoreArea_scoreText_enemy;
            }
            else if (GameManager.static_FriendlyTeamNumber == FinalSettings.team2Number)
            {
                setColorToArea_Background_ScoreLeft(StaticColorVariables.color_captureThePointUI_teamScoreArea_background_neutral);
                text_scoreLeft.color = StaticColorVariables.color_captureThePointUI_teamScoreArea_scoreText_friendly;
                
                setColorToArea_Background_ScoreRight(StaticColorVariables.color_captureThePointUI_teamScoreArea_background_enemy);
                text_scoreRight.color = StaticColorVariables.color_captureThePointUI_teamScoreArea_scoreText_neutral;
            }
        }
        else if (captureThePointManager.getSyncVar_score_team1() < captureThePointManager.getSyncVar_score_team2())
        {
            if (GameManager.static_FriendlyTeamNumber == FinalSettings.team1Number)
            {
                setColorToArea_Background_ScoreLeft(StaticColorVariables.color_captureThePointUI_teamScoreArea_background_neutral);
                text_scoreLeft.color = StaticColorVariables.color_captureThePointUI_teamScoreArea_scoreText_friendly;
                
                setColorToArea_Background_ScoreRight(StaticColorVariables.color_captureThePointUI_teamScoreArea_background_enemy);
                text_scoreRight.color = StaticColorVariables.color_captureThePointUI_teamScoreArea_scoreText_neutral;
            }
            else if (GameManager.static_FriendlyTeamNumber == FinalSettings.team2Number)
            {
                setColorToArea_Background_ScoreLeft(StaticColorVariables.color_captureThePointUI_teamScoreArea_background_friendly);
                text_scoreLeft.color = StaticColorVariables.color_captureThePointUI_teamScoreArea_scoreText_neutral;
                
                setColorToArea_Background_ScoreRight(StaticColorVariables.color_captureThePointUI_teamScoreArea_background_neutral);
                text_scoreRight.color = StaticColorVariables.color_captureThePointUI_teamScoreArea_scoreText_enemy;
            }
        }
        else
        {
            // A tied score uses the same colors as the always-colored mode.
            setColorToArea_Background_ScoreLeft(StaticColorVariables.color_captureThePointUI_teamScoreArea_background_friendly);
            text_scoreLeft.color = StaticColorVariables.color_captureThePointUI_teamScoreArea_scoreText_neutral;
            
            setColorToArea_Background_ScoreRight(StaticColorVariables.color_captureThePointUI_teamScoreArea_background_enemy);
            text_scoreRight.color = StaticColorVariables.color_captureThePointUI_teamScoreArea_scoreText_neutral;
        }
    }
    
    public void setShowOvertimeArea(bool isShow)
    {
        isShowOvertimeArea = isShow;
        
        if (isShow)
        {
            image_background_textOverMatchTime.enabled = true;
            text_overMatchTimeArea.enabled = true;
            
            // The banner text is set through an I2 localization term, so it follows the selected
            // language instead of a fixed string.
            text_overMatchTimeArea.transform.GetComponent<Localize>().SetTerm(StringSettings.INGAME_CAPTURE_THE_POINT_OVERTIME);
        }
        else
        {
            image_background_textOverMatchTime.enabled = false;
            text_overMatchTimeArea.enabled = false;
        }
    }
    
    public void updateOvertimeTextFlashingColor()
    {
        // Red and alpha stay at 1 while green and blue move between 0 and 1 together, so the text
        // cycles between red and white. Unscaled time keeps it flashing while the game's time
        // scale is 0.
        text_overMatchTimeArea.color = new Color(1f, Mathf.PingPong (flashingSpeed * Time.unscaledTime, 1f), Mathf.PingPong (flashingSpeed * Time.unscaledTime, 1f), 1f);
        
        text_timer.color = new Color(1f, Mathf.PingPong (flashingSpeed * Time.unscaledTime, 1f), Mathf.PingPong (flashingSpeed * Time.unscaledTime, 1f), 1f);
    }
    
    public void updateBothTeamsScoreAreaTextAndColor()
    {
        updateTeamScoreText(FinalSettings.team1Number);
        updateTeamScoreText(FinalSettings.team2Number);
    }
    
    public void setShowCaptureThePointUI (bool isShow)
    {
        if (isShow)
        {
            // The options percentage becomes the group alpha. For example 75 gives 0.75.
            canvas_main_canvasGroup.alpha = Options_Video_Game_Overview_Panel_UI.STATIC_OPACITY_PERCENTAGE / 100f;
        }
        else
        {
            canvas_main_canvasGroup.alpha = 0f;
        }
    }
    
    public void setShow(bool isShow)
    {
        setShowCaptureThePointUI(isShow);
        // The overtime banner is reapplied from its stored flag rather than from isShow.
        setShowOvertimeArea (isShowOvertimeArea);
        
        for (int i = 0; i < list_captureThePoint_PointUI.Count; i++)
        {
            list_captureThePoint_PointUI[i].setShow(isShow);
        }
    }

    public void update_if_should_display_capture_the_point_UI()
    {
        is_display_capture_the_point_UI = true;

        // Display starts as allowed and is cleared by either condition: the game has not started,
        // or the player has the screen HUD turned off.
        if (!GameMaster.GM.getGameManager().getGameSyncVars().hasGameStarted())     is_display_capture_the_point_UI = false;

        if (! ClientSettings.IS_SHOW_SCREEN_HUD)                                    is_display_capture_the_point_UI = false;

        setShow(is_display_capture_the_point_UI);
    }
    
    public void hideUIOnGameEnd()
    {
        // Unlike setShow, this does not change is_display_capture_the_point_UI. Point widgets get
        // their own end-of-game handling instead of setShow(false).
        setShowCaptureThePointUI(false);
        setShowOvertimeArea(false);
        
        for (int i = 0; i < list_captureThePoint_PointUI.Count; i++)
        {
            list_captureThePoint_PointUI[i].hideUIOnGameEnd();
        }
    }
    
    public void setTeamScoreTextNeedUpdating (bool doesTeamScoreTextNeedUpdating)
    {
        this.doesTeamScoreTextNeedUpdating = doesTeamScoreTextNeedUpdating;
    }
    
    public void setColorToArea_Background_ScoreLeft(Color color)
    {
        image_background_main_scoreLeft.color = color;
        image_background_secondary_scoreLeft.color = color;
    }
    
    public void setColorToArea_Background_ScoreRight(Color color)
    {
        image_background_main_scoreRight.color = color;
        image_background_secondary_scoreRight.color = color;
    }
    
    public void set_UI_Size(float value)
    {
        // The scale is applied evenly to x and y.
        rt_main_area.localScale = new Vector2 (1f * value, 1f * value);
        
        for (int i = 0; i < list_captureThePoint_PointUI.Count; i++)
        {
            list_captureThePoint_PointUI[i].setPointUISize(value);
        }
        
        // Positions are recomputed because point_y_position depends on rt_main_area.localScale.y.
        setCaptureThePoint_PointUI_positions();
    }
    
    public void set_UI_Opacity()
    {
        // Skips updating while the HUD is off or the UI is not being displayed, so an opacity
        // change cannot make a hidden HUD visible again.
        if (!ClientSettings.IS_SHOW_SCREEN_HUD)     return;

        if (!is_display_capture_the_point_UI) return;
        
        canvas_main_canvasGroup.alpha = Options_Video_Game_Overview_Panel_UI.STATIC_OPACITY_PERCENTAGE / 100f;
            
        for (int i = 0; i < list_captureThePoint_PointUI.Count; i++)
        {
            list_captureThePoint_PointUI[i].setPointUIOpacity();
        }
    }
    
    /// <summary>
    /// Exposes the serialized Canvas reference assigned in the inspector.
    /// </summary>
    public Canvas GetCanvas(){
        return canvas;
    }

}
