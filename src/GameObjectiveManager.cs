/*
 * Holds the active game mode's objective managers (capture-the-point and item pickup) and buffers
 * capture points and item pickup capture areas that register before those managers are set. Other
 * code hands over managers through the setters and adds objects to holding lists, which are
 * created in Awake, so adds must come after it. While enabled, it listens for friendly team number
 * changes and pushes them to the capture-the-point manager and the in-game compass.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameObjectiveManager : MonoBehaviour
{
    //Every game objective can get a chance to save for later as needed

    #region Objectives
    private CaptureThePointManager captureThePointManager;
    /// <summary>
    /// Capture points that registered before the capture-the-point manager was set, kept here for
    /// it to take over later.
    /// </summary>
    private List<CaptureThePoint_Point> list_CaptureThePoint_Points_temporary_until_captureThePointManager_has_set_up;

    private ItemPickupManager itemPickupManager;
    /// <summary>
    /// Item pickup capture areas registered early; this is the list returned by the
    /// ItemPickupCaptureAreas getter.
    /// </summary>
    private List<ItemPickupCaptureArea> list_itemPickupCaptureArea_temporary_until_captureThePointManager_has_set_up;
    #endregion

    private void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable keeps a disabled or destroyed manager
        // from being called on team changes.
        GameManager.OnFriendlyTeamNumberChanged += setFriendlyEnemyColors;
    }

    private void OnDisable()
    {
        GameManager.OnFriendlyTeamNumberChanged -= setFriendlyEnemyColors;
    }

    private void Awake()
    {
        list_CaptureThePoint_Points_temporary_until_captureThePointManager_has_set_up = new List<CaptureThePoint_Point>();
        list_itemPickupCaptureArea_temporary_until_captureThePointManager_has_set_up = new List<ItemPickupCaptureArea>();
    }


    /// <summary>
    /// CaptureThePointManager
    /// </summary>
    public CaptureThePointManager getCaptureThePointManager()
    {
        return captureThePointManager;
    }

    public void setCaptureThePointManager(CaptureThePointManager captureThePointManager)
    {
        this.captureThePointManager = captureThePointManager;
    }

    public void setItemPickupManager(ItemPickupManager itemPickupManager)
    {
        this.itemPickupManager = itemPickupManager;
    }

    public bool hasGameModeManagerSetUp()
    {
        // True only when the synced mode is capture-the-point and its manager has been set; any
        // other mode gives false, even with an item pickup manager set.
        if (GameMaster.GM.getGameManager().getGameSyncVars().get_GAME_MODE_TYPE_ID() == (int)Enum_GameMode.CAPTURE_THE_POINT
            && captureThePointManager != null)
        {
            return true;
        }

        return false;
    }

    public void setFriendlyEnemyColors()
    {
        if (GameMaster.GM.getGameManager().getGameSyncVars().get_GAME_MODE_TYPE_ID() == (int)Enum_GameMode.CAPTURE_THE_POINT)
        {
            // No null check here, so in capture-the-point mode the manager must already be set
            // before a team change fires.
            captureThePointManager.updateFriendlyEnemyTeams();
        }

        //Update compass
        if (GameMaster.GM.getGameManager().inGameUIManager != null
            && GameMaster.GM.getGameManager().inGameUIManager.getCompass() != null)
        {
            // Runs in every game mode; skipped while the UI manager or its compass is still
            // missing.
            GameMaster.GM.getGameManager().inGameUIManager.getCompass().updateFriendlyEnemyTeamColors();
        }
    }

    /// <summary>
    /// Item pickup + item pickup areas
    /// </summary>

    public ItemPickupManager getItemPickupManager()
    {
        return itemPickupManager;
    }

    public List<CaptureThePoint_Point> getList_CaptureThePoint_Points_temporary_until_captureThePointManager_has_set_up()
    {
        // Hands out the live list, so callers see and change the buffered points directly.
        return list_CaptureThePoint_Points_temporary_until_captureThePointManager_has_set_up;
    }

    /// <summary>
    /// Keep track of these globally. Will need to add them to actual lists to track stuff once captureThePointManager has set up its lists
    /// </summary>
    /// <param name="captureThePoint_Point"></param>
    public void addCaptureThePoint_Point_to_temporary_list(CaptureThePoint_Point captureThePoint_Point)
    {
        // No duplicate check; adding the same point twice stores it twice.
        list_CaptureThePoint_Points_temporary_until_captureThePointManager_has_set_up.Add(captureThePoint_Point);
    }

    public List<ItemPickupCaptureArea> getList_ItemPickupCaptureAreas_temporary_until_ItemPickupCaptureAreaManager_has_set_up()
    {
        return list_itemPickupCaptureArea_temporary_until_captureThePointManager_has_set_up;
    }

    public void addItemPickupCaptureArea_to_temporary_list(ItemPickupCaptureArea itemPickupCaptureArea)
    {
        list_itemPickupCaptureArea_temporary_until_captureThePointManager_has_set_up.Add(itemPickupCaptureArea);
    }
}
