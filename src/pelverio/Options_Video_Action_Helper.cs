/*
 * Binds a size slider, an opacity slider and one toggle to stored Action Helper preferences. Start
 * subscribes the three handlers first and then calls LoadSettings. LoadSettings reads each value
 * from PlayerPrefs, falling back to the defaults below, and calls each handler once directly. Each
 * handler does three things: it writes PlayerPrefs, it copies the value into a public static
 * field, and it asks the action helper overlay to reapply itself. That last step happens only when
 * the game manager, its in-game UI manager and the overlay all exist.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;

namespace pelverio {
    public class Options_Video_Action_Helper : MonoBehaviour {
        //
        // ------------------
        // Video:
        // ------------------
        //

        [Header("Size")]
        [SerializeField] private Slider slider_Size;
        [SerializeField] private TMP_Text text_slider_Size_value;

        [Header("Opacity")]
        [SerializeField] private Slider slider_Opacity;
        [SerializeField] private TMP_Text text_slider_Opacity_value;

        [Header("Enable self destruct reminder")]
        [SerializeField] private Toggle toggle_enable_self_destruct_reminder;

        /// <summary>
        /// These statics keep the C# defaults of 0, 0 and false until this component's Start has
        /// run. After that they hold the last value seen by each handler.
        /// </summary>
        public static float STATIC_SIZE_PERCENTAGE;
        public static float STATIC_OPACITY_PERCENTAGE;
        public static bool STATIC_IS_ENABLE_SELF_DESTRUCT_REMINDER;

        // Default settings:

        private float defaultSetting_size = 100;
        /// <summary>
        /// Both defaults are used only when PlayerPrefs has no stored value for the key. Each one
        /// is shown as "100%" by alpha_slider_value_to_text.
        /// </summary>
        private float defaultSetting_opacity = 100;

        private int defaultSetting_enable_self_destruct_reminder = 1; // Bool in PlayerPrefs is set using 0 'No' or 1 'Yes'


        /// <summary>
        /// Listeners are added before LoadSettings, so assigning a loaded value that differs from
        /// the control's current one fires the handler through the event as well.
        /// </summary>
        void Start() {
            slider_Size.onValueChanged.AddListener(OnValueChanged_slider_Size);
            slider_Opacity.onValueChanged.AddListener(OnValueChanged_slider_Opacity);

            toggle_enable_self_destruct_reminder.onValueChanged.AddListener(Set_toggle_enable_self_destruct_reminder);

            LoadSettings();
        }

        private void LoadSettings() {
            slider_Size.value = PlayerPrefs.GetFloat(FinalSettings.PlayerPrefKey_Player_Action_Helper_UI_Size, defaultSetting_size);
            // The direct call covers the case where the loaded value equals the slider's current
            // value. In that case no change event fires, and the label and static field would
            // otherwise stay unset. When the value did change, the handler runs twice with the
            // same value.
            OnValueChanged_slider_Size(slider_Size.value);

            slider_Opacity.value = PlayerPrefs.GetFloat(FinalSettings.PlayerPrefKey_Player_Action_Helper_UI_Opacity, defaultSetting_opacity);
            OnValueChanged_slider_Opacity(slider_Opacity.value);

            // Any stored int above zero turns the toggle on; 0 or a negative value turns it off.
            toggle_enable_self_destruct_reminder.isOn = PlayerPrefs.GetInt(FinalSettings.PlayerPrefKey_Player_Action_Helper_UI_Enable_Self_Destruct_Reminder, defaultSetting_enable_self_destruct_reminder) > 0 ? true : false;
            Set_toggle_enable_self_destruct_reminder(toggle_enable_self_destruct_reminder.isOn);
        }

        /// <summary>
        /// Runs on every slider change, so the value is written to PlayerPrefs on each step of a
        /// drag, not only on release.
        /// </summary>
        public void OnValueChanged_slider_Size(float value) {
            PlayerPrefs.SetFloat(FinalSettings.PlayerPrefKey_Player_Action_Helper_UI_Size, value);
            text_slider_Size_value.text = alpha_slider_value_to_text(value);

            STATIC_SIZE_PERCENTAGE = value;

            // With no game manager, no UI manager or no overlay, the method stops here. The stored
            // value and the static field are still updated.
            if (GameMaster.GM.getGameManager() == null) {
                return;
            }
            if (GameMaster.GM.getGameManager().inGameUIManager == null) {
                return;
            }
            if (GameMaster.GM.getGameManager().inGameUIManager.Get_Action_Helper_Overlay() == null) {
                return;
            }

            // No value is passed to the overlay. The static field is assigned before this call, so
            // keep that assignment above it.
            GameMaster.GM.getGameManager().inGameUIManager.Get_Action_Helper_Overlay().Set_Player_Action_Helper_Overlay_Size();
        }

        public void OnValueChanged_slider_Opacity(float value) {
            PlayerPrefs.SetFloat(FinalSettings.PlayerPrefKey_Player_Action_Helper_UI_Opacity, value);
            text_slider_Opacity_value.text = alpha_slider_value_to_text(value);

            STATIC_OPACITY_PERCENTAGE = value;

            // Same guard chain as the size handler: without a running overlay, only PlayerPrefs
            // and the static field change.
            if (GameMaster.GM.getGameManager() == null) {
                return;
            }
            if (GameMaster.GM.getGameManager().inGameUIManager == null) {
                return;
            }
            if (GameMaster.GM.getGameManager().inGameUIManager.Get_Action_Helper_Overlay() == null) {
                return;
            }

            GameMaster.GM.getGameManager().inGameUIManager.Get_Action_Helper_Overlay().Set_Player_Action_Helper_Overlay_Opacity();
        }

        public void Set_toggle_enable_self_destruct_reminder(bool isOn) {
            // PlayerPrefs has no bool type, so the toggle is stored as 1 for on and 0 for off,
            // matching the read in LoadSettings.
            PlayerPrefs.SetInt(FinalSettings.PlayerPrefKey_Player_Action_Helper_UI_Enable_Self_Destruct_Reminder, isOn ? 1 : 0);

            STATIC_IS_ENABLE_SELF_DESTRUCT_REMINDER = isOn;

            if (GameMaster.GM.getGameManager() == null) {
                return;
            }
            if (GameMaster.GM.getGameManager().inGameUIManager == null) {
                return;
            }
            if (GameMaster.GM.getGameManager().inGameUIManager.Get_Action_Helper_Overlay() == null) {
                return;
            }

            // Unlike the two sliders, the toggle makes the overlay re-evaluate which hotkey UI it
            // shows.
            GameMaster.GM.getGameManager().inGameUIManager.Get_Action_Helper_Overlay().update_should_show_hotkeys_UI();
        }

        /// <summary>
        /// The cast truncates toward zero, so 99.7 becomes "99%" and 100 becomes "100%".
        /// </summary>
        public string alpha_slider_value_to_text(float value) {
            return ((int)value).ToString() + "%";
        }
    }
}
