using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

namespace pelverio
{
    /// <summary>
    /// One hotkey reminder of Action_Helper_Overlay2: an icon with its key binding and a warning
    /// text. The overlay decides when it shows, where it sits and whether its icon flashes in
    /// warning colours.
    /// </summary>
    public class Action_Helper_Hotkey_UI : MonoBehaviour
    {
        [SerializeField] private CanvasGroup canvasGroup_main;
        [SerializeField] private RectTransform rt_position_main;
        [SerializeField] private Image img_icon_background;
        [SerializeField] private Localize localize_warning_text;
        /// <summary>
        /// Holds the "key" parameter that the overlay fills with the current key binding.
        /// </summary>
        [SerializeField] private LocalizationParamsManager localizationParamsManager;

        private bool is_show = true;
        private bool is_play_warning_colors = false;
        /// <summary>
        /// The icon background colour from the prefab, put back when the warning colours stop.
        /// </summary>
        private Color color_icon_background_default;

        private void Awake()
        {
            color_icon_background_default = img_icon_background.color;
        }

        /// <summary>
        /// Hidden reminders also stop catching clicks.
        /// </summary>
        public void Set_show(bool is_show)
        {
            this.is_show = is_show;
            canvasGroup_main.alpha = is_show ? 1f : 0f;
            canvasGroup_main.blocksRaycasts = is_show;
        }

        public void Set_is_play_warning_colors(bool is_play_warning_colors)
        {
            this.is_play_warning_colors = is_play_warning_colors;
            if (!is_play_warning_colors)
            {
                img_icon_background.color = color_icon_background_default;
            }
        }

        public bool Get_is_show() { return is_show; }
        public bool Get_is_play_warning_colors() { return is_play_warning_colors; }
        public RectTransform Get_rt_position_main() { return rt_position_main; }
        public Image Get_img_icon_background() { return img_icon_background; }
        public Localize Get_localize_warning_text() { return localize_warning_text; }
        public LocalizationParamsManager Get_LocalizationParamsManager() { return localizationParamsManager; }
    }
}
