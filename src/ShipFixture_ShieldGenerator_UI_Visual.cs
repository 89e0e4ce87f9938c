/*
 * Draws a small heads-up panel for one shield generator: a background frame with a shield-health
 * bar in its upper half and a recharge-timer bar in its lower half. init takes three rectangle
 * sprites from the shared object pool, parents them under this object and sizes them. Each update
 * call then resizes and recolours both bars from the fixture's shield state and advances any fade.
 * Fading changes only two stored alpha levels, one for the frame and one for the bars.
 * updateColors copies those levels onto the live sprite renderers and leaves each renderer's RGB
 * as set by the bar updates.
 */
using UnityEngine;

public class ShipFixture_ShieldGenerator_UI_Visual : MonoBehaviour
{
    public ShipFixture_ShieldGenerator shieldGeneratorFixture;

    private short PPM;



    /// <summary>
    /// Start at the full alpha levels so the panel is visible straight after init. This works
    /// because static fields are initialised before instance field initialisers run.
    /// </summary>
    private float color_current_frame_alpha = color_frame_alpha;
    private float color_current_content_alpha = color_content_alpha;

    /// <summary>
    /// 200/255 is about 0.784. This is the resting alpha that fading in returns to.
    /// </summary>
    private static float color_frame_alpha = 200f / 255f;  //   (0,0,0,200)
    private static float color_content_alpha = 200f / 255f;
    /// <summary>
    /// Only the alpha of these colours is rewritten later. RGB is reused whenever a bar switches
    /// state.
    /// </summary>
    private Color color_frame = new Color(0f, 0f, 0f, color_frame_alpha);

    private Color color_shieldHealthBar_full = new Color(0f, 130f/255f, 230f/255f, color_content_alpha);
    private Color color_shieldHealthBar_notFull = new Color(0f, 130f/255f, 230f/255f, color_content_alpha);

    private Color color_rechargeShieldBar_full = new Color(0f, 130f/255f, 230f/255f, color_content_alpha);
    private Color color_rechargeShieldBar_recharging = new Color(255f/255f, 255f/255f, 255f/255f, color_content_alpha);
    private Color color_rechargeShieldBar_cooldownAfterTakingDamage = new Color(255f/255f, 0f/255f, 0f/255f, color_content_alpha);
    private Color color_rechargeShieldBar_repairingBrokenShield = new Color(255f/255f, 0f/255f, 0f/255f, color_content_alpha);




    /// <summary>
    /// Sizes are in pixels. Sprite scales use them directly, while local positions divide them by
    /// PPM.
    /// </summary>
    private float frameWidth = 128f;
    public float frameHeight = 50f;
    private float frameBorder = 4f;

    /// <summary>
    /// Set in init to frameWidth minus a border on each side: 128 - 2*4 = 120.
    /// </summary>
    private float frameContentMaxWidth;

    private float shieldHealthBarHeight = 19f;
    private float rechargeShieldBarHeight = 19f;




    /// <summary>
    /// The health bar's local Y offset, computed in setShieldHealthBar.
    /// </summary>
    private float shieldHealthBarPositionY;





    private RectangleSprite rectangleSprite_backgroundFrame;
    private RectangleSprite rectangleSprite_rechargeShieldBar;
    private RectangleSprite rectangleSprite_shieldHealthBar;

    /// <summary>
    /// Mark that a bar was last drawn in a partial state, so the reset to full runs once and not
    /// every frame.
    /// </summary>
    private bool isNeedUpdateRechargeShieldBar;
    private bool isNeedUpdateShieldHealthBar;

    private int sortingOrder_backgroundFrame = 0;
    private int sortingOrder_shieldHealthBar = 1;
    /// <summary>
    /// Both bars share order 1 so they draw above the frame at order 0. They do not overlap because
    /// they sit in opposite halves of the frame.
    /// </summary>
    private int sortingOrder_rechargeShieldBar = 1;


