/*
 * Shows up to two hotkey hints over the game screen, based on the local player's active ship. One
 * hint opens the ship selector with a flashing equip warning; the other is a self-destruct
 * reminder. update_should_show_hotkeys_UI hides both hints and then re-enables each one whose
 * conditions hold. update_button_positions then moves the self-destruct hint into the free slot.
 * Update flashes the backgrounds of hints marked for warning colours, and the keybind event
 * refreshes the key labels. Other code can request a deferred recheck, which FixedUpdate runs once
 * and then clears.
 */
using UnityEngine.Localization.Components;
using UnityEngine.Localization.SmartFormat.PersistentVariables;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine;

namespace pelverio
{
    public class Action_Helper_Overlay2 : MonoBehaviour
    {
        [SerializeField] Transform canvas_main;
        [SerializeField] CanvasGroup canvasGroup_main;
        [SerializeField] RectTransform rt_position_main;

        [Header("Hotkey objects")]
        [SerializeField] Action_Helper_Hotkey_UI action_Helper_Hotkey_UI_Open_Ship_Selecter;
        [SerializeField] Action_Helper_Hotkey_UI action_Helper_Hotkey_UI_Self_Destruct;

        /// <summary>
        /// Anchored positions for the self-destruct hint. It sits at X 70 when it is the only hint
        /// and at X 170 when the ship-selector hint takes the first slot, both at Y 90.
        /// </summary>
        private float button_ALL_Position_Y = 90;
        private float button_1_Position_X = 70;
        private float button_2_Position_X = 170;


        Color warningColor;
        /// <summary>
        /// Multiplies unscaled time inside PingPong. At 2, green and blue climb from 0 to 1 in half
        /// a second and fall back in the next half, so one white-red-white cycle lasts one second.
        /// </summary>
        private float warningText_color_flashingSpeed = 2f;

        bool is_ready_to_be_displayed = false;
        /// <summary>
        /// Lets several recheck requests within one physics step collapse into a single call to
        /// update_should_show_hotkeys_UI on the next FixedUpdate.
        /// </summary>
        bool check_if_self_destruct_icon_should_show_this_fixed_update = false;

        /// <summary>
        /// False while the HUD is hidden. It stops update_should_show_hotkeys_UI from showing
        /// either hint.
        /// </summary>
        bool is_display_Action_Helper_UI = true;

        /// <summary>
        /// Neither hint can appear until this is true. Awake sets it in the test ship scene;
        /// elsewhere it is set from outside.
        /// </summary>
        private bool hasPlayerSelectedTeamAndBeenAskedToSelectShip = false;

        void OnEnable()
        {
            // The event is static, so the handler is removed in OnDisable to stop a disabled
            // overlay from reacting to keybind changes.
            Options_Controls_KeyBindsChangedManager.OnKeyBindsChanged += OnKeybindsChanged;
        }
        void OnDisable()
        {
            Options_Controls_KeyBindsChangedManager.OnKeyBindsChanged -= OnKeybindsChanged;
        }

        private void Awake()
        {
            // Both hints start hidden, so nothing shows before the first evaluation.
            action_Helper_Hotkey_UI_Open_Ship_Selecter.Set_show(false);
            action_Helper_Hotkey_UI_Self_Destruct.Set_show(false);

            if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_testShipScene)
            {
                // This setter also runs an evaluation right away. That evaluation returns early,
                // with both hints hidden, if the game manager or player chain is not ready yet.
                setHasPlayerSelectedTeamAndBeenAskedToSelectShip(true);
            }

        }
        private void Update()
        {
            update_warningText_color();
        }

        private void FixedUpdate()
        {
            if (check_if_self_destruct_icon_should_show_this_fixed_update)
            {
                update_should_show_hotkeys_UI();
                // The flag is cleared only after the check, so a request made while the check runs
                // is dropped.
                check_if_self_destruct_icon_should_show_this_fixed_update = false;
            }
        }

        public void update_if_should_display_Action_Helper_Hotkey_UI()
        {
            is_display_Action_Helper_UI = true;
            // The HUD flag wins over everything else. When it is off, only the two hints are
            // hidden and the canvas alpha is left as it is.
            if (!ClientSettings.IS_SHOW_SCREEN_HUD) is_display_Action_Helper_UI = false;

            if (is_display_Action_Helper_UI)
            {
                // Converts the opacity percentage to alpha, for example 75 becomes 0.75.
                canvasGroup_main.alpha = Options_Video_Action_Helper.STATIC_OPACITY_PERCENTAGE / 100f;
                update_should_show_hotkeys_UI();
            }
            else
            {
                action_Helper_Hotkey_UI_Open_Ship_Selecter.Set_show(false);
                action_Helper_Hotkey_UI_Self_Destruct.Set_show(false);
            }
        }

