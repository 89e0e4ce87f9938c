/*
 * Drives a dissolve shader on a per-instance copy of a material that is shared by the listed
 * sprite and line renderers. Awake makes the copy and assigns it. Update then moves the shader's
 * _DissolveAmount each frame, toward 1.1 while dissolving or toward -0.1 otherwise, as a linear
 * function of elapsed time over the chosen duration. The two Start methods pick the direction, set
 * the duration and the HDR edge colour, and work the elapsed time back from the current amount, so
 * a fade can reverse midway without a jump.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace pelverio
{
    public class Dissolve_Effect_Controller_v2 : MonoBehaviour
    {
        [Header("Set these in editor")]
        [SerializeField] Material material_DissolveShader_original_READ_ONLY;

        [SerializeField] Sprite sprite_texture_to_put_on_material;
        [SerializeField] Color color_dissolve_effect;

        [Header("Optional set in editor")]
        [SerializeField] List<SpriteRenderer> list_SpriteRenderers_to_apply_dissolve_material_to;
        [SerializeField] List<LineRenderer> list_LineRenderers_to_apply_dissolve_material_to;

        [SerializeField] float dissolve_time_fade_in = 1f;
        [SerializeField] float dissolve_time_fade_out = 1f;

        [SerializeField] float bloom_intensity_fade_in = 4f;
        [SerializeField] float bloom_intensity_fade_out = 5f;

        [SerializeField] float dissolve_noise_amount = 100f;
        [SerializeField] float dissolve_outline_thickness = 0.05f;

        [SerializeField] float dissolve_amount_when_starting_to_fade_out = 0.2f;
        /// <summary>
        /// The amount runs past both ends of 0..1, and Update stops changing it once it reaches
        /// this upper bound or the lower one below.
        /// </summary>
        float dissolve_amount_max = 1.1f; //1.1f makes this look good
        float dissolve_amount_min = -0.1f; //-0.1f makes this look good

        [Header("Other")]
        Material material_DissolveShader_copy;

        bool is_dissolving;

        float current_dissolve_amount;
        float time_it_takes_to_fully_dissolve_in_seconds;
        float time_elapsed_dissolve_time;

        [ColorUsage(true, true)] Color color_dissolve;



        private void Awake()
        {
            create_material();
            set_dissolve_effect_materials();
        }




        private void create_material()
        {
            // Copying keeps edits away from the source asset; every renderer assigned below then
            // shares this one copy, so a change to it shows on all of them.
            material_DissolveShader_copy = new Material(material_DissolveShader_original_READ_ONLY);

            if (sprite_texture_to_put_on_material != null)
            {
                material_DissolveShader_copy.mainTexture = sprite_texture_to_put_on_material.texture;
            }

            material_DissolveShader_copy.SetFloat("_NoiseAmount", dissolve_noise_amount);
            material_DissolveShader_copy.SetFloat("_OutlineThickness", dissolve_outline_thickness);
        }

        void set_dissolve_effect_materials()
        {
            //apply dissolve material to sprites
            if (list_SpriteRenderers_to_apply_dissolve_material_to != null)
            {
                for (int i = 0; i < list_SpriteRenderers_to_apply_dissolve_material_to.Count; i++)
                {
                    list_SpriteRenderers_to_apply_dissolve_material_to[i].material = material_DissolveShader_copy;
                }
            }

            //apply dissolve material to line renderers
            if (list_LineRenderers_to_apply_dissolve_material_to != null)
            {
                // SetMaterials takes a list, so one single-element list holding the copy is built
                // once and passed to every line renderer.
                List<Material> list_temporary_materials_do_not_use_manually = new List<Material>();
                list_temporary_materials_do_not_use_manually.Add(material_DissolveShader_copy);

                for (int i = 0; i < list_LineRenderers_to_apply_dissolve_material_to.Count; i++)
                {
                    list_LineRenderers_to_apply_dissolve_material_to[i].SetMaterials(list_temporary_materials_do_not_use_manually);
                }
            }
        }



        void Update()
        {
            if (is_dissolving)
            {
                if (current_dissolve_amount < dissolve_amount_max)
                {
                    time_elapsed_dissolve_time += Time.deltaTime;

                    // Linear ramp from 0 at no elapsed time to 1.1 at the full duration; with a 1
                    // s duration and 0.5 s elapsed the amount is 0.55.
                    current_dissolve_amount = dissolve_amount_max * (time_elapsed_dissolve_time / time_it_takes_to_fully_dissolve_in_seconds);

                    if (current_dissolve_amount > dissolve_amount_max)
                        current_dissolve_amount = dissolve_amount_max;

                    material_DissolveShader_copy.SetFloat("_DissolveAmount", current_dissolve_amount);
                }
            }

            //lower _DissolveAmount. reverse dissolve for when you want the material to fade in
            else
            {
                if (current_dissolve_amount > dissolve_amount_min)
                {
                    time_elapsed_dissolve_time += Time.deltaTime;

                    // Mirror ramp that starts at 1 rather than at the 1.1 top: with a 1 s duration
                    // it reads 1 at 0 s, 0.45 at 0.5 s and -0.1 at 1 s.
                    current_dissolve_amount = 1 - (dissolve_amount_max * (time_elapsed_dissolve_time / time_it_takes_to_fully_dissolve_in_seconds));

                    if (current_dissolve_amount < dissolve_amount_min)
                        current_dissolve_amount = dissolve_amount_min;

                    material_DissolveShader_copy.SetFloat("_DissolveAmount", current_dissolve_amount);
                }
            }
        }


        //==============================================================================================================================
        public void Start_dissolve_fade_out()
        {
            Start_dissolve_fade_out(dissolve_time_fade_out, color_dissolve_effect, bloom_intensity_fade_out);
        }

        public void Start_dissolve_fade_out(float time_it_takes_to_fully_dissolve_in_seconds, Color color, float bloom_intensity)
        {
            is_dissolving = true;

            this.time_it_takes_to_fully_dissolve_in_seconds = time_it_takes_to_fully_dissolve_in_seconds;

            // A fade-out never starts below this floor, so it skips the first part of the ramp;
            // with the default 0.2 and a 1 s duration the elapsed time below becomes 0.2 / 1.1 × 1
            // s ≈ 0.18 s.
            if (current_dissolve_amount < dissolve_amount_when_starting_to_fade_out)
            {
                current_dissolve_amount = dissolve_amount_when_starting_to_fade_out;
            }

            // Only reached if the floor itself is set negative; the ramp then restarts from zero.
            if (current_dissolve_amount < 0)
            {
                current_dissolve_amount = 0;
                time_elapsed_dissolve_time = 0;
            }
            else
            {
                // Inverts the rising formula in Update, so the next frame continues from the
                // current amount instead of jumping back to zero.
                time_elapsed_dissolve_time = time_it_takes_to_fully_dissolve_in_seconds * (current_dissolve_amount / dissolve_amount_max);
            }

            //apply bloom exposure math
            float intensity_multiplier = Mathf.Pow(2, bloom_intensity);
            // Each bloom step doubles brightness: the default fade-out bloom of 5 scales the RGB
            // channels by 2^5 = 32, and the three-argument Color constructor leaves alpha at 1.
            color_dissolve = new Color(color.r * intensity_multiplier, color.g * intensity_multiplier, color.b * intensity_multiplier); //RGB

            material_DissolveShader_copy.SetColor("_DissolveColor", color_dissolve);
        }

        public void Start_reverse_dissolve_fade_in()
        {
            Start_reverse_dissolve_fade_in(dissolve_time_fade_in, color_dissolve_effect, bloom_intensity_fade_in);
        }

        public void Start_reverse_dissolve_fade_in(float time_it_takes_to_fully_dissolve_in_seconds, Color color, float bloom_intensity)
        {
            is_dissolving = false;

            this.time_it_takes_to_fully_dissolve_in_seconds = time_it_takes_to_fully_dissolve_in_seconds;

            // An amount above 1, up to the 1.1 top, is snapped to 1, where the fade-in ramp
            // begins, and the clock restarts.
            if (current_dissolve_amount > 1)
            {
                current_dissolve_amount = 1.0f;
                time_elapsed_dissolve_time = 0;
            }
            else
            {
                // Inverts the fade-in formula: from 0.45 with a 1 s duration this gives (1 - 0.45)
                // / 1.1 = 0.5 s, and Update then yields 0.45 again.
                time_elapsed_dissolve_time = time_it_takes_to_fully_dissolve_in_seconds * ((1.0f - current_dissolve_amount) / dissolve_amount_max);
            }

            //apply bloom exposure math
            float intensity_multiplier = Mathf.Pow(2, bloom_intensity);
            color_dissolve = new Color(color.r * intensity_multiplier, color.g * intensity_multiplier, color.b * intensity_multiplier); //RGB

            material_DissolveShader_copy.SetColor("_DissolveColor", color_dissolve);
        }

        public void Set_instantly_fully_dissolved()
        {
            current_dissolve_amount = dissolve_amount_max;
            // With the amount at the top and is_dissolving true, the rising branch in Update stays
            // idle, so the value holds until a Start method is called.
            is_dissolving = true;

            material_DissolveShader_copy.SetFloat("_DissolveAmount", current_dissolve_amount); //set dissolve to active
        }

        public Material Get_material()
        {
            // This is the shared per-instance copy, so edits to it affect every renderer it was
            // assigned to.
            return material_DissolveShader_copy;
        }
    }
}
