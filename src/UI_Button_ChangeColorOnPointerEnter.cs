/*
 * Animates a UI button's colors, main text offset and edge effects from OnPointerEnter and
 * OnPointerExit calls. Those calls count active enters and set a hover target. Update then
 * advances a lerp over about 0.1 s of unscaled time and passes the resulting multiplier_isHovered,
 * between 0 and 1, to updateHoveredLerpValues, which blends main and secondary colors from normal
 * toward highlighted on every listed text and image. Selected and disabled states paint fixed
 * colors and stop Update's animation. Optional DOTween effects run on enter, and an optional
 * coroutine cycles the secondary highlight color while hovered.
 */
using System.Collections;
using System.Collections.Generic; //for using lists
using TMPro; //for UI
using UnityEngine; //for unity
using UnityEngine.UI;
using DG.Tweening;
using pelverio;


public class UI_Button_ChangeColorOnPointerEnter : MonoBehaviour 
{
    /// <summary>
    /// Serves as both the inspector setting and the runtime disabled flag. While true, Update skips
    /// all animation, setIsSelected is ignored and both enter effects return early.
    /// </summary>
    [SerializeField] private bool isDisableButton = false;
    /// <summary>
    /// When set, Start disables the button if Static_SteamMethods.IsDemo() is true and records that
    /// in is_UI_DEMO_APP_Disabled, which Get_is_UI_DEMO_APP_Disabled returns.
    /// </summary>
    [SerializeField] private bool isDisableButton_when_DEMO_APP = false;
    private bool is_UI_DEMO_APP_Disabled = false;
    [SerializeField] private bool is_play_scaling_effect_on_cursor_enter = true;
    

    [SerializeField] private bool isSelected;
    private bool isHovered;

	[Header ("Main Texts and Images")]
	[SerializeField] List<TMP_Text> list_TMP_texts_to_change_color_on_MAIN = new List<TMP_Text>();
	[SerializeField] List<Image> list_images_to_change_color_on_MAIN = new List<Image>();

    [Header ("Secondary Images")]
	[SerializeField] List<Image> list_images_to_change_color_on_SECONDARY = new List<Image>();
	/// <summary>
	/// Infotexts take the main blended color, but their alpha equals multiplier_isHovered, so they
	/// are invisible at rest and fully opaque at full hover.
	/// </summary>
	[SerializeField] List<TMP_Text> list_tmp_buttonTexts_to_change_color_on_INFOTEXT = new List<TMP_Text>();
    
    [Header("Main colors")]
    [SerializeField] private Color color_MAIN_normal;
    [SerializeField] private Color color_MAIN_highlighted;
    [SerializeField] private Color color_MAIN_selected;
    [SerializeField] private Color color_MAIN_disabled;
    [Header("Secondary colors")]
    [SerializeField] private Color color_SECONDARY_normal;
    [SerializeField] private Color color_SECONDARY_highlighted;
    [SerializeField] private Color color_SECONDARY_selected;
    [SerializeField] private Color color_SECONDARY_disabled;

	[Header ("Text movement")]
    [SerializeField] private bool isMoveMainText = false;
    /// <summary>
    /// This is the anchored Y offset at full hover, scaled by multiplier_isHovered: with 7 and a
    /// multiplier of 0.5, the text sits 3.5 units up.
    /// </summary>
    [SerializeField] private float text_main_posYOffset_when_hovered = 7;
	[SerializeField] private RectTransform rectTransform_text_main;

	[Header ("Button transforms")]
	[SerializeField]
	private RectTransform rt_image_button_edge;
    [SerializeField]
    private RectTransform rt_image_button_edge2;
    [SerializeField]
    private Image image_button_edge2; //for getting current opacity
    /// <summary>
    /// Cached from rt_image_button_edge.offsetMin.x on the first bounce. A value of 0 means it is
    /// not cached yet, so a real offset of 0 is reread on every bounce.
    /// </summary>
    private float rt_image_edge_position_offset_start;
	

    [Header ("Effects")]
	[SerializeField] private bool isEnable_on_mouse_over_border_effect = false;
    [SerializeField] private bool is_Enable_rainbow_colors_on_mouse_over = false;

