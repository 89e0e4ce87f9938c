/*
 * Keeps one nameplate per ship engine fixture and decides whether each one is visible every time
 * Cinemachine reports a camera update. Nameplates come from ships already present at Start and
 * from later addShipPlayerNameTag calls, and removeShipPlayerNameTag destroys them; every loop
 * here walks the shared list_ShipNameplates. An integer mode chooses cursor proximity, always show
 * or never show. The mode is restored from PlayerPrefs in Awake and saved again on each change.
 * Team changes recolour every nameplate, and name refreshes can be deferred to the next physics
 * step through a coroutine that only one caller can start at a time.
 */
using System.Collections;
using System.Collections.Generic;
using Cinemachine;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;



public class ShipNameplateManager : MonoBehaviour {


	[SerializeField] private CanvasGroup canvasGroup;

    [SerializeField] private TMP_Text tmp_nameplatesMode;
	public ShipNameplate prefab_ShipNameplate;

	/// <summary>
	/// Nameplates owned by this manager. addShipPlayerNameTag is the only method that adds to it
	/// and it rejects a fixture that is already listed, so each engine fixture has at most one
	/// entry.
	/// </summary>
	private List<ShipNameplate> list_ShipNameplates;

    /// <summary>
    /// Compared against Vector2.Distance in the same screen units as
    /// GameMaster.GM.cursorScreenPosition. Example: with the engine at (500,300), a cursor at
    /// (600,300) gives 100, which is within 125, so the nameplate shows; a cursor at (700,300)
    /// gives 200, so it hides.
    /// </summary>
    private float max_distance_between_cursor_and_engine_before_showing_nameplate = 125f;

    /// <summary>
    /// Valid modes are 1 to 3. Any other value is stored as given, but every branch compares
    /// against these three, so visibility stays as it was and toggling cannot move away from that
    /// value.
    /// </summary>
    public static int static_NameplateMode_ShowWhenCursorIsNearShip = 1;
    public static int static_NameplateMode_AlwaysShow = 2;
    public static int static_NameplateMode_NeverShow = 3;

    private int selected_NameplateMode;

    private IEnumerator coroutine_show_nameplate_mode;



    private void OnEnable () {
        // Removing before adding means the handler is registered only once, even if OnEnable runs
        // repeatedly.
        CinemachineCore.CameraUpdatedEvent.RemoveListener(OnCameraPositionUpdate);
        CinemachineCore.CameraUpdatedEvent.AddListener(OnCameraPositionUpdate);

        GameManager.OnFriendlyTeamNumberChanged += updateFriendlyEnemyColors;
    }

    private void OnDisable () {
        CinemachineCore.CameraUpdatedEvent.RemoveListener(OnCameraPositionUpdate);

        GameManager.OnFriendlyTeamNumberChanged -= updateFriendlyEnemyColors;
    }

    /// <summary>
    /// Raised after Cinemachine updates the camera, so the nameplates are re-evaluated against the
    /// camera's new pose.
    /// </summary>
    private void OnCameraPositionUpdate(CinemachineBrain cinemachineBrain) {
        update_all_ship_nameplates();
    }



	private void Awake () {
        list_ShipNameplates = new List<ShipNameplate>();

        tmp_nameplatesMode.enabled = false;
        // Defaults to cursor-proximity mode when no preference is saved, and false suppresses the
        // on-screen message. The list is still empty at this point, so only the mode is set, and
        // setNameplateMode writes it back to PlayerPrefs.
        setNameplateMode(PlayerPrefs.GetInt(FinalSettings.PlayerPrefKey_Nameplate_Mode, static_NameplateMode_ShowWhenCursorIsNearShip), false);
    }
    
	private void Start () {
        addAllExistingShipEngines();
    }

	
    public void addAllExistingShipEngines () {
        // The ship list is fetched again on every access. Null slots and ships without an engine
        // fixture are skipped.
        for (int i = 0; i < GameMaster.GM.getGameManager().shipAndSpawnManager.getList_Ships_canBeNull().Count; i++) {
            if (GameMaster.GM.getGameManager().shipAndSpawnManager.getList_Ships_canBeNull()[i] != null) {

                if (GameMaster.GM.getGameManager().shipAndSpawnManager.getList_Ships_canBeNull()[i].engineFixture != null) {

                    addShipPlayerNameTag(GameMaster.GM.getGameManager().shipAndSpawnManager.getList_Ships_canBeNull()[i].engineFixture);

                }

            }
        }
    }

