/*
 * Shows the ships selected for combat as a scrollable list of row objects in the ship storage UI.
 * On Start it builds one row per ID in
 * ShipsSelectedForCombatManager.STATIC_LIST_SHIP_IDS_SELECTED_FOR_COMBAT, resolving each ID to a
 * file path through the file manager's map, which must therefore already be loaded. Other code
 * adds, removes, highlights and repoints rows through the public methods. The counter text always
 * reflects the static ID list rather than the number of rows.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public class ShipStorageManager_ShipsSelectedForCombat : MonoBehaviour
{
    #region sssssss - VARIABLES
    [SerializeField] private ShipSelecter_ShipObject prefab_ShipSelecter_ShipObject;
    [SerializeField] private ShipStorageManager shipStorageManager;
    [SerializeField] private TMP_Text tmp_number_of_spacecrafts_selected;

    [SerializeField] private Transform transform_ScrollView_content;
    [SerializeField] private ScrollRect scrollRect_Folders_and_Ships;
    [SerializeField] private Scrollbar scrollbar_vertical;

    /// <summary>
    /// Rows currently shown, in the order added; created in Awake so it exists before Start and
    /// before outside calls.
    /// </summary>
    private List<ShipSelecter_ShipObject> list_ShipSelecter_ShipObjects;

    #endregion
    #region sssssss - UNITY functions
    void Awake()
    {
        list_ShipSelecter_ShipObjects = new List<ShipSelecter_ShipObject>();
    }

    void Start()
    {
        addAllSelectedShipsFromSavedList();
    }
    #endregion

    #region sssssss - void addAllSelectedShipsFromSavedList()
    /// <summary>
    /// IDs missing from the map are logged and skipped, so the UI can show fewer rows than the
    /// static list holds.
    /// </summary>
    void addAllSelectedShipsFromSavedList()
    {
        for (int i = 0; i < ShipsSelectedForCombatManager.STATIC_LIST_SHIP_IDS_SELECTED_FOR_COMBAT.Count; i++)
        {
            string shipFile_full_path;
            if (ShipStorageManager_ShipFileManager.DICTIONARY_ALL_SHIP_IDs_FULL_FILE_PATH.TryGetValue(ShipsSelectedForCombatManager.STATIC_LIST_SHIP_IDS_SELECTED_FOR_COMBAT[i],
                out shipFile_full_path))
            {
                SavedShip_v1 savedShip_v1 = ShipStorageManager_ShipFileManager.Get_SavedShip_v1_from_full_file_path(shipFile_full_path);
                addShipSelectedForCombat(savedShip_v1, shipFile_full_path);

            }
            else
            {
                Debug.LogError("[ShipStorageManager_ShipsSelectedForCombat] addAllSelectedShipsFromSavedList - ship id not found in dictionary: " + ShipsSelectedForCombatManager.STATIC_LIST_SHIP_IDS_SELECTED_FOR_COMBAT[i]);
            }
        }
    }
    #endregion


    #region sssssss - void addShipSelectedForCombat(SavedShip_v1 savedShip_v1, string shipFile_fullPath) - void removeShipSelectedForCombat(ulong shipID)
    public void addShipSelectedForCombat(SavedShip_v1 savedShip_v1, string shipFile_fullPath)
    {
        // Each new row is created under the scroll content and loads its ship from the file path;
        // savedShip_v1 is used only for the log message.
        ShipSelecter_ShipObject tempObj = Instantiate(prefab_ShipSelecter_ShipObject, transform_ScrollView_content);
        tempObj.setButtonInSelectedForCombatSection(true);
        tempObj.setShip(shipFile_fullPath);
        list_ShipSelecter_ShipObjects.Add(tempObj);


        // if this is the previously chosen ship - set the button color to "selected"
        if (tempObj.getShipPath() == shipStorageManager.getString_selected_ShipObject_path())
        {
            tempObj.transform.GetComponent<UI_Button_ChangeColorOnPointerEnter>().setIsSelected(true);
        }


        updateText_number_of_spacecrafts_selected();
        StartCoroutine(Coroutine_set_ScrollBar_to_bottom_next_update());
        Debug.Log("[ShipStorageManager_ShipsSelectedForCombat] addShipSelectedForCombat() shipID: " + savedShip_v1.shipID.ToString());

    }

    IEnumerator Coroutine_set_ScrollBar_to_bottom_next_update()
    {
        yield return null; //he add 2 since apparently sometimes the padding and scrollbar is wrong on a canvasgroup - setting it to bottom too quickly when it has changed doesn't work.
        yield return null;
        set_ScrollBar_to_bottom();
    }

    void set_ScrollBar_to_bottom()
    {
        scrollbar_vertical.value = 0;
    }

    public void removeShipSelectedForCombat(ulong shipID)
    {
        // Walks backwards so removing an element does not shift rows still to be checked; every
        // row with this ID is removed, not just the first.
        for (int i = list_ShipSelecter_ShipObjects.Count - 1; i >= 0; i--)
        {
            if (list_ShipSelecter_ShipObjects[i].getSavedShip_v1().shipID == shipID)
            { // if a match has been found
                Debug.Log("[ShipStorageManager_ShipsSelectedForCombat] removeShipSelectedForCombat() shipID: " + shipID.ToString());
                Destroy(list_ShipSelecter_ShipObjects[i].gameObject);
                list_ShipSelecter_ShipObjects.Remove(list_ShipSelecter_ShipObjects[i]);
            }
        }

        // The count comes from the static list, so it shows the new number only if that list has
        // already been changed.
        updateText_number_of_spacecrafts_selected();
    }
    #endregion

    #region sssssss - void set_selected_ShipSelecter_ShipObject(SavedShip_v1 savedShip_v1)
    /// <summary>
    /// Highlights every row with the given ship's ID and clears the highlight on all others.
    /// </summary>
    public void set_selected_ShipSelecter_ShipObject(SavedShip_v1 savedShip_v1)
    {
        for (int i = 0; i < list_ShipSelecter_ShipObjects.Count; i++)
        {
            if (list_ShipSelecter_ShipObjects[i].getSavedShip_v1().shipID == savedShip_v1.shipID)
            {
                list_ShipSelecter_ShipObjects[i].transform.GetComponent<UI_Button_ChangeColorOnPointerEnter>().setIsSelected(true);
            }
            else
            {
                list_ShipSelecter_ShipObjects[i].transform.GetComponent<UI_Button_ChangeColorOnPointerEnter>().setIsSelected(false);
            }
        }
    }
    #endregion


    #region sssssss - void Save_changes_to_SHIP_SELECTED_FOR_COMBAT(ulong old_shipID, SavedShip_v1 new_savedShip_v1, string ship_file_full_path)
    /// <summary>
    /// Rows still showing the old ID reload from the given file path.
    /// </summary>
    public void Save_changes_to_SHIP_SELECTED_FOR_COMBAT(ulong old_shipID, SavedShip_v1 new_savedShip_v1, string ship_file_full_path)
    {
        for (int i = 0; i < list_ShipSelecter_ShipObjects.Count; i++)
        {
            if (list_ShipSelecter_ShipObjects[i].getSavedShip_v1().shipID == old_shipID)
            {
                list_ShipSelecter_ShipObjects[i].setShip(ship_file_full_path);
            }
        }
    }
    #endregion


    #region sssssss - void updateText_number_of_spacecrafts_selected()
    public void updateText_number_of_spacecrafts_selected()
    {
        tmp_number_of_spacecrafts_selected.text = "(" + ShipsSelectedForCombatManager.STATIC_LIST_SHIP_IDS_SELECTED_FOR_COMBAT.Count.ToString() + "/" + FinalSettings.Max_Number_of_Ships_selected_for_combat + ")";
    }
    #endregion

    #region sssssss - void OnScroll_when_pointer_is_over_map_or_folder_object(float scrollDirection)
    /// <summary>
    /// Converts a wheel step into a normalized scroll offset. Sensitivity 10, direction 1, content
    /// height 1000 and viewport height 400 give 10 / 600 ≈ 0.017 added to
    /// verticalNormalizedPosition.
    /// </summary>
    public void OnScroll_when_pointer_is_over_map_or_folder_object(float scrollDirection)
    {
        float scrollSpeed = scrollRect_Folders_and_Ships.scrollSensitivity;
        float contentHeight = scrollRect_Folders_and_Ships.content.sizeDelta.y - scrollRect_Folders_and_Ships.viewport.rect.height;

        float deltaPosition = scrollSpeed * scrollDirection;
        scrollRect_Folders_and_Ships.verticalNormalizedPosition += deltaPosition / contentHeight;
    }
    #endregion

    #region sssssss - get
    /// <summary>
    /// Returns the live list, so changes made by callers affect this component's rows.
    /// </summary>
    public List<ShipSelecter_ShipObject> get_list_ShipSelecter_ShipObjects()
    {
        return list_ShipSelecter_ShipObjects;
    }
    #endregion
}
