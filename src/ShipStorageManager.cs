/*
 * Runs a file-browser window for saved ships. It lists the subfolders and ship files of one folder
 * under the Ships root as prefab entries in a scroll view, and it previews and selects a ship. It
 * hands the selected ship to the ship builder manager, reached through GameMaster.GM, for editing
 * or testing. A click on an entry goes through set_selected_ShipSelecter_ShipObject. That method
 * looks the ship up by path through ShipStorageManager_ShipFileManager, highlights entries by
 * shipID, updates the preview, stores the path in PlayerPrefs and forwards the ship to the
 * combat-selection component. The static folder paths stay null until Create_Ship_Folders runs,
 * which DO_ON_GAME_START calls. The class also drives the two-step delete buttons and the dialogs
 * for entering a ship name or resolving a name clash.
 */
using Mirror;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ShipStorageManager : MonoBehaviour
{
    /// <summary>
    /// Read by STATIC_DOES_MAP_FOLDERS_CONTAIN_ANY_SHIPS. This class never assigns it, so it stays
    /// at zero until some other code sets it.
    /// </summary>
    public static int STATIC_TOTAL_NUMBER_OF_SHIPS;


    #region Prefab objects and paths

    [Header("Prefabs")]  

    [SerializeField] private ShipSelecter_FolderObject prefab_ShipSelecter_FolderObject;
    /// <summary>
    /// Instantiated once per ship file when a folder is listed. Each instance is parented to
    /// transform_ScrollView_content and tracked in list_ShipSelecter_ShipObjects.
    /// </summary>
    [SerializeField] private ShipSelecter_ShipObject prefab_ShipSelecter_ShipObject;

    /// <summary>
    /// Absolute folder paths, null until Create_Ship_Folders joins the working directory with the
    /// relative suffixes below.
    /// </summary>
    public static string filePath_shipsFolder;
    public static string filePath_shipFolder_downloads_folder;
    public static string filePath_shipFolder_savedShipBuilderShips_folder;

    /// <summary>
    /// Each suffix starts with a separator so it can be appended directly to Path.GetFullPath(".").
    /// For example, a working directory of /game gives /game/Ships, /game/Ships/Downloads and
    /// /game/Ships/Custom ships.
    /// </summary>
    public static string folderPath_shipsFolder = Path.DirectorySeparatorChar + "Ships";
    public static string folderPath_shipsFolder_downloadsFolder = Path.DirectorySeparatorChar + "Ships" + Path.DirectorySeparatorChar + "Downloads";
    public static string folderPath_shipsFolder_savedShipBuilderShips = Path.DirectorySeparatorChar + "Ships" + Path.DirectorySeparatorChar + "Custom ships";

    /// <summary>
    /// The folder whose contents are currently listed. setSelectedFolderPath returns early when
    /// asked for this same path.
    /// </summary>
    private string selectedFolderPath;
    /// <summary>
    /// Full paths of the subfolders in the listed folder, cleared and refilled on every reload.
    /// </summary>
    private List<string> list_selectedPath_folders;

    /// <summary>
    /// Set only when a non-null ship is selected and kept when the selection is cleared.
    /// deleteSelectedShip depends on this: it still reads the deleted file's folder and name after
    /// clearing the selection.
    /// </summary>
    private string selected_ship_full_file_path;

    #endregion


    #region Window objects

    [Header("Window objects")]

    [SerializeField] private GameObject obj_ShipSelecter;
    [SerializeField] private GameObject obj_EnterShipNameWindow;
    [SerializeField] private GameObject obj_EnterShipNameWindow_ShipAlreadyExist;

    #endregion


    #region Ship selection

    [Header("Ship selection")]

    [SerializeField] private ShipSelecter_FolderObject parent_folderObject;
    /// <summary>
    /// The button on the "up one level" entry. It is disabled while the Ships root is listed, so
    /// browsing never goes above the root.
    /// </summary>
    [SerializeField] private UI_Button_ChangeColorOnPointerEnter parent_folderObject_UI_Button_ChangeColorOnPointerEnter;
    [SerializeField] private TMP_Text tmp_selectedFolderName;

    [SerializeField] private Transform transform_ScrollView_content;
    /// <summary>
    /// Used by OnScroll_when_pointer_is_over_map_or_folder_object to turn wheel input into a
    /// normalized scroll offset.
    /// </summary>
    [SerializeField] private ScrollRect scrollRect_Folders_and_Ships;

    /// <summary>
    /// One entry per ship file in the listed folder, in scroll-view order. It is cleared together
    /// with the destroyed children on every reload.
    /// </summary>
    private List<ShipSelecter_ShipObject> list_ShipSelecter_ShipObjects;

    /// <summary>
    /// True only when the static ship count is above zero.
    /// </summary>
    public static bool STATIC_DOES_MAP_FOLDERS_CONTAIN_ANY_SHIPS()
    {
        if (STATIC_TOTAL_NUMBER_OF_SHIPS > 0) return true;
        return false;
    }

    /// <summary>
    /// Path of the ship shown in the preview, or null once the preview is cleared.
    /// </summary>
    private string string_previewed_ShipObject_path;

    #endregion


    #region Selected ship info

    [Header("Selected ship info")]

    [SerializeField] private TMP_Text tmp_previewed_ShipObject_ShipName;
    [SerializeField] private TMP_Text tmp_previewed_ShipObject_FullFileName;
    [SerializeField] private TMP_Text tmp_previewed_ShipObject_LastEditedDate;
    [SerializeField] private TMP_Text tmp_previewed_ShipObject_LastEditedDate_Date;
    [SerializeField] private I2.Loc.LocalizationParamsManager localizationParamsManager_lastDateEdited;

    #endregion


    #region Ship preview

    [Header("Ship preview")]

    [SerializeField] private ShipStorage_ShipPreview shipPreview;

    /// <summary>
    /// The ship currently shown in the preview. Set_Previewed_Ship replaces it every time it runs.
    /// </summary>
    private SavedShip_v1 previewed_SavedShip_v1;
    /// <summary>
    /// Assigned only by a non-null selection, so selecting null leaves the previous ship here.
    /// Edit, Test and Delete act on this ship.
    /// </summary>
    private SavedShip_v1 selected_SavedShip_v1;

    private SavedShip_v1_packet savedShip_v1_packet;

    [SerializeField] private Transform transform_ShipSelecterShipPreview;

    #endregion


    #region Canvas stuff

    [Header("Canvas stuff")]

    [SerializeField] private Canvas canvas;
    [SerializeField] private CanvasGroup canvasGroup;

    #endregion


    #region Buttons

    [Header("Buttons")]
    [SerializeField] private UI_Button_ChangeColorOnPointerEnter UI_Button_ChangeColorOnPointerEnter_CloseShipSelecter;
    [SerializeField] private UI_Button_ChangeColorOnPointerEnter UI_Button_ChangeColorOnPointerEnter_SelectShip;
    [SerializeField] private GameObject mapMaker_buttons_MainMenuOnly;
    [SerializeField] private UI_Button_ChangeColorOnPointerEnter UI_Button_ChangeColorOnPointerEnter_CreateNewSpacecraft;
    [SerializeField] private UI_Button_ChangeColorOnPointerEnter UI_Button_ChangeColorOnPointerEnter_EditShip;
    [SerializeField] private UI_Button_ChangeColorOnPointerEnter UI_Button_ChangeColorOnPointerEnter_TestSpacecraft;
    [SerializeField] private UI_Button_ChangeColorOnPointerEnter UI_Button_ChangeColorOnPointerEnter_DeleteShip;
    [SerializeField] private UI_Button_ChangeColorOnPointerEnter UI_Button_ChangeColorOnPointerEnter_ConfirmDeleteShip;
    [SerializeField] private GameObject obj_Button_TestSpacecraft;
    [SerializeField] private GameObject obj_Button_DeleteShip;
    [SerializeField] private GameObject obj_Button_ConfirmDeleteShip;
    [SerializeField] private GameObject obj_Button_CancelDeleteShip;

    #endregion


    /// <summary>
    /// Mirrors the active state of obj_ShipSelecter as last set by setOpenShipSelecter.
    /// </summary>
    private bool isShipSelecterOpen;
    /// <summary>
    /// Path read from PlayerPrefs at start. While listing, the entry whose path equals this one is
    /// selected automatically, once per instance.
    /// </summary>
    private string lastSelectedShipPath;


    #region Enter ship name stuff

    [Header("Enter ship name stuff")]
    [SerializeField] private TMP_InputField tmp_inputField_EnterShipNameWindow;
    [SerializeField] private TMP_Text tmp_MapAlreadyExist_mapName;
    [SerializeField] private TMP_Text tmp_MapAlreadyExist_renamedMapWithNumbersBehind;

    /// <summary>
    /// Name-clash state, filled when the clash window opens and read later by its buttons: the
    /// clashing file path, its name without extension, and the numbered candidate name.
    /// </summary>
    private string shipName_entered_that_already_exist_FullFilePath;
    private string shipName_entered_that_already_exist;
    private string shipName_entered_that_already_exist_renamed_with_number_at_end;
    /// <summary>
    /// Taken from the clashing path's extension. It is passed back on close, where it is ignored
    /// because the window is only being hidden.
    /// </summary>
    private string shipFileExtension;

    #endregion





    /// <summary>
    /// Creates the folders and sets the static paths before the ship ID dictionary is loaded.
    /// </summary>
    public static void DO_ON_GAME_START()
    {
        Create_Ship_Folders();
        ShipStorageManager_ShipFileManager.Load_All_ShipIDs_and_file_paths_to_dictionary();
    }

    #region Optimization functions

    /// <summary>
    /// Builds the three absolute paths from the current working directory and creates each folder
    /// if it is missing, handling the parent Ships folder first.
    /// </summary>
    public static void Create_Ship_Folders()
    {
        filePath_shipsFolder = Path.GetFullPath(".") + folderPath_shipsFolder;
        filePath_shipFolder_downloads_folder = Path.GetFullPath(".") + folderPath_shipsFolder_downloadsFolder;
        filePath_shipFolder_savedShipBuilderShips_folder = Path.GetFullPath(".") + folderPath_shipsFolder_savedShipBuilderShips;

        StaticMethods.Check_If_Folder_Exist_Create_If_Not(filePath_shipsFolder);
        StaticMethods.Check_If_Folder_Exist_Create_If_Not(filePath_shipFolder_downloads_folder);
        StaticMethods.Check_If_Folder_Exist_Create_If_Not(filePath_shipFolder_savedShipBuilderShips_folder);
    }

    #endregion

    /// <summary>
    /// Creates both lists here, so any listing must happen after Awake. Passing false to both
    /// dialog setters only hides them; their other arguments are ignored.
    /// </summary>
    private void Awake()
    {
        canvas.sortingOrder = FinalSettings.Canvas_Sorting_Order_MapSelecter;

        list_selectedPath_folders = new List<string>();
        list_ShipSelecter_ShipObjects = new List<ShipSelecter_ShipObject>();

        Debug.Log("filePath_shipsFolder: " + filePath_shipsFolder);
        Debug.Log("filePath_shipFolder_downloads_folder: " + filePath_shipFolder_downloads_folder);
        Debug.Log("filePath_shipFolder_savedShipBuilderShips_folder: " + folderPath_shipsFolder_savedShipBuilderShips);

        setOpen_EnterShipName_window(false);
        setOpen_EnterShipName_ShipNameAlreadyExist_window(false, null, null);
    }

    /// <summary>
    /// Registers with GameMaster and starts with empty ship info and the four ship actions disabled
    /// until a ship is selected. In the ship builder scene, StartCoroutine runs the coroutine only
    /// up to its first yield, so the selector opens first. That early load is skipped because
    /// selectedFolderPath is still null. The folder itself is chosen on the next frame.
    /// </summary>
    private void Start()
    {
        GameMaster.GM.setShipStorageManager(this);

        setText_ShipInfo("", "", 0);

        UI_Button_ChangeColorOnPointerEnter_SelectShip.setDisableButton(true);
        UI_Button_ChangeColorOnPointerEnter_EditShip.setDisableButton(true);
        UI_Button_ChangeColorOnPointerEnter_TestSpacecraft.setDisableButton(true);
        UI_Button_ChangeColorOnPointerEnter_DeleteShip.setDisableButton(true);

        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_shipBuilder)
        {
            StartCoroutine(Coroutine_Start_ShipBuilder());
            setOpenShipSelecter(true);
        }
    }

    /// <summary>
    /// Waits one frame, then restores the last selected ship's folder or falls back to the Ships
    /// root.
    /// </summary>
    IEnumerator Coroutine_Start_ShipBuilder()
    {
        yield return null;

        if (!trySelect_last_selected_ship_and_folder())
        {
            setSelectedFolderPath(filePath_shipsFolder);
        }
        else
        {
            // Listing the restored folder auto-selects the last ship, which enables the Edit
            // button. OnClick_EditShip therefore passes its disabled check and goes straight back
            // into editing. The flag is cleared so that only this return triggers it.
            if (ShipBuilderManager.STATIC_IS_RETURNING_FROM_TEST_SHIP_SCENE)
            {
                OnClick_EditShip(null);
                ShipBuilderManager.STATIC_IS_RETURNING_FROM_TEST_SHIP_SCENE = false;
                yield break;
            }
        }
    }

    /// <summary>
    /// Makes the automatic reselection of the last ship happen at most once. It is set when the
    /// matching entry is found or when the stored file no longer exists.
    /// </summary>
    private bool hasTriedSelectingLastSelectedShipAtStart = false;
    /// <summary>
    /// Set by setHasSelectedShip, which also enables the close button. Nothing in this class resets
    /// it.
    /// </summary>
    private bool hasSelectedShip = false;
    

    #region Selecting folders and ships

    /// <summary>
    /// Lists a folder and points the "up" entry at its parent. For the root, the parent is the root
    /// itself and the up button is disabled. Otherwise, for example, /game/Ships/Downloads gets
    /// /game/Ships as its parent. The folder-name label shows only the last path segment.
    /// </summary>
    private void setSelectedFolderPath(string folderPath)
    {
        Debug.Log("[ShipStorageManager] setSelectedFolderPath() " + folderPath);

        // Skips the rebuild when the same folder is chosen again. Callers that need a refresh call
        // loadFoldersAndShipsInPath themselves.
        if (folderPath == selectedFolderPath)
        {
            Debug.Log("[ShipStorageManager] Folder path is already selected. " + folderPath);
            return;
        }

        string parentFolderPath = "";
        if (folderPath == filePath_shipsFolder)
        {
            parentFolderPath = filePath_shipsFolder;
            parent_folderObject_UI_Button_ChangeColorOnPointerEnter.setDisableButton(true);
        }
        else
        {
            parentFolderPath = Path.GetDirectoryName(folderPath);
            parent_folderObject_UI_Button_ChangeColorOnPointerEnter.setDisableButton(false);
        }

        parent_folderObject.setFolderPath(parentFolderPath);
        Debug.Log("[ShipStorageManager] parentFolderPath: " + parentFolderPath);

        selectedFolderPath = folderPath;
        
        tmp_selectedFolderName.text = Path.GetFileName(selectedFolderPath);
        Debug.Log("[ShipStorageManager] selectedFolderPath: " + selectedFolderPath);

        loadFoldersAndShipsInPath(folderPath);
    }

    /// <summary>
    /// Returns true only when the stored path is non-empty, lies under the Ships root and still
    /// exists as a file. In that case only the containing folder is listed here; the ship is
    /// selected later, when listing reaches the entry with the matching path. A path outside the
    /// root, or a missing file, clears the stored value so the next start does not try it again.
    /// </summary>
    private bool trySelect_last_selected_ship_and_folder()
    {
        lastSelectedShipPath = PlayerPrefs.GetString(FinalSettings.PlayerPrefKey_ShipSelecter_LastSelectedShipPath);
        Debug.Log("[ShipStorageManager] trySelect_last_selected_ship_and_folder() lastSelectedShipPath: " + lastSelectedShipPath);

        if (lastSelectedShipPath == "") return false;

        if (!lastSelectedShipPath.StartsWith(filePath_shipsFolder))
        {
            PlayerPrefs.SetString(FinalSettings.PlayerPrefKey_ShipSelecter_LastSelectedShipPath, "");
            return false;
        }

        if (File.Exists(lastSelectedShipPath))
        {
            // Select the ship folder where the last selected ship is to locate it
            setSelectedFolderPath(Path.GetDirectoryName(lastSelectedShipPath));
            return true;
        }
        else
        {
            PlayerPrefs.SetString(FinalSettings.PlayerPrefKey_ShipSelecter_LastSelectedShipPath, "");
            lastSelectedShipPath = "";

            hasTriedSelectingLastSelectedShipAtStart = true;

            return false;
        }
    }

    // Combined function
    public void loadFoldersAndShipsInPath(string path)
    {
        // A null path leaves the current entries in place, which is what happens when the selector
        // opens before any folder has been chosen.
        if (path == null) return;

        Debug.Log("[ShipStorageManager] loadFoldersAndShipsInPath: " + path);

        // Destroy all old folders before loading new ones (clean up)
        foreach (Transform child in transform_ScrollView_content)
        {
            // Unity delays Destroy until the end of the frame, so removing children inside this
            // foreach does not disturb the iteration.
            Destroy(child.gameObject);
        }

        // Both lists are cleared so they hold only the entries created by this reload.
        list_selectedPath_folders.Clear();
        list_ShipSelecter_ShipObjects.Clear();

        // Folders are instantiated before ships, so they come first among the scroll-view
        // children.
        loadFolders_in_path(path);
        load_all_ships_in_path(path);
    }

    /// <summary>
    /// GetDirectories returns full paths and throws if the folder does not exist. Sorting with the
    /// invariant culture keeps letters of either case together: "alpha", "Beta", "gamma" stay in
    /// that order, whereas ordinal sorting would put "Beta" first.
    /// </summary>
    private void loadFolders_in_path(string path)
    {
        if (path == null) return;

        string[] directories = Directory.GetDirectories(path);

        // Sort search result by name (alphabetical order)
        Array.Sort(directories, StringComparer.InvariantCulture);


        Debug.Log("[ShipStorageManager] ---*** LOADING " + directories.Length + " FOLDERS in path: " + path);

        for (int i = 0; i < directories.Length; i++)
        {
            Debug.Log("[ShipStorageManager] Added folder dir: " + directories[i]);
            list_selectedPath_folders.Add(directories[i]);

            ShipSelecter_FolderObject folderObject = Instantiate(prefab_ShipSelecter_FolderObject, transform_ScrollView_content);
            folderObject.setFolderPath(directories[i]);
        }
    }

    private void load_all_ships_in_path(string path)
    {
        // The wildcard after the extension also matches file names that have more text after the
        // extension.
        load_ships_with_extension_in_path(path, "*" + FinalSettings.fileExtension_SavedShip_v1 + "*");
    }

    /// <summary>
    /// Deserializes the file with BinaryFormatter, then overwrites shipName and folderPath from the
    /// path itself. A renamed or moved file therefore shows its current name and folder, whatever
    /// was stored inside. A failed cast or read is logged and rethrown, and the finally block
    /// closes the stream either way. A missing file logs an error and returns null.
    /// </summary>
    public SavedShip_v1 Load_SavedShip_v1_file_from_path(string fullPath)
    {
        if (File.Exists(fullPath))
        {
            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = File.Open(fullPath, FileMode.Open);
            FileInfo fileInfo = new FileInfo(fullPath);

            try
            {
                SavedShip_v1 savedShip_v1 = (SavedShip_v1)bf.Deserialize(file);

                savedShip_v1.shipName = Path.GetFileNameWithoutExtension(fullPath);
                savedShip_v1.folderPath = Path.GetDirectoryName(fullPath);
                Debug.Log("[ShipStorageManager] Load_SavedShip_v1_file_from_path - Path.GetDirectoryName: " + savedShip_v1.folderPath);

                return savedShip_v1;
            }
            catch (Exception ex)
            {
                Debug.LogWarning("[ShipStorageManager] Load_SavedShip_v1_file_from_path - Error casting ship " + fullPath + ". Error: " + ex);
                throw;
            }
            finally
            {
                file.Close();
            }
        }
        else
        {
            Debug.LogError("[ShipStorageManager] Load_SavedShip_v1_file_from_path - Could not find saved ship file in path: " + fullPath);
            return null;
        }
    }

    /// <summary>
    /// Creates and lists an entry for one ship file and returns it, which OnClick_CreateNewShip
    /// uses to select a freshly created ship. The entry is highlighted if its path equals the
    /// current selection. If it matches the stored last-selected path and no reselection has
    /// happened yet, it is clicked automatically. In the ship builder scene that also counts as
    /// having a ship, which enables closing the selector.
    /// </summary>
    public ShipSelecter_ShipObject load_ship_file_as_ShipSelecter_ShipObject_from_path(string file_full_path)
    {
        ShipSelecter_ShipObject shipObject = Instantiate(prefab_ShipSelecter_ShipObject, transform_ScrollView_content);
        shipObject.setShip(file_full_path);
        list_ShipSelecter_ShipObjects.Add(shipObject);

        if (shipObject.getShipPath() == selected_ship_full_file_path)
        {
            shipObject.transform.GetComponent<UI_Button_ChangeColorOnPointerEnter>().setIsSelected(true);
        }

        if (!hasTriedSelectingLastSelectedShipAtStart && shipObject.getShipPath() == lastSelectedShipPath)
        {
            Debug.Log("[ShipStorageManager] shipObject.getShipPath() == lastSelectedShipPath");
            hasTriedSelectingLastSelectedShipAtStart = true;
            OnClick_ShipObject(shipObject);

            if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_shipBuilder)
            {
                setHasSelectedShip();
            }
        }

        return shipObject;
    }

    void load_ships_with_extension_in_path(string path, string shipExtension)
    {
        DirectoryInfo directoryInfo = new DirectoryInfo(path);
        // Only files matching the pattern are returned. Subfolders are listed separately by
        // loadFolders_in_path.
        FileInfo[] fileAndFolderInfo = directoryInfo.GetFiles(shipExtension);

        Debug.Log("[ShipStorageManager] *** LOADING " + fileAndFolderInfo.Length + " " + shipExtension + " SHIPS in path: " + path);

        // The order returned by the sort helper becomes the order of the entries in the scroll
        // view.
        fileAndFolderInfo = StaticMethods.Sort_FileInfo_Array_By_Name_Correcting_Number_Values(fileAndFolderInfo);

        for (int i = 0; i < fileAndFolderInfo.Length; i++)
        {
            load_ship_file_as_ShipSelecter_ShipObject_from_path(fileAndFolderInfo[i].FullName);
        }
    }

    /// <summary>
    /// True while a ship is shown in the preview, whether or not it is the selected ship.
    /// </summary>
    public bool isShipPreviewed()
    {
        if (previewed_SavedShip_v1 != null)
        {
            return true;
        }
        return false;
    }

    public void OnClick_FolderObject(string folderPath)
    {
        setSelectedFolderPath(folderPath);
    }

    public void OnClick_HomeFolder()
    {
        setSelectedFolderPath(filePath_shipsFolder);
    }

    public void OnClick_ShipObject(ShipSelecter_ShipObject shipSelecter_ShipObject)
    {
        // set_selected_ShipSelecter_ShipObject looks the ship up again by path through
        // ShipStorageManager_ShipFileManager, so the entry's path decides what gets selected.
        set_selected_ShipSelecter_ShipObject(shipSelecter_ShipObject.getSavedShip_v1(), shipSelecter_ShipObject.getShipPath());
    }

    #endregion


    #region Select ship

    /// <summary>
    /// Re-selects, in the freshly listed entries, the ship the builder manager currently holds,
    /// matched by shipID. The combat-selection list is searched before the folder entries, and the
    /// first match wins. When no entry matches, the selection and preview are left as they were.
    /// When nothing has been selected yet, the selection is cleared instead.
    /// </summary>
    public void set_selected_ShipSelecter_ShipObject_to_selectedSavedShip_v1()
    {
        if (selected_SavedShip_v1 == null)
        {
            set_selected_ShipSelecter_ShipObject(null, "");
        }
        else
        {
            // Check if the shipInfo is already loaded
            for (int i = 0; i < getShipStorageManager_ShipsSelectedForCombat().get_list_ShipSelecter_ShipObjects().Count; i++)
            {
                if (GameMaster.GM.getShipBuilderManager().getSelectedSavedShip_v1().shipID == getShipStorageManager_ShipsSelectedForCombat().get_list_ShipSelecter_ShipObjects()[i].getSavedShip_v1().shipID)
                {
                    set_selected_ShipSelecter_ShipObject
                        (getShipStorageManager_ShipsSelectedForCombat().get_list_ShipSelecter_ShipObjects()[i].getSavedShip_v1(),
                        getShipStorageManager_ShipsSelectedForCombat().get_list_ShipSelecter_ShipObjects()[i].getShipPath());
                    return;
                }
            }
            for (int i = 0; i < list_ShipSelecter_ShipObjects.Count; i++)
            {
                if (GameMaster.GM.getShipBuilderManager().getSelectedSavedShip_v1().shipID == list_ShipSelecter_ShipObjects[i].getSavedShip_v1().shipID)
                {
                    set_selected_ShipSelecter_ShipObject
                        (list_ShipSelecter_ShipObjects[i].getSavedShip_v1(),
                        list_ShipSelecter_ShipObjects[i].getShipPath());
                    return;
                }
            }
        }
    }

    /// <summary>
    /// A null or empty path yields no ship. Each entry is then highlighted exactly when its shipID
    /// equals the looked-up ship's ID, so a null result un-highlights all of them. A null result
    /// also clears the preview and disables the four actions, but it leaves selected_SavedShip_v1
    /// and the selected path at their old values.
    /// </summary>
    public void set_selected_ShipSelecter_ShipObject(SavedShip_v1 savedShip_v1_to_select, string ship_full_file_path)
    {
        SavedShip_v1 _savedShip_v1_to_select = null;
        if (ship_full_file_path != "" && ship_full_file_path != null)
        {
            _savedShip_v1_to_select = ShipStorageManager_ShipFileManager.Get_SavedShip_v1_from_full_file_path(ship_full_file_path);
        }

        if (_savedShip_v1_to_select == null)
        {
            Debug.Log("[ShipStorageManager] set_selected_ShipSelecter_ShipObject(): NULL");
        }
        else
        {
            Debug.Log("[ShipStorageManager] set_selected_ShipSelecter_ShipObject(): " + _savedShip_v1_to_select.shipID);
        }

        for (int i = 0; i < list_ShipSelecter_ShipObjects.Count; i++)
        {
            if (_savedShip_v1_to_select != null
                && list_ShipSelecter_ShipObjects[i].getSavedShip_v1().shipID == _savedShip_v1_to_select.shipID)
            {
                list_ShipSelecter_ShipObjects[i].transform.GetComponent<UI_Button_ChangeColorOnPointerEnter>().setIsSelected(true);
            }
            else
            {
                list_ShipSelecter_ShipObjects[i].transform.GetComponent<UI_Button_ChangeColorOnPointerEnter>().setIsSelected(false);
            }
        }

        Set_Previewed_Ship(_savedShip_v1_to_select, ship_full_file_path);

        if (_savedShip_v1_to_select == null)
        {
            UI_Button_ChangeColorOnPointerEnter_SelectShip.setDisableButton(true);
            UI_Button_ChangeColorOnPointerEnter_EditShip.setDisableButton(true);
            UI_Button_ChangeColorOnPointerEnter_TestSpacecraft.setDisableButton(true);
            UI_Button_ChangeColorOnPointerEnter_DeleteShip.setDisableButton(true);
        }
        else
        {
            // Storing the path in PlayerPrefs lets trySelect_last_selected_ship_and_folder restore
            // this ship the next time the selector starts.
            selected_ship_full_file_path = ship_full_file_path;
            selected_SavedShip_v1 = _savedShip_v1_to_select;
            PlayerPrefs.SetString(FinalSettings.PlayerPrefKey_ShipSelecter_LastSelectedShipPath, selected_ship_full_file_path);

            UI_Button_ChangeColorOnPointerEnter_SelectShip.setDisableButton(false);
            UI_Button_ChangeColorOnPointerEnter_EditShip.setDisableButton(false);
            UI_Button_ChangeColorOnPointerEnter_TestSpacecraft.setDisableButton(false);
            UI_Button_ChangeColorOnPointerEnter_DeleteShip.setDisableButton(false);

            // Leaves any pending delete confirmation, which restores the Delete, Test, Create and
            // Edit buttons for the new ship.
            setConfirmShipDelete(false);

            getShipStorageManager_ShipsSelectedForCombat().set_selected_ShipSelecter_ShipObject(_savedShip_v1_to_select);
        }
    }

    // Return if the ship is selected and shipPreview has loaded it
    public bool Set_Previewed_Ship_to_selected_ship()
    {
        // selected_SavedShip_v1 is null only before the first selection or after
        // setSelectedSavedShipsToNull. In that case the preview and info text are cleared.
        return Set_Previewed_Ship(selected_SavedShip_v1, selected_ship_full_file_path);
    }

    // Return if the ship is selected and shipPreview has loaded it
    public bool Set_Previewed_Ship(SavedShip_v1 savedShip_v1_to_preview, string ship_full_file_path)
    {
        // A null ship clears the path, the preview, the info text and the preview model. Otherwise
        // the info comes from the path, not from the saved data: a file named Scout with its
        // extension shows "Scout" as the name and "Scout" plus the extension as the file name.
        if (savedShip_v1_to_preview == null)
        {
            Debug.Log("Set_Previewed_Ship() shipSelecter_ShipObject == null");
            string_previewed_ShipObject_path = null;
            setPreviewedSavedShipsToNull();

            setText_ShipInfo("", "", 0);

            shipPreview.setShipToPreview(null);
            return false;
        }
        else
        {
            string_previewed_ShipObject_path = ship_full_file_path;
            setPreviewedSavedShipsToNull();
            setText_ShipInfo(Path.GetFileNameWithoutExtension(ship_full_file_path), Path.GetFileName(ship_full_file_path), savedShip_v1_to_preview.unixTime_lastTimeEdited);

            previewed_SavedShip_v1 = savedShip_v1_to_preview;
            shipPreview.setShipToPreview(savedShip_v1_to_preview);

            return true;
        }
    }

    /// <summary>
    /// A time of zero means "no date". The date label is hidden and the date parameter gets the
    /// format pattern as placeholder text. Any other value is formatted as yyyy.MM.dd through
    /// StaticMethods.
    /// </summary>
    public void setText_ShipInfo(string shipName, string fileNameWithExtension, long unixTime_lastTimeEdited)
    {
        tmp_previewed_ShipObject_ShipName.text = shipName;
        tmp_previewed_ShipObject_FullFileName.text = fileNameWithExtension;
        if (unixTime_lastTimeEdited != 0)
        {
            tmp_previewed_ShipObject_LastEditedDate.enabled = true;
            localizationParamsManager_lastDateEdited.SetParameterValue("date", StaticMethods.get_string_date_from_unixTime(unixTime_lastTimeEdited, "yyyy.MM.dd"), true);
        }
        else
        {
            tmp_previewed_ShipObject_LastEditedDate.enabled = false;
            localizationParamsManager_lastDateEdited.SetParameterValue("date", "yyyy.MM.dd", true);
        }
    }

    /// <summary>
    /// Checks every listed entry, so duplicates of the ID are all deselected. Ships outside the
    /// listed folder have no entry here and are not touched.
    /// </summary>
    public void remove_Ship_as_selected_for_combat(ulong shipID)
    {
        for (int i = 0; i < list_ShipSelecter_ShipObjects.Count; i++)
        {
            if (list_ShipSelecter_ShipObjects[i].getSavedShip_v1().shipID == shipID)
            {
                list_ShipSelecter_ShipObjects[i].OnPointerClick_DeSelectShipForCombat(null);
            }
        }
    }

    /// <summary>
    /// True exactly when the ship's ID is a key in the file manager's dictionary of IDs and full
    /// paths.
    /// </summary>
    public bool doShipExistInAnyShipFolders(SavedShip_v1 selected_ship)
    {
        bool does_ID_exist_in_dictinary = true;

        does_ID_exist_in_dictinary = ShipStorageManager_ShipFileManager.DICTIONARY_ALL_SHIP_IDs_FULL_FILE_PATH.ContainsKey(selected_ship.shipID);

        return does_ID_exist_in_dictinary;
    }

    /// <summary>
    /// Enables the close button. In the ship builder scene the selector can be closed only once a
    /// ship has been chosen this way.
    /// </summary>
    public void setHasSelectedShip()
    {
        hasSelectedShip = true;
        UI_Button_ChangeColorOnPointerEnter_CloseShipSelecter.setDisableButton(false);
    }

    #endregion



    #region On Click functions

    /// <summary>
    /// Acts only in the ship builder scene. If the builder still holds no ship after closing, it
    /// leaves through the builder's back action.
    /// </summary>
    public void OnClick_CloseShipSelector(BaseEventData baseEventData)
    {
        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_shipBuilder)
        {
            setOpenShipSelecter(false);

            if (GameMaster.GM.getShipBuilderManager().getSelectedSavedShip_v1() == null)
            {
                GameMaster.GM.getShipBuilderManager().OnClick_Back();
            }
        }
    }

    /// <summary>
    /// Creates the file, adds its entry to the current scroll view without a full reload and
    /// selects it. Selecting first is required because it enables the Edit button; otherwise
    /// OnClick_EditShip would return at its disabled check.
    /// </summary>
    public void OnClick_CreateNewShip(BaseEventData data)
    {
        Debug.Log("OnClick_CreateNewShip");
        ShipCreater_Ship_v1.create_new_SavedShip_v1_file(out SavedShip_v1 createdSavedShip_v1, out string createdShip_full_file_path);
        ShipSelecter_ShipObject createdShipObject = load_ship_file_as_ShipSelecter_ShipObject_from_path(createdShip_full_file_path);
        set_selected_ShipSelecter_ShipObject(createdShipObject.getSavedShip_v1(), createdShipObject.getShipPath());

        OnClick_EditShip(null);
        setOpenShipSelecter(false);
    }

    /// <summary>
    /// Guarded by the button's disabled state, so it does nothing with no selection or while a
    /// delete is awaiting confirmation. The false argument opens the ship for editing, not testing.
    /// </summary>
    public void OnClick_EditShip(BaseEventData data)
    {
        if (UI_Button_ChangeColorOnPointerEnter_EditShip.getIsDisableButton()) return;
        PlayerPrefs.SetString(FinalSettings.PlayerPrefKey_ShipSelecter_LastSelectedShipPath, selected_ship_full_file_path);

        GameMaster.GM.getShipBuilderManager().setSelectedShip(selected_SavedShip_v1, false);
        setOpenShipSelecter(false);
    }

    /// <summary>
    /// Same as editing, but passes true to the builder's setSelectedShip.
    /// </summary>
    public void OnClick_TestSpacecraft(BaseEventData data)
    {
        if (UI_Button_ChangeColorOnPointerEnter_TestSpacecraft.getIsDisableButton()) return;
        GameMaster.GM.getShipBuilderManager().setSelectedShip(selected_SavedShip_v1, true);
        setOpenShipSelecter(false);
    }

    /// <summary>
    /// Deleting takes two clicks: this one only swaps in the Confirm and Cancel buttons.
    /// </summary>
    public void OnClick_DeleteShip(BaseEventData data)
    {
        if (UI_Button_ChangeColorOnPointerEnter_DeleteShip.getIsDisableButton()) return;

        setConfirmShipDelete(true);
    }

    public void OnClick_ConfirmDeleteShip(BaseEventData data)
    {
        if (UI_Button_ChangeColorOnPointerEnter_ConfirmDeleteShip.getIsDisableButton()) return;
        setConfirmShipDelete(false);
        deleteSelectedShip();
    }

    /// <summary>
    /// In confirm mode, Create and Edit are disabled, Delete and Test are hidden, and Confirm and
    /// Cancel are shown. Leaving confirm mode reverses all of this. Either way the Delete button's
    /// highlight is cleared.
    /// </summary>
    public void setConfirmShipDelete(bool isConfirm)
    {
        if (isConfirm)
        {
            UI_Button_ChangeColorOnPointerEnter_CreateNewSpacecraft.setDisableButton(true);
            UI_Button_ChangeColorOnPointerEnter_EditShip.setDisableButton(true);

            obj_Button_DeleteShip.SetActive(false);
            obj_Button_CancelDeleteShip.SetActive(true);
            obj_Button_ConfirmDeleteShip.SetActive(true);

            obj_Button_TestSpacecraft.SetActive(false);
        }
        else
        {
            UI_Button_ChangeColorOnPointerEnter_CreateNewSpacecraft.setDisableButton(false);
            UI_Button_ChangeColorOnPointerEnter_EditShip.setDisableButton(false);

            obj_Button_DeleteShip.SetActive(true);
            obj_Button_CancelDeleteShip.SetActive(false);
            obj_Button_ConfirmDeleteShip.SetActive(false);

            obj_Button_TestSpacecraft.SetActive(true);
        }

        UI_Button_ChangeColorOnPointerEnter_DeleteShip.setIsSelected(false);
    }

    public void OnClick_CancelDeleteShip(BaseEventData data)
    {
        setConfirmShipDelete(false);
    }

    /// <summary>
    /// Deletes by the selected ship's ID and acts only if the file manager reports success. It then
    /// relists the deleted file's folder and clears the selection. The cleared selection keeps its
    /// path, which the screen message still reads for the name. Finally the ID is removed from both
    /// the static combat list and the combat component. On failure nothing changes.
    /// </summary>
    public void deleteSelectedShip()
    {
        ulong shipID = selected_SavedShip_v1.shipID;

        if (ShipStorageManager_ShipFileManager.Delete_SavedShip_v1_file(shipID))
        {
            loadFoldersAndShipsInPath(Path.GetDirectoryName(getSelected_ship_full_filePath()));
            set_selected_ShipSelecter_ShipObject(null, "");

            ShipsSelectedForCombatManager.Remove_Ship_from_SELECTED_FOR_COMBAT_list(shipID);
            shipStorageManager_ShipsSelectedForCombat.removeShipSelectedForCombat(shipID);

            GameMaster.GM.getScreenMessagesUIManager().addSreenMessage(ScreenMessageType.MapEditor_DeletedMap, Path.GetFileNameWithoutExtension(getSelected_ship_full_filePath()));
        }
    }

    #endregion




    /// <summary>
    /// Only the ship is cleared; selected_ship_full_file_path keeps its value.
    /// </summary>
    public void setSelectedSavedShipsToNull()
    {
        selected_SavedShip_v1 = null;
    }


    public void setPreviewedSavedShipsToNull()
    {
        previewed_SavedShip_v1 = null;
    }


    /// <summary>
    /// On opening, the window jumps to the previewed ship's folder when there is one. It then
    /// relists and re-highlights the builder's current ship. Closing only hides the window and
    /// keeps all state.
    /// </summary>
    public void setOpenShipSelecter(bool isOpen)
    {
        isShipSelecterOpen = isOpen;

        obj_ShipSelecter.SetActive(isOpen);

        if (isShipSelecterOpen)
        {
            // if the spacecraft & folder selected in the Builder scene, refresh that folder (in the new window)
            if (previewed_SavedShip_v1 != null)
            {
                setSelectedFolderPath(previewed_SavedShip_v1.folderPath);
            }

            // Runs even when setSelectedFolderPath returned early for an unchanged folder, so
            // files changed while the window was closed still show up.
            loadFoldersAndShipsInPath(selectedFolderPath);

            set_selected_ShipSelecter_ShipObject_to_selectedSavedShip_v1();
        }
    }


    #region get methods


    public SavedShip_v1 getSavedShip_v1()
    {
        return selected_SavedShip_v1;
    }

    public bool getHasSelectedShip()
    {
        return hasSelectedShip;
    }

    public string getSelected_ship_full_filePath()
    {
        return selected_ship_full_file_path;
    }

    public SavedShip_v1_packet getSavedShip_v1_packet()
    {
        return savedShip_v1_packet;
    }

    /// <summary>
    /// Converts a wheel step in pixels to a normalized offset. With a sensitivity of 30, a
    /// direction of 1, content 1300 high and a viewport 300 high, the position moves by 30 / 1000 =
    /// 0.03. A positive direction moves toward the top, because a normalized position of 1 is the
    /// top in Unity.
    /// </summary>
    public void OnScroll_when_pointer_is_over_map_or_folder_object(float scrollDirection)
    {
        // Get wanted scrollerSensitivity
        float pixelsPerScroll = scrollRect_Folders_and_Ships.scrollSensitivity;

        // Get max scroll in pixels
        float fullContentSize = scrollRect_Folders_and_Ships.content.sizeDelta.y - scrollRect_Folders_and_Ships.viewport.rect.height;

        // Calculate the amount of pixels wanted to move in a normalized scroll range
        float normalizedScrollAmount = pixelsPerScroll * scrollDirection;

        // Translate pixels in normalized value and adjust the scrollRect
        scrollRect_Folders_and_Ships.verticalNormalizedPosition += normalizedScrollAmount / fullContentSize;
    }


    #endregion




    #region Enter ship name UI stuff


    /// <summary>
    /// On opening, the field is prefilled with the numbered name computed by the last name-clash
    /// check.
    /// </summary>
    public void setOpen_EnterShipName_window(bool isOpen)
    {
        obj_EnterShipNameWindow.SetActive(isOpen);

        if (isOpen)
        {
            tmp_inputField_EnterShipNameWindow.text = shipName_entered_that_already_exist_renamed_with_number_at_end;
        }
    }

    /// <summary>
    /// On opening, it remembers the clashing path, its bare name and its extension, computes a free
    /// numbered name using the extension argument, and shows both names. When closing, the path and
    /// extension arguments are ignored.
    /// </summary>
    public void setOpen_EnterShipName_ShipNameAlreadyExist_window(bool isOpen, string shipName_entered_that_already_exist_FullFilePath, string fileExtension)
    {
        Debug.Log("setOpen_EnterShipName_ShipNameAlreadyExist_window() - isOpen: " + isOpen + ", shipName: " + shipName_entered_that_already_exist_FullFilePath);

        obj_EnterShipNameWindow_ShipAlreadyExist.SetActive(isOpen);

        if (isOpen)
        {
            this.shipName_entered_that_already_exist_FullFilePath = shipName_entered_that_already_exist_FullFilePath;

            shipName_entered_that_already_exist = Path.GetFileNameWithoutExtension(shipName_entered_that_already_exist_FullFilePath);
            shipFileExtension = Path.GetExtension(shipName_entered_that_already_exist_FullFilePath);

            set_shipName_entered_that_already_exist_renamed_with_number_at_end_SavedShip(fileExtension);
            tmp_MapAlreadyExist_mapName.text = shipName_entered_that_already_exist;
            tmp_MapAlreadyExist_renamedMapWithNumbersBehind.text = shipName_entered_that_already_exist_renamed_with_number_at_end;
        }
    }

    #region Save ship name changes

    /// <summary>
    /// The search runs in the folder of the ship held by the builder manager, not in the clashing
    /// path's folder. The local selectedFolderPath hides the field of the same name.
    /// </summary>
    public void set_shipName_entered_that_already_exist_renamed_with_number_at_end_SavedShip(string fileExtension)
    {
        string selectedFolderPath = GameMaster.GM.getShipBuilderManager().getSelectedSavedShip_v1().folderPath;

        // Test if the map already has a number behind it:
        string full_shipName_path = selectedFolderPath + Path.DirectorySeparatorChar + shipName_entered_that_already_exist + fileExtension;

        int numberToTest = 0;

        string shipName_without_numbers_at_end = shipName_entered_that_already_exist;

        // While file name already exist at this location, find a new file name
        while (File.Exists(full_shipName_path))
        {
            Debug.Log("[set_shipName_entered_that_already_exist_renamed_with_number_at_end_SavedShip] Ship name already exist at this location. " + full_shipName_path + ". Trying again with new file name.");

            numberToTest++;

            Debug.Log("shipName: " + shipName_without_numbers_at_end);
            
            if (shipName_without_numbers_at_end.Length >= 3
                && shipName_without_numbers_at_end[shipName_without_numbers_at_end.Length - 1] == ')')
            {
                if (Char.IsDigit(shipName_without_numbers_at_end[shipName_without_numbers_at_end.Length - 2]))
                {
                    if (Char.IsDigit(shipName_without_numbers_at_end[shipName_without_numbers_at_end.Length - 3]))
                    {
                        if (shipName_without_numbers_at_end.Length >= 4 && Char.IsDigit(shipName_without_numbers_at_end[shipName_without_numbers_at_end.Length - 4]))
                        {
                            if (shipName_without_numbers_at_end.Length >= 5 && shipName_without_numbers_at_end[shipName_without_numbers_at_end.Length - 5] == '(')
                            {
                                shipName_without_numbers_at_end = shipName_without_numbers_at_end.Remove(shipName_without_numbers_at_end.Length - 5, 5);
                                Debug.Log("ship name already has \"(x)\" at the end of name, remove it: " + shipName_without_numbers_at_end);
                            }
                        }
                        else if (shipName_without_numbers_at_end.Length >= 4 && shipName_without_numbers_at_end[shipName_without_numbers_at_end.Length - 4] == '(')
                        {
                            shipName_without_numbers_at_end = shipName_without_numbers_at_end.Remove(shipName_without_numbers_at_end.Length - 4, 4);
                            Debug.Log("ship name already has \"(x)\" at the end of name, remove it: " + shipName_without_numbers_at_end);
                        }
                    }
                    else if (shipName_without_numbers_at_end[shipName_without_numbers_at_end.Length - 3] == '(')
                    {
                        shipName_without_numbers_at_end = shipName_without_numbers_at_end.Remove(shipName_without_numbers_at_end.Length - 3, 3);
                        Debug.Log("ship name already has \"(x)\" at the end of name, remove it: " + shipName_without_numbers_at_end);
                    }
                }
            }

            full_shipName_path = selectedFolderPath + Path.DirectorySeparatorChar + shipName_without_numbers_at_end + "(" + numberToTest + ")" + fileExtension;
        }

        // Holds the name that passed the last test, without the extension, for the rename button
        // and the name field.
        shipName_entered_that_already_exist_renamed_with_number_at_end = shipName_without_numbers_at_end +  "(" + numberToTest + ")";
        Debug.Log("[set_shipName_entered_that_already_exist_renamed_with_number_at_end_SavedShip] shipName_entered_that_already_exist_renamed_with_number_at_end = " + shipName_entered_that_already_exist_renamed_with_number_at_end);
    }

    /// <summary>
    /// Writes the cleaned text back so the user sees what will be saved. If the name is not
    /// allowed, the window stays open. Otherwise the builder attempts the save and the window
    /// closes.
    /// </summary>
    public void OnClick_EnterShipName_Save(BaseEventData data)
    {
        // Fix shipName string, to make sure it corrsponds with the wanted text
        Debug.Log("[ShipBuilderManager] OnClick_EnterShipName_Save()");
        tmp_inputField_EnterShipNameWindow.text = StaticMethods.FormatString_Get_Safe_Spacecraft_Name(tmp_inputField_EnterShipNameWindow.text, ClientSettings.STRING_SHIP_NAME_MAX_LENGTH);

        if (!StaticMethods.IS_STRING_ALLOWED_FOR_SHIP_NAME(tmp_inputField_EnterShipNameWindow.text))
        {
            return;
        }

        GameMaster.GM.getShipBuilderManager().try_save_shipName_change(tmp_inputField_EnterShipNameWindow.text);
        setOpen_EnterShipName_window(false);
    }

    /// <summary>
    /// Restores the builder's last saved name before hiding the window.
    /// </summary>
    public void OnClick_EnterShipName_Cancel(BaseEventData data)
    {
        Debug.Log("[ShipBuilderManager] OnClick_EnterShipName_Cancel()");
        GameMaster.GM.getShipBuilderManager().reset_ShipName_to_last_saved();
        setOpen_EnterShipName_window(false);
    }

    /// <summary>
    /// Re-cleans the text on every change so the field never holds more than the allowed length or
    /// disallowed characters.
    /// </summary>
    public void OnValueChanged_EnterShipName(string inputString)
    {
        Debug.Log("[ShipBuilderManager] OnValueChanged_EnterShipName()");
        inputString = StaticMethods.FormatString_Get_Safe_Spacecraft_Name(inputString, ClientSettings.STRING_SHIP_NAME_MAX_LENGTH);
        tmp_inputField_EnterShipNameWindow.text = inputString;
    }

    /// <summary>
    /// Runs the same clean-up when editing ends.
    /// </summary>
    public void OnEndEdit_EnterShipName(string inputString)
    {
        Debug.Log("[ShipBuilderManager] OnEndEdit_EnterShipName()");
        inputString = StaticMethods.FormatString_Get_Safe_Spacecraft_Name(inputString, ClientSettings.STRING_SHIP_NAME_MAX_LENGTH);
        tmp_inputField_EnterShipNameWindow.text = inputString;
    }

    #endregion

    #region Save ship name changes if name already exist

    /// <summary>
    /// Cancelling the clash also reverts the builder's name to the last saved one.
    /// </summary>
    public void OnClick_EnterShipName_ShipNameAlreadyExist_Cancel(BaseEventData data)
    {
        Debug.Log("[ShipBuilderManager] OnClick_EnterShipName_ShipNameAlreadyExist_Cancel");
        GameMaster.GM.getShipBuilderManager().reset_ShipName_to_last_saved();
        setOpen_EnterShipName_ShipNameAlreadyExist_window(false, null, shipFileExtension);
    }

    /// <summary>
    /// Loads the ship at the clashing path, deletes it by its ID through the file manager, then
    /// asks the builder to save under the clashing name.
    /// </summary>
    public void OnClick_EnterShipName_ShipNameAlreadyExist_Overwrite(BaseEventData data)
    {
        Debug.Log("[ShipBuilderManager] OnClick_EnterShipName_ShipNameAlreadyExist_Overwrite");
        SavedShip_v1 savedShip_v1_already_exist = ShipStorageManager_ShipFileManager.Get_SavedShip_v1_from_full_file_path(shipName_entered_that_already_exist_FullFilePath);

        // Delete old map and save new map
        ShipStorageManager_ShipFileManager.Delete_SavedShip_v1_file(savedShip_v1_already_exist.shipID);
        GameMaster.GM.getShipBuilderManager().try_save_shipName_change(shipName_entered_that_already_exist);

        setOpen_EnterShipName_ShipNameAlreadyExist_window(false, null, shipFileExtension);
    }

    /// <summary>
    /// Uses the candidate computed when the clash window opened.
    /// </summary>
    public void OnClick_EnterShipName_ShipNameAlreadyExist_RenameWithNumberAtTheEnd(BaseEventData data)
    {
        Debug.Log("[ShipBuilderManager] OnClick_EnterShipName_ShipNameAlreadyExist_RenameWithNumberAtTheEnd");
        GameMaster.GM.getShipBuilderManager().try_save_shipName_change(shipName_entered_that_already_exist_renamed_with_number_at_end);
        setOpen_EnterShipName_ShipNameAlreadyExist_window(false, null, shipFileExtension);
    }

    /// <summary>
    /// Swaps the clash window for the name window, which opens prefilled with the numbered
    /// candidate.
    /// </summary>
    public void OnClick_EnterShipName_ShipNameAlreadyExist_EnterNewShipName(BaseEventData data)
    {
        Debug.Log("[ShipBuilderManager] OnClick_EnterShipName_ShipNameAlreadyExist_EnterNewShipName");
        setOpen_EnterShipName_ShipNameAlreadyExist_window(false, null, shipFileExtension);
        setOpen_EnterShipName_window(true);
    }

    #endregion

    #endregion




    #region get methods

    public GameObject get_obj_ShipSelecter()
    {
        return obj_ShipSelecter;
    }

    public GameObject get_obj_EnterShipNameWindow()
    {
        return obj_EnterShipNameWindow;
    }

    public GameObject get_obj_EnterShipNameWindow_ShipAlreadyExist()
    {
        return obj_EnterShipNameWindow_ShipAlreadyExist;
    }

    /// <summary>
    /// Same value as getSelected_ship_full_filePath.
    /// </summary>
    public string getString_selected_ShipObject_path()
    {
        return selected_ship_full_file_path;
    }

    /// <summary>
    /// The combat-selection component. It receives each non-null selection, is told about deleted
    /// ship IDs, and its entry list is searched first when re-selecting the builder's ship.
    /// </summary>
    [Header("Ships selected for combat")]
    [SerializeField] private ShipStorageManager_ShipsSelectedForCombat shipStorageManager_ShipsSelectedForCombat;

    public ShipStorageManager_ShipsSelectedForCombat getShipStorageManager_ShipsSelectedForCombat()
    {
        return shipStorageManager_ShipsSelectedForCombat;
    }

    /// <summary>
    /// Returns the live list, not a copy. Each reload clears and refills this same instance, so a
    /// held reference sees the new entries.
    /// </summary>
    public List<ShipSelecter_ShipObject> get_list_ShipSelecter_ShipObjects()
    {
        return list_ShipSelecter_ShipObjects;
    }
    #endregion
}