    private float fadeInVisualsSpeed = 10f;
    private float fadeOutVisualsSpeed = 10f;

    public bool isFadeVisualOut = false;
    public bool isFadeVisualIn = false;



    private Color tempColor;


    /// <summary>
    /// PPM and frameContentMaxWidth must be set before the three set* calls, because those calls
    /// use both values for sizes and offsets. updateColors runs last so the HUD setting's alpha
    /// applies to the new sprites.
    /// </summary>
    public void init(ShipFixture_ShieldGenerator shieldGeneratorFixture)
    {
        PPM = FinalSettings.PixelsPerMeter;

        this.shieldGeneratorFixture = shieldGeneratorFixture;

        frameContentMaxWidth = frameWidth - frameBorder*2;

        

        setBackgroundFrame();
        setShieldHealthBar();
        setRechargeShieldBar();

        updateColors();
    }


    /// <summary>
    /// Each call moves the alphas a step toward the target with Lerp, using t = speed * deltaTime.
    /// At 60 fps t is about 0.167, so about a sixth of the remaining gap closes per frame. Fade-out
    /// takes priority if both flags are somehow set. Once the frame alpha already sits at the
    /// target, nothing happens.
    /// </summary>
    public void updateFadeInFadeOutVisuals()
    {
        if (isFadeVisualOut == true)
        {
            if (color_current_frame_alpha == 0f )
            {

            }
            else
            {
                // Lerp only approaches its target and never lands on it, so the alphas snap once
                // they are within 0.05. After the snap, Lerp(0, 0, t) stays at 0, which lets the
                // flag clear in this same call.
                if (color_current_frame_alpha < 0.05 && color_current_content_alpha < 0.05)
                {
                    color_current_frame_alpha = 0f;
                    color_current_content_alpha = 0f;
                }

                color_current_frame_alpha = Mathf.Lerp(color_current_frame_alpha, 0f, fadeOutVisualsSpeed * Time.deltaTime);
                color_current_content_alpha = Mathf.Lerp(color_current_content_alpha, 0f, fadeOutVisualsSpeed * Time.deltaTime);


                // The flag clears once both alphas have reached zero.
                if (color_current_frame_alpha <= 0f && color_current_content_alpha <= 0f)
                {
                    isFadeVisualOut = false;
                }

                updateColors();
            }

        }
        else if (isFadeVisualIn == true)
        {
            if (color_current_frame_alpha == color_frame_alpha)
            {

            }
            else
            {
                // This mirrors the fade-out snap. Within 0.05 of the resting alpha both values
                // jump to their targets, so the >= test below can pass and end the fade.
                if (color_current_frame_alpha > color_frame_alpha - 0.05 && color_current_content_alpha > color_frame_alpha - 0.05)
                {
                    color_current_frame_alpha = color_frame_alpha;
                    color_current_content_alpha = color_content_alpha;
                }

                color_current_frame_alpha = Mathf.Lerp(color_current_frame_alpha, color_frame_alpha, fadeInVisualsSpeed * Time.deltaTime);
                color_current_content_alpha = Mathf.Lerp(color_current_content_alpha, color_content_alpha, fadeInVisualsSpeed * Time.deltaTime);

                if (color_current_frame_alpha >= color_frame_alpha && color_current_content_alpha >= color_content_alpha)
                {
                    isFadeVisualIn = false;
                }

                updateColors();
            }
        }
    }


