/*
 * Drives an in-game map browser over a Maps directory tree on disk. It creates the folders, shows
 * the subfolders and binary-serialized map files of the open folder as UI objects, previews a
 * clicked map, and lets the player select, edit, create or delete maps. At Start it walks every
 * folder recursively to collect map IDs, which later tell a lobby client whether the host's chosen
 * map is already stored locally. In the multiplayer lobby a confirmed map is pushed to the server
 * settings, the networked lobby and the Steam lobby through coroutines that wait for each of them
 * to exist. Every map file is read through MapFileTypesBinder, which rejects any type outside a
 * fixed set of map types.
 */
using Mirror;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using I2.Loc;

/// <summary>
/// Awake fills the lists and static folder paths, and Start reads them, so that order matters.
/// Start also dereferences GameMaster.GM and registers this instance there, so GM must already
/// exist when Start runs.
/// </summary>
public class MapStorageManager : MonoBehaviour
{
    /// <summary>
    /// Holds the number of non-zero map IDs found across all Map folders at Start, with duplicates
    /// counted. It is decremented by one on each successful delete and is static so other classes
    /// can read it without a reference.
    /// </summary>
    public static int STATIC_TOTAL_NUMBER_OF_MAPS;

    /// <summary>
    /// Returns true only when the count above is positive, so a tree holding only maps whose mapID
    /// is 0 still reports no maps.
    /// </summary>
    public static bool STATIC_DOES_MAP_FOLDERS_CONTAIN_ANY_MAPS()
    {
        if (STATIC_TOTAL_NUMBER_OF_MAPS > 0)
            return true;
        else
            return false;
    }


    [SerializeField]private MapSelecter_FolderObject prefab_MapSelecter_FolderObject;
    [SerializeField]private MapSelecter_MapObject prefab_MapSelecter_MapObject;

    /// <summary>
    /// These absolute paths are set in Awake from the process's current working directory
    /// (Path.GetFullPath(".")), so they stay null until an instance has woken.
    /// </summary>
    public static string filePath_mapsFolder;   // <game folder>/Maps
    public static string filePath_mapFolder_downloads_folder;     // pulled from steam

    // maps saved in the map maker
    public static string filePath_mapFolder_savedMapMakerMaps_folder;               
    /// <summary>
    /// These are relative suffixes built with the platform separator, which Awake prefixes with the
    /// working directory; on Windows the downloads suffix reads "\Maps\Downloads".
    /// </summary>
    string folderPath_mapsFolder = Path.DirectorySeparatorChar + "Maps";    // "/Maps"
    string folderPath_mapsFolder_downloadsFolder = Path.DirectorySeparatorChar + "Maps" + Path.DirectorySeparatorChar + "Downloads";
    string folderPath_mapsFolder_savedMapMakerMaps = Path.DirectorySeparatorChar + "Maps" + Path.DirectorySeparatorChar + "Custom maps";


    //===============________________________________

    string selectedFolderPath;
    /// <summary>
    /// Holds the full paths of the open folder's direct subfolders, cleared and rebuilt on every
    /// folder load.
    /// </summary>
    List<string> list_selectedPath_folders;

    /// <summary>
    /// Holds the full path of the last clicked map that had data.
    /// set_selected_MapSelecter_MapObject(null) does not reset it, which lets deleteSelectedMap
    /// keep using the deleted file's path after clearing the selection.
    /// </summary>
    string selected_map_full_filePath;
    //===============________________________________ - files and map object


    [SerializeField]private MapSelecter_FolderObject parent_folderObject;
    [SerializeField]private UI_Button_ChangeColorOnPointerEnter parent_folderObject_UI_Button_ChangeColorOnPointerEnter;
    [SerializeField]private TMP_Text tmp_selectedFolderName;
    

    [SerializeField]private Transform transform_ScrollView_content;
    [SerializeField]private ScrollRect scrollRect_Folders_and_Maps;


    /// <summary>
    /// Holds the map objects of the open folder; set_selected_MapSelecter_MapObject walks it to
    /// clear every highlight before highlighting one.
    /// </summary>
    List<MapSelecter_MapObject> list_MapSelecter_MapObjects;
    /// <summary>
    /// Holds the path of the highlighted map, or null when none is highlighted; on each folder
    /// reload, the object whose path matches is highlighted again.
    /// </summary>
    string string_previewed_MapObject_path;
    [SerializeField]private TMP_Text tmp_previewed_MapObject_MapName;
    [SerializeField]private TMP_Text tmp_previewed_MapObject_FullFileName;
    [SerializeField]private TMP_Text tmp_previewed_MapObject_LastEditedDate;
    [SerializeField]private TMP_Text tmp_previewed_MapObject_LastEditedDate_Date;

    /// <summary>
    /// Holds the map clicked in the browser; it drives the preview and the playable check.
    /// </summary>
    SavedMap_v4 previewed_SavedMap_v4;

    [SerializeField] MapPreview mapPreview;
    /// <summary>
    /// Holds the map confirmed with Select, kept apart from the previewed one so browsing does not
    /// change the lobby's chosen map.
    /// </summary>
    SavedMap_v4 selected_SavedMap_v4;

    /// <summary>
    /// Built only on the host in setSelectedMap; it stays null on clients and before the first
    /// selection.
    /// </summary>
    SavedMap_v4_packet savedMap_v4_packet;


    


    [SerializeField]private Canvas canvas;
    [SerializeField] CanvasGroup canvasGroup;
    [SerializeField]private Transform transform_ShipSelecterMapPreview;
    [SerializeField]private Transform transform_MultiplayerLobby_SelectedMapPreview;
    [SerializeField]private TMP_Text tmp_MultiplayerLobby_SelectedMapName;


    [SerializeField]private UI_Button_ChangeColorOnPointerEnter UI_Button_ChangeColorOnPointerEnter_CloseMapSelecter;
    [SerializeField]private UI_Button_ChangeColorOnPointerEnter UI_Button_ChangeColorOnPointerEnter_SelectMap;
    [SerializeField] GameObject selectMapButton_multiplayerLobbyOnly;
    [SerializeField] GameObject mapMaker_buttons_MainMenuOnly;

