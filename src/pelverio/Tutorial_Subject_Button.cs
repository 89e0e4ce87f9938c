/*
 * Shows one tutorial subject as a button. init stores the manager and subject, sets the
 * localization term from the subject's key, and spawns one dot per step, colored by whether that
 * step has been selected. Clicks hand this button back to the manager as the selected subject. The
 * getters expose the dots, the subject and the hover-color component to callers. init must run
 * before any getter or click, or they return or use null.
 */
using I2.Loc;
using System.Collections.Generic; 
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace pelverio
{
    public class Tutorial_Subject_Button : MonoBehaviour
    {
        [Header("Set these in editor")]                    
        [SerializeField] GameObject                             pf_Tutorial_number_of_steps_dot;
        [SerializeField] Transform                              t_gridLayout_number_of_steps_dot;
        [SerializeField] Localize                               i2_localize;
        [SerializeField] UI_Button_ChangeColorOnPointerEnter    ui_Button_ChangeColorOnPointerEnter;

        [Header("Other")]
        SO_Tutorial_Subject                         tutorial_Subject;
        List<Tutorial_number_of_steps_dot>          list_Tutorial_number_of_steps_dot;
        TutorialManager                             tutorialManager;

        public void init(TutorialManager tutorialManager, SO_Tutorial_Subject tutorial_Subject)
        {
            this.tutorialManager = tutorialManager;
            this.tutorial_Subject = tutorial_Subject;

            i2_localize.SetTerm(this.tutorial_Subject.Get_text_localization_key());

            create_Tutorial_number_of_steps_dots();
        }

        void create_Tutorial_number_of_steps_dots()
        {
            list_Tutorial_number_of_steps_dot = new List<Tutorial_number_of_steps_dot>();

            Tutorial_number_of_steps_dot new_Tutorial_number_of_steps_dot;

            // Dot i is colored from step i, so the list keeps step order, which index-based dot
            // updates rely on; a subject with zero steps leaves an empty list.
            for(int i = 0;i < tutorial_Subject.Get_list_SO_Tutorial_Steps().Count; i++)
            {
                // Each dot is parented to the grid transform set in the editor.
                new_Tutorial_number_of_steps_dot = Instantiate(pf_Tutorial_number_of_steps_dot, t_gridLayout_number_of_steps_dot).GetComponent<Tutorial_number_of_steps_dot>();

                new_Tutorial_number_of_steps_dot.init(Enum_Tutorial_number_of_steps_dot_type.SubjectButton);
                new_Tutorial_number_of_steps_dot.Set_dot_color(tutorial_Subject.Get_list_SO_Tutorial_Steps()[i].Get_has_been_selected());

                list_Tutorial_number_of_steps_dot.Add(new_Tutorial_number_of_steps_dot);
            }
        } 

        public List<Tutorial_number_of_steps_dot> Get_list_Tutorial_number_of_steps_dot()
        {
            return list_Tutorial_number_of_steps_dot;
        }

        public SO_Tutorial_Subject Get_SO_Tutorial_Subject()
        {
            return tutorial_Subject;
        }
         
        /// <summary>
        /// Forwards the click to the manager with this whole button; the event data is unused.
        /// </summary>
        public void OnPointerClick(BaseEventData data)
        {
            tutorialManager.Set_Selected_Subject(this);
        }

        public UI_Button_ChangeColorOnPointerEnter Get_UI_Button_ChangeColorOnPointerEnter()
        {
            return ui_Button_ChangeColorOnPointerEnter;
        }
    }
}