    /// <summary>
    /// When the HUD setting is off, every alpha becomes 0 whatever the fade state is. The stored
    /// fade levels are left untouched, so they take effect again once the setting is turned back
    /// on.
    /// </summary>
    public void updateColors()
    {
        if (ClientSettings.IS_SHOW_SHIELDGENERATOR_HUD == true) 
        {
            color_frame.a = color_current_frame_alpha;
            color_shieldHealthBar_full.a = color_current_content_alpha;
            color_shieldHealthBar_notFull.a = color_current_content_alpha;
            color_rechargeShieldBar_full.a = color_current_content_alpha;
            color_rechargeShieldBar_recharging.a = color_current_content_alpha;
            color_rechargeShieldBar_cooldownAfterTakingDamage.a = color_current_content_alpha;
            color_rechargeShieldBar_repairingBrokenShield.a = color_current_content_alpha;
        }
        else
        {
            color_frame.a = 0;
            color_shieldHealthBar_full.a = 0;
            color_shieldHealthBar_notFull.a = 0;
            color_rechargeShieldBar_full.a = 0;
            color_rechargeShieldBar_recharging.a = 0;
            color_rechargeShieldBar_cooldownAfterTakingDamage.a = 0;
            color_rechargeShieldBar_repairingBrokenShield.a = 0;
        }

        

        // Only the alpha is written onto each renderer. This keeps the red, white or blue that the
        // bar updates chose. The whole step is skipped until all three sprites exist.
        if (rectangleSprite_backgroundFrame != null && rectangleSprite_shieldHealthBar != null && rectangleSprite_rechargeShieldBar != null)
        {
            tempColor = rectangleSprite_backgroundFrame.spriteRenderer.color;
            tempColor.a = color_frame.a;
            rectangleSprite_backgroundFrame.spriteRenderer.color = tempColor;

            tempColor = rectangleSprite_shieldHealthBar.spriteRenderer.color;
            // All content colours carry the same alpha, so the "full" colours stand in for
            // whichever colour each bar shows.
            tempColor.a = color_shieldHealthBar_full.a;
            rectangleSprite_shieldHealthBar.spriteRenderer.color = tempColor;

            tempColor = rectangleSprite_rechargeShieldBar.spriteRenderer.color;
            tempColor.a = color_rechargeShieldBar_full.a;
            rectangleSprite_rechargeShieldBar.spriteRenderer.color = tempColor;
        }
    }





    /// <summary>
    /// Fade-out and fade-in cancel each other, so at most one is active after either setter runs.
    /// </summary>
    public void setFadeVisualOut()
    {
        this.isFadeVisualOut = true;
        this.isFadeVisualIn = false;
    }
    public void setFadeVisualIn()
    {
        this.isFadeVisualOut = false;
        this.isFadeVisualIn = true;
        // Showing the panel restarts this counter on the fixture.
        this.shieldGeneratorFixture.time_elapsed_no_cooldowns_and_not_hovered_by_cursor = 0;
    }
    public void setShowVisualInstant()
    {
        // The alphas are set and the colours refreshed only when both differ from their resting
        // values. Any running fade is cancelled. The fixture's counter is reset either way.
        if (color_current_frame_alpha != color_frame_alpha && color_current_content_alpha != color_content_alpha)
        {
            this.isFadeVisualOut = false;
            this.isFadeVisualIn = false;
            color_current_frame_alpha = color_frame_alpha;
            color_current_content_alpha = color_content_alpha;
            updateColors();
        }
        this.shieldGeneratorFixture.time_elapsed_no_cooldowns_and_not_hovered_by_cursor = 0;
    }




    /// <summary>
    /// The pooled object is moved onto this object's position and rotation, so the frame is centred
    /// on it. It is scaled to 128 by 50.
    /// </summary>
    public void setBackgroundFrame()
    {
        GameObject pooledGameObject = ObjectPooler.SharedInstance.GetPooledObject("RectangleSprite");
        pooledGameObject.transform.SetParent(this.transform);
        pooledGameObject.transform.position = this.transform.position;
        pooledGameObject.transform.rotation = this.transform.rotation;
        pooledGameObject.SetActive(true);

        rectangleSprite_backgroundFrame = pooledGameObject.GetComponent<RectangleSprite>();
        rectangleSprite_backgroundFrame.transform.localScale = new Vector3(frameWidth, frameHeight, 1);
        rectangleSprite_backgroundFrame.spriteRenderer.color = color_frame;
        rectangleSprite_backgroundFrame.spriteRenderer.sortingOrder = sortingOrder_backgroundFrame;
    }


