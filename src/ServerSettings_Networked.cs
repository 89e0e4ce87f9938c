/*
 * Holds the lobby's five groups of server settings in Mirror SyncVars so the server's values reach
 * every client, and mirrors each change into Static_Local_ServerSettings, the Steam lobby and the
 * lobby UI. On start, the server registers this object with the network master and copies the
 * static local settings into the SyncVars through the [Server] setters, while a pure client only
 * registers. Each setter assignment replaces a whole struct and fires the matching hook. On the
 * server the hook writes the value back to the static store and pushes changed fields to the Steam
 * lobby; on every side it then refreshes the matching lobby UI panel. UI refreshes are gated by
 * get_is_can_update_MultiplayerLobbyUI, and two game-mode structs convert between a local
 * adjustable form and a compact networked form.
 */
using UnityEngine;
using Mirror;

public class ServerSettings_Networked : NetworkBehaviour
{
    /// <summary>
    /// Each settings group is synced as one whole struct, so a change to any field resends the
    /// group and the hook receives both old and new structs, letting it compare field by field.
    /// </summary>
    [SyncVar(hook = nameof(hook_syncVar_Struct_Networked_ServerSettings_Server_changed))]
    [SerializeField] private Struct_Networked_ServerSettings_Server syncVar_Struct_Networked_ServerSettings_Server;
    [SyncVar(hook = nameof(hook_syncVar_Struct_Networked_ServerSettings_GameMode_changed))]
    [SerializeField] private Struct_Networked_ServerSettings_GameMode syncVar_Struct_Networked_ServerSettings_GameMode;

    [SyncVar(hook = nameof(hook_syncVar_Struct_Networked_ServerSettings_Bots_changed))]
    [SerializeField] private pelverio.Struct_Networked_ServerSettings_Bots syncVar_Struct_Networked_ServerSettings_Bots;

    [SyncVar(hook = nameof(hook_syncVar_Struct_Networked_ServerSettings_Ship_changed))]
    [SerializeField] private Struct_Networked_ServerSettings_Ship syncVar_Struct_Networked_ServerSettings_Spacecrafts;

    [SyncVar(hook = nameof(hook_syncVar_Struct_Networked_ServerSettings_PowerupArea_changed))]
    [SerializeField] private Struct_Networked_ServerSettings_PowerupArea syncVar_Struct_Networked_ServerSettings_PowerupArea;



    private void Awake()
    {
        // Keeps this object alive across scene loads, so the synced settings and their hooks
        // outlive the lobby scene.
        DontDestroyOnLoad(this);
    }


    public override void OnStartClient()
    {
        base.OnStartClient();
        // On a host, OnStartClient also runs, and OnStartServer has already registered this
        // object, so only a pure client registers here.
        if (!NetworkServer.active)
        {
            GameMaster.GM.getNetworkMaster().setServerSettings_networked(this);
        }
    }
    public override void OnStartServer()
    {
        base.OnStartServer();
        GameMaster.GM.getNetworkMaster().setServerSettings_networked(this);
        // Registration comes first, then the SyncVars are filled from the static store, which
        // fires every hook once on the server.
        set_Networked_Settings_to_the_same_as_Static_Local_ServerSettings();
    }






    [Server]
    public void set_Networked_Settings_to_the_same_as_Static_Local_ServerSettings()
    {
        // While the flag is false, get_is_can_update_MultiplayerLobbyUI returns false on the
        // server, so the five hooks fired below store values and update Steam but skip the UI
        // refresh and ready-state cancel.
        hasSetServerSettingsOnStart_ServerOnly = false;

        Set_syncVar_Struct_Networked_ServerSettings_Server(Static_Local_ServerSettings.struct_Networked_ServerSettings_Server);
        Set_syncVar_Struct_Networked_ServerSettings_GameMode(Static_Local_ServerSettings.struct_Networked_ServerSettings_GameMode);
        Set_syncVar_Struct_Networked_ServerSettings_Bots(Static_Local_ServerSettings.struct_Networked_ServerSettings_Bots);
        Set_syncVar_Struct_Networked_ServerSettings_Ship(Static_Local_ServerSettings.struct_Networked_ServerSettings_Ship);
        Set_syncVar_Struct_Networked_ServerSettings_PowerupArea(Static_Local_ServerSettings.struct_Networked_ServerSettings_PowerupArea);

        // From here on, server-side hooks may refresh the UI; this method does not replay the
        // refreshes skipped during the copy.
        hasSetServerSettingsOnStart_ServerOnly = true;
    }