    [SerializeField]private UI_Button_ChangeColorOnPointerEnter UI_Button_ChangeColorOnPointerEnter_MainMenu_EditMap;
    [SerializeField]private UI_Button_ChangeColorOnPointerEnter UI_Button_ChangeColorOnPointerEnter_MainMenu_DeleteMap;
    [SerializeField]private UI_Button_ChangeColorOnPointerEnter UI_Button_ChangeColorOnPointerEnter_MainMenu_ConfirmDeleteMap;
    [SerializeField]private GameObject obj_Button_DeleteMap;
    [SerializeField]private GameObject obj_Button_CancelDeleteMap;



    [SerializeField]private LocalizationParamsManager localizationParamsManager_lastDateEdited;


    bool isMapSelecterOpen;

    /// <summary>
    /// Read from PlayerPrefs, it is matched against each loaded map's path to re-select that map
    /// automatically.
    /// </summary>
    string lastSelectedMapPath;
    /// <summary>
    /// Ensures the automatic re-selection happens at most once; it becomes true when the stored map
    /// is matched or found missing.
    /// </summary>
    bool hasTriedSelectingLastSelectedMapAtStart;
    /// <summary>
    /// Becomes true after any selection and is not reset in this class; the lobby's close button
    /// depends on it.
    /// </summary>
    bool hasSelectedMap;


    List<int> list_mapIDs_in_all_Map_folders;
    List<ulong> list_mapIDs_in_all_Map_folders_UInt;

    /// <summary>
    /// Counts closes attempted in the lobby before any map was selected. With the limit below at 2,
    /// the first and second attempts show a warning and the third leaves the lobby.
    /// </summary>
    int number_of_times_player_tried_to_close_map_selecter_without_selecting_a_map;

    int number_of_times_player_can_try_to_close_map_selecter_without_selecting_a_map_before_leaving_multiplayer_lobby = 2;





    //===============________________________________ - Initialization

    private void Awake()
    {
        // Takes the sorting order from the shared settings, so the selecter's stacking against
        // other canvases is fixed there.
        canvas.sortingOrder = FinalSettings.Canvas_Sorting_Order_MapSelecter;

        list_selectedPath_folders = new List<string>();
        list_MapSelecter_MapObjects = new List<MapSelecter_MapObject>();

        list_mapIDs_in_all_Map_folders = new List<int>();
        list_mapIDs_in_all_Map_folders_UInt = new List<ulong>();

        // With a working directory of "C:\Game" this yields "C:\Game\Maps"; the two other paths
        // sit beneath it.
        filePath_mapsFolder = Path.GetFullPath(".") + folderPath_mapsFolder;
        filePath_mapFolder_downloads_folder = Path.GetFullPath(".") + folderPath_mapsFolder_downloadsFolder;
        filePath_mapFolder_savedMapMakerMaps_folder = Path.GetFullPath(".") + folderPath_mapsFolder_savedMapMakerMaps;


        // The folders are created here so the later Directory.GetDirectories and GetFiles calls on
        // them do not throw for a missing directory.
        StaticMethods.Check_If_Folder_Exist_Create_If_Not(filePath_mapsFolder);
        StaticMethods.Check_If_Folder_Exist_Create_If_Not(filePath_mapFolder_downloads_folder);
        StaticMethods.Check_If_Folder_Exist_Create_If_Not(filePath_mapFolder_savedMapMakerMaps_folder);

        Debug.Log("filePath_mapsFolder: " + filePath_mapsFolder);
        Debug.Log("filePath_mapFolder_downloadsFolder: " + filePath_mapFolder_downloads_folder);
        Debug.Log("filePath_mapFolder_savedMapMakerMaps_folder: " + filePath_mapFolder_savedMapMakerMaps_folder);
    }