    public void setShieldHealthBar()
    {
        GameObject pooledGameObject = ObjectPooler.SharedInstance.GetPooledObject("RectangleSprite");
        pooledGameObject.transform.SetParent(this.transform);
        pooledGameObject.transform.position = this.transform.position;
        pooledGameObject.transform.rotation = this.transform.rotation;

        // Places the bar at the top inside edge of the frame: (50/2 - 19/2 - 4)/PPM = 11.5/PPM
        // above centre.
        shieldHealthBarPositionY = frameHeight / 2 / PPM - shieldHealthBarHeight / 2 / PPM - frameBorder / PPM;
        pooledGameObject.transform.localPosition = new Vector3(pooledGameObject.transform.localPosition.x, shieldHealthBarPositionY, pooledGameObject.transform.localPosition.z);
        pooledGameObject.SetActive(true);

        rectangleSprite_shieldHealthBar = pooledGameObject.GetComponent<RectangleSprite>();
        // The bar starts at the full inner width of 120, with 4 pixels of frame visible on each
        // side.
        rectangleSprite_shieldHealthBar.transform.localScale = new Vector3(frameContentMaxWidth, shieldHealthBarHeight, 1);
        rectangleSprite_shieldHealthBar.spriteRenderer.color = color_shieldHealthBar_full;
        rectangleSprite_shieldHealthBar.spriteRenderer.sortingOrder = sortingOrder_shieldHealthBar;
    }



    public void setRechargeShieldBar()
    {
        GameObject pooledGameObject = ObjectPooler.SharedInstance.GetPooledObject("RectangleSprite");
        pooledGameObject.transform.SetParent(this.transform);
        pooledGameObject.transform.position = this.transform.position;
        pooledGameObject.transform.rotation = this.transform.rotation;

        // Mirrors the health bar, placed at -(25 - 9.5 - 4)/PPM = -11.5/PPM, along the bottom
        // inside edge.
        pooledGameObject.transform.localPosition = new Vector3(pooledGameObject.transform.localPosition.x, -(frameHeight / 2 / PPM) + (rechargeShieldBarHeight / 2 / PPM) + frameBorder / PPM, pooledGameObject.transform.localPosition.z);
        pooledGameObject.SetActive(true);

        rectangleSprite_rechargeShieldBar = pooledGameObject.GetComponent<RectangleSprite>();
        rectangleSprite_rechargeShieldBar.transform.localScale = new Vector3(frameContentMaxWidth, rechargeShieldBarHeight, 1);
        rectangleSprite_rechargeShieldBar.spriteRenderer.color = color_rechargeShieldBar_full;
        rectangleSprite_rechargeShieldBar.spriteRenderer.sortingOrder = sortingOrder_rechargeShieldBar;
    }




    /// <summary>
    /// The bars are resized first, then the fade adjusts only their alpha. Order does not matter
    /// for geometry, but updateColors must see the current renderers.
    /// </summary>
    public void update()
    { 
        updateShieldHealthBar();
        updateShieldRechargeBar();

        updateFadeInFadeOutVisuals();
    }