    [Server]
    public void setMaxNumberOfPlayersInEachTeam(byte maxPlayersIn_Team1, byte maxPlayersIn_Team2)
    {
        // Reads the current game-mode struct from the instance registered with the network master,
        // changes only the two team caps, and writes the whole struct back so the other fields
        // keep their values. For example, caps 4/4 set to 5/4 fire the hook, which then calls
        // updateNumberOfPlayersInTeams because Team1 differs.
        Struct_Networked_ServerSettings_GameMode server_GameMode_Settings = Struct_Networked_ServerSettings_GameMode.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Get_syncVar_Struct_Networked_ServerSettings_GameMode());

        server_GameMode_Settings.max_players_set_by_map_in_Team1 = maxPlayersIn_Team1;
        server_GameMode_Settings.max_players_set_by_map_in_Team2 = maxPlayersIn_Team2;

        GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Set_syncVar_Struct_Networked_ServerSettings_GameMode(server_GameMode_Settings);
    }


    /// <summary>
    /// Refreshes every panel: server and game mode directly, then bots, ship, power-up area and
    /// weapons through the advanced method; each panel refresh that passes the gate also cancels
    /// ready state.
    /// </summary>
    public void updateMultiplayerLobbyUI_ALL()
    {
        updateMultiplayerLobbyUI_Server();
        updateMultiplayerLobbyUI_GameMode();
        updateMultiplayerLobbyUI_AdvancedGameSettings();
    }

    public void updateMultiplayerLobbyUI_AdvancedGameSettings()
    {
        updateMultiplayerLobbyUI_Bots();
        updateMultiplayerLobbyUI_Ship();
        updateMultiplayerLobbyUI_PowerupArea();


        // The weapon settings object is held separately by the network master and may be absent,
        // in which case the weapons UI is left as is.
        if (GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons() != null)
        {
            GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().updateWeaponSettingsUI_ALL();
        }
    }




    #region hooks
    //--------------------------------------------
    //Networked_ServerSettings_Server

    public void hook_syncVar_Struct_Networked_ServerSettings_Server_changed(Struct_Networked_ServerSettings_Server old_value, Struct_Networked_ServerSettings_Server new_value)
    {
        // Only the server side copies values back to the static store and touches the Steam lobby;
        // clients just refresh their UI below.
        if (NetworkServer.active)
        {
            // Keeps the static store equal to the last synced value, so a later
            // set_Networked_Settings_to_the_same_as_Static_Local_ServerSettings resends the
            // current settings.
            Static_Local_ServerSettings.struct_Networked_ServerSettings_Server = new_value;

            // Steam lobby calls happen only for fields that actually changed; the stored number is
            // cast to the lobby-type enum.
            if (old_value.is_server_Public_FriendsOnly_Private != new_value.is_server_Public_FriendsOnly_Private)
            {
                GameMaster.GM.getSteamManager().getSteamLobby_Heathen().setLobby_Public_FriendsOnly_Private((Enum_LobbyType_Public_FriendsOnly_Private)new_value.is_server_Public_FriendsOnly_Private);
            }

            if (old_value.who_can_join_game_in_progress != new_value.who_can_join_game_in_progress)
            {
                GameMaster.GM.getSteamManager().getSteamLobby_Heathen().setJoinGameInProgressMode((Enum_who_can_join_game_in_progress)new_value.who_can_join_game_in_progress);
            }

            // The connection cap is applied in two places together: the room manager's
            // maxConnections and the Steam lobby's player limit.
            if (old_value.max_server_connections != new_value.max_server_connections)
            {
                GameMaster.GM.getNetworkMaster().getNetworkRoomManagerExt().maxConnections = new_value.max_server_connections;
                GameMaster.GM.getSteamManager().getSteamLobby_Heathen().setMaxPlayersInLobby(new_value.max_server_connections);
            }
        }

        // Runs on server and clients alike, subject to the UI gate.
        updateMultiplayerLobbyUI_Server();
    }
    //--------------------------------------------
    //--------------------------------------------
    //Networked_ServerSettings_GameMode


    public void hook_syncVar_Struct_Networked_ServerSettings_GameMode_changed(Struct_Networked_ServerSettings_GameMode old_value, Struct_Networked_ServerSettings_GameMode new_value)
    {
        if (NetworkServer.active)
        {
            Static_Local_ServerSettings.struct_Networked_ServerSettings_GameMode = new_value;

            // Match time and overtime are pushed to the Steam lobby only when they differ from the
            // old struct.
            if (old_value.match_time != new_value.match_time)
            {
                GameMaster.GM.getSteamManager().getSteamLobby_Heathen().setMatchTime(new_value.match_time);
            }

            if (old_value.is_enable_overtime != new_value.is_enable_overtime)
            {
                GameMaster.GM.getSteamManager().getSteamLobby_Heathen().setIsOvertimeEnabled(new_value.is_enable_overtime);
            }

            // A change to either team cap makes the lobby recount players per team; other
            // game-mode changes do not.
            if (old_value.max_players_set_by_map_in_Team1 != new_value.max_players_set_by_map_in_Team1 ||
                old_value.max_players_set_by_map_in_Team2 != new_value.max_players_set_by_map_in_Team2)
            {
                GameMaster.GM.getMultiplayerLobbyManager().getMultiplayerLobby_Networked().updateNumberOfPlayersInTeams();
            }
        }

        updateMultiplayerLobbyUI_GameMode();
    }
    //--------------------------------------------
    //--------------------------------------------
    //Networked_ServerSettings_Bots


    public void hook_syncVar_Struct_Networked_ServerSettings_Bots_changed(pelverio.Struct_Networked_ServerSettings_Bots old_value, pelverio.Struct_Networked_ServerSettings_Bots new_value)
    {
        // Bot settings only go to the static store on the server; nothing is sent to the Steam
        // lobby.
        if (NetworkServer.active)
        {
            Static_Local_ServerSettings.struct_Networked_ServerSettings_Bots = new_value;
        }

        updateMultiplayerLobbyUI_Bots();
    }
    //--------------------------------------------
    //--------------------------------------------
    //Networked_ServerSettings_Ship


    public void hook_syncVar_Struct_Networked_ServerSettings_Ship_changed(Struct_Networked_ServerSettings_Ship old_value, Struct_Networked_ServerSettings_Ship new_value)
    {
        // Ship settings are stored locally on the server and refreshed in the UI, with no Steam
        // lobby update.
        if (NetworkServer.active)
        {
            Static_Local_ServerSettings.struct_Networked_ServerSettings_Ship = new_value;
        }

        updateMultiplayerLobbyUI_Ship();
    }
    //--------------------------------------------
    //--------------------------------------------
    //Networked_ServerSettings_PowerupArea


    public void hook_syncVar_Struct_Networked_ServerSettings_PowerupArea_changed(Struct_Networked_ServerSettings_PowerupArea old_value, Struct_Networked_ServerSettings_PowerupArea new_value)
    {
        // Power-up area settings follow the same store-then-refresh path as bots and ships.
        if (NetworkServer.active)
        {
            Static_Local_ServerSettings.struct_Networked_ServerSettings_PowerupArea = new_value;
        }

        updateMultiplayerLobbyUI_PowerupArea();
    }
    //--------------------------------------------
    #endregion















    #region SettingsNetworked

    #region ServerSettings
    public void updateMultiplayerLobbyUI_Server()
    {
        // Each panel refresh returns early when the gate fails, so nothing is drawn and ready
        // state is not cancelled outside the lobby scene or during the server's initial copy.
        if (!get_is_can_update_MultiplayerLobbyUI()) { return; }
        GameMaster.GM.getMultiplayerLobbyManager().getMultiplayerLobbyUI().getMultiplayerLobbyUI_ServerSettings().updateMultiplayerLobbyUI_Server(Get_syncVar_Struct_Networked_ServerSettings_Server());
        // Any refresh that passes the gate, on the host or a client, cancels the ready state, so
        // players must ready again after every settings change.
        GameMaster.GM.getMultiplayerLobbyManager().hostMadeChangesToGameSettings_CancelReadyState();
    }

    //--------------------------------------------
    //Set Networked_ServerSettings_Server
    [Server]
    public void Set_syncVar_Struct_Networked_ServerSettings_Server(Struct_Networked_ServerSettings_Server new_Struct)
    {
        // [Server] makes Mirror refuse the call with a warning when the server is not active; the
        // assignment sends the struct to clients and fires the hook.
        syncVar_Struct_Networked_ServerSettings_Server = new_Struct;
    }
    //--------------------------------------------
    //Get Networked_ServerSettings_Server	
    public Struct_Networked_ServerSettings_Server Get_syncVar_Struct_Networked_ServerSettings_Server()
    {
        return syncVar_Struct_Networked_ServerSettings_Server;
    }
    //--------------------------------------------
    #endregion
    #region GameMode ServerSettings
    public void updateMultiplayerLobbyUI_GameMode()
    {
        if (!get_is_can_update_MultiplayerLobbyUI()) { return; }
        GameMaster.GM.getMultiplayerLobbyManager().getMultiplayerLobbyUI().getMultiplayerLobbyUI_GameMode().updateMultiplayerLobbyUI_GameMode(Get_syncVar_Struct_Networked_ServerSettings_GameMode());
        GameMaster.GM.getMultiplayerLobbyManager().hostMadeChangesToGameSettings_CancelReadyState();
    }

    //--------------------------------------------
    //Set Networked_ServerSettings_GameMode
    [Server]
    public void Set_syncVar_Struct_Networked_ServerSettings_GameMode(Struct_Networked_ServerSettings_GameMode new_Struct)
    {
        // Replaces the whole game-mode struct; callers that change one field should copy the
        // current struct first, as setMaxNumberOfPlayersInEachTeam does.
        syncVar_Struct_Networked_ServerSettings_GameMode = new_Struct;
    }
    //--------------------------------------------
    //Get Networked_ServerSettings_GameMode	
    public Struct_Networked_ServerSettings_GameMode Get_syncVar_Struct_Networked_ServerSettings_GameMode()
    {
        return syncVar_Struct_Networked_ServerSettings_GameMode;
    }
    //--------------------------------------------
    #endregion
    #region Bots
    public void updateMultiplayerLobbyUI_Bots()
    {
        if (!get_is_can_update_MultiplayerLobbyUI()) { return; }
        GameMaster.GM.getMultiplayerLobbyManager().getMultiplayerLobbyUI().getMultiplayerLobbyUI_BotSettings().updateMultiplayerLobbyUI_Bots(Get_syncVar_Struct_Networked_ServerSettings_Bots());
        GameMaster.GM.getMultiplayerLobbyManager().hostMadeChangesToGameSettings_CancelReadyState();
    }

    //--------------------------------------------
    //Set Networked_ServerSettings_Bots
    [Server]
    public void Set_syncVar_Struct_Networked_ServerSettings_Bots(pelverio.Struct_Networked_ServerSettings_Bots new_Struct)
    {
        syncVar_Struct_Networked_ServerSettings_Bots = new_Struct;
    }
    //--------------------------------------------
    //Get Networked_ServerSettings_Bots	
    public pelverio.Struct_Networked_ServerSettings_Bots Get_syncVar_Struct_Networked_ServerSettings_Bots()
    {
        return syncVar_Struct_Networked_ServerSettings_Bots;
    }
    //--------------------------------------------
    #endregion
    #region Ship
    public void updateMultiplayerLobbyUI_Ship()
    {
        if (!get_is_can_update_MultiplayerLobbyUI()) { return; }
        GameMaster.GM.getMultiplayerLobbyManager().getMultiplayerLobbyUI().getMultiplayerLobbyUI_ShipSettings().updateMultiplayerLobbyUI_Ship(Get_syncVar_Struct_Networked_ServerSettings_Ship());
        GameMaster.GM.getMultiplayerLobbyManager().hostMadeChangesToGameSettings_CancelReadyState();
    }

    //--------------------------------------------
    //Set Networked_ServerSettings_Ship
    [Server]
    public void Set_syncVar_Struct_Networked_ServerSettings_Ship(Struct_Networked_ServerSettings_Ship new_Struct)
    {
        // Writes the spacecrafts field, which fires the Ship hook.
        syncVar_Struct_Networked_ServerSettings_Spacecrafts = new_Struct;
    }
    //--------------------------------------------
    //Get Networked_ServerSettings_Ship	
    public Struct_Networked_ServerSettings_Ship Get_syncVar_Struct_Networked_ServerSettings_Ship()
    {
        return syncVar_Struct_Networked_ServerSettings_Spacecrafts;
    }
    //--------------------------------------------
    #endregion
    #region PowerupArea
    public void updateMultiplayerLobbyUI_PowerupArea()
    {
        if (!get_is_can_update_MultiplayerLobbyUI()) { return; }
        GameMaster.GM.getMultiplayerLobbyManager().getMultiplayerLobbyUI().getMultiplayerLobbyUI_PowerupArea().updateMultiplayerLobbyUI_PowerupArea(Get_syncVar_Struct_Networked_ServerSettings_PowerupArea());
        GameMaster.GM.getMultiplayerLobbyManager().hostMadeChangesToGameSettings_CancelReadyState();
    }

    //--------------------------------------------
    //Set Networked_ServerSettings_PowerupArea
    [Server]
    public void Set_syncVar_Struct_Networked_ServerSettings_PowerupArea(Struct_Networked_ServerSettings_PowerupArea new_Struct)
    {
        syncVar_Struct_Networked_ServerSettings_PowerupArea = new_Struct;
    }
    //--------------------------------------------
    //Get Networked_ServerSettings_PowerupArea	
    public Struct_Networked_ServerSettings_PowerupArea Get_syncVar_Struct_Networked_ServerSettings_PowerupArea()
    {
        return syncVar_Struct_Networked_ServerSettings_PowerupArea;
    }
    //--------------------------------------------
    #endregion
    #endregion








    #region get is Update_MultiplayerLobbyUI
    private bool get_is_can_update_MultiplayerLobbyUI()
    {
        // The flag matters only while NetworkServer.active is true; on a pure client this check
        // never blocks.
        if (NetworkServer.active && !hasSetServerSettingsOnStart_ServerOnly) { return false; }

        // The UI is only touched in the scene whose name matches
        // FinalSettings.sceneName_multiplayerLobby, and only when the lobby manager exists.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != FinalSettings.sceneName_multiplayerLobby) { return false; }
        if (GameMaster.GM.getMultiplayerLobbyManager() == null) { return false; }

        return true;
    }
    #endregion

    //----------------
    //used if isServer - to check if "set_Networked_Settings_to_the_same_as_Static_Local_ServerSettings" from OnStartServer has finished
    private bool hasSetServerSettingsOnStart_ServerOnly = false;
    //used by client in Start in MultiplayerLobbyManager() to see if server has finished setting defualt settings	
    public bool getHasSetServerSettingsOnStart_ServerOnly()
    {
        // Returns the flag that set_Networked_Settings_to_the_same_as_Static_Local_ServerSettings
        // sets to false and then true around its copy.
        return hasSetServerSettingsOnStart_ServerOnly;
    }
    //----------------
}


