/*
 * Tints a weapon's detail sprites with a per-instance glow material. As a projectile charges, the
 * color blends from an idle HDR color toward a max-charged color; when the weapon is disconnected,
 * it switches to a no-glow color. Awake boosts the serialized colors by two to the power of their
 * intensity, then clones the template material. setGlowMaterialToSpriteRenderers assigns the clone
 * to every listed renderer and applies the idle color. update forwards only while charging, so
 * returning to idle or no-glow needs a direct updateColor call with isChargingGlowEffect false.
 */
using System.Collections.Generic;
using UnityEngine;

public class WeaponDetailGlowEffect : MonoBehaviour
{
    /// <summary>
    /// Used only as the template cloned in Awake; renderers get the clone, so color changes affect
    /// this instance and not the shared asset.
    /// </summary>
    [SerializeField] private Material material_glow_original_read_only;
    private Material glowMaterial;
    [ColorUsage(true, true)] private Color color_glowColor_current;

    [Header("Idle color")]
    [SerializeField]
    [ColorUsage(true, true)] public Color color_glowColor_idle;
    [SerializeField] private float color_glowColor_idle_intensity = 1.0f;
    private float color_glowColor_idle_intensity_multiplier;

    [Header("Max charged color")]
    [SerializeField]
    [ColorUsage(true, true)] public Color color_glowColor_maxCharged;
    [SerializeField] private float color_glowColor_maxCharged_intensity = 7.0f;
    private float color_glowColor_maxCharged_intensity_multiplier;

    [Header("No glow")]
    [SerializeField]
    [ColorUsage(true, true)] public Color color_glowColor_noGlow;
    [SerializeField] private float color_glowColor_noGlow_intensity = 0.0f;
    private float color_glowColor_noGlow_intensity_multiplier;

    [SerializeField] private List<SpriteRenderer> list_SpriteRenderers = new List<SpriteRenderer>();

    private void Awake()
    {
        setGlowColors();
        // The clone must exist before setGlowMaterialToSpriteRenderers or setGlowMaterialColor
        // runs, since both use glowMaterial.
        glowMaterial = new Material(material_glow_original_read_only);
    }

    public void setGlowMaterialToSpriteRenderers()
    {
        for (int i = 0; i < list_SpriteRenderers.Count; i++)
        {
            list_SpriteRenderers[i].material = glowMaterial;
        }
        setGlowMaterialColor(color_glowColor_idle);
    }

    public void update(bool isChargingProjectile, float charging_progress_multiplier)
    {
        if (isChargingProjectile)
        {
            updateColor(isChargingProjectile, charging_progress_multiplier, false);
        }
    }

    /// <summary>
    /// Scales RGB in place and leaves alpha alone: with intensity 1 the multiplier is 2, so idle
    /// (0.5, 0.2, 0.1) becomes (1, 0.4, 0.2), and the default max-charged intensity 7 multiplies by
    /// 128. A second call compounds, because it scales colors that were already scaled. The no-glow
    /// color is rebuilt with its values unchanged.
    /// </summary>
    public void setGlowColors()
    {
        color_glowColor_idle_intensity_multiplier = Mathf.Pow(2, color_glowColor_idle_intensity); //multiply rgb color value with this value
        color_glowColor_idle = new Color(color_glowColor_idle.r * color_glowColor_idle_intensity_multiplier,
                color_glowColor_idle.g * color_glowColor_idle_intensity_multiplier,
                color_glowColor_idle.b * color_glowColor_idle_intensity_multiplier, color_glowColor_idle.a);

        color_glowColor_maxCharged_intensity_multiplier = Mathf.Pow(2, color_glowColor_maxCharged_intensity); //multiply rgb color value with this value
        color_glowColor_maxCharged = new Color(color_glowColor_maxCharged.r * color_glowColor_maxCharged_intensity_multiplier,
                color_glowColor_maxCharged.g * color_glowColor_maxCharged_intensity_multiplier,
                color_glowColor_maxCharged.b * color_glowColor_maxCharged_intensity_multiplier, color_glowColor_maxCharged.a);

        color_glowColor_noGlow = new Color(color_glowColor_noGlow.r,
                color_glowColor_noGlow.g,
                color_glowColor_noGlow.b, color_glowColor_noGlow.a);
    }
    public void setGlowMaterialColor(Color color)
    {
        // Sets _Color on the one cloned material, so every renderer that holds it changes
        // together.
        glowMaterial.SetColor("_Color", color);
    }

    public void updateColor(bool isChargingGlowEffect, float charging_progress_multiplier, bool isWeaponDisconnectedFromMainBody)
    {
        if (isChargingGlowEffect)
        {
            // Linear blend by charging_progress_multiplier, with alpha included: 0 gives idle, 1
            // gives max-charged, and 0.25 gives three quarters idle plus one quarter max-charged.
            // Values outside 0..1 extrapolate, because nothing clamps them.
            color_glowColor_current = new Color(color_glowColor_idle.r * (1f - charging_progress_multiplier) + color_glowColor_maxCharged.r * charging_progress_multiplier,
                                    color_glowColor_idle.g * (1f - charging_progress_multiplier) + color_glowColor_maxCharged.g * charging_progress_multiplier,
                                    color_glowColor_idle.b * (1f - charging_progress_multiplier) + color_glowColor_maxCharged.b * charging_progress_multiplier,
                                    color_glowColor_idle.a * (1f - charging_progress_multiplier) + color_glowColor_maxCharged.a * charging_progress_multiplier);

            setGlowMaterialColor(color_glowColor_current);
        }
        else if (isWeaponDisconnectedFromMainBody)
        {
            setGlowMaterialColor(color_glowColor_noGlow);
        }
        else
        {
            setGlowMaterialColor(color_glowColor_idle);
        }


    }

}
