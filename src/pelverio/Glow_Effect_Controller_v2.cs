/*
 * Gives each object its own copy of a glow material, assigns that copy to whichever of a sprite,
 * line and trail renderer are set, and drives the shader's _Color as an HDR colour.
 * Set_Glow_IntensityMultiplier scales the base intensity. update_GlowMaterial_Color_and_Intensity
 * turns that intensity into an emission colour, through a power of two and a clamp, and writes it
 * to the material. Awake must run before the public setters, since they write to the copy it
 * creates.
 */
using System.Collections.Generic;
using UnityEngine;

namespace pelverio
{
    public class Glow_Effect_Controller_v2 : MonoBehaviour
    {
        [Header("Set these in editor")]
        [SerializeField] Material material_GlowShader_original_READ_ONLY;

        [SerializeField] Sprite sprite_texture_to_put_on_material;

        [Header("Optional set in editor")]
        [SerializeField] SpriteRenderer spriteRenderer_to_apply_glow_material_to;
        [SerializeField] LineRenderer lineRenderer_to_apply_glow_material_to;
        [SerializeField] TrailRenderer trailRenderer_to_apply_glow_material_to;

        [SerializeField] Color color_glow_effect = Color.white;

        [SerializeField] float color_base_intensity = 4.0f;
        /// <summary>
        /// Read as the starting multiplier only in Awake; every later update overwrites it with 2
        /// raised to the current intensity.
        /// </summary>
        float color_glow_intensity_multiplier = 1.0f;




        //==============================================================================================================================
        [Header("Other")]
        Material material_GlowShader_copy;

        float color_glow_intensity_current;
        [ColorUsage(true, true)] Color color_glow_emission;



        private void Awake()
        {
            create_material();
            set_glow_effect_materials();

            //apply initial intensity
            Set_Glow_IntensityMultiplier(color_glow_intensity_multiplier);
        }

        void update_GlowMaterial_Color_and_Intensity()
        {
            // The power uses the unclamped intensity and the clamp to 1 comes after it: base 4
            // with multiplier 1 gives 2^4 = 16, then the intensity is clamped to 1, so the RGB
            // channels are scaled by 16.
            color_glow_intensity_multiplier = 1.0f * Mathf.Pow(2, color_glow_intensity_current);

            if (color_glow_intensity_current > 1)
                color_glow_intensity_current = 1;

            // Below 1 the intensity scales twice, linearly and through the power: an intensity of
            // 0.4 gives 0.4 × 2^0.4 ≈ 0.53. Alpha stays fixed at 1.
            color_glow_emission = new Color(color_glow_effect.r * color_glow_intensity_current * color_glow_intensity_multiplier, color_glow_effect.g * color_glow_intensity_current * color_glow_intensity_multiplier, color_glow_effect.b * color_glow_intensity_current * color_glow_intensity_multiplier, 1f);

            set_GlowShader_color(color_glow_emission); //RGBA
        }


        void set_GlowShader_color(Color color)
        {
            material_GlowShader_copy.SetColor("_Color", color);
        }



        private void create_material()
        {
            material_GlowShader_copy = new Material(material_GlowShader_original_READ_ONLY);

            if (sprite_texture_to_put_on_material != null)
            {
                material_GlowShader_copy.mainTexture = sprite_texture_to_put_on_material.texture;
            }
        }

        void set_glow_effect_materials()
        {
            // All branches write textures into the same shared copy, so when several renderers are
            // set, the last one handled decides _MainTex and _Emission for all of them. This
            // branch takes the renderer's own sprite, which must be set.
            if (spriteRenderer_to_apply_glow_material_to != null)
            {
                // Assign the texture to the shader
                material_GlowShader_copy.SetTexture("_MainTex", spriteRenderer_to_apply_glow_material_to.sprite.texture);
                material_GlowShader_copy.SetTexture("_Emission", spriteRenderer_to_apply_glow_material_to.sprite.texture);

                spriteRenderer_to_apply_glow_material_to.material = material_GlowShader_copy;
            }

            // The line and trail branches read sprite_texture_to_put_on_material, so it must be
            // assigned whenever either of those renderers is.
            if (lineRenderer_to_apply_glow_material_to != null)
            {
                // Assign the texture to the shader
                material_GlowShader_copy.SetTexture("_MainTex", sprite_texture_to_put_on_material.texture);
                material_GlowShader_copy.SetTexture("_Emission", sprite_texture_to_put_on_material.texture);

                List<Material> list_materials_temporary_do_not_use = new List<Material>(); //LineRenderers require a list of materials to apply
                list_materials_temporary_do_not_use.Add(material_GlowShader_copy);
                lineRenderer_to_apply_glow_material_to.SetMaterials(list_materials_temporary_do_not_use);
            }

            if (trailRenderer_to_apply_glow_material_to != null)
            {
                // Assign the texture to the shader
                material_GlowShader_copy.SetTexture("_MainTex", sprite_texture_to_put_on_material.texture);
                material_GlowShader_copy.SetTexture("_Emission", sprite_texture_to_put_on_material.texture);

                List<Material> list_materials_temporary_do_not_use = new List<Material>(); //TrailRenderers require a list of materials to apply
                list_materials_temporary_do_not_use.Add(material_GlowShader_copy);
                trailRenderer_to_apply_glow_material_to.SetMaterials(list_materials_temporary_do_not_use);
            }
        }




        //==============================================================================================================================

        public void Set_Glow_IntensityMultiplier(float color_glowColor_intensity_multiplier)
        {
            // With the default base of 4, a multiplier of 0.5 gives an intensity of 2; the update
            // turns that into 2^2 = 4 before clamping the intensity to 1, so the colour is scaled
            // by 4.
            color_glow_intensity_current = color_base_intensity * color_glowColor_intensity_multiplier;
            update_GlowMaterial_Color_and_Intensity();
        }

        public void Set_Glow_Color_and_IntensityMultiplier(Color new_color, float color_glowColor_intensity_multiplier)
        {
            // The new colour is stored first so that the recomputation picks it up.
            color_glow_effect = new_color;
            Set_Glow_IntensityMultiplier(color_glowColor_intensity_multiplier);
        }
    }
}