/// <summary>
/// Local game-mode settings, where match_time is an AdjustableGameSetting_Short rather than a plain
/// short.
/// </summary>
public struct Struct_Settings_GameMode
{
    public byte game_mode;
    public AdjustableGameSetting_Short match_time;
    public bool is_enable_overtime;
    
    public byte max_players_set_by_map_in_Team1;
    public byte max_players_set_by_map_in_Team2;

    /// <summary>
    /// The constructor fills fixed defaults: game mode 1, overtime on, both team caps 0, and
    /// match_time built from (10, 1, 60).
    /// </summary>
    public Struct_Settings_GameMode(bool isDefaultSettings)
    {
        game_mode = 1;
        match_time = new AdjustableGameSetting_Short(10, 1, 60);
        is_enable_overtime = true;

        max_players_set_by_map_in_Team1 = 0;
        max_players_set_by_map_in_Team2 = 0;
    }


    /// <summary>
    /// A struct method, so it changes the instance it is called on; calling it on a copy, such as
    /// one returned by a property, leaves the original unchanged.
    /// </summary>
    public void Set_new_settings_from_Struct_Networked_ServerSettings(Struct_Networked_ServerSettings_GameMode struct_Networked_ServerSettings)
    {
        this.game_mode = struct_Networked_ServerSettings.game_mode;
        // Only the value of match_time is overwritten, so the other parts built by its constructor
        // are kept.
        this.match_time.value = struct_Networked_ServerSettings.match_time;
        this.is_enable_overtime = struct_Networked_ServerSettings.is_enable_overtime;
        this.max_players_set_by_map_in_Team1 = struct_Networked_ServerSettings.max_players_set_by_map_in_Team1;
        this.max_players_set_by_map_in_Team2 = struct_Networked_ServerSettings.max_players_set_by_map_in_Team2;
    }
}
/// <summary>
/// Compact form sent over the network, with match time as a plain short; being a value type, each
/// assignment copies it whole.
/// </summary>
public struct Struct_Networked_ServerSettings_GameMode
{
    public byte game_mode;
    public short match_time;
    public bool is_enable_overtime;