    /// <summary>
    /// The branches are checked in order: broken, then damaged, then a one-time reset to full. The
    /// first branch that matches decides the bar.
    /// </summary>
    public void updateShieldHealthBar()
    {
        if (shieldGeneratorFixture.shieldGeneratorShield.isShieldBroken == true)
        {
            rectangleSprite_shieldHealthBar.spriteRenderer.color = color_rechargeShieldBar_repairingBrokenShield;

            // A broken shield collapses the health bar to zero width. Its red colour only shows
            // again when it grows.
            rectangleSprite_shieldHealthBar.transform.localScale = new Vector3(0, shieldHealthBarHeight, 1);
            rectangleSprite_shieldHealthBar.transform.localPosition = new Vector3(-(frameContentMaxWidth / PPM / 2) + (frameContentMaxWidth / PPM) / ((float)shieldGeneratorFixture.shieldGeneratorShield.max_health / shieldGeneratorFixture.shieldGeneratorShield.shield_current_health) / 2, rectangleSprite_shieldHealthBar.transform.localPosition.y);
        }
        else if (shieldGeneratorFixture.shieldGeneratorShield.isShieldBroken == false && shieldGeneratorFixture.shieldGeneratorShield.isShieldFullHealth == false)
        {
            rectangleSprite_shieldHealthBar.spriteRenderer.color = color_shieldHealthBar_notFull;

            // The width is 120 / (max/current). For example, max 100 and current 25 give a ratio
            // of 4 and a width of 30. The float cast makes the ratio fractional.
            rectangleSprite_shieldHealthBar.transform.localScale = new Vector3(frameContentMaxWidth / ((float)shieldGeneratorFixture.shieldGeneratorShield.max_health / shieldGeneratorFixture.shieldGeneratorShield.shield_current_health), shieldHealthBarHeight, 1);
            // This keeps the bar left-aligned. The centre is -60/PPM plus half the bar width, so
            // with width 30 the centre is -45/PPM and the left edge stays at -60/PPM.
            rectangleSprite_shieldHealthBar.transform.localPosition = new Vector3(-(frameContentMaxWidth / PPM / 2) + (frameContentMaxWidth / PPM) / ((float)shieldGeneratorFixture.shieldGeneratorShield.max_health / shieldGeneratorFixture.shieldGeneratorShield.shield_current_health) / 2, rectangleSprite_shieldHealthBar.transform.localPosition.y);

            isNeedUpdateShieldHealthBar = true;
        }
        else if (isNeedUpdateShieldHealthBar == true)
        {
            rectangleSprite_shieldHealthBar.spriteRenderer.color = color_shieldHealthBar_full;

            rectangleSprite_shieldHealthBar.transform.localScale = new Vector3(frameContentMaxWidth, shieldHealthBarHeight, 1);
            // Back at full width the bar is centred again at x = 0.
            rectangleSprite_shieldHealthBar.transform.localPosition = new Vector3(0, rectangleSprite_shieldHealthBar.transform.localPosition.y);

            isNeedUpdateShieldHealthBar = false;
        }
    }























