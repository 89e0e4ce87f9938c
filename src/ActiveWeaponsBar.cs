/*
 * Builds and drives a HUD bar of weapon-group buttons for the local player's active ship, with one
 * button per distinct weapon ID mounted on an intact fixture of the main ship body.
 * setNewActiveShip, or the static flag polled in Update, rebuilds the bar through
 * createWeaponGroups. That method destroys the old groups, collects and sorts the IDs,
 * instantiates a prefab per ID, lays the buttons out and then hands each group its weapon fixtures
 * for cooldown bars. Visibility is carried by the canvas group's alpha and by
 * isShowActiveWeaponsBar, which also gates the per-frame cooldown updates. Hotkeys toggle a group
 * and write the result back to the ship and the input packet sender.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ActiveWeaponsBar : MonoBehaviour
{
    public GameObject prefab_WeaponSelectionGroup;

    [SerializeField]
    private CanvasGroup canvasGroup_main;

    [SerializeField]
    private RectTransform background_main;
    [SerializeField]
    private Image background_main_image;

    [SerializeField]
    private RectTransform background_secondary;
    [SerializeField]
    private Image background_secondary_image;

    // WARNING
    [SerializeField]
    private TMP_Text tmp_tryingToFireDisabledWeaponGroup;
    /// <summary>
    /// Enumerator of the running warning coroutine, kept so a new show or a hide can stop it first;
    /// null until the warning is first shown.
    /// </summary>
    private IEnumerator coroutine_show_tryingToFireDisabledWeaponGroup;
    /// <summary>
    /// Set by setShowWarning and read by Update to recolour the text every frame; the coroutine
    /// that disables the text after three seconds does not reset it.
    /// </summary>
    private bool isShowingWarning_tryingToFireDisabledWeaponGroup = false;

    /// <summary>
    /// Written only by setShowActiveWeaponsBar; while false, cooldown bars are not updated and
    /// setWeaponActivationPanelOpacity does nothing.
    /// </summary>
    private bool isShowActiveWeaponsBar = false;

    /// <summary>
    /// Button, border and gap sizes feed setPositionAndSize; see the worked width there.
    /// </summary>
    private float weaponSelectionButtonSize = 72f;
    private float backgroundBorderSize = 4f;
    private float spaceBetweenButtons = 4f;
    /// <summary>
    /// Multiplier on unscaled time inside PingPong; at 2 the green and blue channels go 0→1→0 once
    /// per second.
    /// </summary>
    private float flashingSpeed = 2f;

    /// <summary>
    /// Preferred layout of the active ship, fetched in setNewActiveShip; createWeaponGroups reads
    /// it, so setNewActiveShip must have run for the current ship before any rebuild.
    /// </summary>
    private ShipStorage_ShipWeaponLayout weaponLayout;

    /// <summary>
    /// Group scripts in ascending weapon-ID order; element i answers hotkey i+1.
    /// </summary>
    private List<ActiveWeaponIDGroup> list_weaponSelectionGroups;

    /// <summary>
    /// Recreated on every rebuild, holding the first qualifying fixture found for each distinct
    /// weapon ID.
    /// </summary>
    private List<ShipFixture_Weapon> list_WeaponFixtures_used_in_active_weapons_bar;

    private void Awake()
    {
        // Created in Awake so the Count checks in Start, Update and external calls never meet a
        // null list.
        list_weaponSelectionGroups = new List<ActiveWeaponIDGroup>();
    }

    private void OnEnable()
    {
        // Subscribed and unsubscribed in pairs so a disabled bar is not called by the static ship
        // event.
        Ship.On_Local_Player_Selected_New_Weapon_This_Update += do_when_local_player_has_selected_new_weapon_this_update;
    }

    private void OnDisable()
    {
        Ship.On_Local_Player_Selected_New_Weapon_This_Update -= do_when_local_player_has_selected_new_weapon_this_update;
    }

    private void Start()
    {
        // Applies the saved scale, then opacity (which returns early here because the bar is not
        // yet shown), then starts hidden, which also clears any warning.
        setWeaponActivationPanelSize();
        setWeaponActivationPanelOpacity();
        setShowActiveWeaponsBar(false);
    }

    /// <summary>
    /// Any code can set this to request a rebuild; Update clears it before rebuilding, so several
    /// requests in one frame cause a single rebuild.
    /// </summary>
    public static bool STATIC_is_update_AciveWeaponsBar_next_update = false;

    private void Update()
    {
        if (STATIC_is_update_AciveWeaponsBar_next_update)
        {
            STATIC_is_update_AciveWeaponsBar_next_update = false;
            updateChangeInWeapons();
        }

        if (isShowingWarning_tryingToFireDisabledWeaponGroup)
        {
            // Flashes only while the warning flag is set.
            updateFlashingColor();
        }

        // Runs every frame but returns at once while the bar is hidden.
        update_WeaponSelectionGroups_CooldownBars();
    }

    public void updateFlashingColor()
    {
        // Red and alpha stay at 1 while green and blue move together, so the text pulses between
        // red and white; unscaled time keeps it pulsing when Time.timeScale is 0.
        tmp_tryingToFireDisabledWeaponGroup.color = new Color(
            1,
            Mathf.PingPong(flashingSpeed * Time.unscaledTime, 1),
            Mathf.PingPong(flashingSpeed * Time.unscaledTime, 1),
            1);
    }

    public void setNewActiveShip()
    {
        // Without an active ship the bar is hidden and the previous layout and groups are left as
        // they are.
        if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip() == null)
        {
            setShowActiveWeaponsBar(false);
            return;
        }

        // Finds the ship storage of the ship's owner by player ID, then the stored ship by ship
        // ID, and takes its preferred weapon layout.
        weaponLayout = GameMaster.GM.getGameManager().multiplayer_shipStorageManager.getShipStorageByPlayerID(
            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().getShip_shipStorage_owner_playerID()
            ).getShipByShipID(
            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().getShipID()).preferredWeaponLayout;

        // Shown after createWeaponGroups, so the Count check inside sees the new ship's groups.
        createWeaponGroups();

        setShowActiveWeaponsBar(true);
    }

    public void createWeaponGroups()
    {
        // Old group objects are destroyed before the list is cleared; Unity performs the
        // destruction at the end of the frame.
        for (int i = 0; i < list_weaponSelectionGroups.Count; i++)
        {
            Destroy(list_weaponSelectionGroups[i].gameObject);
        }
        list_weaponSelectionGroups.Clear();

        list_WeaponFixtures_used_in_active_weapons_bar = new List<ShipFixture_Weapon>();

        // Distinct weapon IDs accepted so far; the Contains check makes the first qualifying block
        // for an ID win and later blocks with that ID get no extra button.
        List<short> list_weaponIDs_WeaponBlocks_have = new List<short>();

        if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip() != null)
        {
            for (int i = 0; i < weaponLayout.list_weaponBlocksPrefferedWeapons.Count; i++)
            {
                // Layout entries marked as an empty slot are skipped.
                if (weaponLayout.list_weaponBlocksPrefferedWeapons[i].preferredWeaponID != FinalSettings.weapon_NoWeapon_EmptyWeaponSlot_itemID)
                {
                    if (!list_weaponIDs_WeaponBlocks_have.Contains(weaponLayout.list_weaponBlocksPrefferedWeapons[i].preferredWeaponID))
                    {
                        // The layout's (i, j) indexes the ship's fixture grid, and an empty cell
                        // there is skipped.
                        if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().shipFixtures2DArray[
                                            weaponLayout.list_weaponBlocksPrefferedWeapons[i].weaponBlockIndexInShipArray_i,
                                            weaponLayout.list_weaponBlocksPrefferedWeapons[i].weaponBlockIndexInShipArray_j]
                                            != null)
                        {
                            // Only fixtures that are not destroyed and belong to the main ship
                            // body count, so weapons on any other body get no button.
                            if (!GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().shipFixtures2DArray[
                                                weaponLayout.list_weaponBlocksPrefferedWeapons[i].weaponBlockIndexInShipArray_i,
                                                weaponLayout.list_weaponBlocksPrefferedWeapons[i].weaponBlockIndexInShipArray_j].isDestroyed
                                                && GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().shipFixtures2DArray[
                                                weaponLayout.list_weaponBlocksPrefferedWeapons[i].weaponBlockIndexInShipArray_i,
                                                weaponLayout.list_weaponBlocksPrefferedWeapons[i].weaponBlockIndexInShipArray_j].shipBody.isMainShipBody)
                            {
                                list_weaponIDs_WeaponBlocks_have.Add(weaponLayout.list_weaponBlocksPrefferedWeapons[i].preferredWeaponID);

                                list_WeaponFixtures_used_in_active_weapons_bar.Add(
                                    GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().shipFixtures2DArray[
                                        weaponLayout.list_weaponBlocksPrefferedWeapons[i].weaponBlockIndexInShipArray_i,
                                        weaponLayout.list_weaponBlocksPrefferedWeapons[i].weaponBlockIndexInShipArray_j].shipFixture_Weapon);
                            }
                        }
                    }
                }
            }

            // Ascending sort fixes button and hotkey order, e.g. IDs {7, 3, 5} give hotkey 1 → 3,
            // 2 → 5, 3 → 7.
            list_weaponIDs_WeaponBlocks_have.Sort();

            for (int i = 0; i < list_weaponIDs_WeaponBlocks_have.Count; i++)
            {
                GameObject weaponSelectionGroup = Instantiate(prefab_WeaponSelectionGroup, background_main.transform);
                ActiveWeaponIDGroup weaponSelectionGroupScript = weaponSelectionGroup.GetComponent<ActiveWeaponIDGroup>();
                list_weaponSelectionGroups.Add(weaponSelectionGroupScript);

                weaponSelectionGroupScript.setWeaponID(list_weaponIDs_WeaponBlocks_have[i]);
                // The ship's activation list is indexed by weapon ID itself, so it needs an entry
                // at every weapon ID that can appear here.
                weaponSelectionGroupScript.setIsWeaponGroupActivated(GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().list_isWeaponIDGroupActivated[list_weaponIDs_WeaponBlocks_have[i]]);
                // Count is read after the Add, so hotkey numbers start at 1.
                weaponSelectionGroupScript.setHotkeyNumber(list_weaponSelectionGroups.Count);
            }
        }

        // Layout runs even with no active ship, so an empty list hides both backgrounds.
        setPositionAndSize();

        // Fixtures are assigned only after every group exists, since assignment matches fixtures
        // to groups by weapon ID.
        create_WeaponSelectionGroups_CooldownBars();
    }

    public void toggleWeaponGroupHotKeyPressed(int hotKeyNumber)
    {
        // hotKeyNumber is 1-based; numbers above the group count are ignored.
        if (hotKeyNumber <= list_weaponSelectionGroups.Count)
        {
            int index = hotKeyNumber - 1;

            // The button is toggled first, and its new state is then copied into the ship's per-ID
            // list and sent by weapon ID through the packet sender.
            list_weaponSelectionGroups[index].toggleWeaponGroupActivated();

            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().list_isWeaponIDGroupActivated[list_weaponSelectionGroups[index].getWeaponID()] = list_weaponSelectionGroups[index].getIsActivated();
            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().controls_InGame.controls_Player_Ingame_ShipInputPacketSender.changeInActivatedWeaponGroups_updatePacket(list_weaponSelectionGroups[index].getWeaponID(), false);
        }
    }

    public void updateChangeInWeapons()
    {
        // Showing stays conditional on having groups and on the screen-UI and HUD settings.
        createWeaponGroups();
        setShowActiveWeaponsBar(true);
    }

    public void setPositionAndSize()
    {
        if (list_weaponSelectionGroups.Count > 0)
        {
            background_main_image.enabled = true;
            background_secondary_image.enabled = true;

            // Width covers n buttons, n-1 gaps and four border units; with 3 groups it is 72·3 +
            // 4·2 + 16 = 240, and the height is 72 + 16 = 88.
            background_main.sizeDelta = new Vector2(weaponSelectionButtonSize * list_weaponSelectionGroups.Count + spaceBetweenButtons * (list_weaponSelectionGroups.Count - 1) + backgroundBorderSize * 4, weaponSelectionButtonSize + backgroundBorderSize * 4);

            // set button positions
            float xStartPos = weaponSelectionButtonSize / 2 + backgroundBorderSize * 2;
            float y = 0f;
            RectTransform rTransform;
            for (int i = 0; i < list_weaponSelectionGroups.Count; i++)
            {
                rTransform = list_weaponSelectionGroups[i].transform.GetComponent<RectTransform>();
                rTransform.sizeDelta = new Vector2(weaponSelectionButtonSize, weaponSelectionButtonSize);
                // Button i is centred at 44 + 76·i, so for 3 buttons x = 44, 120, 196, and the
                // last right edge at 232 leaves the 8-unit border to the 240 width.
                rTransform.anchoredPosition = new Vector2(
                    xStartPos + (i * (weaponSelectionButtonSize + spaceBetweenButtons)),
                    y);
            }

            // set canvas position
            /*
            * botLeft: 0f, 0f
            * botRight: 1f, 0f
            * topLeft: 0f, 1f
            * topRight: 1f, 1f
            * centerBottom: 0.5f, 0f
            * center: 0.5f, 0.5f
            * 
            * pivots and positions the same as anchors
            * 
            * (when positiioning alot of ui use the anchor settings, then apply the anchor value to the position
            *     so just add 10, for example, to the position if you need to move it away from the anchor)
            */
            if (Options_Video_Weapon_Activation_Panel_UI.STATIC_IS_SET_POSITION_TO_CENTER_OF_SCREEN)
            {
                // Bar anchored and pivoted at bottom centre, 10 units above the bottom; the
                // warning text gets a top anchor with a bottom pivot, so it sits on the top edge
                // of its parent.
                background_main.anchorMin = new Vector2(.5f, 0f);
                background_main.anchorMax = new Vector2(.5f, 0f);
                background_main.pivot = new Vector2(.5f, 0f);
                background_main.anchoredPosition = new Vector2(0f, 10f);

                tmp_tryingToFireDisabledWeaponGroup.rectTransform.anchorMin = new Vector2(.5f, 1f);
                tmp_tryingToFireDisabledWeaponGroup.rectTransform.anchorMax = new Vector2(.5f, 1f);
                tmp_tryingToFireDisabledWeaponGroup.rectTransform.pivot = new Vector2(.5f, 0f);
                tmp_tryingToFireDisabledWeaponGroup.alignment = TextAlignmentOptions.Center;
                tmp_tryingToFireDisabledWeaponGroup.rectTransform.anchoredPosition = new Vector2(0f, 0f);
            }
            else
            {
                // Bar anchored and pivoted at bottom right, moved 10 units left and up; the
                // warning text is right-aligned on the top-right corner instead.
                background_main.anchorMin = new Vector2(1f, 0f);
                background_main.anchorMax = new Vector2(1f, 0f);
                background_main.pivot = new Vector2(1f, 0f);
                background_main.anchoredPosition = new Vector2(-10f, 10f);

                tmp_tryingToFireDisabledWeaponGroup.rectTransform.anchorMin = new Vector2(1f, 1f);
                tmp_tryingToFireDisabledWeaponGroup.rectTransform.anchorMax = new Vector2(1f, 1f);
                tmp_tryingToFireDisabledWeaponGroup.rectTransform.pivot = new Vector2(1f, 0f);
                tmp_tryingToFireDisabledWeaponGroup.alignment = TextAlignmentOptions.Right;
                tmp_tryingToFireDisabledWeaponGroup.rectTransform.anchoredPosition = new Vector2(0f, 0f);
            }
        }
        else
        {
            // With no groups only the backgrounds are hidden; anchors and positions keep their
            // last values.
            background_main_image.enabled = false;
            background_secondary_image.enabled = false;
        }
    }

    public void setShowActiveWeaponsBar(bool isShow)
    {
        // All four conditions are needed; alpha comes from the options percentage, e.g. 80 gives
        // 0.8.
        if (isShow && list_weaponSelectionGroups.Count > 0
            && GameMaster.GM.getGameManager().inGameUIManager.isShowScreenUI
            && ClientSettings.IS_SHOW_SCREEN_HUD)
        {
            isShowActiveWeaponsBar = true;
            canvasGroup_main.alpha = Options_Video_Weapon_Activation_Panel_UI.STATIC_OPACITY_PERCENTAGE / 100f;
        }
        else
        {
            // Any hide path also cancels the warning, so it cannot stay on over a hidden bar.
            isShowActiveWeaponsBar = false;
            canvasGroup_main.alpha = 0f;

            setShowWarning_TryingToFireDisabledWeaponGroup(false);
        }
    }

    public void hideUIOnGameEnd()
    {
        setShowActiveWeaponsBar(false);

        // Backgrounds are disabled directly as well, and each group hides its own elements.
        background_main_image.enabled = false;
        background_secondary_image.enabled = false;

        for (int i = 0; i < list_weaponSelectionGroups.Count; i++)
        {
            list_weaponSelectionGroups[i].hideUIOnGameEnd();
        }
    }

    public void setShowWarning_TryingToFireDisabledWeaponGroup(bool isShow)
    {
        if (isShow)
        {
            // A repeated show stops the older coroutine, so the three-second window restarts
            // instead of an earlier run disabling the text early.
            if (coroutine_show_tryingToFireDisabledWeaponGroup != null)
            {
                StopCoroutine(coroutine_show_tryingToFireDisabledWeaponGroup);
            }

            coroutine_show_tryingToFireDisabledWeaponGroup = Coroutine_show_tryingToFireDisabledWeaponGroup();
            StartCoroutine(coroutine_show_tryingToFireDisabledWeaponGroup);

            isShowingWarning_tryingToFireDisabledWeaponGroup = true;
        }
        else
        {
            if (coroutine_show_tryingToFireDisabledWeaponGroup != null)
            {
                StopCoroutine(coroutine_show_tryingToFireDisabledWeaponGroup);
            }

            // Hiding disables the text at once rather than waiting for the coroutine.
            tmp_tryingToFireDisabledWeaponGroup.enabled = false;

            isShowingWarning_tryingToFireDisabledWeaponGroup = false;
        }
    }

    private IEnumerator Coroutine_show_tryingToFireDisabledWeaponGroup()
    {
        tmp_tryingToFireDisabledWeaponGroup.enabled = true;
        // WaitForSeconds counts scaled time, unlike the flashing, which uses unscaled time.
        yield return new WaitForSeconds(3f);
        tmp_tryingToFireDisabledWeaponGroup.enabled = false;
    }

    public void setWeaponActivationPanelSize()
    {
        // Uniform scale from the options percentage, e.g. 150 gives 1.5 on both axes, applied
        // around the bar's pivot.
        background_main.transform.localScale = new Vector2(1 * (Options_Video_Weapon_Activation_Panel_UI.STATIC_SIZE_PERCENTAGE / 100f), 1 * (Options_Video_Weapon_Activation_Panel_UI.STATIC_SIZE_PERCENTAGE / 100f));
    }

    public void setWeaponActivationPanelOpacity()
    {
        // Opacity only changes an already shown bar with the HUD on; it never makes a hidden bar
        // visible.
        if (!ClientSettings.IS_SHOW_SCREEN_HUD) { return; }

        if (!isShowActiveWeaponsBar) { return; }

        canvasGroup_main.alpha = Options_Video_Weapon_Activation_Panel_UI.STATIC_OPACITY_PERCENTAGE / 100f;
    }

    public void Update_number_of_projectiles_in_weapon_group_text(short weaponID)
    {
        // Every group whose weapon ID matches refreshes its projectile count text.
        for (int i = 0; i < list_weaponSelectionGroups.Count; i++)
        {
            if (list_weaponSelectionGroups[i].getWeaponID() == weaponID)
            {
                list_weaponSelectionGroups[i].Update_number_of_projectiles_in_weapon_group_text();
            }
        }
    }

    /// <summary>
    /// The ship's weapon selection changed this update, so fixtures are regrouped and the cooldown
    /// bars rebuilt.
    /// </summary>
    private void do_when_local_player_has_selected_new_weapon_this_update()
    {
        create_WeaponSelectionGroups_CooldownBars();
    }

    public void create_WeaponSelectionGroups_CooldownBars()
    {
        // Existing bars are cleared first, even when there is no active ship to rebuild from.
        for (int i = 0; i < list_weaponSelectionGroups.Count; i++)
        {
            list_weaponSelectionGroups[i].Destroy_all_CooldownBars();
        }

        if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip() == null) { return; }

        // Each usable fixture goes to the group whose weapon ID equals its currently selected
        // weapon ID; fixtures whose selected ID has no group get no bar.
        for (int i = 0; i < GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().weaponManager.getList_ShipFixture_Weapons().Count; i++)
        {
            // The ship and manager are checked again on each pass before the fixture's state is
            // read.
            if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip() == null) { continue; }
            if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().weaponManager == null) { continue; }
            if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().weaponManager.getList_ShipFixture_Weapons()[i] == null) { continue; }
            // Destroyed fixtures and fixtures off the main ship body are skipped, matching the
            // filter in createWeaponGroups.
            if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().weaponManager.getList_ShipFixture_Weapons()[i].shipFixture.isDestroyed) { continue; }
            if (!GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().weaponManager.getList_ShipFixture_Weapons()[i].shipFixture.shipBody.isMainShipBody) { continue; }

            for (int j = 0; j < list_weaponSelectionGroups.Count; j++)
            {
                if (list_weaponSelectionGroups[j].getWeaponID() == GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().weaponManager.getList_ShipFixture_Weapons()[i].get_Selected_Weapon_ID())
                {
                    list_weaponSelectionGroups[j].Add_WeaponFixture_to_list(GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().weaponManager.getList_ShipFixture_Weapons()[i]);
                }
            }
        }

        // Bars are built only once every fixture has been assigned to its group.
        for (int i = 0; i < list_weaponSelectionGroups.Count; i++)
        {
            list_weaponSelectionGroups[i].Create_all_CooldownBars();
        }
    }

    public void update_WeaponSelectionGroups_CooldownBars()
    {
        // Hidden bars skip their cooldown updates.
        if (!isShowActiveWeaponsBar) { return; }

        for (int i = 0; i < list_weaponSelectionGroups.Count; i++)
        {
            list_weaponSelectionGroups[i].Update_CooldownBars();
        }
    }
}
