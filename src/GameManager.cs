/*
 * Sets up and runs one game scene. On Awake it registers itself with GameMaster.GM, resets static
 * counters, and instantiates the map, spawn, objective, team and player managers. On the server,
 * FixedUpdate runs the pre-game countdown: checkIfGameCountdownCanStart, then startGameCountdown,
 * then updateGameCountdown every tick, which moves on to startSpawningShipsBeforeGameStarts and
 * then startGame. On clients, setUpStuffAfterReceivingGameDataFromServer starts ship init,
 * fixedUpdate_settingUpShips polls until every ship is ready, and then the UI is set up and the
 * local player is told it can play. gameSyncVars must be assigned before the countdown, the UI
 * creation or setLocalPlayerLoadedIn run, because each of them dereferences it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Mirror;
using pelverio;

/// <summary>
/// Scene-wide coordinator. Other code reaches it through GameMaster.GM.getGameManager(), and
/// several child managers get a back-reference to it when they are created.
/// </summary>
public class GameManager : MonoBehaviour {
	// GameObjects
	[SerializeField] GameManager_Networked gameManager_Networked;
	
	// SET THESE IN EDITOR
	[Header("SET THESE IN EDITOR")]
	public GameObject prefab_GameSyncVars;
	/// <summary>
	/// Each prefab below is instantiated by one of the create methods and must hold the matching
	/// component, because the result of GetComponent is used without a null check.
	/// </summary>
	public GameObject prefab_MapManager;
	public GameObject prefab_SpawnManager;
	public GameObject prefab_Camera_Player;
	public GameObject prefab_Player;
	public GameObject prefab_BackgroundManager;
	public GameObject prefab_GameObjectiveManager;
	public GameObject prefab_InGameUIManager;
	public GameObject prefab_ParticleSystemHolder;
	public GameObject prefab_TeamManager;
	public GameObject prefab_playerManager;
	public GameObject prefab_testProjectile;
	
	// OTHER
	[Header("OTHER")]
	NetworkInGamePlayer local_NetworkPlayer;
	/// <summary>
	/// Set to true by setLocalPlayerLoadedIn and never cleared in this class.
	/// </summary>
	public bool islocal_NetworkPlayer_LoadedIn;
	
	/// <summary>
	/// Null until setGameSyncVars runs. The server countdown methods and createInGameUIManager call
	/// it directly, so they throw if it is still unset.
	/// </summary>
	GameSyncVars gameSyncVars;
	
	public delegate void FriendlyTeamNumberChanged();
	/// <summary>
	/// Raised by setNewFriendlyTeamNumber after the static friendly team number is updated, even
	/// when the value did not change.
	/// </summary>
	public static event FriendlyTeamNumberChanged OnFriendlyTeamNumberChanged;
	
	
	
	// ~~~ Sub-Classes ~~~
	public MapManager mapManager;
	public ShipAndSpawnManager shipAndSpawnManager;
	public GameObjectiveManager gameObjectiveManager; 
	public TeamManager teamManager;
	public PlayerManager playerManager;
	
	public NetworkInGamePlayer_Controls_Manager controls_player1_ingame;
	public NetworkInGamePlayer_Controls_Manager controls_player2_ingame;
	
	public BackgroundManager backgroundManager;
	public InGameUIManager inGameUIManager;
	public ParticleSystemHolder particleSystemHolder;
	/// <summary>
	/// Built in Awake and ticked in FixedUpdate on both client and server.
	/// </summary>
	ProjectileManager projectileManager;
	public CameraMapMaker cameraMapMaker;
	
	
	/// <summary>
	/// Static, so it outlives the scene. Awake resets it to team 1 each time a scene with this
	/// manager loads.
	/// </summary>
	public static int static_FriendlyTeamNumber;
	
	public ShipStorageManager_Multiplayer multiplayer_shipStorageManager;
	/// <summary>
	/// Indexed by weapon ID rather than being a compact list. It holds WEAPON_LIST_SIZE entries,
	/// and each one is either a starting count or the empty-slot item ID.
	/// </summary>
	public List<short> list_availableWeaponsOnServer_baseWeapons;
	/// <summary>
	/// IDs of weapons that only appear as item pickups. setBaseWeapons leaves these out of the
	/// starting loadout.
	/// </summary>
	public List<byte> list_weapons_that_are_powerups;
	public List<short> list_availableWeapons_current;
	
	[SerializeField] RaceTrackManager raceTrackManager;
	[SerializeField] GlobalAudioManager globalAudioManager;
	
	[SerializeField] GameEventsManager gameEventsManager;
	[SerializeField] Bot_Manager bot_Manager;
	
	/// <summary>
	/// Set only through setHasSetUpStuffAfterReceivingGameDataFromServer.
	/// </summary>
	bool hasSetUpStuffAfterReceivingGameDataFromServer = false;
	/// <summary>
	/// While true, FixedUpdate polls every ship until all report ready.
	/// </summary>
	bool isSettingUpShips = false;
	
	bool hasSpawnedTestProjectileThisUpdate = false;
	bool hasTeamNumberBeenSetPreviously = false;
	
	
	/// <summary>
	/// Any code can set this to request a Physics2D.SyncTransforms. LateUpdate runs it at most once
	/// per frame and then clears the flag.
	/// </summary>
	public static bool STATIC_BOOL_DO_Physics2D_SyncTransforms = false;
	
	public static float STATIC_TEST_time_client_finished_loading = 0;
	
	
	/// <summary>
	/// Server countdown clock in seconds, accumulated in updateGameCountdown and reset to 0 when
	/// the game starts.
	/// </summary>
	float elapsedTime_fromGameCountdownStarted = 0;
	/// <summary>
	/// Last whole second pushed to clients, so the countdown sync var changes once per second
	/// instead of every tick.
	/// </summary>
	int elapsedTime_fromGameCountdownStarted_wholeSeconds = 0;
	
	
	// STATIC VARS
	public static short shipNumberCount = 0;


	/// <summary>
	/// Registers with GameMaster before anything else so the managers created below can already
	/// reach this instance through GameMaster.GM.
	/// </summary>
	void Awake() {
		GameMaster.GM.setGameManager(this);
		
		// The static counters and flags below survive scene loads, so they are reset here to start
		// each game from zero.
		Static_Bot_Settings.Create_ShipStorage_Multiplayer();
		
		
		Ship.static_TotalNumberOfShips = 0;
		CaptureThePoint_Point.STATIC_IDENTIFICATION_NUMBER_COUNTER = 0;
		PlayerShipActionRecorder.has_created_DummyPlayers_for_every_saved_file = false;
		
		static_FriendlyTeamNumber = FinalSettings.team1Number;
		STATIC_TEST_time_client_finished_loading = 0;
		
		// Exactly one scene-specific step runs per scene name. A scene matching none of the three
		// names skips this step but still creates the shared managers below.
		if(SceneManager.GetActiveScene().name == FinalSettings.sceneName_multiplayerInGame) {
			awake_InGameScene();
		}
		else if(SceneManager.GetActiveScene().name == FinalSettings.sceneName_testShipScene) {
			awake_TestShipScene();
		}
		else if(SceneManager.GetActiveScene().name == FinalSettings.sceneName_mapMakerScene) {
			awake_MapMakerScene();
		}
		
		
		multiplayer_shipStorageManager = new ShipStorageManager_Multiplayer();
		
		projectileManager = new ProjectileManager(this);
		
		// Called in this order on every scene. Spawn, team and player managers get a reference to
		// this manager during creation.
		createMapManager();
		createSpawnManager();
		createObjectiveManager();
		createTeamManager();
		createPlayerManager();
		
		
		// GameSyncVars may already exist when this scene loads, so it is picked up from GameMaster
		// here if present.
		if(GameMaster.GM.gameManager_get_gameSyncVars() != null) {
			setGameSyncVars(GameMaster.GM.gameManager_get_gameSyncVars());
		}
		
		
		// Clears on-screen messages carried over from the previous scene.
		GameMaster.GM.getScreenMessagesUIManager().destroyAllScreenMessages();
		
		Player_Input_Manager.player_Input_Manager.Set_Update_Action_Maps_On_Scene_Change();
	}
	
	public void awake_InGameScene() {
		Debug.Log("[GameManager] awake_InGameScene()");
		
		// Shows the loading-screen stage for receiving the map and settings from the server.
		GameMaster.GM.getLoadingScreenUI().setLoadingInfo(
			LoadingScreen_LoadingInfo.LoadingInfo_LoadingMultiplayerInGameScene,
			LoadingScreen_LoadingInfo.LoadingInfo_LoadingMultiplayerInGameScene_ReceivingMapAndSettings
		);
	}
	
	public void awake_TestShipScene() {
		Debug.Log("[GameManager] awake_TestShipScene()");
	}
	
	/// <summary>
	/// Initializes the in-game camera controller, but only in the multiplayer or test ship scenes.
	/// </summary>
	public void createCameraFollowPlayer() {
		if(
			SceneManager.GetActiveScene().name == FinalSettings.sceneName_multiplayerInGame ||
			SceneManager.GetActiveScene().name == FinalSettings.sceneName_testShipScene
		) {
			CameraManager_InGame.cameraManager_InGame.getCameraController_InGame().init_in_game_scene();
		}
	}
	
	/// <summary>
	/// The map maker has no networking, so the networked game manager object is destroyed when one
	/// is assigned.
	/// </summary>
	public void awake_MapMakerScene() {
		Debug.Log("[GameManager] awake_MapMakerScene()");
		
		createCameraFollowPlayer();
		createBackgroundManager();
		
		if(gameManager_Networked != null) {
			Destroy(gameManager_Networked.transform.gameObject);
		}
	}
	
	/// <summary>
	/// Builds the active GameSettings for the current scene. The test ship scene uses its preset.
	/// The multiplayer scene starts from a copy of the defaults and overwrites it with the server's
	/// synced values.
	/// </summary>
	public void setGameSettings() {
		Debug.Log("[GameManager] setGameSettings()");
		
		
		// Test Ship Scene
		if(SceneManager.GetActiveScene().name == FinalSettings.sceneName_testShipScene) {
			GameSettingsManager.setCurrentGameSettings_to_TestShipSceneSettings();
		}
		// Multiplayer In Game Scene. 
		else if(SceneManager.GetActiveScene().name == FinalSettings.sceneName_multiplayerInGame) {
			GameSettings newGameSetting = GameSettingsManager.getDefaultSettingsCopy();
			
			newGameSetting.maxPlayersIn_Team1 = GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Get_syncVar_Struct_Networked_ServerSettings_GameMode().max_players_set_by_map_in_Team1;
			newGameSetting.maxPlayersIn_Team2 = GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Get_syncVar_Struct_Networked_ServerSettings_GameMode().max_players_set_by_map_in_Team2;
			// The synced match_time is multiplied by 60, so a value of 5 is stored as 300.
			newGameSetting.captureThePoint_point_matchTime = GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Get_syncVar_Struct_Networked_ServerSettings_GameMode().match_time * 60;
			newGameSetting.isOvertimeEnabled = GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Get_syncVar_Struct_Networked_ServerSettings_GameMode().is_enable_overtime;
			
			newGameSetting.settings_Bots.Set_new_settings_from_Struct_Networked_ServerSettings( GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Get_syncVar_Struct_Networked_ServerSettings_Bots() );
			newGameSetting.settings_Ship.Set_new_settings_from_Struct_Networked_ServerSettings( GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Get_syncVar_Struct_Networked_ServerSettings_Ship() );
			newGameSetting.settings_PowerupArea.Set_new_settings_from_Struct_Networked_ServerSettings( GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Get_syncVar_Struct_Networked_ServerSettings_PowerupArea() );
			// Caps the group-decision window at the powerup spawn interval. For example, a default
			// of 10 and an interval of 6 give 6, and an interval of 15 keeps 10.
			newGameSetting.settings_PowerupArea.time_to_decide_itemPickupAreaGroups_before_they_go_active = (short)Mathf.Min( (int)GameSettingsManager.defaultGameSettings.getGameSettings().settings_PowerupArea.time_to_decide_itemPickupAreaGroups_before_they_go_active, (int)GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Get_syncVar_Struct_Networked_ServerSettings_PowerupArea().powerup_spawn_interval );
			
			newGameSetting.weapon_BurstLaser.Set_new_settings_from_Struct_Networked_ServerSettings( GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_BurstLaser() );
			newGameSetting.weapon_MissileLauncher.Set_new_settings_from_Struct_Networked_ServerSettings( GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_MissileLauncher() );
			newGameSetting.weapon_IONCannon.Set_new_settings_from_Struct_Networked_ServerSettings( GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_IONCannon() );
			newGameSetting.weapon_ChargedLaserBeam.Set_new_settings_from_Struct_Networked_ServerSettings( GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_ChargedLaserBeam() );
			newGameSetting.weapon_BlackHoleBomb.Set_new_settings_from_Struct_Networked_ServerSettings( GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_BlackHoleBomb() );
			newGameSetting.weapon_GrapplingHook.Set_new_settings_from_Struct_Networked_ServerSettings( GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_GrapplingHook() );
			newGameSetting.weapon_MineDeployer_HE.Set_new_settings_from_Struct_Networked_ServerSettings( GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_HE() );
			newGameSetting.weapon_MineDeployer_ION.Set_new_settings_from_Struct_Networked_ServerSettings( GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_ION() );
			newGameSetting.weapon_FlakCannon.Set_new_settings_from_Struct_Networked_ServerSettings( GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_FlakCannon() );
			newGameSetting.weapon_Shockwave_Blaster.Set_new_settings_from_Struct_Networked_ServerSettings( GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_Shockwave_Blaster() );
			
			
			GameSettingsManager.setCurrentGameSettings_to_CurrentServerSettings(newGameSetting);
		}
		
		
		// Runs in every scene after the branch above, so each pooled shield generator reads the
		// settings that are now current.
		for(int i = 0; i < PoolManager.instance.getPooledObject_ShipFixture_ShieldGenerator().getList_pooledObjects().Count; i++) {
			PoolManager.instance.getPooledObject_ShipFixture_ShieldGenerator().getList_pooledObjects()[i].Set_Up_After_Receiving_ServerSettings();
		}
	}
	
	
	/// <summary>
	/// Hides the chat box on scene start unless the player is mid-typing, then runs server-only
	/// setup.
	/// </summary>
	void Start() {
		if(GameMaster.GM.getNetworkMaster().getTextChatManager() != null) {
			GameMaster.GM.getNetworkMaster().getTextChatManager().setTextChatWindowPosition();
			
			// turn off text chat box by default
			if(!GameMaster.GM.getNetworkMaster().getTextChatManager().getIsTyping()) {
				GameMaster.GM.getNetworkMaster().getTextChatManager().setIsShowChatBox(false, true);
			}
		}
		
		
		if(NetworkServer.active) {
			Start_SERVER();
		}
	}
	
	/// <summary>
	/// Clears the lobby's team reservations only when the lobby dictionary exists.
	/// </summary>
	void Start_SERVER() {
		if(NetworkServer.active) {
			if(MultiplayerLobbyManager.STATIC_dictionary_PlayerID_TeamNumber_serverOnly != null) {
				StartCoroutine(Coroutine_Clear_MultiplayerLobby_Player_Selected_Team_Dictionary_After_Game_Starts());
			}
		}
	}
	
	/// <summary>
	/// Waits 10 seconds of unscaled real time, so time scale changes do not delay the clear. It
	/// then wipes the team picks and resets both teams' reserved-slot counts to 0.
	/// </summary>
	IEnumerator Coroutine_Clear_MultiplayerLobby_Player_Selected_Team_Dictionary_After_Game_Starts() {
		yield return new WaitForSecondsRealtime(10f);
		
		Debug.Log("[GameManager] Coroutine_Clear_MultiplayerLobby_Player_Selected_Team_Dictionary_After_Game_Starts");
		MultiplayerLobbyManager.STATIC_dictionary_PlayerID_TeamNumber_serverOnly.Clear();
		MultiplayerLobbyManager.STATIC_count_number_of_slots_reserved_for_team1 = 0;
		MultiplayerLobbyManager.STATIC_count_number_of_slots_reserved_for_team2 = 0;
	}
	
	/// <summary>
	/// Several requests made in the same frame collapse into one SyncTransforms call.
	/// </summary>
	void LateUpdate() {
		if(STATIC_BOOL_DO_Physics2D_SyncTransforms == true) {
			Physics2D.SyncTransforms();
			
			STATIC_BOOL_DO_Physics2D_SyncTransforms = false;
		}
	}
	
	/// <summary>
	/// Server only. A left-click spawns the test projectile at the local player's aim cursor, so
	/// local_NetworkPlayer must already be set.
	/// </summary>
	public void updateSpawningTestProjectileOnClick() {
		hasSpawnedTestProjectileThisUpdate = false;
		
		if(NetworkServer.active) {
			if(Input.GetMouseButtonDown(0)) {
				if(!hasSpawnedTestProjectileThisUpdate) {
					GameObject projectileObject = GameObject.Instantiate(
						prefab_testProjectile,
						getLocalNetworkInGamePlayer().player_aimCursor.transform.position,
						Quaternion.identity
					);
					
					hasSpawnedTestProjectileThisUpdate = true;
				}
			}
		}
	}
	
	/// <summary>
	/// The projectile manager ticks on every peer, the countdown only on the server, and ship-setup
	/// polling on every peer whenever isSettingUpShips is set.
	/// </summary>
	void FixedUpdate() {
		projectileManager.fixed_update_client_and_server();
		
		
		if(NetworkServer.active) {
			updateGameCountdown();
		}
		
		fixedUpdate_settingUpShips();
	}
	
	
	
	
	
	/// <summary>
	/// Stores the player and the loaded flag before any early return, so they are set even when the
	/// game has ended or the UI or camera is missing. Only when all of them exist does the minimap
	/// follow the in-game camera.
	/// </summary>
	[Client]
	public void setLocalPlayerLoadedIn(NetworkInGamePlayer local_NetworkPlayer) {
		if(!NetworkClient.active) {
			Debug.LogWarning("[Client] function 'System.Void GameManager::setLocalPlayerLoadedIn(NetworkInGamePlayer)' called when client was not active");
			return;
		}
		
		this.islocal_NetworkPlayer_LoadedIn = true;
		
		this.local_NetworkPlayer = local_NetworkPlayer;
		
		if(getGameSyncVars().getSyncVar_isGameEnded()) return;
		
		if(GameMaster.GM.getGameManager().inGameUIManager == null) return;
		
		if(GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager() == null) return;
		
		if(CameraManager_InGame.cameraManager_InGame == null) return;
		
		if(CameraManager_InGame.cameraManager_InGame.getCamera() == null) return;
		
		GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager().set_Transform_to_follow(CameraManager_InGame.cameraManager_InGame.getCamera().transform);
	}
	
	/// <summary>
	/// Rebuilds both weapon lists from the current game settings. Powerups must be filled first,
	/// because setBaseWeapons reads that list to leave them out.
	/// </summary>
	[Server]
	public void setAvailableWeapons() {
		if(!NetworkServer.active) {
			Debug.LogWarning("[Server] function 'System.Void GameManager::setAvailableWeapons()' called when server was not active");
			return;
		}
		
		list_availableWeaponsOnServer_baseWeapons = new List<short>();
		list_weapons_that_are_powerups = new List<byte>();
		
		setPowerupAreaWeapons();
		setBaseWeapons();
	}
	
	/// <summary>
	/// A weapon counts as a powerup only if it is flagged as an item pickup and is also ready to be
	/// added to the game.
	/// </summary>
	public void setPowerupAreaWeapons() {
		for(int i = 0; i < FinalSettings.list_All_weapon_IDs.Count; i++) {
			if(StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(FinalSettings.list_All_weapon_IDs[i]).is_weapon_item_pickup && StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(FinalSettings.list_All_weapon_IDs[i]).IS_WEAPON_READY_TO_BE_ADDED_TO_GAME) {
				list_weapons_that_are_powerups.Add(FinalSettings.list_All_weapon_IDs[i]);
			}
		}
	}
	
	/// <summary>
	/// Pre-fills every slot with the empty-slot item ID, then writes each eligible weapon's
	/// starting count at the index equal to its ID. For example, if weapon ID 2 is ready, not a
	/// powerup, and starts with 1, element 2 becomes 1 and the rest stay empty. Every weapon ID
	/// must be below WEAPON_LIST_SIZE, or the indexer throws.
	/// </summary>
	public void setBaseWeapons() {
		
		// create empty list
		for(int i = 0; i < StaticWeaponSettings.WEAPON_LIST_SIZE; i++) {
			list_availableWeaponsOnServer_baseWeapons.Add( (short)FinalSettings.weapon_NoWeapon_EmptyWeaponSlot_itemID );
		}
		
		// set weapons
		for(int i = 0; i < FinalSettings.list_All_weapon_IDs.Count; i++) {
			if(!list_weapons_that_are_powerups.Contains(FinalSettings.list_All_weapon_IDs[i]) && StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(FinalSettings.list_All_weapon_IDs[i]).IS_WEAPON_READY_TO_BE_ADDED_TO_GAME) {
				// number_of_starting_weapons
				list_availableWeaponsOnServer_baseWeapons[ FinalSettings.list_All_weapon_IDs[i] ] = (short)StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(FinalSettings.list_All_weapon_IDs[i]).number_of_starting_weapons.value;
			}
		}
	}
	
	
	
	
	
	
	
	/// <summary>
	/// UI, background and particle managers that are needed only on a rendering client.
	/// </summary>
	public void createClientManagers() {
		createInGameUIManager();
		createBackgroundManager();
		createParticleSystemHolder();
	}
	
	public void createPlayerManager() {
		GameObject playerManager_GO = GameObject.Instantiate(prefab_playerManager);
		playerManager = playerManager_GO.GetComponent<PlayerManager>();
		playerManager.gameManager = this;
	}
	public void createTeamManager() {
		GameObject teamManager_GO = GameObject.Instantiate(prefab_TeamManager);
		teamManager = teamManager_GO.GetComponent<TeamManager>();
		teamManager.gameManager = this;
	}
	
	public void createMapManager() {
		GameObject mapManager_GO = GameObject.Instantiate(prefab_MapManager);
		mapManager = mapManager_GO.GetComponent<MapManager>();
	}
	
	public void createSpawnManager() {
		GameObject spawnManager_GO = GameObject.Instantiate(prefab_SpawnManager);
		shipAndSpawnManager = spawnManager_GO.GetComponent<ShipAndSpawnManager>();
		shipAndSpawnManager.init(this);
	}
	
	public void createObjectiveManager() {
		// Each create method instantiates its prefab, caches the component, and where the
		// component needs it, hands it this manager.
		GameObject gameObjectiveManager_GO = GameObject.Instantiate(prefab_GameObjectiveManager, new Vector3(0f,0f,0f), Quaternion.identity);
		gameObjectiveManager = gameObjectiveManager_GO.GetComponent<GameObjectiveManager>();
	}
	
	public void createInGameUIManager() {
		// Placed at x=1000, away from the scene origin where the other managers are placed.
		GameObject inGameUIManager_go = GameObject.Instantiate(prefab_InGameUIManager, new Vector3(1000f, 0f, 0f), Quaternion.identity);
		inGameUIManager = inGameUIManager_go.GetComponent<InGameUIManager>();
		inGameUIManager.gameManager = this;
		
		// For a client joining after the match ended, the UI is switched straight to the ended
		// state. gameSyncVars must be set before this call.
		if(getGameSyncVars().getSyncVar_isGameEnded()) {
			GameMaster.GM.getGameManager().inGameUIManager.setGameEnded();
		}
	}
	public void createBackgroundManager() {
		GameObject backgroundManager_GO = GameObject.Instantiate(prefab_BackgroundManager, new Vector3(0f, 0f, 1f), Quaternion.identity);
		backgroundManager = backgroundManager_GO.GetComponent<BackgroundManager>();
	}
	
	public void createParticleSystemHolder() {
		GameObject particleSystemHolder_GO = GameObject.Instantiate(prefab_ParticleSystemHolder, new Vector3(0f, 0f, 0f), Quaternion.identity);
		particleSystemHolder = particleSystemHolder_GO.GetComponent<ParticleSystemHolder>();
		particleSystemHolder.gameManager = this;
	}
	
	/// <summary>
	/// Sets the flag before ship setup starts, so code checking it sees true during setup.
	/// </summary>
	public void setUpStuffAfterReceivingGameDataFromServer() {
		Debug.Log("[GameManager] setUpStuffAfterReceivingGameDataFromServer");
		
		setHasSetUpStuffAfterReceivingGameDataFromServer(true);
		
		setUpShips();
	}
	
	/// <summary>
	/// Reached only through finishCreatingAllShipBodiesOverMultipleUpdates. inGameUIManager and the
	/// local player must exist by this point.
	/// </summary>
	public void setUpStuffAfterCreatingAllShips() {
		Debug.Log("[GameManager] setUpStuffAfterCreatingAllShips");
		
		if(SceneManager.GetActiveScene().name == FinalSettings.sceneName_multiplayerInGame) {
			GameMaster.GM.getLoadingScreenUI().setLoadingInfo(
				LoadingScreen_LoadingInfo.LoadingInfo_LoadingMultiplayerInGameScene,
				LoadingScreen_LoadingInfo.LoadingInfo_LoadingMultiplayerInGameScene_SettingUpStuff
			);
		}
		
		
		GameMaster.GM.getGameManager().inGameUIManager.setUpInGameUIManager();
		
		GameMaster.GM.getGameManager().inGameUIManager.getGameStatusInfoBar().setGameStateText();
		
		setClientLoadedEverythingAndCanStartPlaying();
	}
	
	public void setClientLoadedEverythingAndCanStartPlaying() {
		Debug.Log("[GameManager] setClientLoadedEverythingAndCanStartPlaying");
		
		getLocalNetworkInGamePlayer().setClientLoadedEverythingAndCanStartPlaying();
	}
	
	/// <summary>
	/// Starts init on every non-null ship and turns on polling. Ships may finish over later fixed
	/// updates, and fixedUpdate_settingUpShips waits for them.
	/// </summary>
	public void setUpShips() {
		Debug.Log("[GameManager] setUpShips over multiple updates");
		
		isSettingUpShips = true;
		
		Debug.Log("getList_Ships().Count: " + GameMaster.GM.getGameManager().shipAndSpawnManager.getList_Ships_canBeNull().Count.ToString());
		
		for(int i = 0; i < GameMaster.GM.getGameManager().shipAndSpawnManager.getList_Ships_canBeNull().Count; i++) {
			if(GameMaster.GM.getGameManager().shipAndSpawnManager.getList_Ships_canBeNull()[i] != null) {
				GameMaster.GM.getGameManager().shipAndSpawnManager.getList_Ships_canBeNull()[i].init();
			}
		}
	}
	
	/// <summary>
	/// Readiness counts only the non-null ships. An empty or all-null list counts as ready, so
	/// setup finishes on the next fixed update.
	/// </summary>
	public void fixedUpdate_settingUpShips() {
		if(isSettingUpShips) {
			bool canAllShipsBeReady = true;
			
			for(int i = 0; i < GameMaster.GM.getGameManager().shipAndSpawnManager.getList_Ships_canBeNull().Count; i++) {
				if(GameMaster.GM.getGameManager().shipAndSpawnManager.getList_Ships_canBeNull()[i] != null) {
					if(!GameMaster.GM.getGameManager().shipAndSpawnManager.getList_Ships_canBeNull()[i].getHasShipBeenCreatedAndIsReadyToPlay_Locally()) {
						canAllShipsBeReady = false;
					}
				}
			}
			
			
			if(canAllShipsBeReady) {
				finishCreatingAllShipBodiesOverMultipleUpdates();
			}
		}
	}
	
	/// <summary>
	/// Clears the flag first so the finishing steps run only once, even though polling continues
	/// every FixedUpdate.
	/// </summary>
	public void finishCreatingAllShipBodiesOverMultipleUpdates() {
		Debug.Log("[GameManager] Client finishCreatingAllShipBodiesOverMultipleUpdates after connecting to Server");
		
		isSettingUpShips = false;
		
		setUpStuffAfterCreatingAllShips();
	}
	
	
	
	
	
	/// <summary>
	/// Pre-increments, so the first call after a reset returns 1. Past 32767 the short wraps to
	/// -32768.
	/// </summary>
	public static short getShipNumber() {
		shipNumberCount++;
		return shipNumberCount;
	}
	
	/// <summary>
	/// "No team" and spectator are treated as team 1 from this client's point of view. Any other
	/// value is taken as given.
	/// </summary>
	public void setNewFriendlyTeamNumber(int newFriendlyTeamNumber) {
		
		if(
			newFriendlyTeamNumber == FinalSettings.teamNumber_noTeamSelected ||
			newFriendlyTeamNumber == FinalSettings.teamNumber_spectator
		) {
			static_FriendlyTeamNumber = FinalSettings.team1Number;
		}
		else {
			static_FriendlyTeamNumber = newFriendlyTeamNumber;
		}
		
		
		if(OnFriendlyTeamNumberChanged != null) {
			OnFriendlyTeamNumberChanged();
		}
	}
	
	public void checkIfTeamNumberIsSetForTheFirstTime() {
	}
	
	/// <summary>
	/// Compares against the static friendly team, so the answer changes whenever
	/// setNewFriendlyTeamNumber runs.
	/// </summary>
	public static bool isTeamNumberFriendly(int teamNumber) {
		if(teamNumber == static_FriendlyTeamNumber)
		return true;
		else
		return false;
	}
	
	
	/// <summary>
	/// Counts only players who have picked a ship after picking a team; team numbers other than 1
	/// and 2 are ignored. With a minimum of 1, counts of 2 and 0 keep waiting, and 1 and 1 start
	/// the countdown.
	/// </summary>
	[Server]
	public void checkIfGameCountdownCanStart() {
		if(!NetworkServer.active) {
			Debug.LogWarning("[Server] function 'System.Void GameManager::checkIfGameCountdownCanStart()' called when server was not active");
			return;
		}
		
		bool canStartCountdown = false;
		
		byte team_1_playerCount = 0;
        byte team_2_playerCount = 0;
		
		for(int i = 0; i < playerManager.getList_Players().Count; i++) {
			if(playerManager.getList_Players()[i].getSyncVar_hasPlayerSelectedShipAfterSelectingTeam()) {
				if(playerManager.getList_Players()[i].getTeamNumber() == FinalSettings.team1Number)
				team_1_playerCount++;
				else if(playerManager.getList_Players()[i].getTeamNumber() == FinalSettings.team2Number)
				team_2_playerCount++;
			}
		}
		
		
		// Requires at least one ready player, so a minimum of 0 cannot start the countdown in an
		// empty game.
		if(team_1_playerCount + team_2_playerCount > 0) {
			if(team_1_playerCount >= GameSettingsManager.getCurrentGameSettings().min_players_from_each_team_selected_ship_before_game_can_start) {
				if(team_2_playerCount >= GameSettingsManager.getCurrentGameSettings().min_players_from_each_team_selected_ship_before_game_can_start) {
					canStartCountdown = true;
				}
			}
		}
		
		
		if(canStartCountdown) {
			startGameCountdown();
		}
	}
	
	
	[Server]
	public void startGameCountdown() {
		if(!NetworkServer.active) {
			Debug.LogWarning("[Server] function 'System.Void GameManager::startGameCountdown()' called when server was not active");
			return;
		}
		
		Debug.Log("[GameManager] startGameCountdown()");
		
		gameSyncVars.set_GAME_STATE(Enum_GameState.IS_COUNTING_DOWN);
		gameSyncVars.setTime_untilGameStarts(GameSettingsManager.getCurrentGameSettings().time_countdown_To_ServerStartGame);
	}
	
	
	[Server]
	public void updateGameCountdown() {
		if(!NetworkServer.active) {
			Debug.LogWarning("[Server] function 'System.Void GameManager::updateGameCountdown()' called when server was not active");
			return;
		}
		
		
		if(gameSyncVars.get_GAME_STATE_NUMBER() == (int)Enum_GameState.IS_COUNTING_DOWN || gameSyncVars.get_GAME_STATE_NUMBER() == (int)Enum_GameState.IS_COUNTING_DOWN_AND_HAS_STARTED_SPAWNING_SHIPS_BEFORE_GAME_STARTS) {
			// In the test ship scene the first tick jumps straight to the spawning state. The next
			// tick takes the else branch and counts down normally.
			if(
				SceneManager.GetActiveScene().name == FinalSettings.sceneName_testShipScene &&
				gameSyncVars.get_GAME_STATE_NUMBER() == (int)Enum_GameState.IS_COUNTING_DOWN
			) {
				startSpawningShipsBeforeGameStarts();
			}
			else {
				elapsedTime_fromGameCountdownStarted += Time.deltaTime;

				// Publishes the remaining time once per whole second. For example, with a
				// 10-second countdown and 3.02 seconds elapsed, 7 is sent.
				if((int)elapsedTime_fromGameCountdownStarted > elapsedTime_fromGameCountdownStarted_wholeSeconds) {
					elapsedTime_fromGameCountdownStarted_wholeSeconds = (int)elapsedTime_fromGameCountdownStarted;
					
					gameSyncVars.setTime_untilGameStarts(GameSettingsManager.getCurrentGameSettings().time_countdown_To_ServerStartGame - elapsedTime_fromGameCountdownStarted_wholeSeconds);
				}
				
				
				if(gameSyncVars.get_GAME_STATE_NUMBER() == (int)Enum_GameState.IS_COUNTING_DOWN) {
					// Ship spawning begins this many seconds before the start. A countdown of 10
					// with a creation time of 3 starts spawning at 7 seconds elapsed.
					if(elapsedTime_fromGameCountdownStarted >= GameSettingsManager.getCurrentGameSettings().time_countdown_To_ServerStartGame - GameSettingsManager.getCurrentGameSettings().time_fromStartingShipCreationToSpawningShip) {
						startSpawningShipsBeforeGameStarts();
					}
				}
				// Both counters are reset before startGame so a later countdown starts from zero.
				if(elapsedTime_fromGameCountdownStarted >= GameSettingsManager.getCurrentGameSettings().time_countdown_To_ServerStartGame) {
					elapsedTime_fromGameCountdownStarted = 0;
					elapsedTime_fromGameCountdownStarted_wholeSeconds = 0;
					
					startGame();
				}
			}
		}
		
	}
	
	[Server]
	public void startSpawningShipsBeforeGameStarts() {
		if(!NetworkServer.active) {
			Debug.LogWarning("[Server] function 'System.Void GameManager::startSpawningShipsBeforeGameStarts()' called when server was not active");
			return;
		}
		
		gameSyncVars.set_GAME_STATE(Enum_GameState.IS_COUNTING_DOWN_AND_HAS_STARTED_SPAWNING_SHIPS_BEFORE_GAME_STARTS);
	}
	
	[Server]
	public void startGame() {
		if(!NetworkServer.active) {
			Debug.LogWarning("[Server] function 'System.Void GameManager::startGame()' called when server was not active");
			return;
		}
		
		// In dev testing this reads the local player's team, so a host with a local player is
		// assumed. Zoom is re-enabled only for team 1 or team 2.
		if(GameMaster.isDevTesting) {
			if(local_NetworkPlayer.getPlayer().getTeamNumber() == FinalSettings.team1Number || local_NetworkPlayer.getPlayer().getTeamNumber() == FinalSettings.team2Number) {
				CameraManager_InGame.cameraManager_InGame.getCameraController_InGame().setDisableCameraZoom(false);
			}
		}
		
		Debug.Log("[GameManager] startGame()");
		
		
		gameSyncVars.set_GAME_STATE(Enum_GameState.GAME_IN_PROGRESS);
		
		// Stores the start as Mirror's NetworkTime so every peer measures match time against the
		// same clock.
		gameSyncVars.setSyncVar_gameTime_gameStarted(NetworkTime.time);// Based on Mirror's NetworkTime, not Unity's default Time class
		
		
		// DEVELOPER TESTING
		if(SceneManager.GetActiveScene().name == FinalSettings.sceneName_testShipScene) {
			// The test ship scene has no client loading flow, so the loading screen is hidden and
			// the minimap shown here.
			GameMaster.GM.getLoadingScreenUI().setShowLoadingScreen(false);
			GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager().setMinimapActive(true);
		}
	}
	
	public GameSyncVars getGameSyncVars() {
		return gameSyncVars;
	}
	
	public void setGameSyncVars(GameSyncVars gameSyncVars) {
		this.gameSyncVars = gameSyncVars;
	}
	
	public NetworkInGamePlayer getLocalNetworkInGamePlayer() {
		return local_NetworkPlayer;
	}
	
	
	public bool getHasSetUpStuffAfterReceivingGameDataFromServer() {
		return hasSetUpStuffAfterReceivingGameDataFromServer;
	}
	
	public void setHasSetUpStuffAfterReceivingGameDataFromServer(bool hasSetUpStuffAfterReceivingGameDataFromServer) {
		this.hasSetUpStuffAfterReceivingGameDataFromServer = hasSetUpStuffAfterReceivingGameDataFromServer;
	}
	
	
	void OnDisable() {
	}
	
	void OnApplicationQuit() {
		
	}
	
	/// <summary>
	/// Clears GameMaster's references so nothing keeps using a destroyed manager or its sync vars
	/// after a scene change.
	/// </summary>
	void OnDestroy() {
		GameMaster.GM.setGameManager(null);
		GameMaster.GM.setGameSyncVars_to_GameManager(null);
	}
	
	
	public RaceTrackManager getRaceTrackManager() {
		return raceTrackManager;
	}
	public GlobalAudioManager getGlobalAudioManager() {
		return globalAudioManager;
	}
	
	/// <summary>
	/// Looks the net ID up in the server's spawned table when the server is active, and otherwise
	/// in the client's. It returns null when the ID is not found.
	/// </summary>
	public GameObject Find_GameObject_By_NetID(uint _value) {
		if(NetworkServer.active) {
			NetworkIdentity new_NetworkIdentity;
			
			if(NetworkServer.spawned.TryGetValue(_value, out new_NetworkIdentity)) {
				Debug.Log("[GameManager] NetworkServer netid found " + new_NetworkIdentity.ToString() );
				return new_NetworkIdentity.gameObject;
			}
		}
		else {
			if(NetworkClient.spawned.TryGetValue(_value, out NetworkIdentity new_NetworkIdentity)) {
				Debug.Log("[GameManager]NetworkClient netid found " + new_NetworkIdentity.ToString() );
				return new_NetworkIdentity.gameObject;
			}
		}
		
		Debug.Log("[GameManager] Find_GameObject_By_NetID return null");
		return null;
	}
	
	/// <summary>
	/// Destroys the masked sprite objects on every non-null body of every non-null ship, then the
	/// terrain's static masked sprites.
	/// </summary>
	public void destroy_all_long_lasting_visualEffects_on_terrain_and_ships() {
		for(int i = 0; i < shipAndSpawnManager.getList_Ships_canBeNull().Count; i++) {
			if(shipAndSpawnManager.getList_Ships_canBeNull()[i] == null)
			continue;
			
			
			for(int j = 0; j < shipAndSpawnManager.getList_Ships_canBeNull()[i].getList_ShipBodies().Count; j++) {
				if(shipAndSpawnManager.getList_Ships_canBeNull()[i].getList_ShipBodies()[j] == null)
				continue;
				
				
				// destroys all GameObjects
				shipAndSpawnManager.getList_Ships_canBeNull()[i].getList_ShipBodies()[j].getShipBody_MaskedSpritesManager().destroyAllSpriteObjects();
			}
		}
		
		
		Terrain_MaskedSpriteManager.STATIC_DestroyAllSpriteObjects();
	}
	
	
	
	#region FIND_GAMEOBJECTS
	public GameEventsManager Get_GameEventsManager() {
		return gameEventsManager;
	}

	public Bot_Manager Get_Bot_Manager() {
		return bot_Manager;
	}
	#endregion
}
