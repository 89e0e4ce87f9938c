/*
 * Holds the authored data for one tutorial step as a ScriptableObject asset: localization keys for
 * the body text and an optional title, a video clip, up to four input actions and two button-name
 * keys that fill text placeholders, and a runtime flag marking the step as visited.
 * Tutorial_UI_Manager reads the content getters when the step is shown and sets the flag at that
 * moment, and the flag also colors the step's dot when a subject's dots are built.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.Video;

namespace pelverio
{
    [CreateAssetMenu(fileName = "SO_Tutorial_Step", menuName = "ScriptableObjects/Tutorial/SO_Tutorial_Step")]
    public class SO_Tutorial_Step : ScriptableObject
    {
        [Header("Localization keys")]
        [SerializeField]
        private string text_localization_key;

        [Header("Video clip")]
        [SerializeField]
        private VideoClip videoClip;

        [Header("Step title")]
        [SerializeField]
        private string text_step_title_localization_key;



        /// <summary>
        /// Any of these may be left unset; a null reference makes the step skip the matching hotkey
        /// placeholder.
        /// </summary>
        [Header("Hotkeys")]
        [SerializeField]
        private InputActionReference
            hotkey1,
            hotkey2,
            hotkey3,
            hotkey4;


        [Header("Button name localization key")]
        [SerializeField]
        private string
            button_name_1_localization_key,
            button_name_2_localization_key
            ;


        /// <summary>
        /// Not marked SerializeField, so the flag is not saved in the asset; it lives on the shared
        /// asset instance, so any code holding the same step sees the same value.
        /// </summary>
        [Header("Other")]
        private bool has_been_selected = false;




        public string Get_text_localization_key()
        {
            return text_localization_key;
        }

        public VideoClip Get_videoClip()
        {
            return videoClip;
        }


        public void Set_has_been_selected(bool has_been_selected)
        {
            this.has_been_selected = has_been_selected;
        }

        public bool Get_has_been_selected()
        {
            return has_been_selected;
        }


        public InputActionReference Get_HotKey1()
        {
            return hotkey1;
        }
        public InputActionReference Get_HotKey2()
        {
            return hotkey2;
        }
        public InputActionReference Get_HotKey3()
        {
            return hotkey3;
        }
        public InputActionReference Get_HotKey4()
        {
            return hotkey4;
        }


        public string Get_Button_Name_1_LocalizationKey()
        {
            return button_name_1_localization_key;
        }

        public string Get_Button_Name_2_LocalizationKey()
        {
            return button_name_2_localization_key;
        }


        public string Get_text_step_title_localization_key()
        {
            return text_step_title_localization_key;
        }

    }
}