    /// <summary>
    /// Each nameplate updates itself first, and only then is proximity visibility checked. The
    /// other two modes already applied their visibility when they were set.
    /// </summary>
    private void update_all_ship_nameplates () {
        for (int i = 0; i < list_ShipNameplates.Count; i++) {
            list_ShipNameplates[i].update();
        }


        if (selected_NameplateMode == static_NameplateMode_ShowWhenCursorIsNearShip) {
            checkIfAllPlayerNameTagsShouldShow();
        }
    }






    public void addShipPlayerNameTag (ShipFixture_Engine shipEngineFixture) {
        if (isShipFixture_Engine_already_added_to_list( shipEngineFixture)) {
            Debug.Log("[ShipPlayerNameTagsManager] addShipPlayerNameTag SHIPFIXTURE_ENGINE ALREADY ADDED TO LIST!");
            return;
        }
        // The nameplate is parented under this manager. init runs before the visibility check,
        // which reads the nameplate's engine screen position.
        ShipNameplate temp_prefab_shipPlayerNameTag = Instantiate(prefab_ShipNameplate, transform);
        temp_prefab_shipPlayerNameTag.init(shipEngineFixture);
        list_ShipNameplates.Add(temp_prefab_shipPlayerNameTag);
        // Applies the current mode at once instead of waiting for the next camera update.
        checkIfPlayerNameTagShouldShow(temp_prefab_shipPlayerNameTag, GameMaster.GM.cursorScreenPosition);
	
        Debug.Log("[ShipPlayerNameTagsManager] addShipPlayerNameTag list_ShipPlayerNameTags.Count: " + list_ShipNameplates.Count);
    }

    /// <summary>
    /// Set while a deferred refresh is pending, so repeated requests collapse into one run; the
    /// coroutine clears it only after the refresh finishes.
    /// </summary>
    bool is_Coroutine_Update_All_Player_Nameplate_Names_next_Fixed_Update_Running = false;

    public void Start_Coroutine_Update_All_Player_Nameplate_Names_next_Fixed_Update () {
        if (is_Coroutine_Update_All_Player_Nameplate_Names_next_Fixed_Update_Running) return;

        is_Coroutine_Update_All_Player_Nameplate_Names_next_Fixed_Update_Running = true;
        StartCoroutine(Coroutine_Update_All_Player_Nameplate_Names_next_Fixed_Update());
    }

    private IEnumerator Coroutine_Update_All_Player_Nameplate_Names_next_Fixed_Update () {
        // Names are read after the next physics step instead of at the moment of the request.
        yield return new WaitForFixedUpdate();

        Update_All_Player_Nameplate_Names();

        is_Coroutine_Update_All_Player_Nameplate_Names_next_Fixed_Update_Running = false;
    }

    public void Update_All_Player_Nameplate_Names () {
        for (int i = 0; i < list_ShipNameplates.Count; i++) {
            // Also skips entries whose Unity object has been destroyed, because those compare
            // equal to null.
            if (list_ShipNameplates[i] == null) {
                continue;
            }

            if (list_ShipNameplates[i].getShipFixture_Engine() != null) {
                list_ShipNameplates[i].setPlayerName_from_ShipFixture_Engine(list_ShipNameplates[i].getShipFixture_Engine());
            }
        }
    }

    public bool isShipFixture_Engine_already_added_to_list (ShipFixture_Engine shipEngineFixture) {
        for (int i = 0; i < list_ShipNameplates.Count; i++) {
            // Matches by reference to the engine fixture.
            if (list_ShipNameplates[i].getShipFixture_Engine() == shipEngineFixture) {
                return true;
            }
        }

        return false;
    }



    public void removeShipPlayerNameTag (ShipFixture_Engine shipEngineFixture) {
        for (int i = 0; i < list_ShipNameplates.Count; i++) {
            if (list_ShipNameplates[i].getShipFixture_Engine() == shipEngineFixture) {
                // Destroys the object and drops its list entry together, so later loops never
                // reach a destroyed nameplate. The loop stops at the first match because there is
                // at most one entry per fixture; with no match it only logs.
                Destroy(list_ShipNameplates[i].gameObject);
                list_ShipNameplates.RemoveAt(i);
                break;
            }
        }


        Debug.Log("[ShipPlayerNameTagsManager] removeShipPlayerNameTag list_ShipPlayerNameTags.Count: " + list_ShipNameplates.Count);
    }

    
    public void checkIfAllPlayerNameTagsShouldShow () {
        // Reads the cursor once so every nameplate in the pass is compared against the same point.
        Vector2 temp_cursorScreenPosition = GameMaster.GM.cursorScreenPosition;
        for (int i = 0; i < list_ShipNameplates.Count; i++) {
            checkIfPlayerNameTagShouldShow(list_ShipNameplates[i], temp_cursorScreenPosition);
        }
    }