	/// <summary>
	/// A value of 0 paints normal colors and 1 paints highlighted colors; values in between blend
	/// linearly.
	/// </summary>
	private float multiplier_isHovered = 0f;
	/// <summary>
	/// current_lerp_t runs from 0 to 1 and is clamped at 1; setIsHovered sets lerp_from_value and
	/// lerp_to_value to 0 and 1 in the order matching the hover target.
	/// </summary>
	private float current_lerp_t, lerp_from_value, lerp_to_value;
	private float time_for_lerp_to_go_from_0_to_1 = .1f;
    private int number_of_OnPointerEnters_active = 0; //because of childs having UI_Button_ChangeColorOnPointerEnter script as well

    private float rainbow_colors_cycle_speed = 5;
    private Color32[] rainbow_colors;
    private bool is_coroutine_cycle_rainbow_colors_running = false;
    private Color32 current_rainbow_color;
    /// <summary>
    /// Created once in init_rainbow_colors_on_mouse_over and reused, so stopping and restarting it
    /// resumes the same enumerator instead of picking a new random start color.
    /// </summary>
    private IEnumerator coroutine_cycle_rainbow_colors;

    private Color color_newColor, color_newColorInverted;

    Tweener tweener_effect_bounce_button_edge, tweener_setImageButtonEdge_Offset, tweener_setImageButtonEdge_Alpha;



    void OnDisable() 
    {
        setIsHovered(false);
        //set to close if disable while hovering, so all effects are turned off

        number_of_OnPointerEnters_active = 0; //to avoid overcounting
    }


    void OnEnable() //also runs directly after Awake on gameObject startup
    {
        // Snaps to the resting look without animation. On first enable this runs before Start, so
        // any disabled or selected colors that Start applies replace it; if the button is already
        // selected, updateHoveredLerpValues returns without painting.
        multiplier_isHovered = 0;
        updateHoveredLerpValues();
    }


    void Awake() 
    {
        // The bounce effect needs all three edge references; clearing the flag here makes
        // play_effect_bounce_button_edge return before it touches a missing one.
        if (  rt_image_button_edge == null  ||  rt_image_button_edge2 == null  ||  image_button_edge2 == null  ) 
        {
            isEnable_on_mouse_over_border_effect = false;
        }
    }


    void Start()
    {
        // Disabling comes before selection here, and setIsSelected ignores calls while disabled,
        // so a button that is both disabled and selected shows disabled colors.
        if (isDisableButton) {
            setDisableButton(true);
        }
        if (isDisableButton_when_DEMO_APP && Static_SteamMethods.IsDemo() == true)
        {
            setDisableButton(true);
            is_UI_DEMO_APP_Disabled = true;
        }
        if (isSelected)
        {
            setIsSelected(isSelected);
        }

        if (is_Enable_rainbow_colors_on_mouse_over) {
            init_rainbow_colors_on_mouse_over ();
        }
    }
	
	
	void Update()
	{
        if ( !isDisableButton && !isSelected ) 
        {
            if ( is_Enable_rainbow_colors_on_mouse_over ) 
            {
                if (  isHovered  &&  !is_coroutine_cycle_rainbow_colors_running  ) 
                {
                    Start_Coroutine_cycle_rainbow_colors ();
                }
                if (  !isHovered  &&  is_coroutine_cycle_rainbow_colors_running  ) 
                {
                    Stop_Coroutine_cycle_rainbow_colors();
                }
            }

            // Animates only until the multiplier reaches its target. The exact comparisons with 0
            // and 1 hold because current_lerp_t clamps to exactly 1, where Mathf.Lerp returns
            // lerp_to_value.
            if (   !isHovered && !(multiplier_isHovered == 0)   ||   isHovered && !(multiplier_isHovered == 1)   ) 
            {
				updateLerp_time();
	            float final_value = Mathf.Lerp( lerp_from_value, lerp_to_value, current_lerp_t ); // produce value between 0 and 1
	            multiplier_isHovered = final_value;
	            updateHoveredLerpValues ();
            }
            else if ( is_Enable_rainbow_colors_on_mouse_over )
            {
                if ( isHovered ) 
                {
	                updateHoveredLerpValues ();
                }
            }
        }
	}