        public void OnKeybindsChanged()
        {
            setKeybindString();
        }

        public void setKeybindString()
        {
            // Each label reads its display string from the current keybind manager and writes it
            // into the "key" parameter of that hint's localization parameters.
            string krf_OpenShipSelecter_text = Options_Controls_KeyBindsChangedManager.current_Options_Controls_KeyBindsChangedManager.krf_OpenShipSelecter.getKeyBindingDisplayString_DisplayUI();
            action_Helper_Hotkey_UI_Open_Ship_Selecter.Get_LocalizationParamsManager().SetParameterValue("key", krf_OpenShipSelecter_text, true);


            string krf_ActivateSelfDestruct_text = Options_Controls_KeyBindsChangedManager.current_Options_Controls_KeyBindsChangedManager.krf_ActivateSelfDestruct.getKeyBindingDisplayString_DisplayUI();
            action_Helper_Hotkey_UI_Self_Destruct.Get_LocalizationParamsManager().SetParameterValue("key", krf_ActivateSelfDestruct_text, true);
        }


        public void setHasPlayerSelectedTeamAndBeenAskedToSelectShip(bool hasPlayerSelectedTeamAndBeenAskedToSelectShip)
        {
            this.hasPlayerSelectedTeamAndBeenAskedToSelectShip = hasPlayerSelectedTeamAndBeenAskedToSelectShip;
            update_should_show_hotkeys_UI();
        }

        public void update_should_show_hotkeys_UI()
        {
            // Hiding both hints first means every early return below leaves them hidden.
            action_Helper_Hotkey_UI_Open_Ship_Selecter.Set_show(false);
            action_Helper_Hotkey_UI_Self_Destruct.Set_show(false);

            if (!is_display_Action_Helper_UI) return;

            // Each link of the chain from game manager to active ship must exist, because the
            // later checks call straight into the active ship.
            if (GameMaster.GM.getGameManager() == null ||
                GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer() == null ||
                GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer() == null ||
                GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip() == null
            )
            {
                return;
            }

            if (GameMaster.GM.getGameManager().inGameUIManager == null ||
                GameMaster.GM.getGameManager().inGameUIManager.getShipSelector() == null ||
                GameMaster.GM.getGameManager().inGameUIManager.getShipSelector().isShipSelectorMenuOpen == true
            )
            {
                return;
            }

            if (!hasPlayerSelectedTeamAndBeenAskedToSelectShip) return;

            if (
                GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip() != null &&
                GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().hasPlayerSuperWeaponThatIsNotEquipped_localOnly
            )
            {
                action_Helper_Hotkey_UI_Open_Ship_Selecter.Get_localize_warning_text().SetTerm(StringSettings.INGAME_SCREENBUTTONS_WARNING_EQUIP_SUPER_WEAPON);
                action_Helper_Hotkey_UI_Open_Ship_Selecter.Set_is_play_warning_colors(true);
                action_Helper_Hotkey_UI_Open_Ship_Selecter.Set_show(true);
            }

            if (
                GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip() != null &&
                !GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().hasShipWeaponEquippedInAllWeaponSlots_localOnly
            )
            {
                // This runs after the super-weapon check. If both conditions hold, the weapons
                // term replaces the super-weapon term on the same hint.
                action_Helper_Hotkey_UI_Open_Ship_Selecter.Get_localize_warning_text().SetTerm(StringSettings.INGAME_SCREENBUTTONS_WARNING_EQUIP_WEAPONS);
                action_Helper_Hotkey_UI_Open_Ship_Selecter.Set_is_play_warning_colors(true);
                action_Helper_Hotkey_UI_Open_Ship_Selecter.Set_show(true);
            }

            // When the reminder option is on, the self-destruct hint shows if any weapon fixture
            // or any thruster fixture counts as destroyed or disconnected.
            if (Options_Video_Action_Helper.STATIC_IS_ENABLE_SELF_DESTRUCT_REMINDER)
            {
                if (
                    GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().weaponManager.Get_has_any_weapon_fixtures_been_destroyed_or_disconnected()
                )
                {
                    action_Helper_Hotkey_UI_Self_Destruct.Set_show(true);
                }

                if (
                    GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().ship_Thruster_Manager.Get_has_any_thruster_fixtures_been_destroyed_or_disconnected()
                )
                {
                    action_Helper_Hotkey_UI_Self_Destruct.Set_show(true);
                }

            }

            // This is reached only when the hints were actually evaluated. Early returns skip it
            // because both hints are hidden then.
            update_button_positions();
        }