    /// <summary>
    /// Reads the count of the ulong ID list, so it is only meaningful after
    /// add_all_mapIDs_Maps_folder_to_list has run.
    /// </summary>
    public void set_total_number_of_maps()
    {
        STATIC_TOTAL_NUMBER_OF_MAPS = list_mapIDs_in_all_Map_folders_UInt.Count;

        Debug.Log("STATIC_TOTAL_NUMBER_OF_MAPS " + STATIC_TOTAL_NUMBER_OF_MAPS.ToString());
    }
    void Start()
    {
        // Registers with GameMaster so other managers reach this instance through it.
        GameMaster.GM.setMapStorageManager(this);

        // Empty texts with time 0 also hide the last-edited date label.
        setText_MapInfo("", "", 0);

        // Select, Edit and Delete start disabled and are enabled only once a map object is
        // clicked.
        UI_Button_ChangeColorOnPointerEnter_SelectMap.setDisableButton(true);
        UI_Button_ChangeColorOnPointerEnter_MainMenu_EditMap.setDisableButton(true);
        UI_Button_ChangeColorOnPointerEnter_MainMenu_DeleteMap.setDisableButton(true); ;

        // The recursive scan starts at the Maps root and must finish before the count is taken on
        // the next call.
        add_all_mapIDs_Maps_folder_to_list(filePath_mapsFolder, FinalSettings.fileExtension_SavedMap);

        set_total_number_of_maps();

        // The active scene picks the start path: the lobby waits for networking, while the main
        // menu hides the selecter and restores the last folder.
        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_multiplayerLobby)
        {
            StartCoroutine(Coroutine_Start_MultiplayerLobby());
        }
        else if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_mainMenu)
        {
            setOpenMapSelecter(false, isMapMaker: true);
            StartCoroutine(Coroutine_Start_MainMenu());
        }
    }


    IEnumerator Coroutine_Start_MainMenu()
    {
        // Waits one frame before restoring the last map, then falls back to the root folder when
        // nothing can be restored.
        yield return null;

        if (!trySelect_last_selected_map_and_folder())
        {
            setSelectedFolderPath(filePath_mapsFolder);
        }
    }

    IEnumerator Coroutine_Start_MultiplayerLobby()
    {
        // Polls once per frame until the networked server settings exist, because
        // SERVER_set_selectedMap writes team sizes into them.
        while (GameMaster.GM.getNetworkMaster().getServerSettings_Networked() == null)
        {
            yield return null;
            UnityEngine.Debug.Log("[MapStorageManager] Coroutine_Start_MultiplayerLobby() - NetworkMaster().getServerSettings_Networked() == null. Trying again next update.");
        }

        // Only the host opens the selecter and restores its last map; clients keep it hidden
        // because the map comes from the host.
        if (NetworkServer.active)
        {
            setOpenMapSelecter(true, isMapMaker: false);

            if (!trySelect_last_selected_map_and_folder())
            {
                setSelectedFolderPath(filePath_mapsFolder);
            }
        }
        else
        {
            setOpenMapSelecter(false, isMapMaker: false);
        }
    }



    //===============________________________________ - map folders and files


    void setSelectedFolderPath(string folderPath)
    {
        // Asking for the folder that is already open does nothing, so the list is not rebuilt and
        // its highlights are kept.
        Debug.Log("[MapStorageManager] setSelectedFolderPath() " + folderPath);

        if (folderPath == selectedFolderPath)
        {
            Debug.Log("[MapStorageManager] Folder path is already selected. " + folderPath);
        }
        else
        {
            string parentFolderPath = "";

            // At the root, the parent button points to the root itself and is disabled, so
            // navigation cannot climb above the Maps folder.
            if (folderPath == filePath_mapsFolder)
            {
                parentFolderPath = filePath_mapsFolder;
                parent_folderObject_UI_Button_ChangeColorOnPointerEnter.setDisableButton(true);
            }
            else
            {
                // For ".../Maps/Custom maps", the parent becomes ".../Maps" and the parent button
                // is enabled.
                parentFolderPath = Path.GetDirectoryName(folderPath);
                parent_folderObject_UI_Button_ChangeColorOnPointerEnter.setDisableButton(false);
            }

            parent_folderObject.setFolderPath(parentFolderPath);

            Debug.Log("[MapStorageManager] parentFolderPath: " + parentFolderPath);

            selectedFolderPath = folderPath;

            // The label shows only the last path segment, such as "Downloads".
            tmp_selectedFolderName.text = Path.GetFileName(selectedFolderPath);

            Debug.Log("[MapStorageManager] selectedFolderPath: " + selectedFolderPath);

            loadFoldersAndMapsInPath(folderPath);
        }
    }

    bool trySelect_last_selected_map_and_folder()
    {
        // There are four outcomes: no stored path, a path outside the Maps folder, an existing
        // file, or a missing file. Only an existing file opens a folder and returns true.
        lastSelectedMapPath = PlayerPrefs.GetString(FinalSettings.PlayerPrefKey_MapSelecter_LastSelectedMapPath);


        Debug.Log("[MapStorageManager] trySelect_last_selected_map_and_folder() lastSelectedMapPath: " + lastSelectedMapPath);

        if (lastSelectedMapPath == "")
            return false;
        else if (!lastSelectedMapPath.StartsWith(filePath_mapsFolder))
        {
            // A stored path outside the current Maps folder is cleared so it is not tried again on
            // a later start.
            PlayerPrefs.SetString(FinalSettings.PlayerPrefKey_MapSelecter_LastSelectedMapPath, "");
            return false;
        }
        else if (File.Exists(lastSelectedMapPath))
        {
            // Only the containing folder is opened here. The map itself is selected later, inside
            // load_maps_with_extension_in_path, when its object is built and its path equals
            // lastSelectedMapPath.
            setSelectedFolderPath(Path.GetDirectoryName(lastSelectedMapPath));
            return true;
        }
        else
        {
            PlayerPrefs.SetString(FinalSettings.PlayerPrefKey_MapSelecter_LastSelectedMapPath, "");
            lastSelectedMapPath = "";
            // The flag is set here so the map load does not look for the missing file again.
            hasTriedSelectingLastSelectedMapAtStart = true;
            return false;
        }
    }



    void loadFoldersAndMapsInPath(string path)
    {
        Debug.Log("[MapStorageManager] loadFoldersAndMapsInPath: " + path);
        //destroy folder and map objects
        foreach (Transform child in transform_ScrollView_content)
        {
            // Unity's Destroy takes effect at the end of the frame, so the old objects remain
            // until then while the new ones are instantiated.
            Destroy(child.gameObject);
        }

        list_selectedPath_folders.Clear();
        list_MapSelecter_MapObjects.Clear();

        loadFolders_in_path(path);
        load_all_maps_in_path(path);
    }
    void loadFolders_in_path(string path)
    {
        // GetDirectories returns full paths of the direct subfolders only; the folder objects
        // receive these full paths.
        string[] split_path = Directory.GetDirectories(path);

        // sorts the array in alphabetical order instead of  '-' then '_' then numbers then letters
        System.Array.Sort(split_path, System.StringComparer.InvariantCulture);

        Debug.Log("[MapStorageManager] ---*** LOADING " + split_path.Length + " FOLDERS in path: " + path);

        for (int i = 0; i < split_path.Length; i++)
        {
            Debug.Log("[MapStorageManager] Added folder dir: " + split_path[i]);

            list_selectedPath_folders.Add(split_path[i]);

            MapSelecter_FolderObject folderObject = Instantiate(prefab_MapSelecter_FolderObject, transform_ScrollView_content);
            folderObject.setFolderPath(split_path[i]);
        }
    }
    void load_all_maps_in_path(string path)
    {
        // The pattern "*" + extension + "*" also matches names with text after the extension, such
        // as "a.ext.bak". The exact Extension check in the loader tells these apart.
        load_maps_with_extension_in_path(path, "*" + FinalSettings.fileExtension_SavedMap_v4 + "*");
    }
    void load_maps_with_extension_in_path(string path, string mapExtension)
    {
        DirectoryInfo directoryInfo = new DirectoryInfo(path);
        // This search is not recursive: only files directly in the open folder are listed.
        System.IO.FileInfo[] fi = directoryInfo.GetFiles(mapExtension);


        Debug.Log("[MapStorageManager] *** LOADING " + fi.Length + " "+ mapExtension + " MAPS in path: " + path);


        // The array is sorted before any object is created, so the on-screen order follows the
        // sorted order.
        fi = StaticMethods.Sort_FileInfo_Array_By_Name_Correcting_Number_Values(fi);


        for (int i = 0; i < fi.Length; i++)
        {
            // This check covers a file removed between listing and opening.
            if (File.Exists(fi[i].FullName))
            {
                BinaryFormatter bf = new BinaryFormatter();
                bf.Binder = new MapFileTypesBinder();
                // The stream is closed in finally whether deserialization succeeds or throws.
                FileStream file = File.Open(fi[i].FullName, FileMode.Open);
                // The object is created before deserialization so the catch block can remove and
                // destroy it; a corrupt or rejected file therefore leaves no entry in the list.
                MapSelecter_MapObject mapObject = Instantiate(prefab_MapSelecter_MapObject, transform_ScrollView_content);

                try
                {
                    // Only a file whose extension equals the v4 extension exactly is deserialized;
                    // any other match of the search pattern is logged as an error.
                    if (fi[i].Extension == FinalSettings.fileExtension_SavedMap_v4)
                    {
                        SavedMap_v4 savedMap_v4 = (SavedMap_v4)bf.Deserialize(file);
                        // The display name comes from the file name and overrides the stored one,
                        // so renaming the file on disk renames the map.
                        savedMap_v4.mapName = Path.GetFileNameWithoutExtension(fi[i].FullName);

                        mapObject.setMap(savedMap_v4, fi[i].FullName);
                    }
                    else
                    {
                        Debug.LogError("[MapStorageManager] load_maps_with_extension_in_path(). Extension name not found.");
                    }



                    list_MapSelecter_MapObjects.Add(mapObject);


                    // This restores the highlight of the previewed map after a reload of its
                    // folder.
                    if (mapObject.getMapPath() == string_previewed_MapObject_path)
                    {
                        mapObject.transform.GetComponent<UI_Button_ChangeColorOnPointerEnter>().setIsSelected(true);
                    }


                    // The automatic selection clicks the stored map. In the lobby it also confirms
                    // it as if Select were pressed, which succeeds only for a playable map; in the
                    // main menu it only marks a map as selected.
                    if (!hasTriedSelectingLastSelectedMapAtStart && mapObject.getMapPath() == lastSelectedMapPath)
                    {
                        Debug.Log("[MapStorageManager] mapObject.getMapPath() == lastSelectedMapPath");

                        hasTriedSelectingLastSelectedMapAtStart = true;
                        OnClick_MapObject(mapObject);

                        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_multiplayerLobby)
                        {
                            OnClick_SelectMap(null);
                        }
                        else if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_mainMenu)
                        {
                            setHasSelectedMap();
                        }
                    }
                }
                catch (System.Exception e)
                {
                    // The catch covers binder rejections, cast failures and exceptions thrown
                    // while the map is being selected automatically.
                    Debug.Log("[MapStorageManager] Error casting map " + fi[i].FullName + ". Error: " + e);
                    list_MapSelecter_MapObjects.Remove(mapObject);
                    Destroy(mapObject.gameObject);
                }
                finally
                {
                    file.Close();
                }

            }
            else
            {
                Debug.LogError("[MapStorageManager] Could not find saved map " + fi[i].FullName);
            }
        }
    }






    //===============________________________________ - map preview


    public void disableMapMakerButtonsIfNoMapIsPreviewed()
    {
    }



    /// <summary>
    /// Returns true while a clicked map with data is being previewed;
    /// set_selected_MapSelecter_MapObject(null) makes it false.
    /// </summary>
    public bool isMapPreviewed()
    {
        if (previewed_SavedMap_v4 != null)
        {
            return true;
        }
        else
            return false;
    }





    //===============________________________________ - mapIDs


    public List<int> getList_mapIDs_in_all_Map_folders()
    {
        return list_mapIDs_in_all_Map_folders;
    }
    public List<ulong> getList_mapIDs_UInt_in_all_Map_folders()
    {
        return list_mapIDs_in_all_Map_folders_UInt;
    }

    public void add_all_mapIDs_Maps_folder_to_list(string path, string mapExtension)
    {
        // Makes sure the folder exists before listing it, since this method may be called with any
        // path.
        StaticMethods.Check_If_Folder_Exist_Create_If_Not(path);

        // The recursion is depth-first: this folder's files are read first, then each subfolder in
        // turn. For example, Maps/Downloads/a.ext is read after the maps directly in Maps.
        string[] split_path = Directory.GetDirectories(path);

        DirectoryInfo directoryInfo = new DirectoryInfo(path);
        System.IO.FileInfo[] fi = directoryInfo.GetFiles(mapExtension);


        Debug.Log("[MapStorageManager] add_all_mapIDs_Maps_folder_to_list. Path: (" + path + "), Folders in path: " + split_path.Length + " maps in path: " + fi.Length);


        for (int i = 0; i < fi.Length; i++)
        {
            if (File.Exists(fi[i].FullName))
            {
                BinaryFormatter bf = new BinaryFormatter();
                bf.Binder = new MapFileTypesBinder();
                FileStream file = File.Open(fi[i].FullName, FileMode.Open);
                try
                {
                    if (fi[i].Extension == FinalSettings.fileExtension_SavedMap_v4)
                    {
                        // A mapID of 0 means no ID, so such maps are readable but are left out of
                        // the list and the total count.
                        ulong mapID = 0;

                        SavedMap_v4 savedMap_v4 = (SavedMap_v4)bf.Deserialize(file); 
                        savedMap_v4.mapName = Path.GetFileNameWithoutExtension(fi[i].FullName);

                        mapID = savedMap_v4.mapID;
                        if (mapID != 0)
                        {
                            // The same ID found in two files is added twice, and both copies count
                            // toward the total.
                            list_mapIDs_in_all_Map_folders_UInt.Add(mapID);
                        }
                    }
                }
                catch (System.Exception e)
                {
                    Debug.Log("[MapStorageManager] add_all_mapIDs_from_downloads_folder_to_list(). Error casting map " + fi[i].FullName + ". Error: " + e);
                }
                finally
                {
                    file.Close();
                }

            }
            else
            {
                Debug.LogError("[MapStorageManager] add_all_mapIDs_from_downloads_folder_to_list(). Could not find saved map " + fi[i].FullName);
            }
        }


        // Each subfolder is scanned with the same extension pattern, so every level of the tree is
        // included.
        for (int i = 0; i < split_path.Length; i++)
        {
            add_all_mapIDs_Maps_folder_to_list(split_path[i], mapExtension);
        }
    }

    //===============________________________________ - save map (for MapEditor)


    public bool save_map_as_SavedMap_v4_from_MapMaker(string mapName, string mapDescription, bool isSaveAsNew, bool isOverwrite_if_mapName_exist)
    {
        // The name is sanitized first, so the existence check and the written file use the same
        // file name.
        mapName = StaticMethods.string_GetSafeFilename(mapName);
        string filePath_folder;

        // Save-as-new always writes to the Custom maps folder; otherwise the map goes to the
        // folder the map maker currently has open.
        if (isSaveAsNew)
        {
            filePath_folder = filePath_mapFolder_savedMapMakerMaps_folder;
            StaticMethods.Check_If_Folder_Exist_Create_If_Not(filePath_folder);
        }
        else
        {
            filePath_folder = GameMaster.GM.getMapMakerManager().getCurrentSelected_mapFolderPath();
        }

        string mapName_with_extension = StaticMethods.string_GetSafeFilename(mapName) + FinalSettings.fileExtension_SavedMap_v4;
        bool does_the_same_file_name_already_exist = StaticMethods.Does_file_with_the_same_name_already_exist_in_folder(mapName_with_extension, filePath_folder);

        // When the name exists and overwriting is off, the method returns false before writing
        // anything, so the caller can ask the user first.
        if (!isOverwrite_if_mapName_exist && does_the_same_file_name_already_exist)
        {
            return false;
        }
        else
        {
            // The writer's result is returned as is. The map maker's current map info is updated
            // only on success, so it always names a file that was written.
            bool savedMapInSavedMapMakerMapsFolder = MapSaver_Map_v4.create_and_save_SavedMap_v4(GameMaster.GM.getMapManager(), mapName, mapDescription, filePath_folder, isOverwrite_if_mapName_exist);


            if (savedMapInSavedMapMakerMapsFolder)
            {
                GameMaster.GM.getMapMakerManager().setCurrentSelectedMapInfo(mapName, filePath_folder);
            }
            return savedMapInSavedMapMakerMapsFolder;

        }
    }





    //===============________________________________ - button logic

    public void OnClick_FolderObject(string folderPath)
    {
        // A folder click goes through the same path as startup, so clicking the open folder again
        // does nothing.
        setSelectedFolderPath(folderPath);
    }

    public void OnClick_HomeFolder()
    {
        // Returns to the Maps root; the parent button is disabled there.
        setSelectedFolderPath(filePath_mapsFolder);
    }

    public void OnClick_MapObject(MapSelecter_MapObject mapSelecter_MapObject)
    {
        // A map click only previews the map. Confirming it for play needs OnClick_SelectMap.
        set_selected_MapSelecter_MapObject(mapSelecter_MapObject);
    }

    public void set_selected_MapSelecter_MapObject(MapSelecter_MapObject mapSelecter_MapObject)
    {
        // Every highlight is cleared first, so at most one map object stays highlighted.
        for (int i = 0; i < list_MapSelecter_MapObjects.Count; i++)
        {
            list_MapSelecter_MapObjects[i].transform.GetComponent<UI_Button_ChangeColorOnPointerEnter>().setIsSelected(false);
        }

        if (mapSelecter_MapObject == null)
        {
            // A null object resets the preview, the info texts and the 3D preview, and disables
            // the three action buttons.
            string_previewed_MapObject_path = null;
            setPreviewedSavedMapsToNull();
            setText_MapInfo("", "", 0);
            mapPreview.deletePreviousPreviewedMap(transform_ShipSelecterMapPreview);

            UI_Button_ChangeColorOnPointerEnter_SelectMap.setDisableButton(true);
            UI_Button_ChangeColorOnPointerEnter_MainMenu_EditMap.setDisableButton(true);
            UI_Button_ChangeColorOnPointerEnter_MainMenu_DeleteMap.setDisableButton(true);
        }
        else
        {
            mapSelecter_MapObject.transform.GetComponent<UI_Button_ChangeColorOnPointerEnter>().setIsSelected(true);


            string_previewed_MapObject_path = mapSelecter_MapObject.getMapPath();

            // The previous preview is cleared first, so an object without map data leaves nothing
            // previewed; Select then reports that no map is selected.
            setPreviewedSavedMapsToNull();

            if (mapSelecter_MapObject.getSavedMap_v4() != null)
            {
                setText_MapInfo(Path.GetFileNameWithoutExtension(mapSelecter_MapObject.getMapPath()), Path.GetFileName(mapSelecter_MapObject.getMapPath()), mapSelecter_MapObject.getSavedMap_v4().unixTime_lastTimeEdited);
                selected_map_full_filePath = mapSelecter_MapObject.getMapPath();

                // set the info
                previewed_SavedMap_v4 = mapSelecter_MapObject.getSavedMap_v4();
                // Both the info panel and the 3D preview under the ship selecter transform show
                // the clicked map.
                mapPreview.setMapToPreview(mapSelecter_MapObject.getSavedMap_v4(), true, transform_ShipSelecterMapPreview);
            }

            UI_Button_ChangeColorOnPointerEnter_SelectMap.setDisableButton(false);
            UI_Button_ChangeColorOnPointerEnter_MainMenu_EditMap.setDisableButton(false);
            UI_Button_ChangeColorOnPointerEnter_MainMenu_DeleteMap.setDisableButton(false);


            // Any pending delete confirmation is cancelled when another map is clicked.
            setConfirmMapDelete(false);
        }
    }

    public void setText_MapInfo(string mapName, string fileNameWithExtension, long unixTime_lastTimeEdited)
    {
        tmp_previewed_MapObject_MapName.text = mapName;
        tmp_previewed_MapObject_FullFileName.text = fileNameWithExtension;

        // A time of 0 means unknown: the date label is hidden and its parameter is set to the bare
        // format text.
        if (unixTime_lastTimeEdited != 0)
        {
            tmp_previewed_MapObject_LastEditedDate.enabled = true;
            // The date parameter is filled in the "yyyy.MM.dd" format, for example 2020.01.31.
            localizationParamsManager_lastDateEdited.SetParameterValue("date", StaticMethods.get_string_date_from_unixTime(unixTime_lastTimeEdited, "yyyy.MM.dd"));
        }
        else
        {
            tmp_previewed_MapObject_LastEditedDate.enabled = false;
            localizationParamsManager_lastDateEdited.SetParameterValue("date", "yyyy.MM.dd");
        }
    }

    public void OnClick_SelectMap(BaseEventData baseEventData)
    {
        // There are three branches: a playable map is stored and selected; no previewed map shows
        // one message; an unplayable map shows another.
        Debug.Log("[MapStorageManager] OnClick_SelectMap() " + string_previewed_MapObject_path);

        if (isPreviewedMapPlayable())
        {
            // playable check
            // is the player able to start a game with the previewed SavedMap

            PlayerPrefs.SetString(FinalSettings.PlayerPrefKey_MapSelecter_LastSelectedMapPath, string_previewed_MapObject_path);

            // This is always true inside this branch, because isPreviewedMapPlayable returns false
            // for null.
            if (previewed_SavedMap_v4 != null)
            {
                setSelectedMap(previewed_SavedMap_v4, string_previewed_MapObject_path);
            }
        }
        else if(previewed_SavedMap_v4 == null)
        {
            GameMaster.GM.getScreenMessagesUIManager().addSreenMessage(ScreenMessageType.SCREEN_MESSAGE_MAPMANAGER_NO_MAP_SELECTED, null);
        }
        else
        {
            GameMaster.GM.getScreenMessagesUIManager().addSreenMessage(ScreenMessageType.MapEditor_SelectedMapDoesNotMeetMapRequirements, null);
        }
    }
    public bool isPreviewedMapPlayable()
    {
        // Returns true only when a map is previewed and its own isMapPlayable flag is set; null
        // gives false.
        if(previewed_SavedMap_v4 != null)
        {
            if (previewed_SavedMap_v4.isMapPlayable)
                return true;
        }

        return false;
    }
    public void setSelectedMap(SavedMap_v4 selected_map, string filePath)
    {
        // A null path keeps the map's existing name, for example when no file path is available.
        if (filePath != null)
            selected_map.mapName = Path.GetFileNameWithoutExtension(filePath);

        Debug.Log("[MapStorageManager] setSelectedMap() " + selected_map.mapName);

        // The previous selection is cleared before the new one is assigned.
        setSelectedSavedMapsToNull();

        this.selected_SavedMap_v4 = selected_map;



        // The selected map is drawn under the lobby transform, apart from the browser preview.
        mapPreview.setMapToPreview(selected_map, true, transform_MultiplayerLobby_SelectedMapPreview);
        tmp_MultiplayerLobby_SelectedMapName.text = selected_map.mapName;

        // The host pushes team sizes, the map ID and the Steam lobby state and builds the packet;
        // a client only checks whether it holds the map locally.
        if(NetworkServer.active)
        {
            SERVER_set_selectedMap(selected_map);
            savedMap_v4_packet = new SavedMap_v4_packet(selected_map);
        }
        else
        {
            CLIENT_set_selectedMap_v4(selected_map);

        }

        // Any map change starts a coroutine that cancels players' ready states in the lobby.
        StartCoroutine(Coroutine_MultiplayerLobby_HostChangedMap_CancelReadyState());

        setHasSelectedMap();
        // Selecting always closes the selecter and marks a map as selected, so the lobby close
        // button no longer warns.
        setOpenMapSelecter(false, isMapMaker: false);
    }

    [Server]
    public void SERVER_set_selectedMap(SavedMap_v4 savedMap)
    {
        // Returns early with a warning when no server is running.
        if (!NetworkServer.active) { UnityEngine.Debug.LogWarning("[Server] function 'System.Void MapStorageManager::SERVER_set_selectedMap(SavedMap_v4)' called when server was not active"); return; }


        // get the maximum number of players(spawn points) from the map
        Debug.Log("[SERVER_set_selectedMap v4] setMaxNumberOfPlayersInEachTeam - team1: " + savedMap.numberOfTeam1SpawnPoints + ", team2: " + savedMap.numberOfTeam2SpawnPoints);
        // Each team's maximum player count equals that team's number of spawn points in the map.
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked().setMaxNumberOfPlayersInEachTeam(savedMap.numberOfTeam1SpawnPoints, savedMap.numberOfTeam2SpawnPoints);


        // set map ID
        StartCoroutine(Coroutine_MultiplayerLobby_Networked_setSyncVar_selectedMapID(savedMap.mapID));


        // The Steam lobby is made public only after its ping location is known, using the
        // coroutine below.
        StartCoroutine(Coroutine_setServerPublic_after_setting_serverPingLocation_and_selectedMap());
    }

    IEnumerator Coroutine_MultiplayerLobby_HostChangedMap_CancelReadyState()
    {
        Debug.Log("[MapStorageManager] Coroutine_MultiplayerLobby_HostChangedMap_CancelReadyState()");

        // Cancels ready states only if the lobby manager exists when the coroutine starts;
        // otherwise it yields one frame and ends.
        if(GameMaster.GM.getMultiplayerLobbyManager() == null)
        {
            yield return null;
        }
        else
        {
            GameMaster.GM.getMultiplayerLobbyManager().hostMadeChangesToGameSettings_CancelReadyState();
        }
    }


    IEnumerator Coroutine_MultiplayerLobby_Networked_setSyncVar_selectedMapID(ulong mapID)
    {
        Debug.Log("[MapStorageManager] Coroutine_MultiplayerLobby_Networked_setSyncVar_selectedMapID() - mapID: " + mapID);

        // Polls every frame until both the lobby manager and its networked object exist, then
        // writes the map ID into the networked object.
        while (GameMaster.GM.getMultiplayerLobbyManager() == null || GameMaster.GM.getMultiplayerLobbyManager().getMultiplayerLobby_Networked() == null)
        {
            Debug.Log("[MapStorageManager] Coroutine_MultiplayerLobby_Networked_setSyncVar_selectedMapID() - getMultiplayerLobbyManager().getMultiplayerLobby_Networked() == null - trying again next update.");
            yield return null;
        }

        GameMaster.GM.getMultiplayerLobbyManager().getMultiplayerLobby_Networked().setSyncVar_selectedMapID(mapID);
    }

    IEnumerator Coroutine_setServerPublic_after_setting_serverPingLocation_and_selectedMap()
    {
        Debug.Log("[MapStorageManager] Coroutine_setServerPublic_after_setting_serverPingLocation_and_selectedMap()");

        // Polls every 0.1 seconds with no limit until the Steam lobby exists and has its ping
        // location.
        while (GameMaster.GM.getSteamManager().getSteamLobby_Heathen() == null || !GameMaster.GM.getSteamManager().getSteamLobby_Heathen().getHasSetServerPingLocation())
        {
            Debug.Log("[MapStorageManager] Coroutine_setServerPublic_after_setting_serverPingLocation_and_selectedMap() FAILED. Trying again in 100ms.");
            yield return new WaitForSeconds(0.1f);
        }

        Debug.Log("[MapStorageManager] Coroutine_setServerPublic_after_setting_serverPingLocation_and_selectedMap() SUCCESSFUL.");
        GameMaster.GM.getSteamManager().getSteamLobby_Heathen().setServerPublic_after_setting_serverPingLocation_and_selectedMap();
    }


    [Client]
    public void CLIENT_set_selectedMap_v4(SavedMap_v4 selected_map)
    {
        // Returns early with a warning when no client is active.
        if (!NetworkClient.active) { UnityEngine.Debug.LogWarning("[Client] function 'System.Void MapStorageManager::CLIENT_set_selectedMap_v4(SavedMap_v4)' called when client was not active"); return; }



        // The lookup uses the IDs collected at Start, so a map saved in this session is not among
        // them.
        if (doMapExistInMapsFolders(selected_map))
        {
            Debug.Log("[MapStorageManager] CLIENT_set_selectedMap_v3() Map already exist in downloads folder.");

            GameMaster.GM.getMultiplayerLobbyManager().setSelectedMap_as_Saved(true);
        }
        else
        {
            Debug.Log("[MapStorageManager] CLIENT_set_selectedMap_v3() Map does NOT already exist in downloads folder.");

            GameMaster.GM.getMultiplayerLobbyManager().setSelectedMap_as_Saved(false);
        }
    }
    public bool doMapExistInMapsFolders(SavedMap_v4 selected_map)
    {
        // Matches by map ID only. The scan never adds 0, so a map whose ID is 0 always gives
        // false.
        return getList_mapIDs_UInt_in_all_Map_folders().Contains(selected_map.mapID);
    }


    public void setHasSelectedMap()
    {
        hasSelectedMap = true;
    }





    public void OnClick_CloseMapSelector(BaseEventData baseEventData)
    {
        // In the lobby, closing is refused until a map is selected; after the allowed warnings the
        // player leaves the lobby instead.
        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_multiplayerLobby)
        {
            // server and client
            if (hasSelectedMap)
            {
                // close the map selector
                setOpenMapSelecter(false, isMapMaker: false);
            }
            else
            {
                // select at least 1 map before closing; 

                // after the allowed number of warnings, leave the lobby

                if (number_of_times_player_tried_to_close_map_selecter_without_selecting_a_map < number_of_times_player_can_try_to_close_map_selecter_without_selecting_a_map_before_leaving_multiplayer_lobby)
                {
                    GameMaster.GM.getScreenMessagesUIManager().addSreenMessage(ScreenMessageType.MapManager_Select_a_map_to_create_game, null);
                    number_of_times_player_tried_to_close_map_selecter_without_selecting_a_map++;
                }
                else
                {
                    GameMaster.GM.getMultiplayerLobbyManager().OnClick_LeaveLobby();
                }
            }
        }
        else if(SceneManager.GetActiveScene().name == FinalSettings.sceneName_mainMenu)
        {
            // in main menu

            setOpenMapSelecter(false, isMapMaker: true);
        }
    }
    public void OnClick_CreateNewMap(BaseEventData data)
    {
        // Clears the static load path before loading the editor scene, whereas OnClick_EditMap
        // stores the selected file's path there.
        MapMakerManager.LOAD_MAP_FROM_FILE_PATH = null;

        setOpenMapSelecter(false, true);

        GameMaster.GM.getLoadingScreenUI().setLoadingInfo(LoadingScreen_LoadingInfo.LoadingInfo_LoadingMapEditorScene, LoadingScreen_LoadingInfo.LoadingInfo_NoText);
        SceneManager.LoadScene(FinalSettings.sceneName_mapMakerScene);
    }
    public void OnClick_EditMap(BaseEventData data)
    {
        // Returns when the button is disabled, since this handler can still be invoked while the
        // button only looks disabled.
        if (UI_Button_ChangeColorOnPointerEnter_MainMenu_EditMap.getIsDisableButton())
            return;

        // Stores the map being edited so the selecter returns to it on the next start.
        PlayerPrefs.SetString(FinalSettings.PlayerPrefKey_MapSelecter_LastSelectedMapPath, string_previewed_MapObject_path);


        MapMakerManager.LOAD_MAP_FROM_FILE_PATH = getSelected_map_full_filePath();

        setOpenMapSelecter(false, true);
        GameMaster.GM.getLoadingScreenUI().setLoadingInfo(LoadingScreen_LoadingInfo.LoadingInfo_LoadingMapEditorScene, LoadingScreen_LoadingInfo.LoadingInfo_NoText);
        SceneManager.LoadScene(FinalSettings.sceneName_mapMakerScene);
    }

    public void OnClick_DeleteMap(BaseEventData data)
    {
        if (UI_Button_ChangeColorOnPointerEnter_MainMenu_DeleteMap.getIsDisableButton())
            return;

        // A delete takes two steps: this call swaps in the cancel button and enables confirm, and
        // OnClick_ConfirmDeleteMap performs the delete.
        setConfirmMapDelete(true);
    }

    public void OnClick_ConfirmDeleteMap(BaseEventData data)
    {
        if (UI_Button_ChangeColorOnPointerEnter_MainMenu_ConfirmDeleteMap.getIsDisableButton())
            return;

        // Leaves confirm mode before deleting, so the buttons are back in their normal state
        // afterwards.
        setConfirmMapDelete(false);
        deleteSelectedMap();
    }

    public void setConfirmMapDelete(bool isConfirm)
    {
        // True shows cancel and enables confirm; false shows delete again and disables confirm.
        if(isConfirm)
        {
            obj_Button_DeleteMap.SetActive(false);
            obj_Button_CancelDeleteMap.SetActive(true);

            UI_Button_ChangeColorOnPointerEnter_MainMenu_ConfirmDeleteMap.setDisableButton(false);
        }
        else
        {
            obj_Button_DeleteMap.SetActive(true);
            obj_Button_CancelDeleteMap.SetActive(false);

            UI_Button_ChangeColorOnPointerEnter_MainMenu_ConfirmDeleteMap.setDisableButton(true);
        }
    }

    public void OnClick_CancelDeleteMap(BaseEventData data)
    {
        setConfirmMapDelete(false);
    }


    public void deleteSelectedMap()
    {
        // The order is: delete the file, reload its folder, clear the selection, show a message
        // using the kept path, then decrement the map count.
        UnityEngine.Debug.Log("[MapStorageManager] deleteSelectedMap()");
        
        if(File.Exists(getSelected_map_full_filePath()))
        {
            File.Delete(getSelected_map_full_filePath());
            // Reloads the folder that held the file, so the deleted entry disappears from the
            // list.
            loadFoldersAndMapsInPath(Path.GetDirectoryName(getSelected_map_full_filePath()));
            // Clearing the selection leaves selected_map_full_filePath unchanged, so the message
            // below still gets the deleted file's name.
            set_selected_MapSelecter_MapObject(null);
            Debug.Log("[MapStorageManager] map deleted successfully: " + getSelected_map_full_filePath());


            GameMaster.GM.getScreenMessagesUIManager().addSreenMessage(ScreenMessageType.MapEditor_DeletedMap, Path.GetFileNameWithoutExtension(getSelected_map_full_filePath()));

            // The count drops by one even when the deleted map had an ID of 0 and was never
            // counted.
            STATIC_TOTAL_NUMBER_OF_MAPS--;
        }
        else
        {
            Debug.Log("[MapStorageManager] map NOT deleted. could not find map in path: " + getSelected_map_full_filePath());
        }
    }



    public void setSelectedSavedMapsToNull()
    {
        selected_SavedMap_v4 = null;
    }
    public void setPreviewedSavedMapsToNull()
    {
        previewed_SavedMap_v4 = null;
    }

    public void setOpenMapSelecter(bool isOpen, bool isMapMaker)
    {
        // isMapMaker is used only when opening: it shows the lobby Select button or the main-menu
        // editor buttons. Closing leaves both groups as they were.
        isMapSelecterOpen = isOpen;

        if (isMapSelecterOpen)
        {
            // Alpha, raycast blocking and interactability change together, so a hidden selecter
            // cannot be clicked.
            canvasGroup.alpha = 1;
            canvasGroup.blocksRaycasts = true;
            canvasGroup.interactable = true;

            selectMapButton_multiplayerLobbyOnly.SetActive(!isMapMaker);
            mapMaker_buttons_MainMenuOnly.SetActive(isMapMaker);
        }
        else
        {
            canvasGroup.alpha = 0;
            canvasGroup.blocksRaycasts = false;
            canvasGroup.interactable = false;
        }
    }

    public SavedMap_v4 getSelected_SavedMap_v4()
    {
        return selected_SavedMap_v4;
    }

    public bool getHasSelectedMap()
    {
        return hasSelectedMap;
    }

    public string getSelected_map_full_filePath()
    {
        return selected_map_full_filePath;
    }

    public SavedMap_v4_packet getSavedMap_v4_packet()
    {
        return savedMap_v4_packet;
    }





    public void OnScroll_when_pointer_is_over_map_or_folder_object(float scrollDirection)
    {
        float scrollSensitivity = scrollRect_Folders_and_Maps.scrollSensitivity;

        // The scrollable distance equals the content height minus the viewport height; with 1000
        // and 400 it is 600.
        float maxScrollPos = scrollRect_Folders_and_Maps.content.sizeDelta.y - scrollRect_Folders_and_Maps.viewport.rect.height;

        float change = scrollSensitivity * scrollDirection;

        // A pixel step becomes a change in the 0 to 1 normalized position. With sensitivity 10 and
        // direction 1, 10 / 600 ≈ 0.0167 is added.
        scrollRect_Folders_and_Maps.verticalNormalizedPosition += change / maxScrollPos;
    }

}