    private void updateHoveredLerpValues()
    {
        // Selected colors are painted by setIsSelected, and the hover blend must not overwrite
        // them.
        if ( isSelected == true ) return;

        if ( is_Enable_rainbow_colors_on_mouse_over ) {
            // Overwrites the serialized secondary highlight with the coroutine's current color, so
            // the blend below targets that color.
            color_SECONDARY_highlighted = current_rainbow_color;
        }

        // The expression normal - (normal - highlighted) * m is a linear blend: a normal red of
        // 1.0, a highlighted red of 0.2 and m of 0.5 give 1.0 - 0.8 * 0.5 = 0.6.
        color_newColor = new Color( color_MAIN_normal.r - (color_MAIN_normal.r - color_MAIN_highlighted.r) * multiplier_isHovered,
                                        color_MAIN_normal.g - (color_MAIN_normal.g - color_MAIN_highlighted.g) * multiplier_isHovered,
                                        color_MAIN_normal.b - (color_MAIN_normal.b - color_MAIN_highlighted.b) * multiplier_isHovered,
                                        color_MAIN_normal.a - (color_MAIN_normal.a - color_MAIN_highlighted.a) * multiplier_isHovered );
        color_newColorInverted = new Color( color_SECONDARY_normal.r - (color_SECONDARY_normal.r - color_SECONDARY_highlighted.r) * multiplier_isHovered,
                                                color_SECONDARY_normal.g - (color_SECONDARY_normal.g - color_SECONDARY_highlighted.g) * multiplier_isHovered,
                                                color_SECONDARY_normal.b - (color_SECONDARY_normal.b - color_SECONDARY_highlighted.b) * multiplier_isHovered,
                                                color_SECONDARY_normal.a - (color_SECONDARY_normal.a - color_SECONDARY_highlighted.a) * multiplier_isHovered );
        
        for ( int i = 0; i < list_TMP_texts_to_change_color_on_MAIN.Count; i++ )
        {
            list_TMP_texts_to_change_color_on_MAIN[i].color = color_newColor;
        }
        for ( int i = 0; i < list_images_to_change_color_on_MAIN.Count; i++ )
        {
            list_images_to_change_color_on_MAIN[i].color = color_newColor;
        }

        for ( int i = 0; i < list_images_to_change_color_on_SECONDARY.Count; i++ )
        {
            list_images_to_change_color_on_SECONDARY[i].color = color_newColorInverted;
        }

        for ( int i = 0; i < list_tmp_buttonTexts_to_change_color_on_INFOTEXT.Count; i++ )
        {
            list_tmp_buttonTexts_to_change_color_on_INFOTEXT[i].color = new Color( color_newColor.r, color_newColor.g, color_newColor.b, multiplier_isHovered );
        }
        
		updateTextMovement();
    }
	
	
	public void updateTextMovement()
	{
        if (isMoveMainText)
        {
            // X is always set to 0, so the text's horizontal anchored position is fixed at 0
            // whenever movement is on.
            rectTransform_text_main.anchoredPosition = new Vector2( 0, text_main_posYOffset_when_hovered * multiplier_isHovered );
        }
    }


    
    private void updateLerp_time()
    {
        // Unscaled time keeps the hover animation running when Time.timeScale is 0. At 60 frames
        // per second each frame adds about 0.0167 / 0.1 = 0.167, so a full transition takes about
        // six frames.
        this.current_lerp_t += Time.unscaledDeltaTime / time_for_lerp_to_go_from_0_to_1;
        if (current_lerp_t > 1f) current_lerp_t = 1f;
    }


	public void setIsHovered(bool isHovered)
	{
        this.isHovered = isHovered;
        // For example, leaving at t 0.3 gives a multiplier of 0.7; entering again sets t to 0.7
        // with from 0 and to 1, so the lerp resumes at 0.7 instead of jumping.
        this.current_lerp_t = 1 - current_lerp_t; //set to keep moving from where it is already at
        if (isHovered == true)
        {
            this.lerp_from_value = 0;
            this.lerp_to_value = 1;
        }
        else
        {
            this.lerp_from_value = 1;
            this.lerp_to_value = 0;
        }
	}


    public void setIsSelected(bool isSelected)
    {
        if ( isDisableButton == true ) return;
        
        this.isSelected = isSelected;
        if (isSelected)
        {
            // A multiplier of 1 makes infotexts fully opaque and moves the main text to its full
            // hover offset.
            this.multiplier_isHovered = 1;
            for ( int i = 0; i < list_TMP_texts_to_change_color_on_MAIN.Count; i++ )
            {
                list_TMP_texts_to_change_color_on_MAIN[i].color = color_MAIN_selected;
            }
            for ( int i = 0; i < list_images_to_change_color_on_MAIN.Count; i++ )
            {
                list_images_to_change_color_on_MAIN[i].color = color_MAIN_selected;
            }

            for ( int i = 0; i < list_images_to_change_color_on_SECONDARY.Count; i++ )
            {
                list_images_to_change_color_on_SECONDARY[i].color = color_SECONDARY_selected;
            }

            for ( int i = 0; i < list_tmp_buttonTexts_to_change_color_on_INFOTEXT.Count; i++ )
            {
                list_tmp_buttonTexts_to_change_color_on_INFOTEXT[i].color = new Color( color_MAIN_selected.r, color_MAIN_selected.g, color_MAIN_selected.b, multiplier_isHovered );
            }

			updateTextMovement();
        }
        else
        {
        	// Deselecting repaints from the current multiplier, and Update then animates it toward
        	// the hover target.
        	updateHoveredLerpValues();
        }
    }


