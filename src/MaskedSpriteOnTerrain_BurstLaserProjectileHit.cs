/*
 * A two-layer terrain mark for a laser hit. spriteRenderer1 is a plain sprite drawn one sorting
 * order below spriteRenderer2, which gets its own copy of an emission material. Awake builds that
 * material and sets the start colour. init tweens spriteRenderer2 from
 * color_projectileHit_meltedTerrain_start to _end over one second, and at the same time a
 * coroutine waits before the shared fade-out. The fade-out tween stores _fadeOutMultiplier, which
 * the glow tween reads while both run. isFadingOut_meltedTerrainGlow decides which tween writes
 * spriteRenderer2's alpha.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class MaskedSpriteOnTerrain_BurstLaserProjectileHit : MonoBehaviour, IMaskedSpriteOnTerrain
{
    [SerializeField]
    private Transform t_spriteParent;

    [SerializeField]
    private SpriteRenderer spriteRenderer1;
    private float sr_startingAlpha1;

    [SerializeField]
    private SpriteRenderer spriteRenderer2;
    private float sr_startingAlpha2;

    [SerializeField]
    private Color color_projectileHit_meltedTerrain_start;
    [SerializeField]
    private Color color_projectileHit_meltedTerrain_end;


    [SerializeField]
    private float color_meltedTerrain_glowColor_intensity = 4;

    [SerializeField]
    private Material material_original_read_only_LaserProjectileHit_emission;
    /// <summary>
    /// Each instance gets its own material copy, so setting _Color does not change the shared asset
    /// used by other hits.
    /// </summary>
    private Material orb_glowMaterial;

    [ColorUsage(true, true)]
    public Color color_meltedTerrain_glowColor_emission;
    /// <summary>
    /// Recomputed on every glow step as 2 to the power of the intensity; the default of 4 gives 16.
    /// </summary>
    private float color_meltedTerrain_glowColor_intensity_multiplier;

    private Terrain_MaskedSpriteManager terrain_MaskedSpriteManager;

    // Before starting to fade to black:
    [SerializeField]
    private float time_before_starting_to_fade;

    [SerializeField]
    private float time_fadeTime;

    private float glow_meltedTerrain_fadeOut_duration = 1;

    private int _sortingLayerID;

    private int _sortingOrder;

    /// <summary>
    /// Holds the fade-out tween's latest value; it stays 1 until the fade starts, and the glow
    /// tween scales by it.
    /// </summary>
    private float _fadeOutMultiplier = 1;
    /// <summary>
    /// While this is true, setFadeOutMultiplier leaves spriteRenderer2's alpha to the glow tween.
    /// </summary>
    private bool isFadingOut_meltedTerrainGlow = false;
    private bool isFadingOut = false;


    void Awake()
    {
        awake_setMaterialsToSpriteRenderers();
    }

    public void init(Terrain_MaskedSpriteManager terrain_MaskedSpriteManager)
    {
        this.terrain_MaskedSpriteManager = terrain_MaskedSpriteManager;


        // The flag is set before the tween starts, so a fade-out that begins during the glow
        // leaves spriteRenderer2's alpha alone.
        isFadingOut_meltedTerrainGlow = true;
        // f runs from 1 to 0, so spriteRenderer2 moves from the start colour (f = 1 gives end -
        // (end - start) = start) to the end colour.
        DOVirtual.Float(from: 1, to: 0, duration: glow_meltedTerrain_fadeOut_duration, set_glow_meltedTerrain_fadeOut)
                 .OnComplete(set_isFadingOut_meltedTerrainGlow_Finished);


        StartCoroutine(Coroutine_StartFadingOutAfter_x_seconds(time_before_starting_to_fade));
    }

    private IEnumerator Coroutine_StartFadingOutAfter_x_seconds(float time_before_starting_to_fade)
    {
        yield return new WaitForSeconds(time_before_starting_to_fade);
        startFadingOutAndDestroy();
    }

    public void startFadingOutAndDestroy()
    {
        if (isFadingOut) return;
        isFadingOut = true;
        // Both alphas are captured once as the bases the fade scales from.
        sr_startingAlpha1 = spriteRenderer1.color.a;
        sr_startingAlpha2 = spriteRenderer2.color.a;

        Terrain_MaskedSpriteManager.STATIC_Remove_MaskedSpriteOnTerrain_from_list(this);
        DOVirtual.Float(from: 1, to: 0, duration: time_fadeTime, setFadeOutMultiplier)
                 .OnComplete(destroySelf);
    }

    private void setFadeOutMultiplier(float f)
    {
        // Stored so set_glow_meltedTerrain_fadeOut can combine it with its own progress when the
        // two tweens overlap.
        _fadeOutMultiplier = f;
        spriteRenderer1.color = new Color(spriteRenderer1.color.r, spriteRenderer1.color.g, spriteRenderer1.color.b, sr_startingAlpha1 * f);
        if (!isFadingOut_meltedTerrainGlow)
        {
            spriteRenderer2.color = new Color(spriteRenderer2.color.r, spriteRenderer2.color.g, spriteRenderer2.color.b, sr_startingAlpha2 * f);
        }
    }

    private void set_isFadingOut_meltedTerrainGlow_Finished()
    {
        isFadingOut_meltedTerrainGlow = false;
        // Takes the alpha left by the glow tween as the new base that later fade steps scale for
        // spriteRenderer2.
        sr_startingAlpha2 = spriteRenderer2.color.a;
    }
    public void set_glow_meltedTerrain_fadeOut(float f)
    {
        color_meltedTerrain_glowColor_intensity_multiplier = Mathf.Pow(2, color_meltedTerrain_glowColor_intensity);
        // During a fade, the multiplier scales the RGB lerp fraction but multiplies the alpha
        // itself. For example, with start.a = 1, end.a = 0.6, f = 0.5 and multiplier 0.5, alpha =
        // (0.6 + 0.2) * 0.5 = 0.4.
        if (isFadingOut)
        {
            spriteRenderer2.color = new Color(color_projectileHit_meltedTerrain_end.r - (color_projectileHit_meltedTerrain_end.r - color_projectileHit_meltedTerrain_start.r) * f * _fadeOutMultiplier,
                                          color_projectileHit_meltedTerrain_end.g - (color_projectileHit_meltedTerrain_end.g - color_projectileHit_meltedTerrain_start.g) * f * _fadeOutMultiplier,
                                          color_projectileHit_meltedTerrain_end.b - (color_projectileHit_meltedTerrain_end.b - color_projectileHit_meltedTerrain_start.b) * f * _fadeOutMultiplier,
                                          (color_projectileHit_meltedTerrain_end.a - (color_projectileHit_meltedTerrain_end.a - color_projectileHit_meltedTerrain_start.a) * f) * _fadeOutMultiplier);
        }
        else
        {
            // A plain lerp that gives the start colour at f = 1 and the end colour at f = 0.
            spriteRenderer2.color = new Color(color_projectileHit_meltedTerrain_end.r - (color_projectileHit_meltedTerrain_end.r - color_projectileHit_meltedTerrain_start.r) * f,
                                              color_projectileHit_meltedTerrain_end.g - (color_projectileHit_meltedTerrain_end.g - color_projectileHit_meltedTerrain_start.g) * f,
                                              color_projectileHit_meltedTerrain_end.b - (color_projectileHit_meltedTerrain_end.b - color_projectileHit_meltedTerrain_start.b) * f,
                                              color_projectileHit_meltedTerrain_end.a - (color_projectileHit_meltedTerrain_end.a - color_projectileHit_meltedTerrain_start.a) * f);
        }

        // The emission is white scaled by the multiplier (16, 16, 16, 0 at intensity 4) and does
        // not depend on f, so its strength stays the same through the tween.
        color_meltedTerrain_glowColor_emission = new Color(1 *color_meltedTerrain_glowColor_intensity_multiplier,
                                                           1 * color_meltedTerrain_glowColor_intensity_multiplier,
                                                           1 * color_meltedTerrain_glowColor_intensity_multiplier,
                                                           0);
        setGlowMaterialColor(color_meltedTerrain_glowColor_emission);
    }

    public void awake_setMaterialsToSpriteRenderers()
    {
        // The material must exist before the next line, because setGlowMaterialColor writes to
        // orb_glowMaterial.
        createGlowMarterialOnSpriteRenderer(spriteRenderer2);
        // Running one step with f = 1 puts spriteRenderer2 at the start colour and gives the
        // material its emission before the first frame.
        set_glow_meltedTerrain_fadeOut(1);
    }

    public void createGlowMarterialOnSpriteRenderer(SpriteRenderer sr)
    {
        // Each call replaces orb_glowMaterial with a fresh copy; Awake calls it once.
        orb_glowMaterial = new Material(material_original_read_only_LaserProjectileHit_emission);
        sr.material = orb_glowMaterial;
    }

    public void setGlowMaterialColor(Color color)
    {
        orb_glowMaterial.SetColor("_Color", color);
    }


    public void destroySelf()
    {
        Terrain_MaskedSpriteManager.STATIC_Remove_MaskedSpriteOnTerrain_from_list(this);
        Destroy(gameObject);
    }


    public void setSortingOrder(int sortingOrder)
    {
        _sortingOrder = sortingOrder;
        // Higher sorting orders draw on top, so spriteRenderer2 appears over spriteRenderer1.
        spriteRenderer1.sortingOrder = _sortingOrder - 1;
        spriteRenderer2.sortingOrder = _sortingOrder;
    }


    public void setSortingLayerID(int sortingLayerID)
    {
        _sortingLayerID = sortingLayerID;
        spriteRenderer1.sortingLayerID = _sortingLayerID;
        spriteRenderer2.sortingLayerID = _sortingLayerID;
    }


    public void setSize(float size)
    {
        // Scaling the shared parent resizes both sprites together; the Vector2 becomes a Vector3
        // with z set to 0.
        t_spriteParent.transform.localScale = Vector2.one * size;
    }


}
