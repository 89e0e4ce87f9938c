/*
 * Drives a weapon tooltip that follows the cursor over inventory weapons and fades in after a
 * short real-time delay. Cursor enter stores the hovered weapon, fills the title and description
 * terms from its ID and starts the fade coroutine unless a weapon is being held; cursor exit and
 * Awake hide it at alpha 0 and stop the running fade. Holding a weapon hides the window, and
 * releasing it while still over a weapon restarts the fade. Update moves the window to the cursor
 * only while it is over a weapon.
 */
using I2.Loc;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace pelverio
{
    public class ShipSelecter_Weapon_Info_Window : MonoBehaviour
    {
        [Header("Set these in editor")]
        [SerializeField]
        private ShipSelector shipSelector;
        [SerializeField]
        private CanvasGroup canvasGroup;
        [SerializeField]
        private RectTransform rt_main_position;


        [SerializeField]
        private VerticalLayoutGroup verticalLayoutGroup_1, verticalLayoutGroup_2;

        [SerializeField]
        private Localize
            i2_localize_weapon_title,
            i2_localize_weapon_info
            ;


        private bool
            is_cursor_inside_weapon_in_inventory = false
            ;

        private bool
            is_cursor_holding_weapon = false
            ;

        private WeaponInInventoryData
            current_weaponInInventoryData = null
            ;

        private Coroutine
            coroutine_Fade_In_Weapon_Info_Window_After_Seconds = null
            ;

        /// <summary>
        /// The delay uses real time, so it still elapses when Time.timeScale is zero; the fade that
        /// follows measures scaled Time.time.
        /// </summary>
        float wait_time_before_starting_to_fade_in = 0.5f;
        /// <summary>
        /// With 0, the fade coroutine jumps straight to full alpha on its first frame.
        /// </summary>
        float fade_in_time = 0f;
        float fade_in_alpha = 0f;


        void Awake()
        {
            Set_Close_Weapon_Info_Window(null);
        }

        // Update is called once per frame
        void Update()
        {
            update_window_position();
        }

        private void update_window_position()
        {
            if (!is_cursor_inside_weapon_in_inventory)
                return;

            transform.position = GameMaster.GM.cursorScreenPosition;
        }

        public void Set_Cursor_Enter_Weapon_In_Inventory(WeaponInInventoryData weaponInInventoryData)
        {
            current_weaponInInventoryData = weaponInInventoryData;
            is_cursor_inside_weapon_in_inventory = true;
            Set_Open_Weapon_Info_Window(weaponInInventoryData);
        }
        public void Set_Cursor_Exit_Weapon_In_Inventory(WeaponInInventoryData weaponInInventoryData)
        {
            is_cursor_inside_weapon_in_inventory = false;
            Set_Close_Weapon_Info_Window(weaponInInventoryData);
        }


        public void Set_Open_Weapon_Info_Window(WeaponInInventoryData weaponInInventoryData)
        {
            Set_Localization_Terms(weaponInInventoryData.weaponID);

            if (!is_cursor_holding_weapon)
            {
                coroutine_Fade_In_Weapon_Info_Window_After_Seconds 
                    = StartCoroutine(Coroutine_Fade_In_Weapon_Info_Window_After_Seconds());
            }
        }


        public void Set_Close_Weapon_Info_Window(WeaponInInventoryData weaponInInventoryData)
        {
            canvasGroup.alpha = 0f;

            if (coroutine_Fade_In_Weapon_Info_Window_After_Seconds != null)
            {
                StopCoroutine(coroutine_Fade_In_Weapon_Info_Window_After_Seconds);
            }
        }

        private void Set_Localization_Terms(short weapon_ID)
        {
            i2_localize_weapon_title.SetTerm(StringSettings.STATIC_Get_Localization_Term_Weapon_Name(weapon_ID));
            i2_localize_weapon_info.SetTerm(StringSettings.STATIC_Get_Localization_Term_Weapon_Description(weapon_ID));

            // Canvases are refreshed so the new text sizes are known, then each layout group is
            // switched off and on, which marks it dirty so it lays out again around the new text;
            // group 2 is redone before group 1.
            Canvas.ForceUpdateCanvases();

            verticalLayoutGroup_2.enabled = false;
            verticalLayoutGroup_2.enabled = true;
            verticalLayoutGroup_1.enabled = false;
            verticalLayoutGroup_1.enabled = true;
        }


        private IEnumerator Coroutine_Fade_In_Weapon_Info_Window_After_Seconds()
        {
            yield return new WaitForSecondsRealtime(wait_time_before_starting_to_fade_in);

            float time_startedToFadeIn = Time.time;

            fade_in_alpha = 0f;
            // Example: fade_in_time 0.25 and 0.1 s since the start gives alpha 0.4; past 0.25 s
            // the ratio is clamped to 1, and the loop ends after the frame that writes 1.
            while (fade_in_alpha < 1f)
            {
                if (fade_in_time <= 0f)
                {
                    fade_in_alpha = 1f;
                }
                else
                {
                    float time_elapsed_since_fade_in_started = Time.time - time_startedToFadeIn;
                    fade_in_alpha = time_elapsed_since_fade_in_started / fade_in_time;
                }

                if (fade_in_alpha > 1f)
                    fade_in_alpha = 1f;


                canvasGroup.alpha = fade_in_alpha;

                yield return null;
            }
        }

        public void Set_is_cursor_holding_weapon(bool is_cursor_holding_weapon)
        {
            this.is_cursor_holding_weapon = is_cursor_holding_weapon;

            // The flag is kept even while the component is inactive or disabled, but alpha and
            // coroutines are left alone, since Unity will not start a coroutine on an inactive
            // object.
            if (!isActiveAndEnabled)
                return;

            if (is_cursor_holding_weapon)
            {
                canvasGroup.alpha = 0f;

                if (coroutine_Fade_In_Weapon_Info_Window_After_Seconds != null)
                {
                    StopCoroutine(coroutine_Fade_In_Weapon_Info_Window_After_Seconds);
                }
            }
            else
            {
                // Restarts the full delay and fade only if the cursor is still over a weapon;
                // otherwise the window stays hidden until the next enter.
                if (is_cursor_inside_weapon_in_inventory)
                {
                    coroutine_Fade_In_Weapon_Info_Window_After_Seconds
                        = StartCoroutine(Coroutine_Fade_In_Weapon_Info_Window_After_Seconds());
                }
            }

        }
    }
}