	public void setDisableButton(bool isDisable)
	{
        this.isDisableButton = isDisable;
        if (isDisable)
        {
            // A multiplier of 0 makes infotexts fully transparent and puts the main text back at
            // offset 0.
            this.multiplier_isHovered = 0;
            for ( int i = 0; i < list_TMP_texts_to_change_color_on_MAIN.Count; i++ )
            {
                list_TMP_texts_to_change_color_on_MAIN[i].color = color_MAIN_disabled;
            }
            for ( int i = 0; i < list_images_to_change_color_on_MAIN.Count; i++ )
            {
                list_images_to_change_color_on_MAIN[i].color = color_MAIN_disabled;
            }

            for ( int i = 0; i < list_images_to_change_color_on_SECONDARY.Count; i++ )
            {
                list_images_to_change_color_on_SECONDARY[i].color = color_SECONDARY_disabled;
            }
            
            for ( int i = 0; i < list_tmp_buttonTexts_to_change_color_on_INFOTEXT.Count; i++ )
            {
                list_tmp_buttonTexts_to_change_color_on_INFOTEXT[i].color = new Color( color_MAIN_selected.r, color_MAIN_selected.g, color_MAIN_selected.b, multiplier_isHovered );
            }

			updateTextMovement();
        }
        else
        {
        	updateHoveredLerpValues ();
        }
    }


    private void play_effect_bounce_button_edge()
    {
        //quit on critical cases
        if (!isEnable_on_mouse_over_border_effect) return;
        if (isDisableButton == true) return;
        if (rt_image_button_edge == null)
        {
            Debug.LogWarning( "ERROR play_effect_bounce_button_edge", this.gameObject );
            return;
        }

        if (rt_image_edge_position_offset_start == 0)
        {
            rt_image_edge_position_offset_start = rt_image_button_edge.offsetMin.x;
        }

        //define values to use
        float totalDuration = .3f;
        float how_much_to_increase_image_size = -3;

        // Both tweens last 0.3 s. With a cached offsetMin.x of -5, edge2 grows from 5 to 8 units
        // beyond its anchors on every side while its alpha fades from 1 to 0.
        tweener_setImageButtonEdge_Offset = DOVirtual.Float(-rt_image_edge_position_offset_start, -rt_image_edge_position_offset_start - how_much_to_increase_image_size, totalDuration, setImageButtonEdge_Offset);
        tweener_setImageButtonEdge_Alpha = DOVirtual.Float(1, 0, totalDuration, setImageButtonEdge_Alpha);
    }


    private void play_scaling_effect_on_cursor_enter ()
    {
        if ( is_play_scaling_effect_on_cursor_enter == false ) return;
        if ( isDisableButton == true ) return;

        float scaleIncreaseMultiplier = 0.05f;
        transform.DOComplete(false); //to prevent twich upwards, since it bounces a bit over scale 1
        // Punches the scale by 0.05 on each axis for 0.2 s with 10 vibrations and an elasticity of
        // 1, so the button briefly swings around its current scale.
        transform.DOPunchScale(new Vector3(scaleIncreaseMultiplier, scaleIncreaseMultiplier, scaleIncreaseMultiplier), 0.2f, 10, 1);
    }
    

    private void setImageButtonEdge_Offset(float f)
    {
        // A negative min and a positive max of the same size grow or shrink the rect equally on
        // all four sides.
        rt_image_button_edge2.offsetMin = new Vector2(-f,-f);
        rt_image_button_edge2.offsetMax = new Vector2(f,f);
    }
    private void setImageButtonEdge_Alpha(float f)
    {
        image_button_edge2.color = new Color ( image_button_edge2.color.r, image_button_edge2.color.g, image_button_edge2.color.b, f);
    }


