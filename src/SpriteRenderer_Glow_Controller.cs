/*
 * Gives one SpriteRenderer its own copy of an emission material and tints it with an HDR glow
 * color. Awake builds the copy from the template material, binds the sprite's texture and applies
 * the starting color. After that, each public setter changes the color, the intensity or both, and
 * then recomputes the emission color. Intensity works in powers of two: the glow color is
 * multiplied by 2 raised to the base intensity times the caller's multiplier.
 */
using UnityEngine;

public class SpriteRenderer_Glow_Controller : MonoBehaviour
{
    [Header("SET THESE IN EDITOR")]
    [SerializeField]
    private SpriteRenderer sr_sprite_to_glow;


    [Header("OTHER")]  
    [SerializeField]
    private Material material_original_READ_ONLY_emission;
    /// <summary>
    /// This is a per-instance material, so changing its color affects only this sprite and not
    /// other renderers that use the template.
    /// </summary>
    private Material mat_glowMaterial;

    [SerializeField]
    private Color color_glowColor = Color.white;
    [SerializeField]
    private float color_glowColor_base_intensity = 4;
    /// <summary>
    /// Stays at 0 until a setter runs, so Awake applies the color with a factor of 2^0 = 1, meaning
    /// no boost.
    /// </summary>
    private float color_glowColor_intensity_current;
    private float color_glowColor_intensity_multiplier = 1;
    [ColorUsage(true, true)]
    private Color color_glowColor_emission;

    void Awake()
    {
        createGlowMaterial_and_apply_to_SpriteRenderer();

        // sprite is now updated to display emission
        update_GlowMaterial_Color_and_Intensity();
    }

    private void update_GlowMaterial_Color_and_Intensity()
    {
        // 2 to the power of
        color_glowColor_intensity_multiplier = Mathf.Pow(2, color_glowColor_intensity_current);

        // Alpha is always set to 0 on the emission color, whatever the glow color's alpha is.
        color_glowColor_emission = new Color(color_glowColor.r * color_glowColor_intensity_multiplier, color_glowColor.g * color_glowColor_intensity_multiplier, color_glowColor.b * color_glowColor_intensity_multiplier, 0);

        this.setGlowMaterialColor(color_glowColor_emission);

    }

    private void createGlowMaterial_and_apply_to_SpriteRenderer()
    {
        // 1) create material
        mat_glowMaterial = new Material(material_original_READ_ONLY_emission);

        // 2) set textures according to spriteRenderer sprite
        mat_glowMaterial.SetTexture("_MainTex", sr_sprite_to_glow.sprite.texture);
        // Both texture slots get the sprite's texture, so a sprite must already be assigned when
        // Awake runs.
        mat_glowMaterial.SetTexture("_Emission", sr_sprite_to_glow.sprite.texture);

        // 3) apply material to spriteRenderer
        sr_sprite_to_glow.material = mat_glowMaterial;
    }


    /// <summary>
    /// Writes the computed emission color into the material's _Color property.
    /// </summary>
    private void setGlowMaterialColor(Color color)
    {
        //set MainColor 
        mat_glowMaterial.SetColor("_Color", color);
    }

    public void Set_Color(Color color)
    {
        color_glowColor = color;

        update_GlowMaterial_Color_and_Intensity();
    }

    /// <summary>
    /// The argument scales the base intensity, not the color. For example, 1.5 with base 4 gives
    /// intensity 6, a factor of 64.
    /// </summary>
    public void Set_Glow_IntensityMultiplier(float color_glowColor_intensity_multiplier)
    {
        color_glowColor_intensity_current = color_glowColor_base_intensity * color_glowColor_intensity_multiplier;
        update_GlowMaterial_Color_and_Intensity();
    }

    public void Set_Glow_Color_and_IntensityMultiplier(Color new_color, float color_glowColor_intensity_multiplier)
    {
        color_glowColor = new_color;
        color_glowColor_intensity_current = color_glowColor_base_intensity * color_glowColor_intensity_multiplier;
        update_GlowMaterial_Color_and_Intensity();
    }
}