        public void update_button_positions()
        {
            // Only the self-destruct hint moves. The ship-selector hint keeps its authored
            // position in the first slot.
            if (action_Helper_Hotkey_UI_Open_Ship_Selecter.Get_is_show())
            {
                action_Helper_Hotkey_UI_Self_Destruct.Get_rt_position_main().anchoredPosition = new Vector2(button_2_Position_X, button_ALL_Position_Y);
            }
            else
            {
                action_Helper_Hotkey_UI_Self_Destruct.Get_rt_position_main().anchoredPosition = new Vector2(button_1_Position_X, button_ALL_Position_Y);
            }
        }

        public void update_warningText_color()
        {
            // Skips the colour work on frames where neither hint is marked for warning colours.
            if (!action_Helper_Hotkey_UI_Open_Ship_Selecter.Get_is_play_warning_colors() && !action_Helper_Hotkey_UI_Self_Destruct.Get_is_play_warning_colors()) return;

            // Red stays at 1 while green and blue follow PingPong. At an unscaled time of 0.25 s
            // and speed 2, the colour is (1, 0.5, 0.5), a pink halfway between white and red.
            // Unscaled time keeps the flashing going while the game's time scale is 0.
            warningColor = new Color(
                                1f,
                                Mathf.PingPong(warningText_color_flashingSpeed * Time.unscaledTime, 1),
                                Mathf.PingPong(warningText_color_flashingSpeed * Time.unscaledTime, 1),
                                1f
                            );

            if (action_Helper_Hotkey_UI_Open_Ship_Selecter.Get_is_play_warning_colors())
            {
                // Only red, green and blue are replaced, so the existing alpha of the background
                // image is kept.
                action_Helper_Hotkey_UI_Open_Ship_Selecter.Get_img_icon_background().color = new Color(warningColor.r, warningColor.g, warningColor.b, action_Helper_Hotkey_UI_Open_Ship_Selecter.Get_img_icon_background().color.a);

            }

            if (action_Helper_Hotkey_UI_Self_Destruct.Get_is_play_warning_colors())
            {
                action_Helper_Hotkey_UI_Self_Destruct.Get_img_icon_background().color = new Color(warningColor.r, warningColor.g, warningColor.b, action_Helper_Hotkey_UI_Open_Ship_Selecter.Get_img_icon_background().color.a);
            }

        }

        public void Set_check_if_self_destruct_icon_should_show_this_fixed_update(bool check_if_self_destruct_icon_should_show_this_fixed_update)
        {
            this.check_if_self_destruct_icon_should_show_this_fixed_update = check_if_self_destruct_icon_should_show_this_fixed_update;
        }

        public void Set_Player_Action_Helper_Overlay_Size()
        {
            // Scales both axes by the size percentage, for example 150 gives a scale of 1.5.
            rt_position_main.transform.localScale = new Vector2(1f * (Options_Video_Action_Helper.STATIC_SIZE_PERCENTAGE / (float)100), 1f * (Options_Video_Action_Helper.STATIC_SIZE_PERCENTAGE / (float)100));
        }

        public void Set_Player_Action_Helper_Overlay_Opacity()
        {
            if (!ClientSettings.IS_SHOW_SCREEN_HUD) return;
            // Alpha is applied only while the HUD is on and at least one hint is visible.
            // Otherwise update_if_should_display_Action_Helper_Hotkey_UI applies it later.
            if (!action_Helper_Hotkey_UI_Open_Ship_Selecter.Get_is_show() && !action_Helper_Hotkey_UI_Self_Destruct.Get_is_show()) return;
            canvasGroup_main.alpha = Options_Video_Action_Helper.STATIC_OPACITY_PERCENTAGE / 100f;
        }

        public void hideUIOnGameEnd()
        {
            action_Helper_Hotkey_UI_Open_Ship_Selecter.Set_show(false);
            action_Helper_Hotkey_UI_Self_Destruct.Set_show(false);

            // Fetches the CanvasGroup from canvas_main, separately from the canvasGroup_main
            // field, and sets its alpha to 0.
            canvas_main.GetComponent<CanvasGroup>().alpha = 0;
        }

    }
}