    private void init_rainbow_colors_on_mouse_over()
    {
        byte opacity = 200;
        // Seven colors share an alpha of 200 out of 255; the coroutine's modulo 7 and its
        // Random.Range upper bound depend on this count.
        rainbow_colors = new Color32[]{ new Color32(255, 0, 0, opacity), new Color32(255, 165, 0, opacity), new Color32(255, 255, 0, opacity), 
                                    new Color32(0, 255, 0, opacity), new Color32(0, 0, 255, opacity), new Color32(75, 0, 130, opacity), new Color32(238, 130, 238, opacity) };
        coroutine_cycle_rainbow_colors = Coroutine_cycle_rainbow_colors ();
    }


    IEnumerator Coroutine_cycle_rainbow_colors()
    {
        int i = UnityEngine.Random.Range (0, 7); //start with a random color
        while (true)
        {
            // Each step blends from one color to the next, and with a speed of 5 a step lasts
            // about 0.2 s. It uses scaled time, so at Time.timeScale 0 the color stops changing.
            for (float t = 0; t < 1; t += Time.deltaTime * rainbow_colors_cycle_speed) //0 - 1, t means transition.
            {
                current_rainbow_color = Color.Lerp(rainbow_colors[i % 7], rainbow_colors[(i + 1) % 7], t);
                yield return null;
            }
            i++;
        }
    }

    private void Start_Coroutine_cycle_rainbow_colors ()
    {
        StartCoroutine( coroutine_cycle_rainbow_colors );
        // The flag mirrors the coroutine's running state, so Update starts it once when hovered
        // and stops it once when the hover ends.
        is_coroutine_cycle_rainbow_colors_running = true;
    }

    private void Stop_Coroutine_cycle_rainbow_colors ()
    {
        StopCoroutine( coroutine_cycle_rainbow_colors );
        is_coroutine_cycle_rainbow_colors_running = false;
    }


    public bool getIsDisableButton ()
    {
        return isDisableButton;
    }


    public void OnPointerEnter()
    {
        // Counts every enter, including nested ones, and calls both enter effects each time.
        number_of_OnPointerEnters_active++;

        // The guard matters because setIsHovered mirrors current_lerp_t; a second call with true
        // would flip the progress and make the blend jump.
        if ( !isHovered ) setIsHovered( true );

        play_effect_bounce_button_edge();
        play_scaling_effect_on_cursor_enter ();
    }

    public void OnPointerExit()
    {
        number_of_OnPointerEnters_active--;

        // Hover ends only when the count returns to 0. For example, entering the button (1),
        // entering a nested button (2) and leaving it (1) keeps the hover; leaving the button (0)
        // ends it.
        if ( number_of_OnPointerEnters_active == 0 )
        {
            setIsHovered( false );
        }
        else if ( number_of_OnPointerEnters_active < 0 )
        {
            // An exit without a matching enter, such as one after OnDisable reset the count, ends
            // the hover and clamps the count back to 0.
            setIsHovered( false );
            number_of_OnPointerEnters_active = 0;
            Debug.Log ( "[UI_Button_ChangeColorOnPointerEnter] ERROR number_of_OnPointerEnters_active < 0: " + number_of_OnPointerEnters_active );
        }
    }


    public void setColor_MAIN_normal ( Color color_MAIN_normal )
    {
        // Only stores the color, which shows on the next updateHoveredLerpValues call, such as an
        // animating Update frame or a state change.
        this.color_MAIN_normal = color_MAIN_normal;
    }
    public void setColor_MAIN_highlighted ( Color color_MAIN_highlighted )
    {
        this.color_MAIN_highlighted = color_MAIN_highlighted;
    }


    public bool getIsSelected ()
    {
        return isSelected;
    }
    public bool getIsHovered ()
    {
        return isHovered;
    }

    public bool Get_is_UI_DEMO_APP_Disabled()
    {
        return is_UI_DEMO_APP_Disabled;
    }

    void OnDestroy()
    {
        // Kills tweens bound to the transform and edge components, then the two stored DOVirtual
        // tweens, which have no target and so are not reached by DOKill.
        transform.DOKill(false);
        rt_image_button_edge.DOKill(false);
        rt_image_button_edge2.DOKill(false);
        image_button_edge2.DOKill(false);
        tweener_setImageButtonEdge_Offset.Kill(false);
        tweener_setImageButtonEdge_Alpha.Kill(false);
    }
}