    /// <summary>
    /// The bar shows progress of the timer that applies, with priority broken repair, then damage
    /// cooldown, then recharge. Each branch sets width to 120 / (total / elapsed), which grows from
    /// 0 toward 120 as elapsed nears total. Red marks repair and cooldown, white marks recharging.
    /// </summary>
    public void updateShieldRechargeBar()
    {
        if (shieldGeneratorFixture.shieldGeneratorShield.isShieldBroken == true)
        {
            rectangleSprite_rechargeShieldBar.spriteRenderer.color = color_rechargeShieldBar_repairingBrokenShield;

            rectangleSprite_rechargeShieldBar.transform.localScale = new Vector3(frameContentMaxWidth / (shieldGeneratorFixture.shieldGeneratorShield.recharge_timeToRepairShieldAfterBreaking / shieldGeneratorFixture.shieldGeneratorShield.shield_time_elapsed_since_shield_broke), rechargeShieldBarHeight, 1);
            rectangleSprite_rechargeShieldBar.transform.localPosition = new Vector3(-(frameContentMaxWidth / PPM / 2) + (frameContentMaxWidth / PPM) / (shieldGeneratorFixture.shieldGeneratorShield.recharge_timeToRepairShieldAfterBreaking / shieldGeneratorFixture.shieldGeneratorShield.shield_time_elapsed_since_shield_broke) / 2, rectangleSprite_rechargeShieldBar.transform.localPosition.y);

            isNeedUpdateRechargeShieldBar = true;
        }
        else if (shieldGeneratorFixture.shieldGeneratorShield.is_shield_recharge_on_cooldown_after_taking_damage == true && shieldGeneratorFixture.shieldGeneratorShield.isShieldFullHealth == false)
        {
            rectangleSprite_rechargeShieldBar.spriteRenderer.color = color_rechargeShieldBar_cooldownAfterTakingDamage;

            // For example, a wait of 2 s with 0.5 s elapsed gives a ratio of 4, so the bar is 30
            // wide and centred at -45/PPM.
            rectangleSprite_rechargeShieldBar.transform.localScale = new Vector3(frameContentMaxWidth / (shieldGeneratorFixture.shieldGeneratorShield.recharge_waitTimeAfterTakingDamage / shieldGeneratorFixture.shieldGeneratorShield.shield_time_elapsed_since_taken_damage), rechargeShieldBarHeight, 1);
            rectangleSprite_rechargeShieldBar.transform.localPosition = new Vector3(-(frameContentMaxWidth / PPM / 2) + (frameContentMaxWidth / PPM) / (shieldGeneratorFixture.shieldGeneratorShield.recharge_waitTimeAfterTakingDamage / shieldGeneratorFixture.shieldGeneratorShield.shield_time_elapsed_since_taken_damage) / 2, rectangleSprite_rechargeShieldBar.transform.localPosition.y);

            isNeedUpdateRechargeShieldBar = true;
        }
        else if (shieldGeneratorFixture.shieldGeneratorShield.isShieldRecharging == true && shieldGeneratorFixture.shieldGeneratorShield.isShieldFullHealth == false)
        {
            rectangleSprite_rechargeShieldBar.spriteRenderer.color = color_rechargeShieldBar_recharging;

            rectangleSprite_rechargeShieldBar.transform.localScale = new Vector3(frameContentMaxWidth / (shieldGeneratorFixture.shieldGeneratorShield.rechargeTime / shieldGeneratorFixture.shieldGeneratorShield.shield_time_elapsed_recharge), rechargeShieldBarHeight, 1);
            rectangleSprite_rechargeShieldBar.transform.localPosition = new Vector3(-(frameContentMaxWidth / PPM / 2) + (frameContentMaxWidth / PPM) / (shieldGeneratorFixture.shieldGeneratorShield.rechargeTime / shieldGeneratorFixture.shieldGeneratorShield.shield_time_elapsed_recharge) / 2, rectangleSprite_rechargeShieldBar.transform.localPosition.y);

            isNeedUpdateRechargeShieldBar = true;
        }
        else if (isNeedUpdateRechargeShieldBar == true)
        {
            // The blue full state is restored once when no timer applies. The flag stops this from
            // being rewritten every frame.
            rectangleSprite_rechargeShieldBar.spriteRenderer.color = color_rechargeShieldBar_full;

            rectangleSprite_rechargeShieldBar.transform.localScale = new Vector3(frameContentMaxWidth, rechargeShieldBarHeight, 1);
            rectangleSprite_rechargeShieldBar.transform.localPosition = new Vector3(0, rectangleSprite_rechargeShieldBar.transform.localPosition.y);

            isNeedUpdateRechargeShieldBar = false;
        }
    }



    /// <summary>
    /// Only reapplies colours, so a change to the HUD setting takes effect at once.
    /// </summary>
    public void setShowUI(bool isShow)
    {
        updateColors();
    }


    /// <summary>
    /// The null checks let this run even if init did not create every sprite. The sprites go back
    /// through removeObject before this object is destroyed.
    /// </summary>
    public void destroyObject()
    {
        if (rectangleSprite_backgroundFrame != null)
            rectangleSprite_backgroundFrame.removeObject();
        if (rectangleSprite_shieldHealthBar != null)
            rectangleSprite_shieldHealthBar.removeObject();
        if (rectangleSprite_rechargeShieldBar != null)
            rectangleSprite_rechargeShieldBar.removeObject();
        Destroy(gameObject);
    }

    public void hideUIOnGameEnd()
    {
        destroyObject();
    }
}
