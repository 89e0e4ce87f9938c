/*
 * Builds and refreshes the tutorial screen for TutorialManager: one subject button per subject at
 * init, and for the selected subject a row of step dots, the title, body text, video and step
 * counter. TutorialManager calls Set_selected_subject_index before Set_Selected_Step_index,
 * because the step view reads the selected button and the dot list that the subject call creates.
 * Showing a step marks it visited, recolors the dots held by the subject button and the window's
 * dots, fills the text placeholders from the step's input actions and button names, and enables or
 * disables the previous and next buttons from TutorialManager's current indices. Clicks are
 * forwarded to TutorialManager.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Video;
using I2.Loc;
using UnityEngine.InputSystem;

namespace pelverio
{
    public class Tutorial_UI_Manager : MonoBehaviour
    {
        [Header("Tutorial manager")]
        [SerializeField]
        private TutorialManager tutorialManager;


        [Header("Prefabs")]
        [SerializeField]
        private GameObject
            pf_subject_button;

        [SerializeField]
        private GameObject pf_Tutorial_number_of_steps_dot;



        [Header("Subject buttons")]
        [SerializeField]
        private Transform
            t_scrollRect_content_subject_buttons;



        [Header("Tutorial window")]
        [SerializeField]
        private Localize
            i2_localize_tutorial_window_title,
            i2_localize_tutorial_window_text;
        [SerializeField]
        private LocalizationParamsManager localizationParamsManager_tutorial_window_text;


        [SerializeField]
        private VideoPlayer videoPlayer;

        [SerializeField]
        private TMP_Text
            tmp_number_of_steps_counter;
        [SerializeField]
        private UI_Button_ChangeColorOnPointerEnter
            UI_Button_ChangeColorOnPointerEnter_navigation_button_next,
            UI_Button_ChangeColorOnPointerEnter_navigation_button_previous;
        [SerializeField]
        private Transform t_gridLayout_number_of_steps_dot;



        [Header("Other")]
        private List<Tutorial_Subject_Button>
            list_Tutorial_Subject_Button;

        private Tutorial_Subject_Button
            selected_tutorial_Subject_Button;


        /// <summary>
        /// The window's own dots for the selected subject, rebuilt on each subject change; the list
        /// returned by the subject button is updated alongside it when a step is shown.
        /// </summary>
        private List<Tutorial_number_of_steps_dot>
            list_Tutorial_number_of_steps_dot;

        /// <summary>
        /// Holds the colored step title and blank line that are put in front of the body text.
        /// </summary>
        private string 
            optional_step_title;



        /// <summary>
        /// Must run before any selection; TutorialManager calls it in Start.
        /// </summary>
        public void init()
        {
            create_subject_buttons();

        }

        private void create_subject_buttons()
        {
            list_Tutorial_Subject_Button = new List<Tutorial_Subject_Button>();

            Tutorial_Subject_Button tutorial_Subject_Button;
                
            for (int i = 0; i < tutorialManager.Get_SO_Tutorial_SubjectContainer().Get_list_SO_Tutorial_Subject().Count; i++)
            {
                // Each button is created under the scroll content and given the manager and its
                // subject.
                tutorial_Subject_Button = Object.Instantiate(pf_subject_button, t_scrollRect_content_subject_buttons).GetComponent<Tutorial_Subject_Button>();
                tutorial_Subject_Button.init(tutorialManager, tutorialManager.Get_SO_Tutorial_SubjectContainer().Get_list_SO_Tutorial_Subject()[i]);

                list_Tutorial_Subject_Button.Add(tutorial_Subject_Button);
            }
        }



        public void Set_selected_subject_index(int subject_index)
        {
            // Skipped on the first selection, when no button has been selected yet.
            if(selected_tutorial_Subject_Button != null)
            {
                selected_tutorial_Subject_Button.Get_UI_Button_ChangeColorOnPointerEnter().setIsSelected(false);

                // The deselect effect plays on the dots held by the previously selected button.
                Tutorial_number_of_steps_dot.STATIC_Play_Deselect_Effect_On_All_Step_Dots(selected_tutorial_Subject_Button.Get_list_Tutorial_number_of_steps_dot());
            }


            // subject_index must be a valid index into the buttons created by init, or this lookup
            // throws.
            selected_tutorial_Subject_Button = list_Tutorial_Subject_Button[subject_index];
            selected_tutorial_Subject_Button.Get_UI_Button_ChangeColorOnPointerEnter().setIsSelected(true);


            i2_localize_tutorial_window_title.SetTerm(selected_tutorial_Subject_Button.Get_SO_Tutorial_Subject().Get_text_localization_key());

            // The old dots are destroyed and a new set built, one per step of the new subject.
            foreach (Transform child in t_gridLayout_number_of_steps_dot)
            {
                Destroy(child.gameObject);
            }
            create_Tutorial_number_of_steps_dots();
        }


        public void Set_Selected_Step_index(int step_index)
        {
            SO_Tutorial_Step
                sO_Tutorial_Step = selected_tutorial_Subject_Button.Get_SO_Tutorial_Subject().Get_list_SO_Tutorial_Steps()[step_index];

            // The visited flag is set before recoloring, so the current step's dot already shows
            // as visited.
            sO_Tutorial_Step.Set_has_been_selected(true);
            Tutorial_number_of_steps_dot.STATIC_Update_number_of_steps_dots_colors(selected_tutorial_Subject_Button.Get_list_Tutorial_number_of_steps_dot(), selected_tutorial_Subject_Button.Get_SO_Tutorial_Subject());
            Tutorial_number_of_steps_dot.STATIC_Play_Selected_Effect_On_Step_Dot(selected_tutorial_Subject_Button.Get_list_Tutorial_number_of_steps_dot(), step_index);


            // The window's dots get the same recolor and selected effect as the button's dots.
            Tutorial_number_of_steps_dot.STATIC_Update_number_of_steps_dots_colors(list_Tutorial_number_of_steps_dot, selected_tutorial_Subject_Button.Get_SO_Tutorial_Subject());
            Tutorial_number_of_steps_dot.STATIC_Play_Selected_Effect_On_Step_Dot(list_Tutorial_number_of_steps_dot, step_index);



            videoPlayer.clip = sO_Tutorial_Step.Get_videoClip();

            // A null action skips its placeholder, so a value set by an earlier step stays in the
            // params manager.
            if(sO_Tutorial_Step.Get_HotKey1() != null)
            {
                localizationParamsManager_tutorial_window_text.SetParameterValue("hotkey1", get_hotkey_string_from_InputActionReference(sO_Tutorial_Step.Get_HotKey1()), true);
            }

            if (sO_Tutorial_Step.Get_HotKey2() != null)
            {
                localizationParamsManager_tutorial_window_text.SetParameterValue("hotkey2", get_hotkey_string_from_InputActionReference(sO_Tutorial_Step.Get_HotKey2()), true);
            }

            if (sO_Tutorial_Step.Get_HotKey3() != null)
            {
                localizationParamsManager_tutorial_window_text.SetParameterValue("hotkey3", get_hotkey_string_from_InputActionReference(sO_Tutorial_Step.Get_HotKey3()), true);
            }

            if (sO_Tutorial_Step.Get_HotKey4() != null)
            {
                localizationParamsManager_tutorial_window_text.SetParameterValue("hotkey4", get_hotkey_string_from_InputActionReference(sO_Tutorial_Step.Get_HotKey4()), true);
            }


            // Button names are translated now and wrapped in brackets and a yellow color tag
            // before going in as parameters; null or empty keys are skipped like null hotkeys.
            if (sO_Tutorial_Step.Get_Button_Name_1_LocalizationKey() != null && sO_Tutorial_Step.Get_Button_Name_1_LocalizationKey() != "")
            {
                string button_name_1 = "[<color=yellow>" + LocalizationManager.GetTermTranslation(sO_Tutorial_Step.Get_Button_Name_1_LocalizationKey())
                    + "</color>]";
                localizationParamsManager_tutorial_window_text.SetParameterValue("button_name_1", button_name_1, true);
            }

            if (sO_Tutorial_Step.Get_Button_Name_2_LocalizationKey() != null && sO_Tutorial_Step.Get_Button_Name_2_LocalizationKey() != "")
            {
                string button_name_2 = "[<color=yellow>" + LocalizationManager.GetTermTranslation(sO_Tutorial_Step.Get_Button_Name_2_LocalizationKey())
                    + "</color>]";
                localizationParamsManager_tutorial_window_text.SetParameterValue("button_name_2", button_name_2, true);
            }


            i2_localize_tutorial_window_text.SetTerm(sO_Tutorial_Step.Get_text_localization_key());

            // When a title key is set, the green title and a blank line are put in front of
            // whatever text the component holds after SetTerm.
            if (sO_Tutorial_Step.Get_text_step_title_localization_key() != null && sO_Tutorial_Step.Get_text_step_title_localization_key() != "")
            {
                optional_step_title = "<color=green>" + LocalizationManager.GetTermTranslation(sO_Tutorial_Step.Get_text_step_title_localization_key()) 
                    + "</color>";
                optional_step_title += "\n \n";

                localizationParamsManager_tutorial_window_text.transform.GetComponent<TMP_Text>().text 
                    = optional_step_title + localizationParamsManager_tutorial_window_text.transform.GetComponent<TMP_Text>().text;
            }




            // Example: step_index 0 in a subject of 5 steps shows 1/5.
            tmp_number_of_steps_counter.text = (step_index + 1).ToString() + "/" + selected_tutorial_Subject_Button.Get_SO_Tutorial_Subject().Get_list_SO_Tutorial_Steps().Count.ToString();


            // if first step in entire tutorial, then disable previous step button - else enable it
            if (tutorialManager.Get_selected_subject_index() == 0 && tutorialManager.Get_selected_step_index() == 0)
            {
                UI_Button_ChangeColorOnPointerEnter_navigation_button_previous.setDisableButton(true);
            }
            else
            {
                UI_Button_ChangeColorOnPointerEnter_navigation_button_previous.setDisableButton(false);
            }


            // Next is disabled only on the last step of the last subject, for example with 4
            // subjects and 7 steps, subject index 3 and step index 6; these checks read
            // TutorialManager's indices, which it updates before calling this method.
            if (tutorialManager.Get_selected_subject_index() == tutorialManager.Get_SO_Tutorial_SubjectContainer().Get_list_SO_Tutorial_Subject().Count - 1 &&
                tutorialManager.Get_selected_step_index() == selected_tutorial_Subject_Button.Get_SO_Tutorial_Subject().Get_list_SO_Tutorial_Steps().Count - 1)
            {
                UI_Button_ChangeColorOnPointerEnter_navigation_button_next.setDisableButton(true);
            }
            else
            {
                UI_Button_ChangeColorOnPointerEnter_navigation_button_next.setDisableButton(false);
            }
        }



        /// <summary>
        /// Puts the action's binding display string, minus its first six characters, in brackets
        /// with an orange color tag; the display string must be at least six characters long, or
        /// Substring throws.
        /// </summary>
        private string get_hotkey_string_from_InputActionReference(InputActionReference inputActionReference)
        {
            string output = "[<color=orange>";
            output += inputActionReference.action.GetBindingDisplayString().Substring(6);
            output += "</color>]";

            return output;
        }



        /// <summary>
        /// Each dot is set to the tutorial window type and colored by whether its step has been
        /// visited, so returning to a subject keeps its earlier progress.
        /// </summary>
        private void create_Tutorial_number_of_steps_dots()
        {
            list_Tutorial_number_of_steps_dot = new List<Tutorial_number_of_steps_dot>();

            Tutorial_number_of_steps_dot tutorial_number_of_steps_dot;

            for (int i = 0; i < selected_tutorial_Subject_Button.Get_SO_Tutorial_Subject().Get_list_SO_Tutorial_Steps().Count; i++)
            {
                tutorial_number_of_steps_dot = Object.Instantiate(pf_Tutorial_number_of_steps_dot, t_gridLayout_number_of_steps_dot).GetComponent<Tutorial_number_of_steps_dot>();

                //set type to tutorialWindow
                tutorial_number_of_steps_dot.init(Enum_Tutorial_number_of_steps_dot_type.TutorialWindow);

                tutorial_number_of_steps_dot.Set_dot_color(selected_tutorial_Subject_Button.Get_SO_Tutorial_Subject().Get_list_SO_Tutorial_Steps()[i].Get_has_been_selected());

                list_Tutorial_number_of_steps_dot.Add(tutorial_number_of_steps_dot);
            }
        }




        /// <summary>
        /// Forwards to TutorialManager, which updates its indices and then calls back into this
        /// class to redraw.
        /// </summary>
        public void OnClick_NextStep(BaseEventData data)
        {
            tutorialManager.Go_To_Next_Step();
        }

        public void OnClick_PreviousStep(BaseEventData data)
        {
            tutorialManager.Go_To_Previous_Step();
        }




        public void OnClick_NextSubject(BaseEventData data)
        {
            tutorialManager.Go_To_Next_Subject();
        }

        public void OnClick_PreviousSubject(BaseEventData data)
        {
            tutorialManager.Go_To_Previous_Subject();
        }

    }
}
