/*
 * Draws one spacecraft on the minimap, with its radar range circle and a "spotted" pop-in
 * animation. setShipFixture_Engine sizes the radar circle from the game settings and leaves the
 * ship hidden. setSpacecaftType fixes the colours and decides whether the radar circle may show
 * for Self, Friendly or Enemy. update_is_show_spacecraft_in_minimap picks visibility from the team
 * type and the radar mode, asking Minimap_SpacecraftManager whether an enemy is in friendly radar
 * range. Set_is_show_Spacecraft_in_minimap acts only when visibility changes, playing DOTween
 * scale and fade effects in or a shrink out. Running tweens are killed before each new effect and
 * on destroy.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Minimap_UI_Spacecraft_Object : MonoBehaviour
{
    [Header("ADD THESE IN EDITOR")]
    [SerializeField]
    private List<Image> list_minimap_images;
    [SerializeField]
    private Image img_spacecraft_spotted_circle;
    [SerializeField]
    private RectTransform rt_Spacecraft_Radar_Radius;
    [SerializeField]
    private Image img_Spacecraft_Radar_Radius;

    [Header("ADDED IN GAME")]
    [SerializeField]
    private ShipFixture_Engine shipFixture_Engine;
    private Minimap_SpacecraftManager minimap_SpacecraftManager;
    /// <summary>
    /// This is left at the enum's default until setSpacecaftType runs, and
    /// update_is_show_spacecraft_in_minimap branches on it.
    /// </summary>
    Minimap_UI_Spacecraft_Object_TeamType minimap_UI_Spacecraft_Object_TeamType;

    /// <summary>
    /// This cached flag lets Set_is_show_Spacecraft_in_minimap skip repeated calls that carry the
    /// same value.
    /// </summary>
    private bool is_show_Spacecraft_in_minimap = false;

    /// <summary>
    /// The team colour is remembered so that the alpha tween can rebuild the circle's colour on
    /// every step with only alpha changing.
    /// </summary>
    Color color_spacecraft_spotted_circle;

    /*----------------------NON-LOCAL MONOBEHAVIOUR METHODS START----------------------------*/
    public void setShipFixture_Engine(ShipFixture_Engine shipFixture_Engine)
    {
        this.shipFixture_Engine = shipFixture_Engine;

        // The diameter is the radius in units, times the percentage over 100, times 2. For
        // example, 100 units at 50% gives a 50 radius and a 100 by 100 rect.
        rt_Spacecraft_Radar_Radius.sizeDelta = new Vector2((GameSettingsManager.getCurrentGameSettings().settings_Ship.ship_radar_range_radius_in_units)*(GameSettingsManager.getCurrentGameSettings().settings_Ship.radar_range_percentage.value/100f), (GameSettingsManager.getCurrentGameSettings().settings_Ship.ship_radar_range_radius_in_units) * (GameSettingsManager.getCurrentGameSettings().settings_Ship.radar_range_percentage.value / 100f)) * 2;

        // The option is a 0 to 100 percentage, so dividing by 100 gives a Color alpha between 0
        // and 1.
        Set_alpha_to_spacecraft_radar_range_circle(Options_Video_Map_and_minimap.STATIC_MINIMAP_SPACECRAFT_RADAR_RANGE_ALPHA / 100f);

        is_show_Spacecraft_in_minimap = true; //Set initial value to true to force update show_playerObject_in_minimap using Set_is_show_playerObject_in_minimap
        // The symbols are disabled immediately, so they don't show while the shrink tween started
        // by the next call runs.
        setEnablePlayerSymbolImages(false);
        // The forced change from true to false takes the hide path: both circle images are
        // disabled and the leave tween starts.
        Set_is_show_Spacecraft_in_minimap(false);
    }
    public void setSpacecaftType(Minimap_UI_Spacecraft_Object_TeamType type)
    {
        minimap_UI_Spacecraft_Object_TeamType = type;

        // Self and Friendly show the radar circle only in Normal radar mode; Enemy never shows it.
        if (type == Minimap_UI_Spacecraft_Object_TeamType.Self)
        {
            for (int i = 0; i < list_minimap_images.Count; i++)
            {
                list_minimap_images[i].color = Color.white;
                color_spacecraft_spotted_circle = Color.white;
            }
            if (GameSettingsManager.getCurrentGameSettings().settings_Ship.radar_mode == (int)Enum_ShipRadarMode.Normal)
            {
                rt_Spacecraft_Radar_Radius.gameObject.SetActive(true);
            }
            else
            {
                rt_Spacecraft_Radar_Radius.gameObject.SetActive(false);
            }
        }
        else if (type == Minimap_UI_Spacecraft_Object_TeamType.Friendly)
        {
            for (int i = 0; i < list_minimap_images.Count; i++)
            {
                list_minimap_images[i].color = StaticColorVariables.teamColor_friendly;
                color_spacecraft_spotted_circle = StaticColorVariables.teamColor_friendly;
            }
            if (GameSettingsManager.getCurrentGameSettings().settings_Ship.radar_mode == (int)Enum_ShipRadarMode.Normal)
            {
                rt_Spacecraft_Radar_Radius.gameObject.SetActive(true);
            }
            else
            {
                rt_Spacecraft_Radar_Radius.gameObject.SetActive(false);
            }
        }
        else if (type == Minimap_UI_Spacecraft_Object_TeamType.Enemy)
        {
            for (int i = 0; i < list_minimap_images.Count; i++)
            {
                list_minimap_images[i].color = StaticColorVariables.teamColor_enemy;
                color_spacecraft_spotted_circle = StaticColorVariables.teamColor_enemy;
            }
            rt_Spacecraft_Radar_Radius.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// A radar mode that matches none of these branches leaves the current visibility unchanged.
    /// </summary>
    public void update_is_show_spacecraft_in_minimap()
    {

        // Self is handled first, so the radar mode branches below never see the player's own ship.
        if (minimap_UI_Spacecraft_Object_TeamType == Minimap_UI_Spacecraft_Object_TeamType.Self)
        {
            //Always will show in minimap always.
            Set_is_show_Spacecraft_in_minimap(true);
        }
        else if (GameSettingsManager.getCurrentGameSettings().settings_Ship.radar_mode == (int)Enum_ShipRadarMode.Normal)//this is the mode where teammates show in minimap always
        {

            if (minimap_UI_Spacecraft_Object_TeamType == Minimap_UI_Spacecraft_Object_TeamType.Friendly)
            {
                Set_is_show_Spacecraft_in_minimap(true);
            }
            else //If is Minimap_UI_Spacecraft_Object_TeamType.Enemy
            {
                // This needs setMinimap_SpacecraftManager to have run, otherwise the getter
                // returns an unset manager.
                if (getMinimap_SpacecraftManager().check_if_enemy_spacecraft_is_in_range_of_friendly_radar(this))
                {
                    Set_is_show_Spacecraft_in_minimap(true);
                }
                else
                {
                    Set_is_show_Spacecraft_in_minimap(false);
                }
            }
        }
        else if (GameSettingsManager.getCurrentGameSettings().settings_Ship.radar_mode == (int)Enum_ShipRadarMode.Hide_enemies)
        {//Do not show enemies
            if (minimap_UI_Spacecraft_Object_TeamType == Minimap_UI_Spacecraft_Object_TeamType.Enemy)
            {
                Set_is_show_Spacecraft_in_minimap(false);
            }
            else
            {
                Set_is_show_Spacecraft_in_minimap(true);
            }
        }
        else if (GameSettingsManager.getCurrentGameSettings().settings_Ship.radar_mode == (int)Enum_ShipRadarMode.Hide_enemies_and_friends)
        {
            // Self already took the first branch, so in this mode friendly and enemy ships are
            // hidden.
            if (minimap_UI_Spacecraft_Object_TeamType == Minimap_UI_Spacecraft_Object_TeamType.Self)
            {
                Set_is_show_Spacecraft_in_minimap(true);
            }
            else
            {
                Set_is_show_Spacecraft_in_minimap(false);
            }
        }
        else if (GameSettingsManager.getCurrentGameSettings().settings_Ship.radar_mode == (int)Enum_ShipRadarMode.Show_everyone_permanently)
        {
            Set_is_show_Spacecraft_in_minimap(true);
        }
        
    }
    /*----------------------NON-LOCAL MONOBEHAVIOUR METHODS END----------------------------*/
    /*----------------------GETTERS START----------------------------*/
    public ShipFixture_Engine getShipFixture_Engine()
    {
        return shipFixture_Engine;
    }
    public RectTransform Get_rt_Spacecraft_Radar_Radius()
    {
        return rt_Spacecraft_Radar_Radius;
    }

    public Minimap_UI_Spacecraft_Object_TeamType getMinimap_UI_Spacecraft_Object_TeamType()
    {
        return minimap_UI_Spacecraft_Object_TeamType;
    }
    public bool Get_is_show_Spacecraft_in_minimap()
    {
        return is_show_Spacecraft_in_minimap;
    }
    public Minimap_SpacecraftManager getMinimap_SpacecraftManager()
    {
        return minimap_SpacecraftManager;
    }
    /*----------------------GETTERS END----------------------------*/
    /*----------------------SETTERS START----------------------------*/
    public void setMinimap_SpacecraftManager(Minimap_SpacecraftManager minimap_SpacecraftManager)
    {
        this.minimap_SpacecraftManager = minimap_SpacecraftManager;
    }
    public void Set_is_show_Spacecraft_in_minimap(bool is_show_Spacecraft_in_minimap)
    {
        // This guard stops a per-update call from restarting the animations while visibility stays
        // the same.
        if (this.is_show_Spacecraft_in_minimap != is_show_Spacecraft_in_minimap)
        {
            this.is_show_Spacecraft_in_minimap = is_show_Spacecraft_in_minimap;
            // Killing runs first so the new effect doesn't fight a running scale tween. The leave
            // tween's OnKill disables the symbols, which is why the enable call comes after this.
            stop_and_kill_spacecraft_spotted_effect();
            // The radar circle image follows visibility, but its GameObject may still be inactive
            // from setSpacecaftType.
            img_Spacecraft_Radar_Radius.enabled = is_show_Spacecraft_in_minimap;
            img_spacecraft_spotted_circle.enabled = is_show_Spacecraft_in_minimap;
            if (is_show_Spacecraft_in_minimap == true)
            {
                setEnablePlayerSymbolImages(true);
                play_spacecraft_spotted_effect();
            }
            else
            {
                // The symbols stay enabled until the shrink finishes or is killed; then the
                // callback disables them.
                play_spacecraft_leave_minimap_effect();
            }
        }
    }

    void setEnablePlayerSymbolImages(bool isShow)
    {
        for (int i = 0; i < list_minimap_images.Count; i++)
        {
            list_minimap_images[i].enabled = isShow;
        }
    }
    /*----------------------SETTERS END----------------------------*/
    void play_spacecraft_spotted_effect()
    {
        Vector3 vector3;
        float seconds;

        // The sequence is kept in a field so stop_and_kill_spacecraft_spotted_effect can kill it
        // later.
        DOTweenSequence_setSpacecraftSpottedCircleAlpha = DOTween.Sequence();

        // The spotted circle's alpha runs from 1 to 0 over 0.5 seconds through
        // setSpacecraftSpottedCircleAlpha.
        DOTweenSequence_setSpacecraftSpottedCircleAlpha.Append(DOVirtual.Float(1, 0, 0.5f, setSpacecraftSpottedCircleAlpha).SetEase(Ease.InCubic));

        // Both shapes start at zero scale and grow to 1: the symbol in 0.25 seconds and the circle
        // in 0.5 seconds.
        list_minimap_images[0].transform.localScale = new Vector2(0, 0);
        img_spacecraft_spotted_circle.transform.localScale = new Vector2(0, 0);

        vector3 = new Vector3(1, 1, 0);
        seconds = 0.25f;

        list_minimap_images[0].transform.DOScale(vector3, seconds).SetEase(Ease.OutCubic);

        vector3 = new Vector3(1, 1, 0);
        seconds = 0.5f;

        img_spacecraft_spotted_circle.transform.DOScale(vector3, seconds).SetEase(Ease.OutCubic);
    }

    void stop_and_kill_spacecraft_spotted_effect() //Spaceship Object
    {
        if (DOTweenSequence_setSpacecraftSpottedCircleAlpha != null)
            DOTweenSequence_setSpacecraftSpottedCircleAlpha.Kill();

        // This stops any scale tween on the symbol, the shrink included, and that fires its OnKill
        // callback.
        list_minimap_images[0].transform.DOKill();
        img_spacecraft_spotted_circle.transform.DOKill();
    }
    void play_spacecraft_leave_minimap_effect()
    {

        Vector3 vector3 = new Vector3(0, 0, 0);
        // The duration scales with the current size: at full scale it takes 0.2 seconds, and a
        // half-grown symbol takes 0.1 seconds, so the shrink speed stays the same.
        float seconds = 0.2f * list_minimap_images[0].transform.localScale.x;

        // Both OnKill and OnComplete disable the symbols, so an interrupted shrink still ends
        // hidden.
        list_minimap_images[0].transform.DOScale(vector3, seconds).SetEase(Ease.InCubic).OnKill(onComplete_spacecraft_leave_minimap_effect).OnComplete(onComplete_spacecraft_leave_minimap_effect);
    }
    public void Set_alpha_to_spacecraft_radar_range_circle(float alpha)
    {
        // The image's RGB is kept, so only alpha changes.
        img_Spacecraft_Radar_Radius.color = new Color(img_Spacecraft_Radar_Radius.color.r, img_Spacecraft_Radar_Radius.color.g, img_Spacecraft_Radar_Radius.color.b, alpha);
    }

    DG.Tweening.Sequence DOTweenSequence_setSpacecraftSpottedCircleAlpha;

    void onComplete_spacecraft_leave_minimap_effect()
    {
        setEnablePlayerSymbolImages(false);
    }

    void setSpacecraftSpottedCircleAlpha(float f) {
        // RGB comes from the stored team colour rather than the image's current colour, so each
        // tween step sets the team colour with the tweened alpha.
        img_spacecraft_spotted_circle.color = new Color(color_spacecraft_spotted_circle.r, color_spacecraft_spotted_circle.g, color_spacecraft_spotted_circle.b, f);
    }

    private void OnDestroy()
    {
        // The tweens that target this object's images are stopped before the object goes away.
        stop_and_kill_spacecraft_spotted_effect();
    }

}