    public byte max_players_set_by_map_in_Team1;
    public byte max_players_set_by_map_in_Team2;
    public static Struct_Networked_ServerSettings_GameMode Copy_Settings(Struct_Networked_ServerSettings_GameMode settings_to_copy_from)
    {
        // A field-by-field copy of all five fields into a new struct.
        Struct_Networked_ServerSettings_GameMode copySettings = new Struct_Networked_ServerSettings_GameMode()
        {
            game_mode = settings_to_copy_from.game_mode,
            match_time = settings_to_copy_from.match_time,
            is_enable_overtime = settings_to_copy_from.is_enable_overtime,

            max_players_set_by_map_in_Team1 = settings_to_copy_from.max_players_set_by_map_in_Team1,
            max_players_set_by_map_in_Team2 = settings_to_copy_from.max_players_set_by_map_in_Team2,
        };
        return copySettings;
    }
    public static Struct_Networked_ServerSettings_GameMode Copy_Settings(Struct_Settings_GameMode settings_to_copy_from)
    {
        // Converts the local form to the networked form by taking match_time.value and copying the
        // other four fields unchanged.
        Struct_Networked_ServerSettings_GameMode copySettings = new Struct_Networked_ServerSettings_GameMode()
        {
            game_mode = settings_to_copy_from.game_mode,
            match_time = settings_to_copy_from.match_time.value,
            is_enable_overtime = settings_to_copy_from.is_enable_overtime,

            max_players_set_by_map_in_Team1 = settings_to_copy_from.max_players_set_by_map_in_Team1,
            max_players_set_by_map_in_Team2 = settings_to_copy_from.max_players_set_by_map_in_Team2
        };
        return copySettings;
    }
}