// only the map's own types may be read back from a map file
sealed class MapFileTypesBinder : System.Runtime.Serialization.SerializationBinder
{
    public override System.Type BindToType(string assemblyName, string typeName)
    {
        // Resolves the assembly-qualified name; a name that does not resolve gives null and is
        // rejected like any disallowed type.
        System.Type type = System.Type.GetType(typeName + ", " + assemblyName);
        if (type == null || !isAllowedType(type))
        {
            // The exception is raised during Deserialize, so the loaders' catch blocks skip that
            // file.
            throw new System.Runtime.Serialization.SerializationException("Type not allowed in a map file: " + typeName);
        }
        return type;
    }

    // arrays and generic arguments are checked recursively, so a List<X> is allowed only if X is a map type too
    static bool isAllowedType(System.Type type)
    {
        // An array is allowed when its element type is; Vector2_Serializable[] is allowed because
        // Vector2_Serializable is.
        if (type.IsArray)
        {
            return isAllowedType(type.GetElementType());
        }

        // Primitive types such as int, float and bool are allowed. string is not a primitive and
        // is not listed here.
        if (type.IsPrimitive || type == typeof(SavedMap_v4) || type == typeof(Vector2_Serializable))
        {
            return true;
        }

        // Subtypes of MapData_v4 are accepted only when they come from the same assembly as
        // MapData_v4 itself.
        if (typeof(MapData_v4).IsAssignableFrom(type))
        {
            return type.Assembly == typeof(MapData_v4).Assembly;
        }

        if (type.IsGenericType)
        {
            System.Type definition = type.GetGenericTypeDefinition();
            // Only these four generic definitions are allowed. GenericEqualityComparer is matched
            // by name because a serialized Dictionary also stores its comparer, and that type is
            // not public.
            if (definition != typeof(Dictionary<,>) && definition != typeof(KeyValuePair<,>) && definition != typeof(List<>) &&
                definition.FullName != "System.Collections.Generic.GenericEqualityComparer`1")
            {
                return false;
            }

            // Each type argument is checked with the same rules. Dictionary<int, T> passes when T
            // derives from MapData_v4 in that assembly, since int is primitive.
            foreach (System.Type argument in type.GetGenericArguments())
            {
                if (!isAllowedType(argument))
                {
                    return false;
                }
            }
            return true;
        }

        // Any other type, including string and non-generic framework classes, is rejected.
        return false;
    }
}
