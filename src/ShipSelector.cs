/*
 * Runs the in-game spacecraft selector menu. It shows a dropdown of players whose ship storages
 * are loaded, a list of the chosen storage's ships, a rendered preview of the hovered or clicked
 * ship with clickable weapon slots, and an inventory of owned weapons that can be placed into
 * those slots by click or by drag. Hovering or clicking a ship leads to setShipPreviewSprite,
 * which renders the texture when the ship changes and then rebuilds slot buttons, inventory
 * counts, button states and warnings. Edits to the player's active ship go into a local working
 * layout that is compared with the original until applied or discarded. Edits to other ships go
 * straight into their stored layouts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using I2.Loc;
using Mirror;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ShipSelector : MonoBehaviour
{
    public GameObject prefab_button_ShipInShipList;
    public GameObject prefab_button_ShipPreviewWeaponSlot;
    /// <summary>
    /// Instantiated once for each owned weapon type by createWeaponsInInventoryButtons, under the
    /// available-weapons area. Ship list buttons and slot buttons come from the object pooler
    /// instead.
    /// </summary>
    public GameObject prefab_button_ShipSelector_AvailableWeapon;

    [Header("Canvases")]
    [SerializeField]
    private GameObject canvas_shipSelector;

    [SerializeField]
    private GameObject canvas_confirmationWindow_unsavedWeaponChanges;

    [SerializeField]
    private Transform leftSection;

    [SerializeField]
    private Transform middleSection;

    [SerializeField]
    private Transform rightSection;

    /// <summary>
    /// Set by openShipSelector and closeShipSelector, and read by toggleShipSelectorMenu to choose
    /// a direction. Writing it directly does not show or hide the canvas.
    /// </summary>
    public bool isShipSelectorMenuOpen = false;

    [Header("Player list")]
    [SerializeField]
    private TMP_Dropdown playerList_dropDown;

    [Header("Sections")]
    private float leftAndRightSpaceFromMiddleSection = 10f;

    /// <summary>
    /// Parallel to the dropdown options. Entry k of the ID list below is the owner behind option k,
    /// so dropdown.value indexes it directly.
    /// </summary>
    private List<string> list_dropDown_playerNamesOptions;
    private List<ulong> list_dropDown_playerNamesOptions_playerIDs;

    private string currentSelectedPlayerName;

    /// <summary>
    /// The ship currently drawn in the preview, which can be a hovered list entry rather than the
    /// clicked one. A zero in either part means no ship. Many checks compare these IDs with the
    /// active ship to decide whether the working layout applies.
    /// </summary>
    ulong current_previewedShip_playerID = 0;
    ulong current_previewedShip_shipID = 0;

    [Header("Ship selection")]
    [SerializeField]
    private ScrollRect scrollRect_ShipList;

    [SerializeField]
    private Transform t_content_ShipList;

    /// <summary>
    /// Buttons currently active for the storage chosen in the dropdown, in storage order. The
    /// navigation methods search this list by ship ID.
    /// </summary>
    private List<ShipInShipListButtonData> list_ShipsInShipList;

    [SerializeField]
    private GameObject obj_CopyAnotherPlayersShipButton;

    /// <summary>
    /// The ship last clicked or chosen from code. The preview falls back to it after the pointer
    /// leaves the list, and the copy and spawn-selection actions use it.
    /// </summary>
    private ulong selected_previewedShip_playerID;
    private ulong selected_previewedShip_shipID;

    [Header("Ship preview")]
    [SerializeField]
    private Transform shipPreviewAreaBackground;

    [SerializeField]
    private Transform shipPreviewTextureTransform;

    [SerializeField]
    private RawImage image_shipPreview;

    [SerializeField]
    private Image image_warning_background;

    [SerializeField]
    private Image image_warning_sign_left;

    [SerializeField]
    private Image image_warning_sign_right;

    [SerializeField]
    private TMP_Text tmp_warning_text;

    [SerializeField]
    private GameObject obj_warning_another_spacecraft_is_already_active;

    [SerializeField]
    private GameObject obj_warning_this_spacecraft_is_active;

    [Header("Ship preview warning text")]
    private bool isShowingWarningText = true;

    /// <summary>
    /// A single square render target, created on first use in setShipPreviewSprite, reused for
    /// every ship and released in OnDestroy.
    /// </summary>
    RenderTexture renderTexture_preview = null;

    /// <summary>
    /// The ship whose render was last requested, not last finished. setShipPreviewSprite skips a
    /// new render while the IDs match.
    /// </summary>
    ulong lastRendered_playerID = 0;
    ulong lastRendered_shipID = 0;
    /// <summary>
    /// True from the start of a render coroutine until it has drawn. Overlapping requests are
    /// queued instead of starting a second coroutine.
    /// </summary>
    bool isRenderCoroutineRunning = false;

    /// <summary>
    /// A one-slot queue. A request that arrives during a render overwrites these fields, so only
    /// the newest request waits. The block array is held by reference, so changes made to that
    /// array before the render runs show up in it.
    /// </summary>
    bool hasPendingRender = false;
    ulong pendingRender_playerID = 0;
    ulong pendingRender_shipID = 0;
    short[,] pendingRender_shipBlockIntArray = null;

    /// <summary>
    /// Multiplier on unscaled time for the warning pulse. At 2 the colour goes from red to white
    /// and back once per second.
    /// </summary>
    private float flashingSpeed = 2f;

    /// <summary>
    /// Button of the ship last clicked, kept so that its colour can be restored when another ship
    /// is clicked.
    /// </summary>
    private ShipInShipListButtonData selected_previewedShip_shipInShipListData;
    /// <summary>
    /// Button of the ship the server holds as the player's spawn selection. It is found while the
    /// list is built and replaced in ServerSetPlayersNewSelectedShip.
    /// </summary>
    private ShipInShipListButtonData player_selected_shipInShipListData;

    [Header("Weapon selection")]
    [SerializeField]
    private Image img_availableWeaponsArea;

    /// <summary>
    /// The weapon the cursor holds. It is reset to the empty-slot ID whenever the cursor lets go.
    /// </summary>
    private short selectedWeapon_ID;

    /// <summary>
    /// Set on a left press over an inventory weapon and cleared on release. While it is set,
    /// crossing an inventory button's edge turns the hold into a drag.
    /// </summary>
    private bool isMouseDownOnWeaponInInventoryButton = true;
    /// <summary>
    /// When true, releasing the pointer drops the held weapon into the hovered slot and lets go.
    /// When false, the weapon stays on the cursor for click placement.
    /// </summary>
    private bool isDragAndDroppingWeapon = false;

    /// <summary>
    /// Slot buttons over the current preview, in the same order as the shown layout's
    /// list_weaponBlocksPrefferedWeapons. updateUIPositions relies on this order.
    /// </summary>
    private List<ShipPreviewWeaponSlotData> list_ShipPreview_CurrentWeaponSlotButtons;
    /// <summary>
    /// One entry for each weapon type with a nonzero count in the player's available list.
    /// </summary>
    private List<WeaponInInventoryData> list_weaponsInInventory;

    [Header("Buttons")]
    [SerializeField]
    private Transform obj_button_applyWeaponChangesToInGameShip;

    [SerializeField]
    private UI_Button_ChangeColorOnPointerEnter UI_Button_GREEN_SelectNewShipToSpawnWith;

    [SerializeField]
    private TMP_Text tmp_SelectShipToSpawnWith;

    [SerializeField]
    private UI_Button_ChangeColorOnPointerEnter UI_Button_ApplyWeaponChangesToShip;

    [SerializeField]
    private TMP_Text tmp_ApplyWeaponChanges;

    [Header("Cursor stuff")]
    [SerializeField]
    private Cursor_ShipSelectorMenu cursor_shipSelector;

    [SerializeField]
    private pelverio.ShipSelecter_Weapon_Info_Window shipSelecter_Weapon_Info_Window;

    [SerializeField]
    private RectTransform rt_Area_where_cursor_is_allowed_to_hold_weapon;

    [Header("Other")]
    private float time_elapsed_lastUpdate5 = 0;
    /// <summary>
    /// Starts at zero, so the first resolution check after Awake always differs and lays out the UI
    /// once.
    /// </summary>
    private Vector2 screenResolution;

    private bool isPointerHoldingWeapon = false;

    /// <summary>
    /// The working copy the user edits for the active ship. It is null while the player has no
    /// active ship.
    /// </summary>
    public ShipStorage_ShipWeaponLayout activeShip_local_unsaved_ShipWeaponLayout;
    /// <summary>
    /// The active ship's layout, taken as the storage entry's own preferred-layout object. Selector
    /// edits do not touch it until they are applied, so comparing the working copy against it
    /// reveals unsaved changes.
    /// </summary>
    public ShipStorage_ShipWeaponLayout activeShip_original_ShipWeaponLayout;

    /// <summary>
    /// The slot under the pointer, set and cleared by the slot buttons' enter and exit triggers. A
    /// drag-and-drop release places the weapon here.
    /// </summary>
    ShipPreviewWeaponSlotData mouseOver_shipPreviewWeaponSlotData;

    /// <summary>
    /// Hover-exit delay. When the pointer leaves a ship list button, this flag starts the timer,
    /// and after 0.1 seconds the preview falls back to the selected ship unless another button was
    /// entered first.
    /// </summary>
    bool isUpdatePointerExitedShipInShipListButtons = false;
    float timeElapsed_sincePointerExitedShipInShipListButton = 0f;
    float time_fromPointerExitedShipInShipListButton_toChangePreview = 0.1f;

    /// <summary>
    /// Starts at most one render coroutine at a time. Example: requests for ships A, B and C in one
    /// frame start A and keep C as pending, because C overwrites B. C renders after A finishes, and
    /// B is never drawn.
    /// </summary>
    void RequestShipPreviewRender_EndOfFrame(
        ulong shipOwnerPlayerID,
        ulong shipID,
        short[,] shipBlockIntArray)
    {
        // If a render is already queued/running, keep only the latest request for afterwards
        if (isRenderCoroutineRunning)
        {
            hasPendingRender = true;
            pendingRender_playerID = shipOwnerPlayerID;
            pendingRender_shipID = shipID;
            pendingRender_shipBlockIntArray = shipBlockIntArray;
            return;
        }

        isRenderCoroutineRunning = true;
        StartCoroutine(RenderShipPreview_EndOfFrame(shipOwnerPlayerID, shipID, shipBlockIntArray));
    }

    /// <summary>
    /// Waits until the frame has finished rendering, then draws the ship blocks into the shared
    /// preview texture. The running flag is cleared before the queue is checked, so the follow-up
    /// request starts its own coroutine instead of being queued again.
    /// </summary>
    IEnumerator RenderShipPreview_EndOfFrame(
        ulong shipOwnerPlayerID,
        ulong shipID,
        short[,] shipBlockIntArray)
    {
        yield return new WaitForEndOfFrame();

        var texture2DManager = GameMaster.GM.getManager_Texture2D();

        // DETERMINISTIC: same for both players
        int shipVariantSeed = pelverio.SpacecraftTexture_Manager.ComputeDeterministicShipSeed(
            shipOwnerPlayerID,
            shipID
        );

        texture2DManager.RenderShipPreviewInto(
            renderTexture_preview,
            shipBlockIntArray,
            shipVariantSeed
        );

        isRenderCoroutineRunning = false;

        if (hasPendingRender)
        {
            // Cleared before the call. If the new request queues anything further, that becomes
            // the next pending render.
            hasPendingRender = false;
            RequestShipPreviewRender_EndOfFrame(
                pendingRender_playerID,
                pendingRender_shipID,
                pendingRender_shipBlockIntArray);
        }
    }

    /// <summary>
    /// Builds all menu state on load: the lists, the active ship's layouts, the dropdown, the ship
    /// list and the inventory. It then closes the menu through the normal close path and hides the
    /// warning.
    /// </summary>
    private void Awake()
    {
        Debug.Log("[ShipSelector] Awake()");

        init();

        // The active ship's layouts must be set after init and before the setup that follows,
        // because later steps read them.
        if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer() != null &&
            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip() != null)
        {
            newActiveShipSet();
        }
        
        multiplayerShipStoragesLoaded_PlayerReady_SetUpShipSelector();
        // This is not a forced close, so it runs the unsaved-changes check. Right after
        // newActiveShipSet, that check compares the fresh working copy with the original.
        setShipSelectorMenuOpen(false, false);
        setShowWarningText(false, "");
    }

    private void Start()
    {
    }

    /// <summary>
    /// Fills the dropdown, which also fills the ship list. It then hooks the dropdown's change
    /// event, shows the server-held spawn ship, builds the inventory buttons and lays out the
    /// slots.
    /// </summary>
    public void multiplayerShipStoragesLoaded_PlayerReady_SetUpShipSelector()
    {
        setDropDownMenuPlayerButtons();

        // The delegate ignores the new index, and the handler reads dropdown.value itself.
        playerList_dropDown.onValueChanged.AddListener(delegate
        {
            OnValueChangedPlayerDropDownMenu(playerList_dropDown);
        });

        setPlayerSelectedShipOnGameStart();

        createWeaponsInInventoryButtons(GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getList_AvailableWeapons());

        updateUIPositions();
    }

    /// <summary>
    /// Runs when the player's weapon inventory changes. It rebuilds the inventory buttons, removes
    /// preferred weapons that are no longer owned from both active-ship layouts, lets go of a held
    /// weapon with no copies left, and reloads every slot so the counts match the new inventory.
    /// </summary>
    public void setWeaponsInInventoryChanged()
    {
        createWeaponsInInventoryButtons(GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getList_AvailableWeapons());

        if (Get_ActiveShip_original_ShipWeaponLayout() != null)
        {
            Get_ActiveShip_original_ShipWeaponLayout().checkPreferredWeaponsAgainstAvailableWeapons_removePreferredWeaponsNotInInventory();
        }
        if (Get_ActiveShip_local_unsaved_ShipWeaponLayout() != null)
        {
            Get_ActiveShip_local_unsaved_ShipWeaponLayout().checkPreferredWeaponsAgainstAvailableWeapons_removePreferredWeaponsNotInInventory();
        }

        //check if pointer holding weapon still have any available of that type
        if (isPointerHoldingWeapon)
        {
            // A held type with no free copies is dropped. This covers a count of 0, and -1 when
            // the type has vanished from the inventory.
            if (!(getNumberOfAvailableWeapons(selectedWeapon_ID) > 0))
            {
                setIsPointerHoldingWeapon( false);
            }
        }

        //update all weapons in preview
        for (int i = 0; i < list_ShipPreview_CurrentWeaponSlotButtons.Count; i++)
        {
            assignWeaponIDToWeaponSlotFromPreferredWeapons(list_ShipPreview_CurrentWeaponSlotButtons[i]);
        }
    }

    /// <summary>
    /// Creates the empty lists that every other method iterates over. It must run before anything
    /// that touches them, which is why Awake calls it first.
    /// </summary>
    public void init()
    {
        canvas_confirmationWindow_unsavedWeaponChanges.SetActive(false);

        list_dropDown_playerNamesOptions = new List<string>();
        list_dropDown_playerNamesOptions_playerIDs = new List<ulong>();
        list_ShipsInShipList = new List<ShipInShipListButtonData>();
        list_ShipPreview_CurrentWeaponSlotButtons = new List<ShipPreviewWeaponSlotData>();
        list_weaponsInInventory = new List<WeaponInInventoryData>();

        updateUIPositions();
    }

    /// <summary>
    /// The term is applied whenever isShow is true, even if the warning is already visible, so a
    /// shown warning can switch its text. Visibility changes only on a real state change.
    /// </summary>
    public void setShowWarningText(bool isShow, string localization_term)
    {
        if(isShow)
        {
            // Set the new translation term
            tmp_warning_text.transform.GetComponent<Localize>().SetTerm(localization_term);
        }


        if (isShowingWarningText == isShow)
        {
            // Do nothing if we're in correct state
            return;
        }
        isShowingWarningText = isShow;


        if (isShowingWarningText)
        {
            // Show
            image_warning_background.enabled = true;
            image_warning_sign_left.enabled = true;
            image_warning_sign_right.enabled = true;
            tmp_warning_text.enabled = true;
        }
        else
        {
            image_warning_background.enabled = false;
            image_warning_sign_left.enabled = false;
            image_warning_sign_right.enabled = false;
            tmp_warning_text.enabled = false;
        }

    }

    public void update_warning_text_color_flashing()
    {
        // Red stays at 1 while green and blue follow the same PingPong value, so the text and both
        // signs pulse between red (at 0) and white (at 1). Unscaled time keeps the pulse moving
        // while the time scale is zero.
        tmp_warning_text.color = new Color(1, Mathf.PingPong(flashingSpeed * Time.unscaledTime, 1), Mathf.PingPong(flashingSpeed * Time.unscaledTime, 1), 1);
        image_warning_sign_left.color = new Color(1, Mathf.PingPong(flashingSpeed * Time.unscaledTime, 1), Mathf.PingPong(flashingSpeed * Time.unscaledTime, 1), 1);
        image_warning_sign_right.color = new Color(1, Mathf.PingPong(flashingSpeed * Time.unscaledTime, 1), Mathf.PingPong(flashingSpeed * Time.unscaledTime, 1), 1);
    }

    /// <summary>
    /// Returns whether a warning is now shown, and the first matching case wins. The first case is
    /// previewing a ship from a storage queued for removal. The second is having no active ship
    /// while forced to pick a new one. Both cases use the same term, and otherwise the warning is
    /// hidden.
    /// </summary>
    public bool updateIsShowWarningText()
    {
        for (int i = 0; i < GameMaster.GM.getGameManager().getGameSyncVars().get_SyncListULong_ShipStorages_marked_for_removal_playerIDs().Count; i++)
        {
            if (current_previewedShip_playerID == GameMaster.GM.getGameManager().getGameSyncVars().get_SyncListULong_ShipStorages_marked_for_removal_playerIDs()[i])
            {
                // Display text
                setShowWarningText(true,
                    StringSettings.SHIP_SELECTER_WARNING_SHIP_DISABLED_PLAYER_DISCONNECTED);
                return true;
            }
        }

        if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip() == null)
        {
            if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getSyncVar_isPlayerForcedToSelectNewShipAfterShipStorageRemoval())
            {
                // Display text
                setShowWarningText(true,
                    StringSettings.SHIP_SELECTER_WARNING_SHIP_DISABLED_PLAYER_DISCONNECTED);
                return true;
            }
        }

        // Hide text
        setShowWarningText(false, "");

        return false;
    }

    /// <summary>
    /// Commits the working layout. The original is updated from the unsaved copy, then any live
    /// ship's weapon manager is asked to request its selected weapons from the server, and finally
    /// the slot frames are recoloured. Both layouts must be set, which is the case while an active
    /// ship exists.
    /// </summary>
    public void save_and_apply_activeShip_unsaved_shipWeaponLayout()
    {
        Get_ActiveShip_original_ShipWeaponLayout().copyShipStorage_ShipWeaponLayout(
        Get_ActiveShip_local_unsaved_ShipWeaponLayout());

        if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip() != null)
        {
            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().weaponManager.requestToSetNewSelectedWeaponsFromServer();
        }
        
        checkForUnsavedWeaponSlotChanges();
    }

    // Update is called once per frame
    public void Update()
    {
        update_5_times_a_second();
        updatePointerExitedShipInShipListButtons();

        if (isShowingWarningText)
        {
            update_warning_text_color_flashing();
        }
    }

    /// <summary>
    /// Accumulates frame time and checks the resolution once 0.2 seconds have built up. The counter
    /// resets to zero, so any excess is dropped. Example: frames of 0.15 and 0.1 seconds trigger at
    /// 0.25, and counting starts again from 0.
    /// </summary>
    public void update_5_times_a_second()
    {
        time_elapsed_lastUpdate5 += Time.deltaTime;
        if (time_elapsed_lastUpdate5 >= 0.2f)
        {
            time_elapsed_lastUpdate5 = 0;
            updateHasScreenResolutionBeenChanged();
        }
    }

    /// <summary>
    /// Marks slot buttons whose fixtures are destroyed, but only when the active ship is the one
    /// previewed. If any destroyed slot holds a working-copy weapon that differs from the original,
    /// the whole working layout is rebuilt from the original and the preview is refreshed. This
    /// discards every unsaved edit, not only the edit on the destroyed slot.
    /// </summary>
    public void updateDestroyedWeaponFixtureIndexes()
    {
        bool isWeaponAssignedDifferentFromDefaultDueToDestroyedWeaponFixtureIndex = false;

        if(GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip() != null)
        {
            if(current_previewedShip_playerID == GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().getShip_shipStorage_owner_playerID()
                && current_previewedShip_shipID == GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().getShipID())
            {
                for (int i = 0; i < GameMaster.GM.getGameManager().inGameUIManager.list_activeShipdestroyedWeaponFixtureIndexes.Count; i++)
                {
                    for (int j = 0; j < list_ShipPreview_CurrentWeaponSlotButtons.Count; j++)
                    {
                        if(list_ShipPreview_CurrentWeaponSlotButtons[j].weaponBlockIndexInShipArray_i ==
                            GameMaster.GM.getGameManager().inGameUIManager.list_activeShipdestroyedWeaponFixtureIndexes[i].index_i &&
                            list_ShipPreview_CurrentWeaponSlotButtons[j].weaponBlockIndexInShipArray_j ==
                            GameMaster.GM.getGameManager().inGameUIManager.list_activeShipdestroyedWeaponFixtureIndexes[i].index_j )
                        {
                            if (list_ShipPreview_CurrentWeaponSlotButtons[j] != null)
                                list_ShipPreview_CurrentWeaponSlotButtons[j].setDestroyed(true);

                            if(Get_ActiveShip_local_unsaved_ShipWeaponLayout().getPreferredWeaponIDInWeaponSlot(
                                GameMaster.GM.getGameManager().inGameUIManager.list_activeShipdestroyedWeaponFixtureIndexes[i].index_i,
                            GameMaster.GM.getGameManager().inGameUIManager.list_activeShipdestroyedWeaponFixtureIndexes[i].index_j) !=
                                
                                Get_ActiveShip_original_ShipWeaponLayout().getPreferredWeaponIDInWeaponSlot(
                                GameMaster.GM.getGameManager().inGameUIManager.list_activeShipdestroyedWeaponFixtureIndexes[i].index_i,
                                GameMaster.GM.getGameManager().inGameUIManager.list_activeShipdestroyedWeaponFixtureIndexes[i].index_j))
                            {
                                isWeaponAssignedDifferentFromDefaultDueToDestroyedWeaponFixtureIndex = true;
                            }

                            
                            // Each fixture position belongs to one slot button, so the inner
                            // search stops at the first match.
                            break;
                        }
                        
                    }
                }
            }
        }

        if (isWeaponAssignedDifferentFromDefaultDueToDestroyedWeaponFixtureIndex)
        {
            setIsPointerHoldingWeapon(false);

            // setShipPreviewSprite calls this method again. That second pass takes no action once
            // the rebuilt layout agrees with the original at every destroyed position.
            Set_ActiveShip_local_unsaved_ShipWeaponLayout(new ShipStorage_ShipWeaponLayout(Get_ActiveShip_original_ShipWeaponLayout()));
            setShipPreviewSprite(
                current_previewedShip_playerID,
                current_previewedShip_shipID);
        }
    }

    /// <summary>
    /// Points the selection at the spawn ship the server holds for the player, then moves the
    /// dropdown and the list to it.
    /// </summary>
    public void setPlayerSelectedShipOnGameStart()
    {
        set_selected_previewed_player_and_ship_ID(
            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getSyncVar_selectedShipStruct().playerID,
            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getSyncVar_selectedShipStruct().shipID);

        Debug.Log("setPlayerSelectedShipOnGameStart() playerID: " + selected_previewedShip_playerID.ToString() + ", shipID: " + selected_previewedShip_shipID.ToString());

        // Null marks a call from code rather than a UI event. The handler does not read the
        // argument.
        OnClick_GoToSelectedShip(null);
    }

    /// <summary>
    /// Stores the chosen ship. The copy button is shown only for another player's ship whose
    /// storage is loaded, and "another player" is decided by comparing with the local Steam user's
    /// ID.
    /// </summary>
    public void set_selected_previewed_player_and_ship_ID(ulong selected_previewedShip_playerID, ulong selected_previewedShip_shipID)
    {
        this.selected_previewedShip_playerID = selected_previewedShip_playerID;
        this.selected_previewedShip_shipID = selected_previewedShip_shipID;

        if (selected_previewedShip_playerID == HeathenEngineering.SteamworksIntegration.UserData.Me.id.m_SteamID)
        {
            setShowCopyShipButton(false);
        }
        else if (GameMaster.GM.getGameManager().multiplayer_shipStorageManager.getShipStorageByPlayerID(selected_previewedShip_playerID) == null)
        {
            setShowCopyShipButton(false);
        }
        else
            setShowCopyShipButton(true);
    }

    /// <summary>
    /// Rebuilds the dropdown after a storage has left, and returns the list to the player's spawn
    /// ship.
    /// </summary>
    public void shipStorageRemoved_updateShipSelector()
    {
        updatePlayersInDropDownMenu();
    }

    /// <summary>
    /// Central refresh for the preview. It records the IDs first, so that everything it calls sees
    /// the new ship even on an early exit. A missing storage, saved ship or texture manager only
    /// hides the image and updates warnings, which leaves the previous slot buttons in place. The
    /// no-ship case and the empty-layout case still rebuild slots, counts and buttons.
    /// </summary>
    public void setShipPreviewSprite(ulong playerID, ulong shipID)
    {
        current_previewedShip_playerID = playerID;
        current_previewedShip_shipID = shipID;

        // 1. Handle the "empty / no ship" case.
        if (playerID == 0 || shipID == 0)
        {
            // Zero IDs clear the slot buttons, because createShipPreview_WeaponSlotButtons returns
            // right after hiding them. Counts, buttons and warnings still update.
            image_shipPreview.enabled = false;

            createShipPreview_WeaponSlotButtons(playerID, shipID);
            updateNumberOfWeaponsInInventory_All(list_weaponsInInventory);
            EnableDisableButton_ApplyWeaponChangesToInGameShip();
            EnableDisableButton_SelectNewShipToSpawnWith();
            updateDestroyedWeaponFixtureIndexes();
            checkForUnsavedWeaponSlotChanges();

            updateIsShowWarningText();
            check_if_warning_should_display_another_spacecraft_is_active();
            return;
        }

        // 2. Look up the ship storage.
        ShipStorage_Multiplayer shipStorage = GameMaster.GM.getGameManager()
            .multiplayer_shipStorageManager.getShipStorageByPlayerID(playerID);

        if (shipStorage == null)
        {
            Debug.Log(
                "ERROR setShipPreviewSprite() playerID: " + playerID +
                ", shipID: " + shipID + " shipStorage is NULL!");
            image_shipPreview.enabled = false;
            updateIsShowWarningText();
            check_if_warning_should_display_another_spacecraft_is_active();
            return;
        }

        ShipStorageSavedShip_Multiplayer savedShipMultiplayer =
            shipStorage.getShipByShipID(shipID);

        if (savedShipMultiplayer == null)
        {
            Debug.Log(
                "ERROR setShipPreviewSprite() playerID: " + playerID +
                ", shipID: " + shipID + " savedShip is NULL!");
            image_shipPreview.enabled = false;
            updateIsShowWarningText();
            check_if_warning_should_display_another_spacecraft_is_active();
            return;
        }

        // 3. Handle empty ship layout.
        if (StaticMethods.isShort_2DArray_empty(savedShipMultiplayer.shipBlockIntArray))
        {
            image_shipPreview.enabled = false;

            createShipPreview_WeaponSlotButtons(playerID, shipID);
            updateNumberOfWeaponsInInventory_All(list_weaponsInInventory);
            EnableDisableButton_ApplyWeaponChangesToInGameShip();
            EnableDisableButton_SelectNewShipToSpawnWith();
            updateDestroyedWeaponFixtureIndexes();
            checkForUnsavedWeaponSlotChanges();

            updateIsShowWarningText();
            check_if_warning_should_display_another_spacecraft_is_active();
            return;
        }

        // 4. Texture2DManager must exist.
        Texture2DManager texture2DManager = GameMaster.GM.getManager_Texture2D();

        if (texture2DManager == null)
        {
            Debug.LogError("[ShipSelector] Texture2DManager is null.");
            image_shipPreview.enabled = false;
            updateIsShowWarningText();
            check_if_warning_should_display_another_spacecraft_is_active();
            return;
        }

        // 5. Create texture - only once, reused forever
        if (renderTexture_preview == null)
        {
            // The size is fixed when the texture is first created, so later changes to these
            // settings do not resize it. Example: if the two settings summed to 30, the target
            // would be 30 × 64 = 1920 pixels on each side.
            int width = (ClientSettings.SHIPBUILDER_SHIP_WIDTH_AND_HEIGHT + ClientSettings.SHIPSELECTOR_SHIPPREVIEW_EXTRA_WIDTH_AND_HEIGHT) * 64;

            int texWidth = width;
            int texHeight = width; // square

            renderTexture_preview = texture2DManager.CreatePreviewRenderTexture(texWidth, texHeight);

            // Bind it once
            image_shipPreview.texture = renderTexture_preview;
        }

        // 6. Decide whether we need to re-render
        if (lastRendered_playerID != playerID || lastRendered_shipID != shipID)
        {
            // The image is keyed by IDs alone, and lastRendered is set when the request is made.
            // Repeated hovers over the same ship therefore never queue it twice.
            int shipVariantSeed = pelverio.SpacecraftTexture_Manager.ComputeDeterministicShipSeed(playerID, shipID);

            RequestShipPreviewRender_EndOfFrame(
                playerID,
                shipID, 
                savedShipMultiplayer.shipBlockIntArray);

            lastRendered_playerID = playerID;
            lastRendered_shipID = shipID;
        }

        // 7. Show ship preview.
        image_shipPreview.enabled = true;

        // --------------------------------------------------------
        // 8. Refresh dependent UI.
        // IMPORTANT:
        // This part must NOT be inside the re-render check,
        // because weapon UI may need refreshing even if ship texture
        // was already rendered.
        // --------------------------------------------------------
        createShipPreview_WeaponSlotButtons(playerID, shipID);
        updateNumberOfWeaponsInInventory_All(list_weaponsInInventory);
        EnableDisableButton_ApplyWeaponChangesToInGameShip();
        EnableDisableButton_SelectNewShipToSpawnWith();
        updateDestroyedWeaponFixtureIndexes();
        checkForUnsavedWeaponSlotChanges();

        updateIsShowWarningText();
        check_if_warning_should_display_another_spacecraft_is_active();

    }

    /// <summary>
    /// Both markers are hidden first, so neither shows when there is no player or no active ship.
    /// With an active ship, exactly one marker shows. The "this spacecraft" marker appears when the
    /// preview is the active ship. The other marker appears for any other preview, including zero
    /// IDs.
    /// </summary>
    public void check_if_warning_should_display_another_spacecraft_is_active()
    {
        obj_warning_another_spacecraft_is_already_active.SetActive(false);
        obj_warning_this_spacecraft_is_active.SetActive(false);

        if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer() == null || GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer() == null)
            return;

        if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip() == null)
            return;

        if (current_previewedShip_playerID ==
            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().getShip_shipStorage_owner_playerID()
            && current_previewedShip_shipID ==
            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().getShipID())
        {
            obj_warning_this_spacecraft_is_active.SetActive(true);
        }
        else if (current_previewedShip_playerID !=
            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().getShip_shipStorage_owner_playerID()
            || current_previewedShip_shipID !=
            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().getShipID())
        {
            obj_warning_another_spacecraft_is_already_active.SetActive(true);
        }
    }

    /// <summary>
    /// True only when an active ship exists and both preview IDs match its storage owner and ship
    /// ID. Other methods use it to decide whether edits go to the working copy or straight into a
    /// stored layout.
    /// </summary>
    public bool isCurrent_previewedShip_playersActiveShip()
    {
        if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip() != null)
        {
            if (current_previewedShip_playerID ==
            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().getShip_shipStorage_owner_playerID()
            && current_previewedShip_shipID ==
            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().getShipID())
            {
                return true;
            }
        }

        return false;

    }

    /// <summary>
    /// The apply button is usable whenever the player has an active ship, whichever ship is
    /// previewed. OnClick_ApplyChangesToInGameShipButton then decides between saving and simply
    /// closing.
    /// </summary>
    public void EnableDisableButton_ApplyWeaponChangesToInGameShip()
    {
        bool isActive = false;
        if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip() != null)
        {
            isActive = true;
        }

        obj_button_applyWeaponChangesToInGameShip.GetComponent<Button>().interactable = isActive;
        UI_Button_ApplyWeaponChangesToShip.setDisableButton(!isActive);
    }

    /// <summary>
    /// Sets the green spawn button's selected state and text. The first branch applies when the
    /// respawn preference is to open the selector, the player has chosen a ship after team
    /// selection, and the game state number is 4, 5 or 6. There the text also depends on whether a
    /// ship is alive and whether the server has confirmed a pending selection. In all other cases,
    /// only whether the preview is the server-held selection matters.
    /// </summary>
    public void EnableDisableButton_SelectNewShipToSpawnWith()
    {
        if (pelverio.ShipSelecter_Select_What_To_Do_When_Respawning.STATIC_ENUM_ShipSelecter_Select_What_To_Do_When_Respawning == pelverio.ENUM_ShipSelecter_Select_What_To_Do_When_Respawning.Open_Spacecraft_Selecter &&
            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getSyncVar_hasPlayerSelectedShipAfterSelectingTeam() &&
            (GameMaster.GM.getGameManager().getGameSyncVars().get_GAME_STATE_NUMBER() == 5 ||
            GameMaster.GM.getGameManager().getGameSyncVars().get_GAME_STATE_NUMBER() == 6 ||
            GameMaster.GM.getGameManager().getGameSyncVars().get_GAME_STATE_NUMBER() == 4))
        {
            // The preview is the server-held spawn ship. The button shows as selected unless the
            // player is dead and the server has not confirmed the selection yet.
            if(GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getSyncVar_selectedShipStruct().playerID == current_previewedShip_playerID
                && GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getSyncVar_selectedShipStruct().shipID == current_previewedShip_shipID)
            {

                if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip() != null)
                {
                    UI_Button_GREEN_SelectNewShipToSpawnWith.setIsSelected(true);
                    tmp_SelectShipToSpawnWith.GetComponent<Localize>().SetTerm(StringSettings.SHIP_SELECTER_YOU_WILL_SELECT_THIS_SPACECRAFT_WHEN_RESPAWNING);
                }
                else
                {
                    if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().Get_has_Server_Confirmed_New_Ship_Selection_Waiting_To_Respawn_LocalOnly())
                    {
                        UI_Button_GREEN_SelectNewShipToSpawnWith.setIsSelected(true);
                        tmp_SelectShipToSpawnWith.GetComponent<Localize>().SetTerm(StringSettings.SHIP_SELECTER_YOU_WILL_RESPAWN_WITH_THIS_SPACECRAFT);
                    }
                    else
                    {
                        UI_Button_GREEN_SelectNewShipToSpawnWith.setIsSelected(false);
                        tmp_SelectShipToSpawnWith.GetComponent<Localize>().SetTerm(StringSettings.SHIP_SELECTER_SELECT_NEW_SPACECRAFT_TO_RESPAWN_WITH);
                    }
                }
            }
            else
            {
                // The preview is some other ship, so the button is never shown as selected here
                // and only the wording varies.
                UI_Button_GREEN_SelectNewShipToSpawnWith.setIsSelected(false);
                if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip() != null)
                {
                    tmp_SelectShipToSpawnWith.GetComponent<Localize>().SetTerm(StringSettings.SHIP_SELECTER_SELECT_THIS_SPACECRAFT_WHEN_RESPAWNING);
                }
                else
                {
                    if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().Get_has_Server_Confirmed_New_Ship_Selection_Waiting_To_Respawn_LocalOnly())
                    {
                        tmp_SelectShipToSpawnWith.GetComponent<Localize>().SetTerm(StringSettings.SHIP_SELECTER_SELECT_THIS_SPACECRAFT_WHEN_RESPAWNING);
                    }
                    else
                    {
                        tmp_SelectShipToSpawnWith.GetComponent<Localize>().SetTerm(StringSettings.SHIP_SELECTER_SELECT_NEW_SPACECRAFT_TO_RESPAWN_WITH);
                    }
                }
            }
        }
        else
        {
            if(GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getSyncVar_selectedShipStruct().playerID == current_previewedShip_playerID
                    && GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getSyncVar_selectedShipStruct().shipID == current_previewedShip_shipID &&
                GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getSyncVar_hasPlayerSelectedShipAfterSelectingTeam())
            {
                UI_Button_GREEN_SelectNewShipToSpawnWith.setIsSelected(true);
                tmp_SelectShipToSpawnWith.GetComponent<Localize>().SetTerm(StringSettings.SHIP_SELECTER_YOU_WILL_RESPAWN_WITH_THIS_SPACECRAFT);
            }
            else
            {
                UI_Button_GREEN_SelectNewShipToSpawnWith.setIsSelected(false);
                tmp_SelectShipToSpawnWith.GetComponent<Localize>().SetTerm(StringSettings.SHIP_SELECTER_SELECT_NEW_SPACECRAFT_TO_RESPAWN_WITH);
            }
        }
    }

    /// <summary>
    /// Rebuilds the options with the local player's storage first and every other storage after, in
    /// storage-manager order. Both parallel lists stay aligned, and the ship list is then loaded
    /// for the current value. Example: storages [B, Me, C] become options [Me, B, C], with the IDs
    /// in the same order.
    /// </summary>
    public void setDropDownMenuPlayerButtons()
    {
        playerList_dropDown.ClearOptions();
        list_dropDown_playerNamesOptions.Clear();
        list_dropDown_playerNamesOptions_playerIDs.Clear();

        //YOUR SHIP(S) FIRST
        for (int i = 0; i < GameMaster.GM.getGameManager().multiplayer_shipStorageManager.getList_shipStorage_multiplayer().Count; i++)
        {
            if(GameMaster.GM.getGameManager().multiplayer_shipStorageManager.getList_shipStorage_multiplayer()[i].getOwner_playerID() == GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayerID())
            {
                list_dropDown_playerNamesOptions.Add(
                GameMaster.GM.getGameManager().multiplayer_shipStorageManager.getList_shipStorage_multiplayer()[i].getOwner_playerName()
                );

                list_dropDown_playerNamesOptions_playerIDs.Add(
                    GameMaster.GM.getGameManager().multiplayer_shipStorageManager.getList_shipStorage_multiplayer()[i].getOwner_playerID()
                    );
            }
        }

        //NOT YOUR SHIP(S) - AFTERWARD
        for (int i = 0; i < GameMaster.GM.getGameManager().multiplayer_shipStorageManager.getList_shipStorage_multiplayer().Count; i++)
        {
            if (GameMaster.GM.getGameManager().multiplayer_shipStorageManager.getList_shipStorage_multiplayer()[i].getOwner_playerID() == GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayerID())
            {
                continue;
            }

            list_dropDown_playerNamesOptions.Add(
            GameMaster.GM.getGameManager().multiplayer_shipStorageManager.getList_shipStorage_multiplayer()[i].getOwner_playerName()
            );

            list_dropDown_playerNamesOptions_playerIDs.Add(
                GameMaster.GM.getGameManager().multiplayer_shipStorageManager.getList_shipStorage_multiplayer()[i].getOwner_playerID()
                );
        }

        playerList_dropDown.AddOptions(list_dropDown_playerNamesOptions);
        OnValueChangedPlayerDropDownMenu(playerList_dropDown);
    }

    /// <summary>
    /// Returns every current child of the list content to the pool by deactivating it, then takes
    /// one pooled button for each saved ship. The button matching the selected ship is clicked so
    /// the preview follows it. The button matching the server's spawn selection is remembered for
    /// recolouring.
    /// </summary>
    public void setShipListButtonsFromShipStorage(ShipStorage_Multiplayer shipStorage)
    {
        Debug.Log("setShipListButtonsFromShipStorage " + shipStorage.getOwner_playerID().ToString() + ", " + shipStorage.getShipList().Count.ToString());

        foreach (Transform child in t_content_ShipList)
        {
            child.gameObject.SetActive(false);
        }

        list_ShipsInShipList.Clear();

        for (short i = 0; i < shipStorage.getShipList().Count; i++)
        {
            // Pooled objects keep state from earlier use, so the name, IDs, scale and colour are
            // all set again here.
            GameObject gameObject_Button = ObjectPooler.SharedInstance.GetPooledObject("Button_ShipInShipList");
            ShipInShipListButtonData buttonData = gameObject_Button.GetComponent<ShipInShipListButtonData>();
            gameObject_Button.SetActive(true);
            gameObject_Button.transform.SetParent(t_content_ShipList);
            buttonData.tmp_shipName.text = shipStorage.getShipList()[i].shipName;
            // Scale is reset because SetParent keeps the world transform by default, which can
            // change the local scale.
            gameObject_Button.transform.localScale = new Vector2(1, 1);

            short currentIndex = i;

            list_ShipsInShipList.Add(buttonData);

            buttonData.shipStoragePlayerID = shipStorage.getOwner_playerID();
            buttonData.shipStorageShipID = shipStorage.getShipList()[currentIndex].shipID;
            if (selected_previewedShip_playerID == shipStorage.getOwner_playerID() && selected_previewedShip_shipID == shipStorage.getShipList()[currentIndex].shipID)
            {
                OnClickShipInShipList(buttonData);
            }

            if (buttonData.shipStoragePlayerID == GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getSyncVar_selectedShipStruct().playerID &&
                buttonData.shipStorageShipID == GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getSyncVar_selectedShipStruct().shipID)
            {
                player_selected_shipInShipListData = buttonData;
            }

            setColor_ShipInShipListButton(
                buttonData
                );
        }
    }

    /// <summary>
    /// The old button is recoloured before the reference is swapped, so it loses its highlight, and
    /// then the new button is recoloured. The colouring reads the selected_previewedShip IDs, so
    /// those IDs must already be set, as OnClickShipInShipList does.
    /// </summary>
    public void setSelected_previewedShip_shipInShipListData(ShipInShipListButtonData newSelectedShipButton)
    {
        if (selected_previewedShip_shipInShipListData != null)
        {
            setColor_ShipInShipListButton(selected_previewedShip_shipInShipListData);
        }
        selected_previewedShip_shipInShipListData = newSelectedShipButton;

        setColor_ShipInShipListButton(selected_previewedShip_shipInShipListData);
    }

    public void updateColor_AllShipsInShipListButtons()
    {
        for (int i = 0; i < list_ShipsInShipList.Count; i++)
        {
            setColor_ShipInShipListButton(list_ShipsInShipList[i]);
        }
    }

    /// <summary>
    /// Colours follow a fixed priority: green for the live active ship, yellow for the server-held
    /// spawn selection, light gray for the clicked ship, and normal gray otherwise. The selected
    /// flag is set separately, so a green or yellow button can also be marked as selected.
    /// </summary>
    public void setColor_ShipInShipListButton(ShipInShipListButtonData shipInShipListButtonData)
    {
        Button button = shipInShipListButtonData.transform.GetComponent<Button>();
        var colors = button.colors;

        if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip() != null &&
            shipInShipListButtonData.shipStoragePlayerID ==
            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().getShip_shipStorage_owner_playerID()
            && shipInShipListButtonData.shipStorageShipID ==
            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().getShipID())
        {
            colors.normalColor = StaticColorVariables.color_button_green_normal;
            colors.highlightedColor = StaticColorVariables.color_button_green_highlighted;
            colors.pressedColor = StaticColorVariables.color_button_green_pressed;
            colors.selectedColor = StaticColorVariables.color_button_green_selected;
            colors.disabledColor = StaticColorVariables.color_button_green_disabled;

            button.colors = colors;
        }
        else if (shipInShipListButtonData.shipStoragePlayerID ==
            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getSyncVar_selectedShipStruct().playerID
            && shipInShipListButtonData.shipStorageShipID == GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getSyncVar_selectedShipStruct().shipID)
        {
            colors.normalColor = StaticColorVariables.color_button_yellow_normal;
            colors.highlightedColor = StaticColorVariables.color_button_yellow_highlighted;
            colors.pressedColor = StaticColorVariables.color_button_yellow_pressed;
            colors.selectedColor = StaticColorVariables.color_button_yellow_selected;
            colors.disabledColor = StaticColorVariables.color_button_yellow_disabled;

            button.colors = colors;
        }
        else if (shipInShipListButtonData.shipStoragePlayerID == selected_previewedShip_playerID
            && shipInShipListButtonData.shipStorageShipID == selected_previewedShip_shipID)
        {
            colors.normalColor = StaticColorVariables.color_button_lightGray_normal;
            colors.highlightedColor = StaticColorVariables.color_button_lightGray_highlighted;
            colors.pressedColor = StaticColorVariables.color_button_lightGray_pressed;
            colors.selectedColor = StaticColorVariables.color_button_lightGray_selected;
            colors.disabledColor = StaticColorVariables.color_button_lightGray_disabled;

            button.colors = colors;
        }
        else
        {
            colors.normalColor = StaticColorVariables.color_button_normal_gray_normal;
            colors.highlightedColor = StaticColorVariables.color_button_normal_gray_highlighted;
            colors.pressedColor = StaticColorVariables.color_button_normal_gray_pressed;
            colors.selectedColor = StaticColorVariables.color_button_normal_gray_selected;
            colors.disabledColor = StaticColorVariables.color_button_normal_gray_disabled;

            button.colors = colors;
        }

        if (shipInShipListButtonData.shipStoragePlayerID == selected_previewedShip_playerID && shipInShipListButtonData.shipStorageShipID == selected_previewedShip_shipID)
        {
            shipInShipListButtonData.setSelected(true);
        }
        else
        {
            shipInShipListButtonData.setSelected(false);
        }
    }

    /// <summary>
    /// ColorBlock is a struct, so the copy is edited and then assigned back for the change to take
    /// effect.
    /// </summary>
    public void setColor_Button_NormalGray(Button button)
    {
        var colors = button.colors;
        colors.normalColor = StaticColorVariables.color_button_normal_gray_normal;
        colors.highlightedColor = StaticColorVariables.color_button_normal_gray_highlighted;
        colors.pressedColor = StaticColorVariables.color_button_normal_gray_pressed;
        colors.selectedColor = StaticColorVariables.color_button_normal_gray_selected;
        colors.disabledColor = StaticColorVariables.color_button_normal_gray_disabled;
        button.colors = colors;
    }

    /// <summary>
    /// Same struct copy-and-assign pattern, using the green palette.
    /// </summary>
    public void setColor_Button_Green(Button button)
    {
        var colors = button.colors;
        colors.normalColor = StaticColorVariables.color_button_green_normal;
        colors.highlightedColor = StaticColorVariables.color_button_green_highlighted;
        colors.pressedColor = StaticColorVariables.color_button_green_pressed;
        colors.selectedColor = StaticColorVariables.color_button_green_selected;
        colors.disabledColor = StaticColorVariables.color_button_green_disabled;
        button.colors = colors;
    }

    /// <summary>
    /// Same struct copy-and-assign pattern, using the yellow palette.
    /// </summary>
    public void setColor_Button_Yellow(Button button)
    {
        var colors = button.colors;
        colors.normalColor = StaticColorVariables.color_button_yellow_normal;
        colors.highlightedColor = StaticColorVariables.color_button_yellow_highlighted;
        colors.pressedColor = StaticColorVariables.color_button_yellow_pressed;
        colors.selectedColor = StaticColorVariables.color_button_yellow_selected;
        colors.disabledColor = StaticColorVariables.color_button_yellow_disabled;
        button.colors = colors;
    }

    /// <summary>
    /// Returns the old slot buttons to the pool and builds one button for each fixture in the
    /// preview's layout. The layout is chosen by isCurrent_previewedShip_playersActiveShip, which
    /// reads the current_previewedShip IDs rather than these parameters. Callers must therefore set
    /// those IDs first, as setShipPreviewSprite does.
    /// </summary>
    public void createShipPreview_WeaponSlotButtons(ulong shipOwnerID, ulong shipID)
    {
        for (int i = 0; i < list_ShipPreview_CurrentWeaponSlotButtons.Count; i++)
        {
            list_ShipPreview_CurrentWeaponSlotButtons[i].obj_button.SetActive(false);
        }

        list_ShipPreview_CurrentWeaponSlotButtons.Clear();

        if (shipOwnerID == 0 || shipID == 0)
        {
            return;
        }

        ulong selectedShipOwnerID = shipOwnerID;
        ulong selectedShipID = shipID;

        ShipStorage_ShipWeaponLayout shipStorage_ShipWeaponLayout;

            if (isCurrent_previewedShip_playersActiveShip())
            {
                shipStorage_ShipWeaponLayout =
                    Get_ActiveShip_local_unsaved_ShipWeaponLayout();
            }
            else
            {
                shipStorage_ShipWeaponLayout = GameMaster.GM.getGameManager().multiplayer_shipStorageManager.getShipStorageByPlayerID(
                        selectedShipOwnerID
                        ).getShipByShipID(selectedShipID).preferredWeaponLayout;
            }

        // The height is used as the side length of the square preview.
        float spriteWidth = ((RectTransform)shipPreviewTextureTransform).GetComponent<RectTransform>().rect.height;

        // Converts texture pixels to UI units. Slot buttons span 192 texture pixels scaled by this
        // factor. It reads the RawImage's texture, so that texture must already be assigned.
        float texturePreview_realTextureSize =
            spriteWidth / shipPreviewTextureTransform.GetComponent<RawImage>().texture.height;
        // One grid cell in UI units: the preview side divided into 26 cells.
        float shipBlockIconPreview_realTextureSize = spriteWidth / 26f;

        Vector2 size = new Vector2(
            192f * texturePreview_realTextureSize,
            192f * texturePreview_realTextureSize);

        for (int i = 0; i < shipStorage_ShipWeaponLayout.list_weaponBlocksPrefferedWeapons.Count; i++)
        {
            GameObject button = ObjectPooler.SharedInstance.GetPooledObject("Button_ShipPreviewWeaponSlot");
            button.SetActive(true);
            button.transform.SetParent(shipPreviewTextureTransform);
            ShipPreviewWeaponSlotData buttonData = button.GetComponent<ShipPreviewWeaponSlotData>();

            list_ShipPreview_CurrentWeaponSlotButtons.Add(buttonData);

            RectTransform rectTransform = button.GetComponent<RectTransform>();

            button.transform.localScale = new Vector2(
                1, 1
                );
            rectTransform.sizeDelta = size;

            // Each slot starts half the preview's extra margin in from the top-left. The last
            // digit of the block value then adds one cell: remainder 0 adds to both axes, 1 to Y
            // only, 2 to neither, 3 to X only, and any other remainder to neither. Example: 13
            // leaves 3, so only X gains a cell.
            int additionalXPosition = ClientSettings.SHIPSELECTOR_SHIPPREVIEW_EXTRA_WIDTH_AND_HEIGHT / 2;
            int additionalYPosition = ClientSettings.SHIPSELECTOR_SHIPPREVIEW_EXTRA_WIDTH_AND_HEIGHT / 2;
            if (shipStorage_ShipWeaponLayout.list_weaponBlocksPrefferedWeapons[i].weaponBlockInt % 10 == 0)
            {
                additionalXPosition++;
                additionalYPosition++;
            }
            else if (shipStorage_ShipWeaponLayout.list_weaponBlocksPrefferedWeapons[i].weaponBlockInt % 10 == 1)
            {
                additionalXPosition = additionalXPosition;
                additionalYPosition++;
            }
            else if (shipStorage_ShipWeaponLayout.list_weaponBlocksPrefferedWeapons[i].weaponBlockInt % 10 == 2)
            {
                additionalXPosition = additionalXPosition;
                additionalYPosition = additionalYPosition;
            }
            else if (shipStorage_ShipWeaponLayout.list_weaponBlocksPrefferedWeapons[i].weaponBlockInt % 10 == 3)
            {
                additionalXPosition++;
                additionalYPosition = additionalYPosition;
            }

            // The anchored position is measured from the preview's centre, so half the side is
            // subtracted on X and added on Y, and rows grow downward. Example: a side of 520 gives
            // cells of 20. Column 5 with 3 extra cells on X then gives 20 × 8 − 260 = −100.
            rectTransform.anchoredPosition = new Vector2(
                shipBlockIconPreview_realTextureSize * (shipStorage_ShipWeaponLayout.list_weaponBlocksPrefferedWeapons[i].weaponBlockIndexInShipArray_j + additionalXPosition) -
                spriteWidth / 2,
                - (shipBlockIconPreview_realTextureSize * (shipStorage_ShipWeaponLayout.list_weaponBlocksPrefferedWeapons[i].weaponBlockIndexInShipArray_i + additionalYPosition)) +
                spriteWidth / 2
                );

            short currentWeaponChunkIndexI = shipStorage_ShipWeaponLayout.list_weaponBlocksPrefferedWeapons[i].weaponBlockInt;
            short currentShipArrayIndexI = shipStorage_ShipWeaponLayout.list_weaponBlocksPrefferedWeapons[i].weaponBlockIndexInShipArray_i;
            short currentShipArrayIndexJ = shipStorage_ShipWeaponLayout.list_weaponBlocksPrefferedWeapons[i].weaponBlockIndexInShipArray_j;

            buttonData.setButtonData(
                button,
                selectedShipOwnerID,
                selectedShipID,
                currentShipArrayIndexI,
                currentShipArrayIndexJ);

            // Fills the slot from the layout without writing back, which also recounts inventory
            // availability.
            assignWeaponIDToWeaponSlotFromPreferredWeapons(buttonData);

            EventTrigger trigger = button.GetComponent<EventTrigger>();
            // Pooled buttons keep triggers from earlier use. Clearing them stops old slot data
            // from receiving events.
            trigger.triggers.RemoveRange(0, trigger.triggers.Count);

            // Mouse click for weapon assignment
            EventTrigger.Entry newEntryOnPointerClick = new EventTrigger.Entry();
            newEntryOnPointerClick.eventID = EventTriggerType.PointerClick;
            // buttonData is declared inside the loop, so each lambda captures its own slot.
            newEntryOnPointerClick.callback.AddListener((eventData) => { OnPointerClick_ShipPreviewWeaponSlot(buttonData, (PointerEventData)eventData); });
            button.GetComponent<EventTrigger>().triggers.Add(newEntryOnPointerClick);

            // Mouse up
            EventTrigger.Entry newEntryMouseUp = new EventTrigger.Entry();
            newEntryMouseUp.eventID = EventTriggerType.PointerUp;
            newEntryMouseUp.callback.AddListener((eventData) => { OnPointerUp_ShipPreviewWeaponSlot(buttonData); });
            button.GetComponent<EventTrigger>().triggers.Add(newEntryMouseUp);

            // Mouse Enters
            EventTrigger.Entry newEntryMouseEnters = new EventTrigger.Entry();
            newEntryMouseEnters.eventID = EventTriggerType.PointerEnter;
            newEntryMouseEnters.callback.AddListener((eventData) => { OnPointerEnter_ShipPreviewWeaponSlot(buttonData); });
            button.GetComponent<EventTrigger>().triggers.Add(newEntryMouseEnters);

            // Mouse Leaves
            EventTrigger.Entry newEntryMouseLeaves = new EventTrigger.Entry();
            newEntryMouseLeaves.eventID = EventTriggerType.PointerExit;
            newEntryMouseLeaves.callback.AddListener((eventData) => { OnPointerExit_ShipPreviewWeaponSlot(buttonData); });
            button.GetComponent<EventTrigger>().triggers.Add(newEntryMouseLeaves);
        }
    }

    /// <summary>
    /// Loads one slot's weapon from the layout that matches the preview: the working copy for the
    /// active ship, otherwise the stored preferred layout of the slot's own ship. The true flag
    /// stops assignWeaponToWeaponSlot from writing the value back.
    /// </summary>
    public void assignWeaponIDToWeaponSlotFromPreferredWeapons(ShipPreviewWeaponSlotData buttonData)
    {
        //if we are using the local unsaved preferred weapons - that means this is the activeShip
        if (isCurrent_previewedShip_playersActiveShip())
        {
            assignWeaponToWeaponSlot(
                buttonData,
                Get_ActiveShip_local_unsaved_ShipWeaponLayout().getPreferredWeaponIDInWeaponSlot(
                        buttonData.weaponBlockIndexInShipArray_i,
                        buttonData.weaponBlockIndexInShipArray_j),

                true
                );
        }
        else
        {
            assignWeaponToWeaponSlot(
                buttonData,
                GameMaster.GM.getGameManager().multiplayer_shipStorageManager.getShipStorageByPlayerID(

                    buttonData.selectedShipOwnerID

                    ).getShipByShipID(
                        buttonData.selectedShipID).preferredWeaponLayout.getPreferredWeaponIDInWeaponSlot(
                        buttonData.weaponBlockIndexInShipArray_i,
                        buttonData.weaponBlockIndexInShipArray_j),

            true
                );
        }
    }

    /// <summary>
    /// Destroys and re-instantiates the inventory buttons from the server's counts. In that list,
    /// the index is the weapon ID and the value is how many the player owns, and zero entries get
    /// no button. Buttons fill a two-column grid in index order, and availability is recounted
    /// against the current slots at the end.
    /// </summary>
    public void createWeaponsInInventoryButtons(SyncList<int> list_availableBaseWeapons_fromServer)
    {
        for (int i = 0; i < list_weaponsInInventory.Count; i++)
        {
            GameObject.Destroy(
                list_weaponsInInventory[i].gameObject);
        }
        list_weaponsInInventory.Clear();

        int availableWeaponsArea_Width = 300;
        int icon_width = 128;

        // Three equal gaps around two 128-wide icons in a 300-wide area: (300 − 256) / 3 ≈ 14.67.
        // The first column's centre therefore sits at about 78.67.
        float horizontal_space = (availableWeaponsArea_Width - icon_width * 2f) / 3f;
        float tmp_x_start = horizontal_space + icon_width / 2f;
        float tmp_x;

        float tmp_y_start = -122;
        float tmp_y;

        int currentIconIndex = 0;
        for (short i = 0; i < list_availableBaseWeapons_fromServer.Count; i++)
        {
            if (list_availableBaseWeapons_fromServer[i] != 0)
            {

                // Copied to a local so that each lambda captures this iteration's ID, because the
                // for-loop variable is shared across iterations.
                short weaponID = i;

                GameObject obj_availableWeaponButton =
                    Instantiate(prefab_button_ShipSelector_AvailableWeapon,
                    img_availableWeaponsArea.transform);

                WeaponInInventoryData weaponInInventoryData = obj_availableWeaponButton.GetComponent<WeaponInInventoryData>();
                weaponInInventoryData.setWeaponInInventoryData(
                    obj_availableWeaponButton,
                    weaponID,
                    (short)list_availableBaseWeapons_fromServer[i]
                    );

                list_weaponsInInventory.Add(weaponInInventoryData);


                RectTransform rt = obj_availableWeaponButton.GetComponent<RectTransform>();

                obj_availableWeaponButton.transform.localScale = new Vector2(
                1, 1
                );

                if (currentIconIndex % 2 == 0)
                    tmp_x = 0;
                else
                    tmp_x = icon_width + horizontal_space;

                // Integer division gives the row. Example: the fourth shown icon (index 3) is in
                // column 1, row 1, at x ≈ 78.67 + 142.67 = 221.33 and y ≈ −122 − 142.67 = −264.67.
                tmp_y = -(currentIconIndex / 2 * (icon_width + horizontal_space));

                rt.anchoredPosition = new Vector2
                    (
                    tmp_x_start + tmp_x,
                    tmp_y_start + tmp_y);
                currentIconIndex++;

                // Mouse click
                EventTrigger.Entry newEntryOnPointerClick = new EventTrigger.Entry();
                newEntryOnPointerClick.eventID = EventTriggerType.PointerClick;
                newEntryOnPointerClick.callback.AddListener((eventData) => { OnClick_WeaponInInventory(weaponID,
                    obj_availableWeaponButton, (PointerEventData)eventData); });
                obj_availableWeaponButton.GetComponent<EventTrigger>().triggers.Add(newEntryOnPointerClick);

                // Mouse down for weapon assignment
                EventTrigger.Entry newEntryOnPointerDown = new EventTrigger.Entry();
                newEntryOnPointerDown.eventID = EventTriggerType.PointerDown;
                newEntryOnPointerDown.callback.AddListener((eventData) => { OnPointerDown_WeaponInInventory(weaponID,
                    obj_availableWeaponButton, (PointerEventData)eventData); });
                obj_availableWeaponButton.GetComponent<EventTrigger>().triggers.Add(newEntryOnPointerDown);

                // Mouse up for weapon assignment
                EventTrigger.Entry newEntryMouseUp = new EventTrigger.Entry();
                newEntryMouseUp.eventID = EventTriggerType.PointerUp;
                newEntryMouseUp.callback.AddListener((eventData) => { OnPointerUp_WeaponInInventory(weaponID,
                    obj_availableWeaponButton, (PointerEventData)eventData); });
                obj_availableWeaponButton.GetComponent<EventTrigger>().triggers.Add(newEntryMouseUp);

                // Mouse Enters
                EventTrigger.Entry newEntryMouseEnters = new EventTrigger.Entry();
                newEntryMouseEnters.eventID = EventTriggerType.PointerEnter;
                newEntryMouseEnters.callback.AddListener((eventData) => { OnPointerEnter_WeaponInInventory(weaponID, weaponInInventoryData); });
                obj_availableWeaponButton.GetComponent<EventTrigger>().triggers.Add(newEntryMouseEnters);

                // Mouse Leaves
                EventTrigger.Entry newEntryMouseLeaves = new EventTrigger.Entry();
                newEntryMouseLeaves.eventID = EventTriggerType.PointerExit;
                newEntryMouseLeaves.callback.AddListener((eventData) => { OnPointerExit_WeaponInInventory(weaponID, weaponInInventoryData); });
                obj_availableWeaponButton.GetComponent<EventTrigger>().triggers.Add(newEntryMouseLeaves);
            }
        }
        updateNumberOfWeaponsInInventory_All(list_weaponsInInventory);
    }

    /// <summary>
    /// The parameter has the same name as the field, and callers pass the field.
    /// </summary>
    public void updateNumberOfWeaponsInInventory_All(List<WeaponInInventoryData> list_weaponsInInventory)
    {
        for (int i = 0; i < list_weaponsInInventory.Count; i++)
        {
            updateNumberOfAvailableWeapons(list_weaponsInInventory[i].weaponID, true);
        }
    }

    /// <summary>
    /// Available count = owned count minus the slots in the current preview that hold this ID.
    /// Example: 3 owned with 2 slots holding it leaves 1. Only the shown ship's slots are counted,
    /// so copies placed on other ships do not lower the number. If the held weapon reaches zero,
    /// the cursor lets go. The empty-slot ID is skipped.
    /// </summary>
    public void updateNumberOfAvailableWeapons(short weaponID, bool isUpdateButtonText)
    {
        if (weaponID == FinalSettings.weapon_NoWeapon_EmptyWeaponSlot_itemID)
            return;

        WeaponInInventoryData weaponInInventoryData_ofWeaponType = null;
        short numberOfPlacedWeaponsOfType = 0;

        // If an ID appears more than once, the last entry wins.
        for (int i = 0; i < list_weaponsInInventory.Count; i++)
        {
            if (list_weaponsInInventory[i].weaponID == weaponID)
            {
                weaponInInventoryData_ofWeaponType = list_weaponsInInventory[i];
            }
        }


        if (weaponInInventoryData_ofWeaponType != null)
        {
            for (int i = 0; i < list_ShipPreview_CurrentWeaponSlotButtons.Count; i++)
            {
                if (list_ShipPreview_CurrentWeaponSlotButtons[i].assigned_weaponID ==
                    weaponInInventoryData_ofWeaponType.weaponID)
                    numberOfPlacedWeaponsOfType++;
            }
        }
        else
        {
            Debug.LogError("ERROR: SHIPSELECTOR.updateNumberOfAvailableWeapons() - Cant update number of weapons available");
        }

        weaponInInventoryData_ofWeaponType.setCurrentNumberOfAvailableWeapons(
            (short)(weaponInInventoryData_ofWeaponType.numberOfWeapons - numberOfPlacedWeaponsOfType));

        if (isUpdateButtonText)
        {
            weaponInInventoryData_ofWeaponType.updateNumberOfWeaponsAvailableText();
        }

        if (selectedWeapon_ID == weaponID)
        {
            if (!(weaponInInventoryData_ofWeaponType.getCurrentNumberOfAvailableWeapons() > 0))
            {
                setIsPointerHoldingWeapon( false);
            }
        }
    }

    /// <summary>
    /// Callers test for a value above zero, so both 0 and the -1 returned for an unknown type mean
    /// none free. The empty slot always passes.
    /// </summary>
    public short getNumberOfAvailableWeapons(short weaponID)
    {
        if (weaponID == FinalSettings.weapon_NoWeapon_EmptyWeaponSlot_itemID)
            return 99; //an empty weapon slot is always available

        WeaponInInventoryData weaponInInventoryData_ofWeaponType = null;

        for (int i = 0; i < list_weaponsInInventory.Count; i++)
        {
            if (list_weaponsInInventory[i].weaponID == weaponID)
            {
                weaponInInventoryData_ofWeaponType = list_weaponsInInventory[i];
            }
        }


        if (weaponInInventoryData_ofWeaponType != null)
        {
            return weaponInInventoryData_ofWeaponType.getCurrentNumberOfAvailableWeapons();
        }
        else
        {
            Debug.Log("ERROR: SHIPSELECTOR.getNumberOfAvailableWeapons() - Cant get number of weapons available");
            return -1;
        }
    }

    void updateOnScreenResolutionChange()
    {
        updateUIPositions();
    }

    /// <summary>
    /// Slot button size and position depend on the preview's current rect, so a change in screen
    /// size triggers a relayout.
    /// </summary>
    void updateHasScreenResolutionBeenChanged()
    {
        if (screenResolution.x != Screen.width ||
            screenResolution.y != Screen.height)
        {
            updateOnScreenResolutionChange();

            screenResolution.x = Screen.width;
            screenResolution.y = Screen.height;
        }
    }

    /// <summary>
    /// Repeats the placement maths of createShipPreview_WeaponSlotButtons for the existing buttons,
    /// reading block indices from the preview ship's stored preferred layout. Button f is matched
    /// to layout entry f, so both must list slots in the same order. It does nothing when there are
    /// no slot buttons, which covers the call from init.
    /// </summary>
    public void updateUIPositions()
    {
        if (list_ShipPreview_CurrentWeaponSlotButtons != null)
        {
            if (list_ShipPreview_CurrentWeaponSlotButtons.Count > 0)
            {
                ShipStorage_ShipWeaponLayout shipStorage_ShipWeaponLayout =
                GameMaster.GM.getGameManager().multiplayer_shipStorageManager.getShipStorageByPlayerID(
                        current_previewedShip_playerID
                        ).getShipByShipID(current_previewedShip_shipID).preferredWeaponLayout;

                float spriteWidth = ((RectTransform)shipPreviewTextureTransform).GetComponent<RectTransform>().rect.height;

                float texturePreview_realTextureSize =
                    spriteWidth / shipPreviewTextureTransform.GetComponent<RawImage>().texture.height;
                float shipBlockIconPreview_realTextureSize = spriteWidth / 26f;

                Vector2 size = new Vector2(
                    192f * texturePreview_realTextureSize,
                    192f * texturePreview_realTextureSize);

                for (int f = 0; f < list_ShipPreview_CurrentWeaponSlotButtons.Count; f++)
                {
                    RectTransform rectTransform = ((RectTransform)list_ShipPreview_CurrentWeaponSlotButtons[f].transform);

                    list_ShipPreview_CurrentWeaponSlotButtons[f].transform.localScale = new Vector2(
                        1, 1
                        );
                    rectTransform.sizeDelta = size;

                    int additionalXPosition = ClientSettings.SHIPSELECTOR_SHIPPREVIEW_EXTRA_WIDTH_AND_HEIGHT / 2;
                    int additionalYPosition = ClientSettings.SHIPSELECTOR_SHIPPREVIEW_EXTRA_WIDTH_AND_HEIGHT / 2;
                    if (shipStorage_ShipWeaponLayout.list_weaponBlocksPrefferedWeapons[f].weaponBlockInt % 10 == 0)
                    {
                        additionalXPosition++;
                        additionalYPosition++;
                    }
                    else if (shipStorage_ShipWeaponLayout.list_weaponBlocksPrefferedWeapons[f].weaponBlockInt % 10 == 1)
                    {
                        additionalXPosition = additionalXPosition;
                        additionalYPosition++;
                    }
                    else if (shipStorage_ShipWeaponLayout.list_weaponBlocksPrefferedWeapons[f].weaponBlockInt % 10 == 2)
                    {
                        additionalXPosition = additionalXPosition;
                        additionalYPosition = additionalYPosition;
                    }
                    else if (shipStorage_ShipWeaponLayout.list_weaponBlocksPrefferedWeapons[f].weaponBlockInt % 10 == 3)
                    {
                        additionalXPosition++;
                        additionalYPosition = additionalYPosition;
                    }

                    rectTransform.anchoredPosition = new Vector2(
                        shipBlockIconPreview_realTextureSize * (shipStorage_ShipWeaponLayout.list_weaponBlocksPrefferedWeapons[f].weaponBlockIndexInShipArray_j + additionalXPosition) -
                        spriteWidth / 2,
                        -(shipBlockIconPreview_realTextureSize * (shipStorage_ShipWeaponLayout.list_weaponBlocksPrefferedWeapons[f].weaponBlockIndexInShipArray_i + additionalYPosition)) +
                        spriteWidth / 2
                        );
                }
            }
        }
    }

    public void toggleShipSelectorMenu()
    {
        if (isShipSelectorMenuOpen)
            setShipSelectorMenuOpen(false, false);
        else if (!isShipSelectorMenuOpen)
            setShipSelectorMenuOpen(true, false);
    }

    /// <summary>
    /// Blocked while the team selector is open, or while the player's team number is 0 or below.
    /// </summary>
    public bool isCanOpenShipSelector()
    {
        if (GameMaster.GM.getGameManager().inGameUIManager.getTeamSelector().getIsTeamSelectorOpen() ||
            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getTeamNumber() <= 0)
        {
            return false;
        }
        else
            return true;
    }

    /// <summary>
    /// Every open or close first lets go of the held weapon. Opening is silently ignored when
    /// isCanOpenShipSelector is false. A normal close with unsaved active-ship edits shows the
    /// confirmation window instead of closing. A forced close skips that check.
    /// </summary>
    public void setShipSelectorMenuOpen(bool isOpen, bool isForceClose)
    {
        setIsPointerHoldingWeapon(false);

        if (isOpen)
        {
            if (isCanOpenShipSelector())
            {
                openShipSelector();
            }
        }
        else if (!isOpen)
        {
            if (isForceClose)
            {
                closeShipSelector();
            }
            else
            {
                if (checkForUnsavedWeaponChangesInActiveShipBeforeClosing() && GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip() != null)
                {
                    // The preview switches to the active ship so that the slot frames behind the
                    // prompt show which slots are unsaved.
                    setShipPreviewSprite(
                        GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().getShip_shipStorage_owner_playerID(),
                        GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().getShipID());
                    show_confirmationWindow_unsavedWeaponCangesToActiveShip(true);
                }
                else
                {
                    closeShipSelector();
                }
            }
        }
    }

    /// <summary>
    /// Shows the canvas and moves the preview to the active ship, or to the spawn selection when
    /// there is no live ship. It also hides the active weapons bar and turns off the live ship's
    /// shooting state.
    /// </summary>
    public void openShipSelector()
    {
        isShipSelectorMenuOpen = true;

        // Only the counts are compared, so the dropdown is rebuilt when a storage has been added
        // or removed.
        if (GameMaster.GM.getGameManager().multiplayer_shipStorageManager.getList_shipStorage_multiplayer().Count !=
            list_dropDown_playerNamesOptions_playerIDs.Count)
        {
            setDropDownMenuPlayerButtons();
        }

        canvas_shipSelector.SetActive(true);

        setPreviewedShip_to_activeShip_if_not_null();

        // Refreshes the preview even when the navigation above found no matching dropdown entry or
        // ship.
        setShipPreviewSprite(
                current_previewedShip_playerID,
                current_previewedShip_shipID);

        updateUIPositions();
        updateIsShowWarningText();

        GameMaster.GM.getGameManager().inGameUIManager.getActiveWeaponsBar().setShowActiveWeaponsBar(false);


        if(GameMaster.GM.getGameManager().inGameUIManager != null && GameMaster.GM.getGameManager().inGameUIManager.Get_Action_Helper_Overlay() != null)
        {
            GameMaster.GM.getGameManager().inGameUIManager.Get_Action_Helper_Overlay().update_should_show_hotkeys_UI();
        }

        if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip() != null)
        {
            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().getShipMovement().setIsShooting(false);
        }

        doWhenShipSelecter_Opens_Or_Closes();
    }

    public void updatePlayersInDropDownMenu()
    {
        setDropDownMenuPlayerButtons();
        OnClick_GoToSelectedShip(null);
    }

    /// <summary>
    /// The weapons bar comes back only for a live active ship that has not started its
    /// self-destruct sequence.
    /// </summary>
    public void closeShipSelector()
    {
        isShipSelectorMenuOpen = false;
        canvas_shipSelector.SetActive(false);

        if(GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer() != null && GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip() != null &&
            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().syncVar_hasActivatedSelfDestructSequence == false)
        {
            GameMaster.GM.getGameManager().inGameUIManager.getActiveWeaponsBar().setShowActiveWeaponsBar(true);
        }

        

        if (GameMaster.GM.getGameManager().inGameUIManager != null && GameMaster.GM.getGameManager().inGameUIManager.Get_Action_Helper_Overlay() != null)
        {
            GameMaster.GM.getGameManager().inGameUIManager.Get_Action_Helper_Overlay().update_should_show_hotkeys_UI();
        }

        doWhenShipSelecter_Opens_Or_Closes();
    }

    /// <summary>
    /// Both open and close end here, so cursor visibility and chat raycasting follow the new menu
    /// state.
    /// </summary>
    public void doWhenShipSelecter_Opens_Or_Closes()
    {
        if (GameMaster.GM != null)
            GameMaster.GM.checkIfCursorShouldShowOrHide();

        if (GameMaster.GM != null && GameMaster.GM.getNetworkMaster() != null && GameMaster.GM.getNetworkMaster().getTextChatManager() != null)
        {
            GameMaster.GM.getNetworkMaster().getTextChatManager().checkEnableCanvasRaycasting();
        }
    }

    /// <summary>
    /// Compares the working and original layouts entry by entry at the same index, so both must
    /// list the same slots in the same order. Returns false when there is no working layout.
    /// </summary>
    public bool checkForUnsavedWeaponChangesInActiveShipBeforeClosing()
    {
        if (Get_ActiveShip_local_unsaved_ShipWeaponLayout() != null)
        {
            for (int i = 0; i < Get_ActiveShip_local_unsaved_ShipWeaponLayout().list_weaponBlocksPrefferedWeapons.Count; i++)
            {
                if (Get_ActiveShip_local_unsaved_ShipWeaponLayout().
                    list_weaponBlocksPrefferedWeapons[i].preferredWeaponID != Get_ActiveShip_original_ShipWeaponLayout().
                    list_weaponBlocksPrefferedWeapons[i].preferredWeaponID)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Places a weapon after several gates. A type the player owns none of becomes the empty slot.
    /// The assignment is then refused with an error message when no copy is free, or when the
    /// fixture is destroyed and game settings forbid changes there. On success the counts are
    /// recomputed. The layout is written only for user actions: the working copy for the active
    /// ship, or the stored layout for any other ship.
    /// </summary>
    public void assignWeaponToWeaponSlot(ShipPreviewWeaponSlotData shipPreviewWeaponSlotData, short weaponID, bool isLoadingFromPreferredWeapons)
    {
        //CHECK IF THERE IS AN AVAILABLE WEAPON BEFORE ASSIGNING IT
        if (!(GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getList_AvailableWeapons()[weaponID] > 0))
        {
            weaponID = FinalSettings.weapon_NoWeapon_EmptyWeaponSlot_itemID;
        }
        
        bool isContinueAssignment = true;
        if (!(getNumberOfAvailableWeapons(weaponID) > 0))
        {
            isContinueAssignment = false;
            GameMaster.GM.getGameManager().inGameUIManager.errorMessage(ErrorMessages.error_shipSelector_assignWeaponToWeaponSlot_noAvailableWeapons);
        }

        if(shipPreviewWeaponSlotData.isDestroyed && !GameSettingsManager.getCurrentGameSettings().isCanAssignAndRemoveWeaponFromDestroyedWeaponFixture)
        {
            isContinueAssignment = false;
            GameMaster.GM.getGameManager().inGameUIManager.errorMessage(ErrorMessages.error_shipSelector_assignWeaponToWeaponSlot_weaponFixtureDestroyed);
        }

        if (isContinueAssignment)
        {
            short previous_weaponID = shipPreviewWeaponSlotData.assigned_weaponID;

            shipPreviewWeaponSlotData.setAssignedWeaponID(weaponID);
            updateNumberOfWeaponsInInventory_All(list_weaponsInInventory);

            //if we assigned new weapon, and now there are no more of that type of weapons available (the one we put down), and there is another type, we point with mouse an that new weapon
            if (!(getNumberOfAvailableWeapons(weaponID) > 0))
            {
                // Example: the cursor holds a type with one copy left and clicks a slot holding
                // another type. The held weapon is placed and its count drops to 0. The cursor
                // then takes the displaced type if a copy of it is free.
                if (getNumberOfAvailableWeapons(previous_weaponID) > 0)
                {
                    setIsPointerHoldingWeapon( true, previous_weaponID);
                }
            }

            //only update shipStorage_ShipWeaponLayout if we are not loading it in createShipPreview_WeaponSlotButtons()
            if (!isLoadingFromPreferredWeapons)
            {
                if (isCurrent_previewedShip_playersActiveShip())
                {
                    Get_ActiveShip_local_unsaved_ShipWeaponLayout().setNewPreferredWeaponToWeaponSlot(
                        weaponID,
                        shipPreviewWeaponSlotData.weaponBlockIndexInShipArray_i,
                        shipPreviewWeaponSlotData.weaponBlockIndexInShipArray_j);
                }
                else
                {
                    GameMaster.GM.getGameManager().multiplayer_shipStorageManager.
                        getShipStorageByPlayerID(
                        shipPreviewWeaponSlotData.selectedShipOwnerID).getShipByShipID(
                        shipPreviewWeaponSlotData.selectedShipID).preferredWeaponLayout.setNewPreferredWeaponToWeaponSlot(
                        weaponID,
                        shipPreviewWeaponSlotData.weaponBlockIndexInShipArray_i,
                        shipPreviewWeaponSlotData.weaponBlockIndexInShipArray_j);
                }

                checkForUnsavedWeaponSlotChanges();
            }
        }
    }

    /// <summary>
    /// Writes the same weapon into both the original and the working active-ship layouts, so that
    /// slot shows no unsaved change. The ID parameters only decide whether the preview is
    /// refreshed; the active ship's layouts are the ones written.
    /// </summary>
    public void setPreferredWeaponToActiveShipWeaponLayout(
        ulong shipCreatorPlayerID,
        ulong shipID,
        short weaponID,
        short shipIntArrayIndex_i,
        short shipIntArrayIndex_j)
    {
        Get_ActiveShip_original_ShipWeaponLayout().setNewPreferredWeaponToWeaponSlot(
            weaponID,
            shipIntArrayIndex_i,
            shipIntArrayIndex_j);
        Get_ActiveShip_local_unsaved_ShipWeaponLayout().setNewPreferredWeaponToWeaponSlot(
            weaponID,
            shipIntArrayIndex_i,
            shipIntArrayIndex_j);

        if (current_previewedShip_playerID == shipCreatorPlayerID && current_previewedShip_shipID == shipID)
        {
            setShipPreviewSprite(
                current_previewedShip_playerID,
                current_previewedShip_shipID);
        }
    }

    /// <summary>
    /// Sets each slot's unsaved flag and frame colour. Only the active ship can have unsaved slots.
    /// For any other ship every flag is cleared, because its edits go straight into storage.
    /// </summary>
    public void checkForUnsavedWeaponSlotChanges()
    {
        for (int i = 0; i < list_ShipPreview_CurrentWeaponSlotButtons.Count; i++)
        {
            bool isUnsavedWeaponIDDifferentFromOriginal = false;

            //we only check unsavedWeaponIDDifferentFromOriginal for our own ship
            if (isCurrent_previewedShip_playersActiveShip())
            {
                if (list_ShipPreview_CurrentWeaponSlotButtons[i].assigned_weaponID !=
                    Get_ActiveShip_original_ShipWeaponLayout().getPreferredWeaponIDInWeaponSlot(
                        list_ShipPreview_CurrentWeaponSlotButtons[i].weaponBlockIndexInShipArray_i,
                        list_ShipPreview_CurrentWeaponSlotButtons[i].weaponBlockIndexInShipArray_j))
                {
                    isUnsavedWeaponIDDifferentFromOriginal = true;
                }
            }

            list_ShipPreview_CurrentWeaponSlotButtons[i].isUnsavedWeaponIDDifferentFromOriginal =
                isUnsavedWeaponIDDifferentFromOriginal;

            list_ShipPreview_CurrentWeaponSlotButtons[i].setFrameColor();
        }
    }

    /// <summary>
    /// A right click anywhere on the canvas lets go of the held weapon. A left click does nothing
    /// here.
    /// </summary>
    public void OnClick_ShipSelectorCanvas(BaseEventData data)
    {
        PointerEventData pointerData = (PointerEventData)data;

        if (pointerData.button == PointerEventData.InputButton.Left)
        {
        }
        else if (pointerData.button == PointerEventData.InputButton.Right)
        {
            setIsPointerHoldingWeapon(false);
        }
    }

    public void setIsDragAndDroppingWeapon(bool isDragAndDroppingWeapon)
    {
        this.isDragAndDroppingWeapon = isDragAndDroppingWeapon;
    }

    /// <summary>
    /// Notifies the info window only when the held state really changes. Letting go also ends any
    /// drag and resets the held ID to the empty slot. The cursor sprite is refreshed on every call
    /// from the current ID.
    /// </summary>
    public void setIsPointerHoldingWeapon(bool isPointerHoldingWeapon)
    {
        if (this.isPointerHoldingWeapon != isPointerHoldingWeapon)
        {
            shipSelecter_Weapon_Info_Window.Set_is_cursor_holding_weapon(isPointerHoldingWeapon);
        }

        this.isPointerHoldingWeapon = isPointerHoldingWeapon;

        if (!isPointerHoldingWeapon)
        {
            setIsDragAndDroppingWeapon(false);
            selectedWeapon_ID = FinalSettings.weapon_NoWeapon_EmptyWeaponSlot_itemID;
        }

        cursor_shipSelector.setCursorSprites(selectedWeapon_ID);
    }

    /// <summary>
    /// Uses the overload without a camera, which treats the rect as lying on a screen-space overlay
    /// canvas.
    /// </summary>
    public bool Get_is_cursor_inside_area_allowing_it_to_hold_weapon()
    {
        if (RectTransformUtility.RectangleContainsScreenPoint(
            rt_Area_where_cursor_is_allowed_to_hold_weapon,
            GameMaster.GM.cursorScreenPosition))
        {
            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// Pick-up path. The cursor lets go instead when the pointer is outside the allowed area or
    /// when no copy is free. The ID is stored before delegating so the cursor sprite shows the new
    /// weapon.
    /// </summary>
    public void setIsPointerHoldingWeapon(bool isPointerHoldingWeapon, short weaponID)
    {
        if (Get_is_cursor_inside_area_allowing_it_to_hold_weapon() == false)
        {
            setIsPointerHoldingWeapon(false);
        }
        else
        {
            if (!(getNumberOfAvailableWeapons(weaponID) > 0))
            {
                setIsPointerHoldingWeapon(false);
            }
            else
            {
                selectedWeapon_ID = weaponID;
                setIsPointerHoldingWeapon(isPointerHoldingWeapon);
            }
        }
    }

    /// <summary>
    /// Unity raises pointer-up before click. A press and release on the same button therefore ends
    /// here with the drag flag cleared and the weapon still held for click placement.
    /// </summary>
    private void OnClick_WeaponInInventory(short weaponID, GameObject obj_button, PointerEventData pointerData)
    {
        if (pointerData.button == PointerEventData.InputButton.Left)
        {
            setIsDragAndDroppingWeapon(false);
        }
        else if (pointerData.button == PointerEventData.InputButton.Right)
        {
        }
    }

    /// <summary>
    /// A left press picks up the weapon and records that an inventory button is pressed.
    /// </summary>
    private void OnPointerDown_WeaponInInventory(short weaponID, GameObject obj_button, PointerEventData pointerData)
    {
        if (pointerData.button == PointerEventData.InputButton.Left)
        {
            
            setIsPointerHoldingWeapon(true, weaponID);
            isMouseDownOnWeaponInInventoryButton = true;

        }
        else if (pointerData.button == PointerEventData.InputButton.Right)
        {
            //Don't allow weapon selection with right mouse button
            setIsPointerHoldingWeapon(false);
        }
    }

    /// <summary>
    /// Unity sends pointer-up to the object that received the press, so after a drag this runs on
    /// the inventory button. The weapon goes into whatever slot the pointer is over, and the cursor
    /// lets go either way.
    /// </summary>
    private void OnPointerUp_WeaponInInventory(short weaponID, GameObject obj_button, PointerEventData pointerData)
    {
        if (pointerData.button == PointerEventData.InputButton.Left)
        {
            isMouseDownOnWeaponInInventoryButton = false;

            if (isDragAndDroppingWeapon)
            {
                if (mouseOver_shipPreviewWeaponSlotData != null)
                {
                    assignWeaponToWeaponSlot(mouseOver_shipPreviewWeaponSlotData, weaponID, false);
                }
                setIsPointerHoldingWeapon(false);
            }
        }
        else if (pointerData.button == PointerEventData.InputButton.Right)
        {
            //Don't allow weapon selection with right mouse button
        }

    }

    /// <summary>
    /// While the press is held, entering or leaving an inventory button turns the hold into a drag.
    /// </summary>
    void OnPointerEnter_WeaponInInventory(short weaponID, WeaponInInventoryData weaponInInventoryData)
    {
        shipSelecter_Weapon_Info_Window.Set_Cursor_Enter_Weapon_In_Inventory(weaponInInventoryData);
        if (isMouseDownOnWeaponInInventoryButton)
        {
            setIsDragAndDroppingWeapon(true);
        }
    }

    /// <summary>
    /// Mirrors the enter handler: leaving the button while it is pressed starts a drag.
    /// </summary>
    void OnPointerExit_WeaponInInventory(short weaponID, WeaponInInventoryData weaponInInventoryData)
    {
        shipSelecter_Weapon_Info_Window.Set_Cursor_Exit_Weapon_In_Inventory(weaponInInventoryData);
        if (isMouseDownOnWeaponInInventoryButton)
        {
            setIsDragAndDroppingWeapon(true);
        }
    }

    /// <summary>
    /// A left click places the held weapon. A right click on a filled slot empties it, and if the
    /// slot is intact and nothing is held, the removed weapon is picked up so it can be moved. A
    /// right click on an empty slot lets go of the held weapon.
    /// </summary>
    private void OnPointerClick_ShipPreviewWeaponSlot(ShipPreviewWeaponSlotData buttonData, PointerEventData pointerData)
    {
        if (pointerData.button == PointerEventData.InputButton.Left)
        {
            if (selectedWeapon_ID != FinalSettings.weapon_NoWeapon_EmptyWeaponSlot_itemID)
            {
                assignWeaponToWeaponSlot(buttonData, selectedWeapon_ID, false);
            }
        }
        else if (pointerData.button == PointerEventData.InputButton.Right)
        {
            if (buttonData.assigned_weaponID != FinalSettings.weapon_NoWeapon_EmptyWeaponSlot_itemID)
            {
                short earlierAssignedWeaponID = buttonData.assigned_weaponID;

                assignWeaponToWeaponSlot(buttonData, FinalSettings.weapon_NoWeapon_EmptyWeaponSlot_itemID, false);

                if (!buttonData.isDestroyed)
                {
                    if (!(selectedWeapon_ID > 0))
                    {
                        if (getNumberOfAvailableWeapons(earlierAssignedWeaponID) > 0)
                        {
                            setIsPointerHoldingWeapon(true, earlierAssignedWeaponID);
                        }
                    }
                }
            }
            else
            {
                setIsPointerHoldingWeapon(false);
            }
        }
    }

    private void OnPointerUp_ShipPreviewWeaponSlot(ShipPreviewWeaponSlotData buttonData)
    {
        
    }

    private void OnPointerEnter_ShipPreviewWeaponSlot(ShipPreviewWeaponSlotData buttonData)
    {
        // Remembered so that a drag released over this slot knows its target.
        mouseOver_shipPreviewWeaponSlotData = buttonData;
    }

    private void OnPointerExit_ShipPreviewWeaponSlot(ShipPreviewWeaponSlotData buttonData)
    {
        mouseOver_shipPreviewWeaponSlotData = null;
    }

    /// <summary>
    /// Loads the ship list for the owner behind the chosen option, using the ID list kept parallel
    /// to the options.
    /// </summary>
    private void OnValueChangedPlayerDropDownMenu(TMP_Dropdown dropDown_target)
    {
        setShipListButtonsFromShipStorage(
            GameMaster.GM.getGameManager().multiplayer_shipStorageManager.getShipStorageByPlayerID(
                list_dropDown_playerNamesOptions_playerIDs[dropDown_target.value]));
    }

    /// <summary>
    /// Hovering previews the ship at once and cancels any pending fall-back to the selected ship.
    /// </summary>
    public void OnPointerEnterShipInShipList(ulong playerID, ulong shipID, GameObject obj_button)
    {
        setShipPreviewSprite(
            playerID,
            shipID);
        isUpdatePointerExitedShipInShipListButtons = false;
    }

    /// <summary>
    /// Only starts the delay; updatePointerExitedShipInShipListButtons switches the preview back
    /// later. Moving straight to the next button therefore does not snap back in between.
    /// </summary>
    public void OnPointerExitShipInShipList(ulong playerID, ulong shipID, GameObject obj_button)
    {
        isUpdatePointerExitedShipInShipListButtons = true;
    }

    /// <summary>
    /// Example: with 0.05-second frames, the preview returns to the selected ship on the second
    /// frame after the pointer leaves.
    /// </summary>
    void updatePointerExitedShipInShipListButtons()
    {
        if (isUpdatePointerExitedShipInShipListButtons)
        {
            timeElapsed_sincePointerExitedShipInShipListButton += Time.deltaTime;
            if (timeElapsed_sincePointerExitedShipInShipListButton >= time_fromPointerExitedShipInShipListButton_toChangePreview)
            {
                setShipPreviewSprite(
                    selected_previewedShip_playerID,
                    selected_previewedShip_shipID
                    );
                isUpdatePointerExitedShipInShipListButtons = false;
                timeElapsed_sincePointerExitedShipInShipListButton = 0f;
            }
        }
    }

    /// <summary>
    /// The order matters. The IDs are set first because the recolouring reads them, and the preview
    /// is refreshed last.
    /// </summary>
    public void OnClickShipInShipList(ShipInShipListButtonData shipInShipListData)
    {
        set_selected_previewed_player_and_ship_ID(
            shipInShipListData.shipStoragePlayerID,
            shipInShipListData.shipStorageShipID);
        setSelected_previewedShip_shipInShipListData(
            shipInShipListData);

        setShipPreviewSprite(
            shipInShipListData.shipStoragePlayerID,
            shipInShipListData.shipStorageShipID);
    }

    /// <summary>
    /// Shows the local player's own storage. SetValueWithoutNotify keeps the change listener from
    /// building the list a second time. The preview is left unchanged.
    /// </summary>
    public void OnClick_Home(BaseEventData data)
    {
        for (int i = 0; i < list_dropDown_playerNamesOptions_playerIDs.Count; i++)
        {
            if (list_dropDown_playerNamesOptions_playerIDs[i] == GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getSyncVar_playerID())
            {
                playerList_dropDown.SetValueWithoutNotify(i);
                setShipListButtonsFromShipStorage(GameMaster.GM.getGameManager().multiplayer_shipStorageManager.getShipStorageByPlayerID(
                        list_dropDown_playerNamesOptions_playerIDs[i]));
            }
        }
    }

    public void OnClick_GoToActiveShip(BaseEventData data)
    {
        setPreviewedShip_to_activeShip_if_not_null();
    }

    /// <summary>
    /// Saves the selected player's ship into the local ship files. The button is visible only when
    /// set_selected_previewed_player_and_ship_ID allows it.
    /// </summary>
    public void OnClick_CopyShip(BaseEventData data)
    {
        ShipStorageManager_ShipFileManager.SaveShipFromAnotherPlayer(
            selected_previewedShip_playerID,
            selected_previewedShip_shipID);
    }

    public void setShowCopyShipButton(bool isShow)
    {
        obj_CopyAnotherPlayersShipButton.SetActive(isShow);
    }

    /// <summary>
    /// With a live ship, jumps to its owner's storage and clicks that ship. Without one, it jumps
    /// to the server-held spawn selection. Nothing changes when the owner is not in the dropdown.
    /// </summary>
    public void setPreviewedShip_to_activeShip_if_not_null()
    {
        if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip() != null)
        {
            for (int i = 0; i < list_dropDown_playerNamesOptions_playerIDs.Count; i++)
            {
                if (list_dropDown_playerNamesOptions_playerIDs[i] ==
                    GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().getShip_shipStorage_owner_playerID())
                {
                    playerList_dropDown.SetValueWithoutNotify(i);
                    setShipListButtonsFromShipStorage(GameMaster.GM.getGameManager().multiplayer_shipStorageManager.getShipStorageByPlayerID(
                            list_dropDown_playerNamesOptions_playerIDs[i]));

                    for (int j = 0; j < list_ShipsInShipList.Count; j++)
                    {
                        if (list_ShipsInShipList[j].shipStorageShipID ==
                            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().getShipID())
                        {
                            OnClickShipInShipList(list_ShipsInShipList[j]);
                            break;
                        }
                    }
                }
            }
        }
        else if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip() == null)
        {

            for (int i = 0; i < list_dropDown_playerNamesOptions_playerIDs.Count; i++)
            {
                if (list_dropDown_playerNamesOptions_playerIDs[i] ==
                    GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getSyncVar_selectedShipStruct().playerID)
                {
                    playerList_dropDown.SetValueWithoutNotify(i);
                    setShipListButtonsFromShipStorage(GameMaster.GM.getGameManager().multiplayer_shipStorageManager.getShipStorageByPlayerID(
                            list_dropDown_playerNamesOptions_playerIDs[i]));

                    for (int j = 0; j < list_ShipsInShipList.Count; j++)
                    {
                        if (list_ShipsInShipList[j].shipStorageShipID == GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getSyncVar_selectedShipStruct().shipID)
                        {
                            OnClickShipInShipList(list_ShipsInShipList[j]);
                            break;
                        }
                    }
                }
            }
        }

    }

    /// <summary>
    /// The same navigation as the no-live-ship case above, always using the server-held spawn
    /// selection.
    /// </summary>
    public void OnClick_GoToSelectedShip(BaseEventData data)
    {
        for (int i = 0; i < list_dropDown_playerNamesOptions_playerIDs.Count; i++)
        {
            if (list_dropDown_playerNamesOptions_playerIDs[i] == GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getSyncVar_selectedShipStruct().playerID)
            {
                playerList_dropDown.SetValueWithoutNotify(i);
                setShipListButtonsFromShipStorage(GameMaster.GM.getGameManager().multiplayer_shipStorageManager.getShipStorageByPlayerID(
                        list_dropDown_playerNamesOptions_playerIDs[i]));

                for (int j = 0; j < list_ShipsInShipList.Count; j++)
                {
                    if (list_ShipsInShipList[j].shipStorageShipID == GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getSyncVar_selectedShipStruct().shipID)
                    {
                        OnClickShipInShipList(list_ShipsInShipList[j]);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Navigates to any ship by owner and ship ID. If the owner is missing nothing changes. If only
    /// the ship is missing, the list switches but the selection stays.
    /// </summary>
    public void goToShip(ulong playerID, ulong shipID)
    {
        for (int i = 0; i < list_dropDown_playerNamesOptions_playerIDs.Count; i++)
        {
            if (list_dropDown_playerNamesOptions_playerIDs[i] == playerID)
            {
                playerList_dropDown.SetValueWithoutNotify(i);
                setShipListButtonsFromShipStorage(GameMaster.GM.getGameManager().multiplayer_shipStorageManager.getShipStorageByPlayerID(
                        list_dropDown_playerNamesOptions_playerIDs[i]));

                for (int j = 0; j < list_ShipsInShipList.Count; j++)
                {
                    if (list_ShipsInShipList[j].shipStorageShipID == shipID)
                    {
                        OnClickShipInShipList(list_ShipsInShipList[j]);
                        break;
                    }
                }
            }
        }
    }

    public void OnClick_CopyShip()
    {
    }

    /// <summary>
    /// Applying saves only when the preview is the active ship. Otherwise, with a live ship, it
    /// just closes. Both paths close with force, which skips the unsaved check, and without a live
    /// ship nothing happens.
    /// </summary>
    public void OnClick_ApplyChangesToInGameShipButton(BaseEventData data)
    {
        if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip() != null &&
            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().getShip_shipStorage_owner_playerID() == current_previewedShip_playerID
            && GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().getShipID() == current_previewedShip_shipID)
        {
            save_and_apply_activeShip_unsaved_shipWeaponLayout();
            setIsPointerHoldingWeapon(false);
            setShipSelectorMenuOpen(false, true);
        }
        else
        {
            if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip() != null)
            {
                setIsPointerHoldingWeapon(false);
                setShipSelectorMenuOpen(false, true);
            }
        }

    }

    /// <summary>
    /// A real click on an already selected button does nothing, while a call with null data always
    /// sends the request. The clicked ship is sent, not a merely hovered one.
    /// </summary>
    public void OnClick_SelectNewShipToSpawnWith(BaseEventData data)
    {
        if(data != null && UI_Button_GREEN_SelectNewShipToSpawnWith.getIsSelected())
        {
            //select new ship to respawn with IS ALREADY selectedToSpawn with
        }
        else
        // activate new selected ship
        clientRequestToSelectNewShipToSpawnWith(
            selected_previewedShip_playerID,
            selected_previewedShip_shipID
            );
    }

    /// <summary>
    /// Closing by clicking the background is refused in several cases: while the escape menu is
    /// open, before the player has chosen a ship after team selection, and after the game ends. It
    /// is also refused when the player is forced to pick a new ship and has none. Under the
    /// open-selector respawn preference, it is refused while dead without a server-confirmed
    /// selection. The close is not forced, so unsaved edits still prompt.
    /// </summary>
    public void OnClick_ScreenBackground(BaseEventData data)
    {
        if (GameMaster.GM.getGameManager().inGameUIManager.getEscMenu_UI().getIsEscMenu_open())
            return;

        if (!GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getSyncVar_hasPlayerSelectedShipAfterSelectingTeam())
            return;

        if (GameMaster.GM.getGameManager().getGameSyncVars().getSyncVar_isGameEnded()) return;

        //only allow close if not forced to select new ship, because of ship storage removal
        if(GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getSyncVar_isPlayerForcedToSelectNewShipAfterShipStorageRemoval()
            && GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip() == null)
            return;

        if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().Get_syncVar_ENUM_ShipSelecter_Select_What_To_Do_When_Respawning() == pelverio.ENUM_ShipSelecter_Select_What_To_Do_When_Respawning.Open_Spacecraft_Selecter)
        {
            if(GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip() == null &&
                !GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().Get_has_Server_Confirmed_New_Ship_Selection_Waiting_To_Respawn_LocalOnly())
            {
                return;
            }
        }

            setShipSelectorMenuOpen(false, false);
    }

    /// <summary>
    /// Sends the choice to the server through the local player's network command; nothing local
    /// changes here.
    /// </summary>
    public void clientRequestToSelectNewShipToSpawnWith(ulong playerID, ulong shipID)
    {
        GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().network_commands.Cmd_PlayerSendShipSelectedToServer(
            playerID,
            shipID
            );

    }

    /// <summary>
    /// Recolours the old spawn-selection button, then takes the clicked button as the new one.
    /// Colours come from the player's synced selection value, so the yellow highlight follows that
    /// value.
    /// </summary>
    public void ServerSetPlayersNewSelectedShip()
    {
        if(player_selected_shipInShipListData != null)
        {
            setColor_ShipInShipListButton(
            player_selected_shipInShipListData);
        }
        
        player_selected_shipInShipListData = selected_previewedShip_shipInShipListData;

        setColor_ShipInShipListButton(
        player_selected_shipInShipListData);

        EnableDisableButton_SelectNewShipToSpawnWith();
    }

    public void OnPointerEnter_LeftSection(BaseEventData data)
    {
        // Moving the pointer into the left section lets go of the held weapon.
        setIsPointerHoldingWeapon(false);
    }

    private void show_confirmationWindow_unsavedWeaponCangesToActiveShip(bool isShow)
    {
        canvas_confirmationWindow_unsavedWeaponChanges.SetActive(isShow);
    }

    /// <summary>
    /// Closes the prompt and reuses the apply path. That path saves because the preview was
    /// switched to the active ship before the prompt opened.
    /// </summary>
    public void OnClick_ConfirmationWindow_saveWeaponChanges()
    {
        show_confirmationWindow_unsavedWeaponCangesToActiveShip(false);
        OnClick_ApplyChangesToInGameShipButton(null);
    }

    /// <summary>
    /// The forced close skips the unsaved check and leaves the working layout as it is.
    /// </summary>
    public void OnClick_ConfirmationWindow_dontSaveWeaponChanges()
    {
        show_confirmationWindow_unsavedWeaponCangesToActiveShip(false);
        setShipSelectorMenuOpen(false, true);
    }

    /// <summary>
    /// Refreshes the preview if it shows the destroyed ship, which also reapplies the
    /// destroyed-fixture marks.
    /// </summary>
    public void activeShipDestroyed(ulong playerID, ulong shipID)
    {
        //set weapon preview as original
        if (current_previewedShip_playerID == playerID && current_previewedShip_shipID == shipID)
        {
            setShipPreviewSprite(
                current_previewedShip_playerID,
                current_previewedShip_shipID);
        }
    }

    /// <summary>
    /// With no live ship, the working copy is handed to the original and both references are
    /// cleared. With a live ship, the original becomes the storage entry's own layout object and
    /// the working copy is built from it. In the test-ship scene that copy is loaded into the
    /// weapon manager, and in all cases it is then saved and applied at once. Both branches
    /// recolour the list and the apply button.
    /// </summary>
    public void newActiveShipSet()
    {
        if(GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip() == null)
        {
            Get_ActiveShip_original_ShipWeaponLayout().copyShipStorage_ShipWeaponLayout(
                Get_ActiveShip_local_unsaved_ShipWeaponLayout());

            Set_ActiveShip_original_ShipWeaponLayout(null);
            Set_ActiveShip_local_unsaved_ShipWeaponLayout(null);
        }
        else
        {
            Set_ActiveShip_original_ShipWeaponLayout(GameMaster.GM.getGameManager().multiplayer_shipStorageManager.
            getShipStorageByPlayerID(
                GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().getShip_shipStorage_owner_playerID()).
            getShipByShipID(
                GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().getShipID()).
            preferredWeaponLayout);

            Set_ActiveShip_local_unsaved_ShipWeaponLayout(new ShipStorage_ShipWeaponLayout(
                Get_ActiveShip_original_ShipWeaponLayout()));

            if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_testShipScene)
            {
                GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().weaponManager.
                    Set_PreferredWeaponsToWeaponSlots_When_Starting_TestShipScene2(
                        Get_ActiveShip_local_unsaved_ShipWeaponLayout());
                
            }
        
            save_and_apply_activeShip_unsaved_shipWeaponLayout();
        }

        updateColor_AllShipsInShipListButtons();
        EnableDisableButton_ApplyWeaponChangesToInGameShip();
    }

    /// <summary>
    /// Moves the list by sensitivity × 6 UI units per scroll step, turned into a fraction of the
    /// content height. Example: a sensitivity of 10, a direction of 1 and content 1200 units tall
    /// move it by 60 / 1200 = 0.05.
    /// </summary>
    public void OnScroll_when_pointer_is_over_ship_in_shipList(float scrollDirection)
    {
        float scrollSpeed = scrollRect_ShipList.scrollSensitivity * 6;

        // Get the RectTransform component of the content
        RectTransform contentRectTransform = scrollRect_ShipList.content;

        float contentheight = contentRectTransform.sizeDelta.y;

        float scroll = scrollSpeed * scrollDirection;

        scrollRect_ShipList.verticalNormalizedPosition += scroll / contentheight;
    }

    public ShipStorage_ShipWeaponLayout Get_ActiveShip_original_ShipWeaponLayout()
    {
        return activeShip_original_ShipWeaponLayout;
    }

    public void Set_ActiveShip_original_ShipWeaponLayout(ShipStorage_ShipWeaponLayout activeShip_original_ShipWeaponLayout)
    {
        this.activeShip_original_ShipWeaponLayout = activeShip_original_ShipWeaponLayout;
    }

    public ShipStorage_ShipWeaponLayout Get_ActiveShip_local_unsaved_ShipWeaponLayout()
    {
        return activeShip_local_unsaved_ShipWeaponLayout;
    }

    public void Set_ActiveShip_local_unsaved_ShipWeaponLayout(ShipStorage_ShipWeaponLayout activeShip_local_unsaved_ShipWeaponLayout)
    {
        this.activeShip_local_unsaved_ShipWeaponLayout = activeShip_local_unsaved_ShipWeaponLayout;
    }

    public ulong Get_selected_previewedShip_playerID()
    {
        return selected_previewedShip_playerID;
    }

    public ulong Get_selected_previewedShip_shipID()
    {
        return selected_previewedShip_shipID;
    }

    /// <summary>
    /// The render target holds GPU memory, so it is released and destroyed explicitly when the
    /// selector is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        if (renderTexture_preview != null)
        {
            renderTexture_preview.Release();
            Destroy(renderTexture_preview);
            renderTexture_preview = null;
        }
    }

    
}
