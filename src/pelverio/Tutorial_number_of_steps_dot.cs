/*
 * Drives one tutorial step dot: its color marks a step as not selected, selected before, or
 * currently selected, and DOTween tweens animate selection. init decides whether the flash effect
 * is used, turning it off and hiding it for subject-button dots. The isSelected flag makes
 * repeated select or deselect calls do nothing. Each transition first completes running tweens, so
 * the new ones start from settled values. Static helpers walk a dot list in step order to recolor
 * it, select one dot while deselecting the rest, or deselect all.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace pelverio
{
    public class Tutorial_number_of_steps_dot : MonoBehaviour
    {
        [SerializeField] Image                   img_dotBackground;
        [SerializeField] Image                   img_dot;
        [SerializeField] Transform               t_flash_effect_MAIN;
        [SerializeField] Transform               t_flash_image_1;
        [SerializeField] Transform               t_flash_image_2;

        [SerializeField] Color                   color_has_NOT_been_selected;
        [SerializeField] Color                   color_has_been_selected;
        [SerializeField] Color                   color_is_selected;

        bool _is_enable_flash_effect;
        bool isSelected = false; 

        /// <summary>
        /// Without this call the flag stays false, so flash tweens are skipped but the flash object
        /// stays visible.
        /// </summary>
        public void init(Enum_Tutorial_number_of_steps_dot_type enum_Tutorial_number_of_steps_dot_type)
        {
            _is_enable_flash_effect = true;

            if (enum_Tutorial_number_of_steps_dot_type == Enum_Tutorial_number_of_steps_dot_type.SubjectButton)
            {
                _is_enable_flash_effect = false;
            }

            if (!_is_enable_flash_effect)
            {
                t_flash_effect_MAIN.gameObject.SetActive(false);
            }
        }

        public void Set_dot_color(bool has_step_been_selected)
        {
            if (has_step_been_selected)
            {
                img_dot.color = color_has_been_selected;
            }
            else
            {
                img_dot.color = color_has_NOT_been_selected;
            }
        }

        public void play_selected_effect()
        {
            // Repeated calls return here, so an already selected dot is not punched again.
            if (isSelected) return;
            isSelected = true; 

            // Finishes leftover tweens, such as a deselect shrink, and kills the endless rotation
            // loops so none run alongside the new ones.
            complete_all_DO_effects();

            img_dotBackground.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
            // The punch swings around the 1.3 start scale and settles back there, so a selected
            // dot stays enlarged until deselect tweens it to 1 over 0.1 s.
            img_dotBackground.transform.DOPunchScale(new Vector3(0.5f, 0.5f, 0.5f), 0.2f, 10, 1);

            img_dot.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
            img_dot.transform.DOPunchScale(new Vector3(0.5f, 0.5f, 0.5f), 0.2f, 10, 1);

            img_dot.color = color_is_selected;

            if (_is_enable_flash_effect)
            {
                t_flash_effect_MAIN.DOScale(new Vector3(2.5f, 2.5f, 2.5f), 0.2f);

                // The two flash images spin in opposite directions, one turn per 15 s and per 10
                // s, looping without end at constant speed.
                t_flash_image_1.DORotate(new Vector3(0, 0, -360), 15, RotateMode.FastBeyond360).SetLoops(-1, LoopType.Restart).SetEase(Ease.Linear);
                t_flash_image_2.DORotate(new Vector3(0, 0, +360), 10, RotateMode.FastBeyond360).SetLoops(-1, LoopType.Restart).SetEase(Ease.Linear);
            }
        }

        public void play_deselect_effect()
        {
            if (!isSelected) return;
            isSelected = false; 

            complete_all_DO_effects();

            img_dotBackground.transform.DOScale(new Vector3(1f, 1f, 1f), 0.1f);

            img_dot.transform.DOScale(new Vector3(1f, 1f, 1f), 0.1f);

            // A deselected dot always takes the selected-before color, even if Set_dot_color had
            // marked it otherwise.
            img_dot.color = color_has_been_selected;

            if (_is_enable_flash_effect)
            {
                // The rotations were already killed in complete_all_DO_effects, so the flash
                // simply shrinks away.
                t_flash_effect_MAIN.DOScale(new Vector3(0f, 0f, 0f), 0.1f);
            }
        }

        void complete_all_DO_effects()
        {
            img_dotBackground.transform.DOComplete();
            img_dot.transform.DOComplete();

            if (_is_enable_flash_effect)
            {
                t_flash_effect_MAIN.DOComplete();
                t_flash_image_1.DOComplete();
                t_flash_image_2.DOComplete();
                t_flash_image_1.DOKill();
                t_flash_image_2.DOKill();
            }
        }

        // Static methods

        public static void STATIC_Update_number_of_steps_dots_colors(
            List<Tutorial_number_of_steps_dot> list_Tutorial_number_of_steps_dot, SO_Tutorial_Subject tutorial_Subject)
        {
            // Dot i reads step i, so the subject needs at least as many steps as the list has
            // dots.
            for (int step_index = 0; step_index < list_Tutorial_number_of_steps_dot.Count; step_index++)
            {
                list_Tutorial_number_of_steps_dot[step_index].Set_dot_color(
                    tutorial_Subject.Get_list_SO_Tutorial_Steps()[step_index].Get_has_been_selected());
            }
        }

        public static void STATIC_Play_Selected_Effect_On_Step_Dot(
            List<Tutorial_number_of_steps_dot> list_Tutorial_number_of_steps_dot, int step_index)
        {
            for (int i = 0; i < list_Tutorial_number_of_steps_dot.Count; i++)
            {
                // A step_index outside the list selects nothing and deselects every dot.
                if (i == step_index)
                {
                    list_Tutorial_number_of_steps_dot[i].play_selected_effect();
                }
                else
                {
                    list_Tutorial_number_of_steps_dot[i].play_deselect_effect();
                }
            }
        }

        public static void STATIC_Play_Deselect_Effect_On_All_Step_Dots(
            List<Tutorial_number_of_steps_dot> list_Tutorial_number_of_steps_dot)
        {
            for(int i = 0; i < list_Tutorial_number_of_steps_dot.Count;i++)
            {
                list_Tutorial_number_of_steps_dot[i].play_deselect_effect();
            }
        } 
    }
}
