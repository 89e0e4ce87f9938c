/*
 * Records the local player's ship inputs once per physics tick, saves them to a binary file, and
 * replays saved files on dummy players. A dev key toggles recording on the local player's
 * recorder. Starting freezes the ship and stores its start pose, team, spawn priority and weapons;
 * each FixedUpdate then adds one action, and the file is saved when the key is pressed again or
 * the ship is lost. In dev testing the first recorder to start spawns one dummy per saved file and
 * gives that dummy's recorder a file name. Those non-local recorders load on a dev key, place
 * their ship after a wait and apply one stored action per FixedUpdate until the list runs out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerShipActionRecorder : MonoBehaviour
{

    [SerializeField]
    Player player;

    public string filename_save_as;
    public string filename_to_load;
    /// <summary>
    /// Used both for saving and for listing files at start; the folder must already exist, because
    /// neither File.Create nor DirectoryInfo.GetFiles creates it.
    /// </summary>
    public static string folderPath =
        $"C:{Path.DirectorySeparatorChar}Users{Path.DirectorySeparatorChar}DevUser{Path.DirectorySeparatorChar}Desktop{Path.DirectorySeparatorChar}SCB_PlayerShipActionRecorder";

    public static string fileExtension_PlayerShipActionRecorder = ".psar";

    /// <summary>
    /// Static, so every recorder sees one shared recording state; only the local player's recorder
    /// can set it true.
    /// </summary>
    [SerializeField]
    public static bool STATIC_is_Recording_Player_Ship;
    [SerializeField]
    bool isPlayingRecording;

    /// <summary>
    /// Holds either the recording being captured or the one loaded from file; playback reads it by
    /// list index.
    /// </summary>
    [SerializeField]
    PlayerShipActionRecorder_Recording playerShipActionRecorder_Recording;

    /// <summary>
    /// The recording counter is reset in create_PlayerShipActionRecorder_Recording and always
    /// equals the number of actions added so far; the playback counter is the index of the next
    /// action to apply.
    /// </summary>
    int fixedUpdateTick_since_started_recording = 0;
    int fixedUpdateTick_since_started_playing_recording = 0;

    /// <summary>
    /// Static guard: the dummies spawned for saved files carry their own recorder, and this keeps
    /// their Start from spawning more dummies.
    /// </summary>
    public static bool has_created_DummyPlayers_for_every_saved_file = false;
    List<string> list_fileNames;

    void Awake()
    {
        // A recorder outside the in-game multiplayer scene destroys its whole GameObject; the
        // return skips the rest of Awake.
        if(SceneManager.GetActiveScene().name != FinalSettings.sceneName_multiplayerInGame)
        {
            Destroy(gameObject);
            return;
        }

        long time_when_started = StaticMethods.GetUnixTime_from_DateTimeNow();
        // The starting name comes from the current Unix time; save_PlayerShipAction_Recording
        // replaces it with a team-and-spawn name before writing.
        filename_save_as = time_when_started.ToString();
        STATIC_is_Recording_Player_Ship = false;
    }

    void OnEnable()
    {
        // Paired with the removals in OnDisable, so disabled or destroyed recorders stop reacting
        // to the dev keys.
        Controls_DevInput.OnPlayerShipActionRecorder_Record_Save_Pressed += start_or_end_RecordingShipActions;
        Controls_DevInput.OnPlayerShipActionRecorder_Load_Pressed += load_saved_RecordingShipActions;
        Controls_DevInput.OnPlayerShipActionRecorder_Play_Pressed += play_saved_RecordingShipActions;
    }

    void OnDisable()
    {
        Controls_DevInput.OnPlayerShipActionRecorder_Record_Save_Pressed -= start_or_end_RecordingShipActions;
        Controls_DevInput.OnPlayerShipActionRecorder_Load_Pressed -= load_saved_RecordingShipActions;
        Controls_DevInput.OnPlayerShipActionRecorder_Play_Pressed -= play_saved_RecordingShipActions;
    }

    void Start()
    {
        if (GameMaster.isDevTesting == true) // DEVELOPMENT TESTING
        {
            create_DummyPlayers_for_every_saved_file();
        }
    }

    public void load_saved_RecordingShipActions()
    {
        // Loading and playing act only on non-local players such as dummies; the local player's
        // recorder only records.
        if (player.isPlayerLocal())
            return;

        StartCoroutine(Coroutine_Load_and_set_up_recording());
    }

    public void play_saved_RecordingShipActions()
    {
        if (player.isPlayerLocal())
            return;

        play_PlayerShipAction_Recording();
    }

    public void start_or_end_RecordingShipActions()
    {
        if (player.isPlayerLocal() == false)
            return;

        // The first press starts recording, and only if a ship is active; the next press ends
        // recording and saves it.
        if (STATIC_is_Recording_Player_Ship == false)
        {
            if (player.getActiveShip() == null)
                return;

            start_RecordingShipActions();
        }
        else
        {
            end_RecordingShipActions(is_save_PlayerShipAction_Recording: true);
        }
    }

    void start_RecordingShipActions()
    {
        STATIC_is_Recording_Player_Ship = true;

        create_PlayerShipActionRecorder_Recording();

        // Issues the dev play input as recording begins; the local recorder ignores play requests,
        // so any playback this causes runs on non-local recorders.
        pelverio.Player_Input_Manager.player_Input_Manager.getControls_DevInput().PlayerShipActionRecorder_Play(isPressed: true);
    }

    void end_RecordingShipActions(bool is_save_PlayerShipAction_Recording)
    {
        Debug.Log($"[PlayerShipActionRecorder] end_RecordingShipActions() {is_save_PlayerShipAction_Recording}");
        // Clearing the flag stops recordShipActions_in_FixedUpdate from adding actions; the
        // actions already captured stay in the recording object.
        STATIC_is_Recording_Player_Ship = false;

        if (is_save_PlayerShipAction_Recording == true)
        {
            save_PlayerShipAction_Recording();
        }
    }

    void FixedUpdate()
    {
        // Both run on every physics tick, and each returns early unless its own mode is active.
        recordShipActions_in_FixedUpdate();
        playShipActionsRecording_in_FixedUpdate();
    }

    void recordShipActions_in_FixedUpdate()
    {
        if (player.isPlayerLocal() == false)
            return;

        if (STATIC_is_Recording_Player_Ship == false)
            return;

        // Leaving the scene ends recording without saving, while losing the ship ends it with a
        // save, so a run that ends when the ship is gone is still written.
        if (SceneManager.GetActiveScene().name != FinalSettings.sceneName_multiplayerInGame)
        {
            end_RecordingShipActions(is_save_PlayerShipAction_Recording: false);
            return;
        }

        if (player.getActiveShip() == null)
        {
            if (STATIC_is_Recording_Player_Ship == true)
                end_RecordingShipActions(is_save_PlayerShipAction_Recording: true);
            return;
        }

        // Adds one action per tick; the counter starts at 0 and rises after each add, so each
        // action's fixedUpdateTick equals its list index, e.g. the 101st action carries tick 100.
        playerShipActionRecorder_Recording.list_PlayerShipActionRecorder_Action.Add(create_and_add_new_PlayerShipActionRecorder_Action());
        fixedUpdateTick_since_started_recording++;
    }

    void create_DummyPlayers_for_every_saved_file()
    {
        if (has_created_DummyPlayers_for_every_saved_file == true)
            return;
        has_created_DummyPlayers_for_every_saved_file = true;

        // Example: three .psar files give three dummies with no team, and each dummy's recorder
        // gets one file name, extension included.
        list_fileNames = new List<string>();
        get_fileName_of_files_in_path(folderPath, fileExtension_PlayerShipActionRecorder);

        for (int i = 0; i < list_fileNames.Count; i++)
        {
            Player dummyPlayer = GameMaster.GM.getGameManager().playerManager.createPlayer_Dummy(ENUM_PLAYER_TYPE.DUMMY_PLAYER, FinalSettings.teamNumber_noTeamSelected);

            // The stored name keeps its extension, which load_PlayerShipAction_Recording_from_file
            // relies on because it adds none.
            dummyPlayer.transform.GetComponentInChildren<PlayerShipActionRecorder>().filename_to_load = list_fileNames[i];
        }
    }

    void get_fileName_of_files_in_path(string path, string fileExtension)
    {
        DirectoryInfo d = new DirectoryInfo(path);
        // The pattern becomes "*" plus the extension, so only recording files are listed.
        FileInfo[] Files = d.GetFiles("*" + fileExtension);

        Debug.Log("[PlayerShipActionRecorder] *** LOADING " + Files.Length + " " + fileExtension + " files in path: " + path);

        // sort by file name
        Array.Sort(Files, delegate (FileInfo a, FileInfo b) { return a.Name.CompareTo(b.Name); });

        // Names are added in sorted order, so the i-th dummy spawned gets the i-th file by name.
        for (int i = 0; i < Files.Length; i++)
        {
            Debug.Log("[PlayerShipActionRecorder] *** adding file name: " + Files[i].Name);
            list_fileNames.Add(Files[i].Name);
        }
    }

    PlayerShipActionRecorder_Action create_and_add_new_PlayerShipActionRecorder_Action()
    {
        PlayerShipActionRecorder_Action newPlayerShipActionRecorder_Action = new PlayerShipActionRecorder_Action();

        newPlayerShipActionRecorder_Action.fixedUpdateTick = fixedUpdateTick_since_started_recording;
        newPlayerShipActionRecorder_Action.isMoveForward = player.getActiveShip().getShipMovement().isMoveForward;
        newPlayerShipActionRecorder_Action.isMoveReverse = player.getActiveShip().getShipMovement().isMoveReverse;
        newPlayerShipActionRecorder_Action.isMoveStrafeRight = player.getActiveShip().getShipMovement().isMoveStrafeRight;
        newPlayerShipActionRecorder_Action.isMoveStrafeLeft = player.getActiveShip().getShipMovement().isMoveStrafeLeft;
        newPlayerShipActionRecorder_Action.isMoveRotateRight = player.getActiveShip().getShipMovement().isMoveRotateRight;
        newPlayerShipActionRecorder_Action.isMoveRotateLeft = player.getActiveShip().getShipMovement().isMoveRotateLeft;
        // The recorder stores the ship movement's isShooting value as isFiring.
        newPlayerShipActionRecorder_Action.isFiring = player.getActiveShip().getShipMovement().isShooting;
        // Stores only the x and y of the aim cursor's world position; z is dropped.
        newPlayerShipActionRecorder_Action.aimCursorPosition = new Vector2_Serializable(player.getPlayer_AimCursor().transform.position.x, player.getPlayer_AimCursor().transform.position.y);

        return newPlayerShipActionRecorder_Action;
    }

    void playShipActionsRecording_in_FixedUpdate()
    {
        if (isPlayingRecording == false)
            return;

        // With no recording loaded, playback cancels instead of throwing.
        if (playerShipActionRecorder_Recording == null)
        {
            isPlayingRecording = false;
            return;
        }

        // End test: with 300 actions, indices 0 to 299 are applied, and on the tick when the index
        // reaches 300 playback stops with a log line.
        if (playerShipActionRecorder_Recording.list_PlayerShipActionRecorder_Action.Count <= fixedUpdateTick_since_started_playing_recording)
        {
            Debug.Log($"[PlayerShipActionRecorder] playShipActionsRecording_in_FixedUpdate() FINISHED PLAYING RECORDING - playerName: {player.get_playerName()}");
            isPlayingRecording = false;
            return;
        }

        // With no active ship the step is skipped but the index still advances, so playback stays
        // in step with time and picks up mid-recording once a ship exists.
        if (player.getActiveShip() != null)
        {
            player.getActiveShip().getShipMovement().setMoveForward(playerShipActionRecorder_Recording.list_PlayerShipActionRecorder_Action[fixedUpdateTick_since_started_playing_recording].isMoveForward);
            player.getActiveShip().getShipMovement().setMoveReverse(playerShipActionRecorder_Recording.list_PlayerShipActionRecorder_Action[fixedUpdateTick_since_started_playing_recording].isMoveReverse);
            player.getActiveShip().getShipMovement().setMoveStrafeRight(playerShipActionRecorder_Recording.list_PlayerShipActionRecorder_Action[fixedUpdateTick_since_started_playing_recording].isMoveStrafeRight);
            player.getActiveShip().getShipMovement().setMoveStrafeLeft(playerShipActionRecorder_Recording.list_PlayerShipActionRecorder_Action[fixedUpdateTick_since_started_playing_recording].isMoveStrafeLeft);
            player.getActiveShip().getShipMovement().setMoveRotateRight(playerShipActionRecorder_Recording.list_PlayerShipActionRecorder_Action[fixedUpdateTick_since_started_playing_recording].isMoveRotateRight);
            player.getActiveShip().getShipMovement().setMoveRotateLeft(playerShipActionRecorder_Recording.list_PlayerShipActionRecorder_Action[fixedUpdateTick_since_started_playing_recording].isMoveRotateLeft);
            player.getActiveShip().getShipMovement().setIsShooting(playerShipActionRecorder_Recording.list_PlayerShipActionRecorder_Action[fixedUpdateTick_since_started_playing_recording].isFiring);
            player.getPlayer_AimCursor().setPosition(new Vector2(playerShipActionRecorder_Recording.list_PlayerShipActionRecorder_Action[fixedUpdateTick_since_started_playing_recording].aimCursorPosition.x, playerShipActionRecorder_Recording.list_PlayerShipActionRecorder_Action[fixedUpdateTick_since_started_playing_recording].aimCursorPosition.y));
        }

        fixedUpdateTick_since_started_playing_recording++;
    }

    void create_PlayerShipActionRecorder_Recording()
    {
        Debug.Log($"[PlayerShipActionRecorder] create_PlayerShipActionRecorder_Recording() - playerName: {player.get_playerName()}");

        // needs to stay still at start.            
        player.getActiveShip().mainShipBody.rigidBody.velocity = Vector2.zero;
        player.getActiveShip().mainShipBody.rigidBody.angularVelocity = 0f;

        // Each start replaces the previous recording object, and any unsaved actions in it are
        // dropped.
        playerShipActionRecorder_Recording = new PlayerShipActionRecorder_Recording();
        playerShipActionRecorder_Recording.list_PlayerShipActionRecorder_Action = new List<PlayerShipActionRecorder_Action>();
        playerShipActionRecorder_Recording.teamNumber = player.getTeamNumber();
        playerShipActionRecorder_Recording.spawnPointPriority = player.shipSpawnPoint.getSpawnPointPriorityNumber();
        // The player ID comes from the local Steam account and the ship ID from the active ship;
        // on load both go to the dummy's team-and-ship selection.
        playerShipActionRecorder_Recording.shipStorage_playerID = Steamworks.SteamUser.GetSteamID().m_SteamID;
        playerShipActionRecorder_Recording.shipStorage_shipID = player.getActiveShip().getShipID();

        playerShipActionRecorder_Recording.shipStartPosition = new Vector2_Serializable(player.getActiveShip().mainShipBody.transform.position.x, player.getActiveShip().mainShipBody.transform.position.y);
        // Keeps only the z Euler angle, the 2D heading; loading restores it as Vector3.forward
        // times the angle.
        playerShipActionRecorder_Recording.shipStartAngle = player.getActiveShip().mainShipBody.transform.eulerAngles.z;

        // Up to four slots are stored, one per existing weapon fixture; slots past the ship's
        // fixture count keep their default of 0.
        if (player.getActiveShip().weaponManager.getList_ShipFixture_Weapons().Count > 0)
            playerShipActionRecorder_Recording.weaponID_weaponSlot0 = player.getActiveShip().weaponManager.get_ShipFixture_Weapon_by_index(0).get_Selected_Weapon_ID();

        if (player.getActiveShip().weaponManager.getList_ShipFixture_Weapons().Count > 1)
            playerShipActionRecorder_Recording.weaponID_weaponSlot1 = player.getActiveShip().weaponManager.get_ShipFixture_Weapon_by_index(1).get_Selected_Weapon_ID();

        if (player.getActiveShip().weaponManager.getList_ShipFixture_Weapons().Count > 2)
            playerShipActionRecorder_Recording.weaponID_weaponSlot2 = player.getActiveShip().weaponManager.get_ShipFixture_Weapon_by_index(2).get_Selected_Weapon_ID();

        if (player.getActiveShip().weaponManager.getList_ShipFixture_Weapons().Count > 3)
            playerShipActionRecorder_Recording.weaponID_weaponSlot3 = player.getActiveShip().weaponManager.get_ShipFixture_Weapon_by_index(3).get_Selected_Weapon_ID();

        fixedUpdateTick_since_started_recording = 0;
    }

    void save_PlayerShipAction_Recording()
    {
        Debug.Log($"[PlayerShipActionRecorder] save_PlayerShipAction_Recording() - playerName: {player.get_playerName()}");

        // Example: team 1 with spawn priority 23 gives "T1-3", since only the last digit of the
        // priority is used; File.Create overwrites an earlier file with the same team and digit.
        filename_save_as = $"T{player.getTeamNumber().ToString()}-{player.shipSpawnPoint.getSpawnPointPriorityNumber() % 10}";

        string filePath = $"{folderPath}{Path.DirectorySeparatorChar}{filename_save_as}{fileExtension_PlayerShipActionRecorder}";
        Debug.Log("[PlayerShipActionRecorder] filePath() " + filePath);

        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(filePath);

        // This name refers to the same object as the field; nothing is copied before serializing.
        PlayerShipActionRecorder_Recording playerShipActionRecorder_Recording_to_save = playerShipActionRecorder_Recording;

        bf.Serialize(file, playerShipActionRecorder_Recording_to_save);
        file.Close();
    }

    IEnumerator Coroutine_Load_and_set_up_recording()
    {
        isPlayingRecording = false;

        // Only a dummy not yet on team 1 or 2 loads its file and asks for that team, spawn point
        // and ship; a dummy already on a team reuses the recording it holds.
        if (player.getTeamNumber() != FinalSettings.team1Number && player.getTeamNumber() != FinalSettings.team2Number)
        {
            load_PlayerShipAction_Recording_from_file();
            player.transform.GetComponent<DummyPlayer>().Select_Team_and_Ship_Next_Update_ActionRecorder(playerShipActionRecorder_Recording.teamNumber, playerShipActionRecorder_Recording.spawnPointPriority, playerShipActionRecorder_Recording.shipStorage_playerID, playerShipActionRecorder_Recording.shipStorage_shipID);
        }

        if (player.getActiveShip() != null)
        {
            // Sets off the current ship's self-destruct sequence; after the fixed 11-second wait
            // below, the code assumes an active ship exists.
            player.getActiveShip().getShip_SelfDestruct().setActivateSelfDestructSequence();
        }

        yield return new WaitForSeconds(11.0f);

        // The ship is stopped and moved to the recorded start pose, so replayed inputs begin from
        // the same state as at recording time.
        player.getActiveShip().mainShipBody.rigidBody.velocity = Vector2.zero;
        player.getActiveShip().mainShipBody.rigidBody.angularVelocity = 0f;
        player.getActiveShip().mainShipBody.transform.position = new Vector2(playerShipActionRecorder_Recording.shipStartPosition.x, playerShipActionRecorder_Recording.shipStartPosition.y);
        player.getActiveShip().mainShipBody.transform.eulerAngles = Vector3.forward * playerShipActionRecorder_Recording.shipStartAngle;

        // Sets the dummy's aim cursor scale to 3 by 3.
        player.getPlayer_AimCursor().setScale(new Vector2(3f, 3f));

        // Weapons are restored only for slots the current ship has, and each stored short is
        // passed as a byte.
        if (player.getActiveShip().weaponManager.getList_ShipFixture_Weapons().Count > 0)
            player.getActiveShip().getShip_Systems_Networked().setWeaponFixtureWeaponID(0, (byte)playerShipActionRecorder_Recording.weaponID_weaponSlot0);

        if (player.getActiveShip().weaponManager.getList_ShipFixture_Weapons().Count > 1)
            player.getActiveShip().getShip_Systems_Networked().setWeaponFixtureWeaponID(1, (byte)playerShipActionRecorder_Recording.weaponID_weaponSlot1);

        if (player.getActiveShip().weaponManager.getList_ShipFixture_Weapons().Count > 2)
            player.getActiveShip().getShip_Systems_Networked().setWeaponFixtureWeaponID(2, (byte)playerShipActionRecorder_Recording.weaponID_weaponSlot2);

        if (player.getActiveShip().weaponManager.getList_ShipFixture_Weapons().Count > 3)
            player.getActiveShip().getShip_Systems_Networked().setWeaponFixtureWeaponID(3, (byte)playerShipActionRecorder_Recording.weaponID_weaponSlot3);
    }

    void load_PlayerShipAction_Recording_from_file()
    {
        Debug.Log($"[PlayerShipActionRecorder] load_PlayerShipAction_Recording() - playerName: {player.get_playerName()}, filename_to_load: {filename_to_load}");

        // The path is the folder plus filename_to_load as given, with no extension added, unlike
        // the save path.
        string filePath = $"{folderPath}{Path.DirectorySeparatorChar}{filename_to_load}";

        // A missing file is logged and skipped, which leaves any earlier recording in place.
        if (File.Exists(filePath) == false)
        {
            Debug.Log("[PlayerShipActionRecorder] load_PlayerShipAction_Recording() - File.Exists(filePath) == false");
            return;
        }

        BinaryFormatter bf = new BinaryFormatter();
        // With this binder, deserializing can only build the types listed in RecordingTypesBinder.
        bf.Binder = new RecordingTypesBinder();
        FileStream file_Read = File.Open(filePath, FileMode.Open);

        try
        {
            PlayerShipActionRecorder_Recording loaded_playerShipActionRecorder_Recording = (PlayerShipActionRecorder_Recording)bf.Deserialize(file_Read);
            playerShipActionRecorder_Recording = loaded_playerShipActionRecorder_Recording;
        }
        catch (Exception e)
        {
            Debug.Log("[PlayerShipActionRecorder] Error casting PlayerShipActionRecorder_Recording " + filePath + ". Error: " + e);
            // Rethrows after logging, so the coroutine that called this stops there; the finally
            // block still closes the stream.
            throw;
        }
        finally
        {
            file_Read.Close();
        }
    }

    void play_PlayerShipAction_Recording()
    {
        Debug.Log($"[PlayerShipActionRecorder] play_PlayerShipAction_Recording() - playerName: {player.get_playerName()}");

        // Each press restarts playback from index 0, even if a playback is already running.
        fixedUpdateTick_since_started_playing_recording = 0;

        isPlayingRecording = true;
    }

    // only the recording's own types may be read back from a file
    sealed class RecordingTypesBinder : SerializationBinder
    {
        /// <summary>
        /// Exact types the recording graph may hold: the recording, its actions, their list and
        /// array forms, and the vector type.
        /// </summary>
        static readonly Type[] allowedTypes =
        {
            typeof(PlayerShipActionRecorder_Recording),
            typeof(PlayerShipActionRecorder_Action),
            typeof(PlayerShipActionRecorder_Action[]),
            typeof(List<PlayerShipActionRecorder_Action>),
            typeof(Vector2_Serializable)
        };

        /// <summary>
        /// Matches on the full type name only and ignores assemblyName; any other name throws
        /// SerializationException, which ends Deserialize and reaches the catch in the loader.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            for (int i = 0; i < allowedTypes.Length; i++)
            {
                if (allowedTypes[i].FullName == typeName)
                    return allowedTypes[i];
            }

            throw new SerializationException("Unexpected type in recording: " + typeName);
        }
    }
}

/// <summary>
/// One physics tick of captured input: movement flags, firing and the aim cursor's x and y.
/// </summary>
[System.Serializable]
public class PlayerShipActionRecorder_Action
{
    public int fixedUpdateTick;

    public bool isMoveForward;
    public bool isMoveReverse;
    public bool isMoveStrafeRight;
    public bool isMoveStrafeLeft;
    public bool isMoveRotateRight;
    public bool isMoveRotateLeft;
    public bool isFiring;
    public bool isReleasingGrapplingHooks;

    public Vector2_Serializable aimCursorPosition;
}

/// <summary>
/// Everything needed to replay a run: team, spawn priority, ship identity, start pose, up to four
/// weapon IDs and the per-tick actions.
/// </summary>
[System.Serializable]
public class PlayerShipActionRecorder_Recording
{
    public List<PlayerShipActionRecorder_Action> list_PlayerShipActionRecorder_Action;

    public byte teamNumber;
    /// <summary>
    /// Stored in full, though only its last digit goes into the saved file name.
    /// </summary>
    public short spawnPointPriority;
    public UInt64 shipStorage_playerID;
    public UInt64 shipStorage_shipID;

    public Vector2_Serializable shipStartPosition;
    public float shipStartAngle;

    public short weaponID_weaponSlot0;
    public short weaponID_weaponSlot1;
    public short weaponID_weaponSlot2;
    public short weaponID_weaponSlot3;
}