    public void checkIfPlayerNameTagShouldShow (ShipNameplate shipPlayerNameTag, Vector2 cursorScreenPosition) {
        if (selected_NameplateMode == static_NameplateMode_ShowWhenCursorIsNearShip) {
            float temp_distance_between_cursor_and_engine = Vector2.Distance(shipPlayerNameTag.getEngine_screenPos(), cursorScreenPosition);

            if (temp_distance_between_cursor_and_engine <= max_distance_between_cursor_and_engine_before_showing_nameplate) {
                shipPlayerNameTag.showNameTag(false);
            } else {
                shipPlayerNameTag.hideNameTag(false);
            }
        }
        else if (selected_NameplateMode == static_NameplateMode_AlwaysShow) {
            shipPlayerNameTag.showNameTag(false);
        }
        else if (selected_NameplateMode == static_NameplateMode_NeverShow) {
            shipPlayerNameTag.hideNameTag(false);
        }
    }



    public void updateFriendlyEnemyColors () {
        for (int i = 0; i < list_ShipNameplates.Count; i++) {
            list_ShipNameplates[i].updateFriendlyEnemyColor();
        }
    }


    public void showAllNameTags () {
        for (int i = 0; i < list_ShipNameplates.Count; i++) {
            list_ShipNameplates[i].showNameTag(false);
        }
    }

    public void hideAllNameTags () {
        for (int i = 0; i < list_ShipNameplates.Count; i++) {
            list_ShipNameplates[i].hideNameTag(false);
        }
    }







    public int getSelected_NameTagViewMode () {
        return selected_NameplateMode;
    }

    public void toggleNameplatesMode () {
        // Cycles 1 to 2 to 3 to 1. Any other value leaves the mode unchanged, but the message is
        // still logged.
        if (selected_NameplateMode == static_NameplateMode_ShowWhenCursorIsNearShip) {
            setNameplateMode(static_NameplateMode_AlwaysShow, true);
        } else if (selected_NameplateMode == static_NameplateMode_AlwaysShow) {
            setNameplateMode(static_NameplateMode_NeverShow, true);
        } else if (selected_NameplateMode == static_NameplateMode_NeverShow) {
            setNameplateMode(static_NameplateMode_ShowWhenCursorIsNearShip, true);
        }

        Debug.Log("[ShipPlayerNameTagsManager] toggleNameplatesMode() - selected_NameTagViewMode: " + selected_NameplateMode);
    }

    
    /// <summary>
    /// Applies the mode to every existing nameplate, optionally announces it on screen, then saves
    /// it to PlayerPrefs.
    /// </summary>
    public void setNameplateMode (int nameTagViewMode, bool isShowMessageOnScreen) {
        selected_NameplateMode = nameTagViewMode;

        if (selected_NameplateMode == static_NameplateMode_ShowWhenCursorIsNearShip) {
            checkIfAllPlayerNameTagsShouldShow();
        }
        else if (selected_NameplateMode == static_NameplateMode_AlwaysShow) {
            showAllNameTags();
        }
        else if (selected_NameplateMode == static_NameplateMode_NeverShow) {
            hideAllNameTags();
        }

        if (isShowMessageOnScreen) {
            // The message is skipped when no system screen message is available.
            if (GameMaster.GM.getGameManager().inGameUIManager.getSystemScreenMessage() != null) {
        	    GameMaster.GM.getGameManager().inGameUIManager.getSystemScreenMessage().setShowText_nameplateMode(true, selected_NameplateMode);
            }
        }

        PlayerPrefs.SetInt(FinalSettings.PlayerPrefKey_Nameplate_Mode, selected_NameplateMode);
    }
    
    
    









    public void setShowCanvas (bool isShowCanvas) {
        if (isShowCanvas) {
            canvasGroup.alpha = 1f;
        }
        else {
            // In dev testing, hiding is ignored and the canvas keeps its current alpha.
            if (GameMaster.isDevTesting) { return; }

            canvasGroup.alpha = 0f;
        }
    }





}
