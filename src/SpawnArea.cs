/*
 * Places and owns the ship spawn points of one team's spawn area and keeps their team number in
 * step with its own synced team number. In Awake it creates one ShipSpawnPoint per child of the
 * socket-position transform, but only in the map maker scene or on a running server; the server
 * then spawns each one over the network. In OnStartServer each point gets this object's netId. A
 * coroutine keeps retrying, once per fixed update, to register the area with the terrain manager.
 * Clients add the area and its shield to the minimap on start, and destruction inside a loaded
 * scene undoes those registrations.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Mirror;
using UnityEngine.SceneManagement;

public partial class SpawnArea : NetworkBehaviour {

    [SerializeField]
    public short spawnAreaTypeID = -1;

    public GameObject prefab_ShipSpawnPoint;
    public GameObject prefab_SpawnAreaShield;

    public Vector2 spawnAreaPosition;

    private bool hasAddedSelfToTerrainManager = false;
    private bool hasSetUp_UI_stuff = false;

    public SpawnAreaColliderGenerator spawnAreaColliderGenerator;
    [SerializeField] public SpawnAreaShield spawnAreaShield;

    // synced vars
    [SyncVar(hook = nameof(hook_setSpawnArea_TeamNumber))] [SerializeField] private short spawnArea_teamNumber;
    // synced vars

    [SerializeField] private Transform t_spawnPointPositions_parent;

    [SerializeField] private GameObject obj_SpawnArea_InGame_Colliders_parent;

    [SerializeField] private Transform t_MapMaker_Colliders;

    [SerializeField] private Terrain_MaskedSpriteManager terrain_MaskedSpriteManager;

    [SerializeField] private Transform t_Visuals_SpritePosition;

    /// <summary>
    /// Filled in socket-child order by create_ShipSpawnPoints_in_sockets; the same list is later
    /// walked to hand out the netId and the team number.
    /// </summary>
    private List<ShipSpawnPoint> list_belongingShipSpawnPoints;


    /// <summary>
    /// Plain storage behind the getters and setters further down; none of these three values is
    /// synced or read within this class.
    /// </summary>
    private byte optional_byte_value1;
    private int optional_int_value1;
    private float optional_float_value1;






    void Awake() {
        // The list must exist before create_ShipSpawnPoints_in_sockets runs at the end of Awake,
        // because that method adds to it.
        list_belongingShipSpawnPoints = new List<ShipSpawnPoint>();

        spawnAreaColliderGenerator = transform.GetComponent<SpawnAreaColliderGenerator>();

        // In the map maker scene the map-maker colliders are switched on and the in-game colliders
        // off; in any other scene the map-maker colliders are destroyed outright.
        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_mapMakerScene) {
            t_MapMaker_Colliders.gameObject.SetActive(true);
            obj_SpawnArea_InGame_Colliders_parent.gameObject.SetActive(false);
        } else {
            Destroy(t_MapMaker_Colliders.gameObject);
        }

        create_ShipSpawnPoints_in_sockets();
    }

    void Start() {
        StartCoroutine(Coroutine_addSelfToTerrainManager());
    }











    public void create_ShipSpawnPoints_in_sockets() {
        // Clients skip creation entirely; on a server the points created here are handed to
        // NetworkServer.Spawn below.
        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_mapMakerScene || NetworkServer.active) {
            for (int k = 0; k < getTransform_spawnPointPositions_parent().childCount; k++) {

                GameObject obj_ShipSpawnPoint;
                ShipSpawnPoint obj_shipSpawnPoint_script;

                if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_mapMakerScene) {
                    // In the map maker each point is parented to its socket child, so it follows
                    // the area; it cannot be selected on its own and keeps a reference to the
                    // map-maker colliders.
                    obj_ShipSpawnPoint = Instantiate(prefab_ShipSpawnPoint, getTransform_spawnPointPositions_parent().GetChild(k).position, getTransform_spawnPointPositions_parent().GetChild(k).rotation, getTransform_spawnPointPositions_parent().GetChild(k));
                    obj_shipSpawnPoint_script = obj_ShipSpawnPoint.GetComponent<ShipSpawnPoint>();
                    MapMaker_WorldMapObject tObj_mapMaker_worldMapObject = obj_ShipSpawnPoint.GetComponent<MapMaker_WorldMapObject>();

                    tObj_mapMaker_worldMapObject.setCanBeSelected(false);

                    obj_shipSpawnPoint_script.t_isShipSpawnPoint_created_by_SpawnArea_mapMakerColliders = t_MapMaker_Colliders;

                    obj_shipSpawnPoint_script.setSpawnArea_parent(this);
                } else {
                    // In-game the point has no parent; the area keeps track of it only through the
                    // list and setSpawnArea_parent.
                    obj_ShipSpawnPoint = Instantiate(prefab_ShipSpawnPoint, getTransform_spawnPointPositions_parent().GetChild(k).position, getTransform_spawnPointPositions_parent().GetChild(k).rotation);
                    obj_shipSpawnPoint_script = obj_ShipSpawnPoint.GetComponent<ShipSpawnPoint>();

                    obj_shipSpawnPoint_script.setSpawnArea_parent(this);
                }

                obj_shipSpawnPoint_script.setIsShipSpawnPoint_created_by_SpawnArea(true);
                // Priority is the start value plus the socket index: with a start value of 10, the
                // third socket (k = 2) gets 12.
                obj_shipSpawnPoint_script.setSpawnPointPriorityNumber((short)(ClientSettings.MAPMAKER_SpawnArea_ShipSpawnPoint_Starting_Priority + k));
                // Takes whatever team number the field holds at this moment; later changes reach
                // the point through setSpawnArea_teamNumber.
                obj_shipSpawnPoint_script.setSpawnPointTeamNumber(spawnArea_teamNumber);
                obj_shipSpawnPoint_script.setDisableColliderAndVisuals(false);

                list_belongingShipSpawnPoints.Add(obj_shipSpawnPoint_script);

                if (NetworkServer.active) {
                    NetworkServer.Spawn(obj_ShipSpawnPoint);
                }
            }
        }
    }










    /// <summary>
    /// Runs until the terrain manager and its spawn-area list exist. While it waits, the transform
    /// sits once in GameMaster's not-finished list; it is removed in the same pass that registers
    /// it, and the loop then ends without yielding again.
    /// </summary>
    IEnumerator Coroutine_addSelfToTerrainManager() {
        while (!hasAddedSelfToTerrainManager) {

            if (GameMaster.GM.getMapManager() != null && GameMaster.GM.getMapManager().getTerrainManager() != null && GameMaster.GM.getMapManager().getTerrainManager().getList_SpawnAreas() != null) {
                GameMaster.GM.getMapManager().getTerrainManager().addSpawnArea(this);

                hasAddedSelfToTerrainManager = true;

                if (GameMaster.GM.getList_transforms_not_finished_setting_up().Contains(transform)) GameMaster.GM.getList_transforms_not_finished_setting_up().Remove(transform);
            }

            if (!hasAddedSelfToTerrainManager) {
                if (!GameMaster.GM.getList_transforms_not_finished_setting_up().Contains(transform)) GameMaster.GM.getList_transforms_not_finished_setting_up().Add(transform);
                yield return new WaitForFixedUpdate();

            }
        }
    }







    /// <summary>
    /// The spawn points are created in Awake, before this object has a netId, so the netId is
    /// handed to them here in a second pass.
    /// </summary>
    public override void OnStartServer() {
        base.OnStartServer();
        setSyncValuesFromServer();

        for(int k = 0; k < list_belongingShipSpawnPoints.Count; k++) {
            list_belongingShipSpawnPoints[k].set_SyncVar_SpawnArea_parent_netID(netId);
        }
    }

    /// <summary>
    /// Minimap registration is tried only once here; if the UI parts are not there yet, nothing is
    /// retried.
    /// </summary>
    public override void OnStartClient() {
        base.OnStartClient();

        try_add_self_to_minimap();
        try_add_spawn_area_shield_to_minimap();
    }










    public void setSyncValuesFromServer() {


    }









    /// <summary>
    /// Mirror calls this when the synced value changes; it goes through the setter so the spawn
    /// points and the shield follow the new team.
    /// </summary>
    private void hook_setSpawnArea_TeamNumber(short oldValue, short newValue) {
        setSpawnArea_teamNumber(newValue);
    }













    /// <summary>
    /// The shield is instantiated as a child at this area's position and rotation, which lets
    /// SpawnAreaShield find this area through GetComponentInParent.
    /// </summary>
    public void createSpawnAreaShield() {
        GameObject obj_SpawnAreaShield = Instantiate(prefab_SpawnAreaShield, transform.position, transform.rotation, transform);
        spawnAreaShield = obj_SpawnAreaShield.transform.GetComponent<SpawnAreaShield>();
    }



    /// <summary>
    /// Adds one compass arrow, aimed at the first child, only when the game manager, the UI manager
    /// and the compass all exist. A team number that matches neither team adds no arrow but still
    /// sets the flag, so later calls do nothing.
    /// </summary>
    public void setUp_UI_stuff() {

        if (!hasSetUp_UI_stuff && GameMaster.GM.getGameManager() != null && GameMaster.GM.getGameManager().inGameUIManager != null && GameMaster.GM.getGameManager().inGameUIManager.getCompass() != null) {
            if(spawnArea_teamNumber == FinalSettings.team1Number) {
                GameMaster.GM.getGameManager().inGameUIManager.getCompass().addCompassArrow(transform.GetChild(0), CompassArrowType.SpawnArea_Team1, transform.GetComponentInChildren<CompassObject_InsideCameraBoundsChecker>(), out CompassArrow tSpawnAreaArrow);
            } else if(spawnArea_teamNumber == FinalSettings.team2Number) {
                GameMaster.GM.getGameManager().inGameUIManager.getCompass().addCompassArrow(transform.GetChild(0), CompassArrowType.SpawnArea_Team2, transform.GetComponentInChildren<CompassObject_InsideCameraBoundsChecker>(), out CompassArrow tSpawnAreaArrow);
            }
            hasSetUp_UI_stuff = true;
        }

        Debug.Log("[SpawnArea] hasSetUp_UI_stuff = " + hasSetUp_UI_stuff);

    }

    /// <summary>
    /// Waits one fixed update before each attempt and stops once setUp_UI_stuff has set the flag.
    /// </summary>
    private IEnumerator Coroutine_try_set_up_UI_stuff() {
        while(!hasSetUp_UI_stuff) {
            yield return new WaitForFixedUpdate();
            setUp_UI_stuff();
        }

    }









    /// <summary>
    /// The parameter hides the field: the bare name is the argument, while
    /// this.spawnArea_teamNumber reads the synced field after the assignment.
    /// </summary>
    public void setSpawnArea_teamNumber(short spawnArea_teamNumber) {
        NetworkspawnArea_teamNumber = spawnArea_teamNumber;

        for(int k = 0; k < list_belongingShipSpawnPoints.Count; k++) {
            list_belongingShipSpawnPoints[k].setSpawnPointTeamNumber(this.spawnArea_teamNumber);
        }

        // Expects spawnAreaShield to be assigned already, for example by createSpawnAreaShield or
        // in the inspector.
        this.spawnAreaShield.setTeamNumber(spawnArea_teamNumber);
    }

    public short getSpawnArea_teamNumber() {
        return spawnArea_teamNumber;
    }

    public Transform getTransform_spawnPointPositions_parent() {
        return t_spawnPointPositions_parent;
    }






    /// <summary>
    /// Cleanup runs only while the scene is still loaded; during scene unload the terrain manager
    /// and minimap are left alone.
    /// </summary>
    void OnDestroy() {
        if (gameObject.scene.isLoaded) {
            removeSelfFromTerrainManager();
            try_remove_self_from_minimap();
            try_remove_spawn_area_shield_from_minimap();
        } else {

        }
    }







    /// <summary>
    /// If registration never happened, the polling coroutine is stopped so that it cannot add this
    /// area after it has been destroyed.
    /// </summary>
    public void removeSelfFromTerrainManager() {
        if (hasAddedSelfToTerrainManager) {
            GameMaster.GM.getMapManager().getTerrainManager().removeSpawnArea(this);
        } else {
            StopAllCoroutines();
        }
    }






    public byte getOptionalByte_value1() {
        return optional_byte_value1;
    }

    public void set_optional_byte_value1(byte optional_byte_value1) {
        this.optional_byte_value1 = optional_byte_value1;
    }

    public int getOptionalInt_value1() {
        return optional_int_value1;
    }

    public void set_optional_int_value1(int optional_int_value1) {
        this.optional_int_value1 = optional_int_value1;
    }

    public float getOptionalFloat_value1() {
        return optional_float_value1;
    }

    public void set_optional_float_value1(float optional_float_value1) {
        this.optional_float_value1 = optional_float_value1;
    }

    /// <summary>
    /// Returns the live list itself, so changes made by callers affect this area.
    /// </summary>
    public List<ShipSpawnPoint> getList_belongingShipSpawnPoints() {
        return list_belongingShipSpawnPoints;
    }







    public Terrain_MaskedSpriteManager getTerrain_MaskedSpriteManager() {
        return terrain_MaskedSpriteManager;
    }

    public Transform GetVisuals_SpritePosition() {
        return t_Visuals_SpritePosition;
    }
    







    /// <summary>
    /// Does nothing unless the UI manager, the minimap manager and its terrain manager all exist.
    /// </summary>
    private void try_add_self_to_minimap() {
        if (GameMaster.GM.getGameManager().inGameUIManager != null && GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager() != null && GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager().getMinimap_TerrainManager() != null ) {
            GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager().getMinimap_TerrainManager().add_Minimap_UI_Spawn_Area_Object(this);
        }
    }

    private void try_remove_self_from_minimap() {
        if (GameMaster.GM.getGameManager().inGameUIManager != null && GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager() != null && GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager().getMinimap_TerrainManager() != null) {
            GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager().getMinimap_TerrainManager().remove_Minimap_UI_Spawn_Area_Object(this);
        }
    }





    /// <summary>
    /// Registers whatever spawnAreaShield refers to at this point; the removal below must see the
    /// same reference to undo it.
    /// </summary>
    private void try_add_spawn_area_shield_to_minimap() {
        if (GameMaster.GM.getGameManager().inGameUIManager != null && GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager() != null && GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager().getMinimap_TerrainManager() != null) {
            GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager().getMinimap_TerrainManager().add_Minimap_UI_Terrain_TeamShield_Object(spawnAreaShield);
        }
    }

    private void try_remove_spawn_area_shield_from_minimap() {
        if (GameMaster.GM.getGameManager().inGameUIManager != null && GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager() != null && GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager().getMinimap_TerrainManager() != null) {
            GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager().getMinimap_TerrainManager().remove_Minimap_UI_Terrain_TeamShield_Object(spawnAreaShield);
        }
    }





}
