/*
 * Keeps the ten per-weapon server settings in step between the server and every client, and shows
 * them in the multiplayer lobby. On the server, OnStartServer copies the static local settings
 * into ten Mirror SyncVar structs, and Mirror sends them out. Each SyncVar's hook writes the new
 * value back into Static_Local_ServerSettings when a server is active, then refreshes that
 * weapon's lobby panel and cancels players' ready state. A shared flag,
 * hasSetServerSettingsOnStart_ServerOnly, stays false while the server is copying settings in
 * bulk, and the UI refresh checks it first. Generic entry points select one weapon struct by
 * Enum_Weapon_Type and read or replace only its base settings.
 */
using UnityEngine;
using UnityEngine.Events;

using UnityEngine.SceneManagement;

using Mirror;

using pelverio;



/// <summary>
/// A networked object that the network master is given a reference to on both server and client.
/// All writes to the SyncVars go through the [Server] setters, so clients only ever receive values.
/// </summary>
public class ServerSettings_Networked_Weapons : NetworkBehaviour
{

    /// <summary>
    /// Each of the ten fields holds one weapon's settings struct. Mirror sends a new value to
    /// clients when the field is assigned on the server, and then calls the named hook. The hook is
    /// the single place where a change reaches the lobby UI and the static copy.
    /// </summary>
    [SerializeField]
    [SyncVar(hook = (nameof(hook_syncVar_Struct_Networked_ServerSettings_Weapon_BurstLaser_changed)))]
    private Struct_Networked_ServerSettings_Weapon_BurstLaser syncVar_Struct_Networked_ServerSettings_Weapon_BurstLaser;
    /// <summary>
    /// Same pattern as the BurstLaser field: a whole-struct SyncVar whose hook refreshes its own
    /// lobby panel.
    /// </summary>
    [SerializeField]
    [SyncVar(hook = (nameof(hook_syncVar_Struct_Networked_ServerSettings_Weapon_MissileLauncher_changed)))]
    private Struct_Networked_ServerSettings_Weapon_MissileLauncher syncVar_Struct_Networked_ServerSettings_Weapon_MissileLauncher;
    [SerializeField]
    [SyncVar(hook = (nameof(hook_syncVar_Struct_Networked_ServerSettings_Weapon_IONCannon_changed)))]
    private Struct_Networked_ServerSettings_Weapon_IONCannon syncVar_Struct_Networked_ServerSettings_Weapon_IONCannon;
    [SerializeField]
    [SyncVar(hook = (nameof(hook_syncVar_Struct_Networked_ServerSettings_Weapon_ChargedLaserBeam_changed)))]
    private Struct_Networked_ServerSettings_Weapon_ChargedLaserBeam syncVar_Struct_Networked_ServerSettings_Weapon_ChargedLaserBeam;
    [SerializeField]
    [SyncVar(hook = (nameof(hook_syncVar_Struct_Networked_ServerSettings_Weapon_BlackHoleBomb_changed)))]
    private Struct_Networked_ServerSettings_Weapon_BlackHoleBomb syncVar_Struct_Networked_ServerSettings_Weapon_BlackHoleBomb;
    [SerializeField]
    [SyncVar(hook = (nameof(hook_syncVar_Struct_Networked_ServerSettings_Weapon_GrapplingHook_changed)))]
    private Struct_Networked_ServerSettings_Weapon_GrapplingHook syncVar_Struct_Networked_ServerSettings_Weapon_GrapplingHook;
    [SerializeField]
    [SyncVar(hook = (nameof(hook_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_HE_changed)))]
    private Struct_Networked_ServerSettings_Weapon_MineDeployer_HE syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_HE;
    [SerializeField]
    [SyncVar(hook = (nameof(hook_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_ION_changed)))]
    private Struct_Networked_ServerSettings_Weapon_MineDeployer_ION syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_ION;
    [SerializeField]
    [SyncVar(hook = (nameof(hook_syncVar_Struct_Networked_ServerSettings_Weapon_FlakCannon_changed)))]
    private Struct_Networked_ServerSettings_Weapon_FlakCannon syncVar_Struct_Networked_ServerSettings_Weapon_FlakCannon;
    /// <summary>
    /// The last of the ten weapon SyncVars. Any new weapon needs a field, a hook, a setter, a
    /// getter, a UI refresh method and a branch in both enum switches below.
    /// </summary>
    [SerializeField]
    [SyncVar(hook = (nameof(hook_syncVar_Struct_Networked_ServerSettings_Weapon_Shockwave_Blaster_changed)))]
    private Struct_Networked_ServerSettings_Weapon_Shockwave_Blaster syncVar_Struct_Networked_ServerSettings_Weapon_Shockwave_Blaster;



    /// <summary>
    /// Runs before any network start callback, so the object survives scene loads from the moment
    /// it exists.
    /// </summary>
    private void Awake()
    {

        // Keeps the object and its synced settings alive when the lobby scene is swapped for a
        // game scene, so the settings stay reachable after the lobby.
        DontDestroyOnLoad(this);

    }

    /// <summary>
    /// Registers this object with the network master on pure clients.
    /// </summary>
    public override void OnStartClient()
    {

        base.OnStartClient();


        // On a host, OnStartServer has already registered this object. The check keeps a
        // client-only instance from skipping registration, and keeps a host from registering
        // twice.
        if (!NetworkServer.active)
        {
            // After this call, other code can reach the weapon settings through
            // GameMaster.GM.getNetworkMaster() on the client side.
            GameMaster.GM.getNetworkMaster().setServerSettings_networked_Weapons(this);
        }
    }

    /// <summary>
    /// Server start: register this object first, then fill the SyncVars from the locally stored
    /// settings.
    /// </summary>
    public override void OnStartServer()
    {
        base.OnStartServer();

        // Registration comes before the settings copy, so the network master already holds this
        // object when the hooks fire during the copy.
        GameMaster.GM.getNetworkMaster().setServerSettings_networked_Weapons(this);

        // Loads the static local settings into the networked fields. Until this finishes, the flag
        // keeps the lobby UI from being refreshed.
        setServerSettings_OnStart_ServerOnly();
    }


    /// <summary>
    /// False while the server is filling the SyncVars in bulk, and true once that is done. It
    /// starts false, so a server that has not yet run the copy also skips UI refreshes. Clients
    /// never change it, and both UI guards skip their server check when NetworkServer.active is
    /// false, so on a pure client it has no effect.
    /// </summary>
    private bool hasSetServerSettingsOnStart_ServerOnly = false;
    /// <summary>
    /// Wraps the bulk copy in the same false/true flag pair as the copy method itself, so the flag
    /// ends true whichever path sets it.
    /// </summary>
    private void setServerSettings_OnStart_ServerOnly()
    {

        // Lowering the flag here makes every UI refresh that a hook triggers during the copy
        // return early.
        hasSetServerSettingsOnStart_ServerOnly = false;


        // The same method that can be called again later to push the static settings out to
        // clients once more.
        set_Networked_WeaponSettings_to_the_same_as_Static_Local_ServerSettings();



        hasSetServerSettingsOnStart_ServerOnly = true;
    }




    /// <summary>
    /// Marked [Server], so Mirror lets it run only while a server is active. Called on a pure
    /// client, Mirror refuses the call instead of running the body.
    /// </summary>
    [Server]
    public void set_Networked_WeaponSettings_to_the_same_as_Static_Local_ServerSettings()
    {

        // With the flag false, any hook fired by the ten assignments below skips its lobby refresh
        // and its ready-state cancel, so players are not reset ten times in a row.
        hasSetServerSettingsOnStart_ServerOnly = false;


        // Each line below replaces one SyncVar with the static struct for the same weapon. When a
        // hook runs on the server, it writes the same value back into Static_Local_ServerSettings,
        // so the two stay equal.
        Set_syncVar_Struct_Networked_ServerSettings_Weapon_BurstLaser(Static_Local_ServerSettings.struct_Networked_ServerSettings_Weapon_BurstLaser);
        Set_syncVar_Struct_Networked_ServerSettings_Weapon_MissileLauncher(Static_Local_ServerSettings.struct_Networked_ServerSettings_Weapon_MissileLauncher);
        Set_syncVar_Struct_Networked_ServerSettings_Weapon_ION_Cannon(Static_Local_ServerSettings.struct_Networked_ServerSettings_Weapon_IONCannon);
        Set_syncVar_Struct_Networked_ServerSettings_Weapon_ChargedLaserBeam(Static_Local_ServerSettings.struct_Networked_ServerSettings_Weapon_ChargedLaserBeam);
        Set_syncVar_Struct_Networked_ServerSettings_Weapon_BlackHoleBomb(Static_Local_ServerSettings.struct_Networked_ServerSettings_Weapon_BlackHoleBomb);
        Set_syncVar_Struct_Networked_ServerSettings_Weapon_GrapplingHook(Static_Local_ServerSettings.struct_Networked_ServerSettings_Weapon_GrapplingHook);
        Set_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_HE(Static_Local_ServerSettings.struct_Networked_ServerSettings_Weapon_MineDeployer_HE);
        Set_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_ION(Static_Local_ServerSettings.struct_Networked_ServerSettings_Weapon_MineDeployer_ION);
        Set_syncVar_Struct_Networked_ServerSettings_Weapon_FlakCannon(Static_Local_ServerSettings.struct_Networked_ServerSettings_Weapon_FlakCannon);
        Set_syncVar_Struct_Networked_ServerSettings_Weapon_Shockwave_Blaster(Static_Local_ServerSettings.struct_Networked_ServerSettings_Weapon_Shockwave_Blaster);





        // Only after this line can updateWeaponSettingsUI_ALL and the per-weapon UI updates run on
        // the server, so a caller that wants the lobby to show the new values must refresh it
        // after this method returns.
        hasSetServerSettingsOnStart_ServerOnly = true;
    }



    /// <summary>
    /// Refreshes the ten weapon panels in one call. Each refresh also calls
    /// hostMadeChangesToGameSettings_CancelReadyState, so one call here cancels ready state up to
    /// ten times.
    /// </summary>
    public void updateWeaponSettingsUI_ALL()
    {
        // On the server, nothing is shown until the first bulk copy is done. On a pure client,
        // this line never returns early.
        if (NetworkServer.active && !hasSetServerSettingsOnStart_ServerOnly) return;

        updateMultiplayerLobbyUI_Weapon_BurstLaser();
        updateMultiplayerLobbyUI_Weapon_MissileLauncher();
        updateMultiplayerLobbyUI_Weapon_IONCannon();
        updateMultiplayerLobbyUI_Weapon_ChargedLaserBeam();
        updateMultiplayerLobbyUI_Weapon_BlackHoleBomb();
        updateMultiplayerLobbyUI_Weapon_MineDeployer_HE();
        updateMultiplayerLobbyUI_Weapon_MineDeployer_ION();
        updateMultiplayerLobbyUI_Weapon_FlakCannon();
        updateMultiplayerLobbyUI_Weapon_GrapplingHook();
        updateMultiplayerLobbyUI_Weapon_Shockwave_Blaster();
    }



    /// <summary>
    /// Called by Mirror when the BurstLaser SyncVar changes. old_value is not used; only new_value
    /// is kept.
    /// </summary>
    public void hook_syncVar_Struct_Networked_ServerSettings_Weapon_BurstLaser_changed(Struct_Networked_ServerSettings_Weapon_BurstLaser old_value,
                                                                            Struct_Networked_ServerSettings_Weapon_BurstLaser new_value)
    {

        // Only where a server is active, such as a host, is the static local copy overwritten.
        // Pure clients leave their own static settings alone, so the host's choices do not replace
        // the client's saved settings.
        if (NetworkServer.active)
        {
            // Keeps Static_Local_ServerSettings equal to what was just sent, so a later
            // set_Networked_WeaponSettings_to_the_same_as_Static_Local_ServerSettings call pushes
            // the same values back out.
            Static_Local_ServerSettings.struct_Networked_ServerSettings_Weapon_BurstLaser = new_value;
        }

        // Reads the field again through the getter, not new_value. The refresh may return early
        // because of get_is_can_update_MultiplayerLobbyUI.
        updateMultiplayerLobbyUI_Weapon_BurstLaser();
    }


    /// <summary>
    /// Same steps as the BurstLaser hook: write back to the static copy when a server is active,
    /// then refresh this weapon's panel.
    /// </summary>
    public void hook_syncVar_Struct_Networked_ServerSettings_Weapon_MissileLauncher_changed(Struct_Networked_ServerSettings_Weapon_MissileLauncher old_value,
                                                                                    Struct_Networked_ServerSettings_Weapon_MissileLauncher new_value)
    {

        if (NetworkServer.active)
        {
            Static_Local_ServerSettings.struct_Networked_ServerSettings_Weapon_MissileLauncher = new_value;
        }

        updateMultiplayerLobbyUI_Weapon_MissileLauncher();
    }



    /// <summary>
    /// Same write-back and refresh pattern, for the ION cannon struct.
    /// </summary>
    public void hook_syncVar_Struct_Networked_ServerSettings_Weapon_IONCannon_changed(Struct_Networked_ServerSettings_Weapon_IONCannon old_value,
                                                                                    Struct_Networked_ServerSettings_Weapon_IONCannon new_value)
    {

        if (NetworkServer.active)
        {
            Static_Local_ServerSettings.struct_Networked_ServerSettings_Weapon_IONCannon = new_value;
        }

        updateMultiplayerLobbyUI_Weapon_IONCannon();
    }



    /// <summary>
    /// Same write-back and refresh pattern, for the charged laser beam struct.
    /// </summary>
    public void hook_syncVar_Struct_Networked_ServerSettings_Weapon_ChargedLaserBeam_changed(Struct_Networked_ServerSettings_Weapon_ChargedLaserBeam old_value,
                                                                                    Struct_Networked_ServerSettings_Weapon_ChargedLaserBeam new_value)
    {

        if (NetworkServer.active)
        {
            Static_Local_ServerSettings.struct_Networked_ServerSettings_Weapon_ChargedLaserBeam = new_value;
        }

        updateMultiplayerLobbyUI_Weapon_ChargedLaserBeam();
    }



    /// <summary>
    /// Same write-back and refresh pattern, for the black hole bomb struct.
    /// </summary>
    public void hook_syncVar_Struct_Networked_ServerSettings_Weapon_BlackHoleBomb_changed(Struct_Networked_ServerSettings_Weapon_BlackHoleBomb old_value,
                                                                                    Struct_Networked_ServerSettings_Weapon_BlackHoleBomb new_value)
    {

        if (NetworkServer.active)
        {
            Static_Local_ServerSettings.struct_Networked_ServerSettings_Weapon_BlackHoleBomb = new_value;
        }

        updateMultiplayerLobbyUI_Weapon_BlackHoleBomb();
    }


    /// <summary>
    /// Same write-back and refresh pattern, for the grappling hook struct.
    /// </summary>
    public void hook_syncVar_Struct_Networked_ServerSettings_Weapon_GrapplingHook_changed(Struct_Networked_ServerSettings_Weapon_GrapplingHook old_value,
                                                                                    Struct_Networked_ServerSettings_Weapon_GrapplingHook new_value)
    {

        if (NetworkServer.active)
        {
            Static_Local_ServerSettings.struct_Networked_ServerSettings_Weapon_GrapplingHook = new_value;
        }

        updateMultiplayerLobbyUI_Weapon_GrapplingHook();
    }



    /// <summary>
    /// Same write-back and refresh pattern, for the HE mine deployer struct.
    /// </summary>
    public void hook_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_HE_changed(Struct_Networked_ServerSettings_Weapon_MineDeployer_HE old_value,
                                                                                    Struct_Networked_ServerSettings_Weapon_MineDeployer_HE new_value)
    {

        if (NetworkServer.active)
        {
            Static_Local_ServerSettings.struct_Networked_ServerSettings_Weapon_MineDeployer_HE = new_value;
        }

        updateMultiplayerLobbyUI_Weapon_MineDeployer_HE();
    }



    /// <summary>
    /// Same write-back and refresh pattern, for the ION mine deployer struct.
    /// </summary>
    public void hook_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_ION_changed(Struct_Networked_ServerSettings_Weapon_MineDeployer_ION old_value,
                                                                                    Struct_Networked_ServerSettings_Weapon_MineDeployer_ION new_value)
    {

        if (NetworkServer.active)
        {
            Static_Local_ServerSettings.struct_Networked_ServerSettings_Weapon_MineDeployer_ION = new_value;
        }

        updateMultiplayerLobbyUI_Weapon_MineDeployer_ION();
    }



    /// <summary>
    /// Same write-back and refresh pattern, for the flak cannon struct.
    /// </summary>
    public void hook_syncVar_Struct_Networked_ServerSettings_Weapon_FlakCannon_changed(Struct_Networked_ServerSettings_Weapon_FlakCannon old_value,
                                                                                    Struct_Networked_ServerSettings_Weapon_FlakCannon new_value)
    {

        if (NetworkServer.active)
        {
            Static_Local_ServerSettings.struct_Networked_ServerSettings_Weapon_FlakCannon = new_value;
        }

        updateMultiplayerLobbyUI_Weapon_FlakCannon();
    }


    /// <summary>
    /// Same write-back and refresh pattern, for the shockwave blaster struct; the last of the ten
    /// hooks.
    /// </summary>
    public void hook_syncVar_Struct_Networked_ServerSettings_Weapon_Shockwave_Blaster_changed(Struct_Networked_ServerSettings_Weapon_Shockwave_Blaster old_value,
                                                                                    Struct_Networked_ServerSettings_Weapon_Shockwave_Blaster new_value)
    {

        if (NetworkServer.active)
        {
            Static_Local_ServerSettings.struct_Networked_ServerSettings_Weapon_Shockwave_Blaster = new_value;
        }

        updateMultiplayerLobbyUI_Weapon_Shockwave_Blaster();
    }



    /// <summary>
    /// Replaces only the shared base settings of one weapon and keeps its weapon-specific settings.
    /// For example, with weaponType Missile_Launcher, the current missile struct is copied, its
    /// baseSettings takes the values in new_Struct, and the whole struct is assigned back. That
    /// assignment sends it to clients and fires the hook, which updates the static copy and the
    /// lobby. An enum value with no branch below changes nothing, and nothing is logged.
    /// </summary>
    [Server]
    public void Set_SyncVar_Struct_Networked_ServerSettings_Weapon_BaseSettings(Struct_Networked_ServerSettings_Weapon_BaseSettings new_Struct, Enum_Weapon_Type weaponType)
    {

        // Each branch repeats the same three steps for its weapon type: copy, change baseSettings,
        // assign.
        if (weaponType == Enum_Weapon_Type.Burst_Laser)
        {

            // A copy is changed, not the SyncVar field itself, so the change reaches Mirror only
            // through the assignment made by the setter below.
            Struct_Networked_ServerSettings_Weapon_BurstLaser _struct = Struct_Networked_ServerSettings_Weapon_BurstLaser.Copy_Settings(Get_syncVar_Struct_Networked_ServerSettings_Weapon_BurstLaser());
            // Changes baseSettings inside the local copy. The rest of the struct keeps the values
            // copied from the current SyncVar.
            _struct.baseSettings.Copy_and_apply_settings_to_this(new_Struct);

            // This assignment is the one point where the change is sent and the hook runs.
            Set_syncVar_Struct_Networked_ServerSettings_Weapon_BurstLaser(_struct);


        }
        else if (weaponType == Enum_Weapon_Type.Missile_Launcher)
        {

            Struct_Networked_ServerSettings_Weapon_MissileLauncher _struct = Struct_Networked_ServerSettings_Weapon_MissileLauncher.Copy_Settings(Get_syncVar_Struct_Networked_ServerSettings_Weapon_MissileLauncher());
            _struct.baseSettings.Copy_and_apply_settings_to_this(new_Struct);

            Set_syncVar_Struct_Networked_ServerSettings_Weapon_MissileLauncher(_struct);


        }
        else if (weaponType == Enum_Weapon_Type.ION_Cannon)
        {

            Struct_Networked_ServerSettings_Weapon_IONCannon _struct = Struct_Networked_ServerSettings_Weapon_IONCannon.Copy_Settings(Get_syncVar_Struct_Networked_ServerSettings_Weapon_IONCannon());
            _struct.baseSettings.Copy_and_apply_settings_to_this(new_Struct);

            Set_syncVar_Struct_Networked_ServerSettings_Weapon_ION_Cannon(_struct);


        }
        else if (weaponType == Enum_Weapon_Type.Charged_Laser_Beam)
        {

            Struct_Networked_ServerSettings_Weapon_ChargedLaserBeam _struct = Struct_Networked_ServerSettings_Weapon_ChargedLaserBeam.Copy_Settings(Get_syncVar_Struct_Networked_ServerSettings_Weapon_ChargedLaserBeam());
            _struct.baseSettings.Copy_and_apply_settings_to_this(new_Struct);

            Set_syncVar_Struct_Networked_ServerSettings_Weapon_ChargedLaserBeam(_struct);


        }
        else if (weaponType == Enum_Weapon_Type.Black_Hole_Bomb)
        {

            Struct_Networked_ServerSettings_Weapon_BlackHoleBomb _struct = Struct_Networked_ServerSettings_Weapon_BlackHoleBomb.Copy_Settings(Get_syncVar_Struct_Networked_ServerSettings_Weapon_BlackHoleBomb());
            _struct.baseSettings.Copy_and_apply_settings_to_this(new_Struct);

            Set_syncVar_Struct_Networked_ServerSettings_Weapon_BlackHoleBomb(_struct);


        }
        else if (weaponType == Enum_Weapon_Type.Grappling_Hook)
        {

            Struct_Networked_ServerSettings_Weapon_GrapplingHook _struct = Struct_Networked_ServerSettings_Weapon_GrapplingHook.Copy_Settings(Get_syncVar_Struct_Networked_ServerSettings_Weapon_GrapplingHook());
            _struct.baseSettings.Copy_and_apply_settings_to_this(new_Struct);

            Set_syncVar_Struct_Networked_ServerSettings_Weapon_GrapplingHook(_struct);


        }
        else if (weaponType == Enum_Weapon_Type.MineDeployer_HE)
        {

            Struct_Networked_ServerSettings_Weapon_MineDeployer_HE _struct = Struct_Networked_ServerSettings_Weapon_MineDeployer_HE.Copy_Settings(Get_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_HE());
            _struct.baseSettings.Copy_and_apply_settings_to_this(new_Struct);

            Set_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_HE(_struct);


        }
        else if (weaponType == Enum_Weapon_Type.MineDeployer_ION)
        {

            Struct_Networked_ServerSettings_Weapon_MineDeployer_ION _struct = Struct_Networked_ServerSettings_Weapon_MineDeployer_ION.Copy_Settings(Get_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_ION());
            _struct.baseSettings.Copy_and_apply_settings_to_this(new_Struct);

            Set_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_ION(_struct);


        }
        else if (weaponType == Enum_Weapon_Type.FlakCannon)
        {

            Struct_Networked_ServerSettings_Weapon_FlakCannon _struct = Struct_Networked_ServerSettings_Weapon_FlakCannon.Copy_Settings(Get_syncVar_Struct_Networked_ServerSettings_Weapon_FlakCannon());
            _struct.baseSettings.Copy_and_apply_settings_to_this(new_Struct);

            Set_syncVar_Struct_Networked_ServerSettings_Weapon_FlakCannon(_struct);


        }
        else if (weaponType == Enum_Weapon_Type.Shockwave_Blaster)
        {

            Struct_Networked_ServerSettings_Weapon_Shockwave_Blaster _struct = Struct_Networked_ServerSettings_Weapon_Shockwave_Blaster.Copy_Settings(Get_syncVar_Struct_Networked_ServerSettings_Weapon_Shockwave_Blaster());
            _struct.baseSettings.Copy_and_apply_settings_to_this(new_Struct);

            Set_syncVar_Struct_Networked_ServerSettings_Weapon_Shockwave_Blaster(_struct);


        }

    }




    /// <summary>
    /// Returns the base settings of the weapon that weaponType selects, read from the current
    /// SyncVar value. On a client, this is the last value received from the server.
    /// </summary>
    public Struct_Networked_ServerSettings_Weapon_BaseSettings Get_SyncVar_Struct_Networked_ServerSettings_Weapon_BaseSettings(Enum_Weapon_Type weaponType)
    {

        if (weaponType == Enum_Weapon_Type.Burst_Laser)
        {
            return Get_syncVar_Struct_Networked_ServerSettings_Weapon_BurstLaser().baseSettings;
        }
        else if (weaponType == Enum_Weapon_Type.Missile_Launcher)
        {
            return Get_syncVar_Struct_Networked_ServerSettings_Weapon_MissileLauncher().baseSettings;
        }
        else if (weaponType == Enum_Weapon_Type.ION_Cannon)
        {
            return Get_syncVar_Struct_Networked_ServerSettings_Weapon_IONCannon().baseSettings;
        }
        else if (weaponType == Enum_Weapon_Type.Charged_Laser_Beam)
        {
            return Get_syncVar_Struct_Networked_ServerSettings_Weapon_ChargedLaserBeam().baseSettings;
        }
        else if (weaponType == Enum_Weapon_Type.Black_Hole_Bomb)
        {
            return Get_syncVar_Struct_Networked_ServerSettings_Weapon_BlackHoleBomb().baseSettings;
        }
        else if (weaponType == Enum_Weapon_Type.Grappling_Hook)
        {
            return Get_syncVar_Struct_Networked_ServerSettings_Weapon_GrapplingHook().baseSettings;
        }
        else if (weaponType == Enum_Weapon_Type.MineDeployer_HE)
        {
            return Get_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_HE().baseSettings;
        }
        else if (weaponType == Enum_Weapon_Type.MineDeployer_ION)
        {
            return Get_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_ION().baseSettings;
        }
        else if (weaponType == Enum_Weapon_Type.FlakCannon)
        {
            return Get_syncVar_Struct_Networked_ServerSettings_Weapon_FlakCannon().baseSettings;
        }
        else if (weaponType == Enum_Weapon_Type.Shockwave_Blaster)
        {
            return Get_syncVar_Struct_Networked_ServerSettings_Weapon_Shockwave_Blaster().baseSettings;
        }


        // Reached only when weaponType matches none of the ten branches.
        Debug.LogError("[ServerSettings_Networked_Weapons] ERROR Get_SyncVar_Struct_Networked_ServerSettings_Weapon_BaseSettings() ERROR");
        // A default struct is returned, not null or an exception, so callers always get a value
        // and must not take it for real settings. The logged error is the only sign that this
        // happened.
        return new Struct_Networked_ServerSettings_Weapon_BaseSettings();
    }





    /// <summary>
    /// Pushes the current BurstLaser settings into its lobby panel, then cancels ready state. Both
    /// hooks and updateWeaponSettingsUI_ALL call it.
    /// </summary>
    public void updateMultiplayerLobbyUI_Weapon_BurstLaser()
    {
        // Returns early when the server is mid-copy, when the active scene is not the multiplayer
        // lobby, or when there is no lobby manager. In any of these cases, ready state is not
        // cancelled either.
        if (!get_is_can_update_MultiplayerLobbyUI()) return;

        // The panel gets the struct from the getter, so it always shows the SyncVar's current
        // value, not a value passed in.
        GameMaster.GM.getMultiplayerLobbyManager().getMultiplayerLobbyUI().getMultiplayerLobbyUI_Weapons().Get_MultiplayerLobbyUI_Weapons_BurstLaser().updateMultiplayerLobbyUI_Weapon_BurstLaser(Get_syncVar_Struct_Networked_ServerSettings_Weapon_BurstLaser());

        // Runs after every refresh that passes the guard, so any change to these settings resets
        // players' ready state.
        GameMaster.GM.getMultiplayerLobbyManager().hostMadeChangesToGameSettings_CancelReadyState();
    }



    /// <summary>
    /// A [Server] setter, so it has no effect on pure clients. Assigning the field is what starts
    /// syncing and the hook.
    /// </summary>
    [Server]
    public void Set_syncVar_Struct_Networked_ServerSettings_Weapon_BurstLaser(Struct_Networked_ServerSettings_Weapon_BurstLaser new_Struct)
    {
        // A plain assignment with no check of equality or range; the value is whatever the caller
        // passes in.
        syncVar_Struct_Networked_ServerSettings_Weapon_BurstLaser = new_Struct;
    }

    /// <summary>
    /// Returns the current SyncVar value. The struct is returned by value, so changing the result
    /// does not change the SyncVar.
    /// </summary>
    public Struct_Networked_ServerSettings_Weapon_BurstLaser Get_syncVar_Struct_Networked_ServerSettings_Weapon_BurstLaser()
    {
        return syncVar_Struct_Networked_ServerSettings_Weapon_BurstLaser;
    }






    /// <summary>
    /// Same guard, panel update and ready-state cancel as the BurstLaser version, for the missile
    /// launcher.
    /// </summary>
    public void updateMultiplayerLobbyUI_Weapon_MissileLauncher()
    {
        if (!get_is_can_update_MultiplayerLobbyUI()) return;

        GameMaster.GM.getMultiplayerLobbyManager().getMultiplayerLobbyUI().getMultiplayerLobbyUI_Weapons().Get_MultiplayerLobbyUI_Weapons_MissileLauncher().updateMultiplayerLobbyUI_Weapon_MissileLauncher(Get_syncVar_Struct_Networked_ServerSettings_Weapon_MissileLauncher());

        GameMaster.GM.getMultiplayerLobbyManager().hostMadeChangesToGameSettings_CancelReadyState();
    }

    /// <summary>
    /// A [Server] setter for the missile launcher struct. The assignment syncs it and fires its
    /// hook.
    /// </summary>
    [Server]
    public void Set_syncVar_Struct_Networked_ServerSettings_Weapon_MissileLauncher(Struct_Networked_ServerSettings_Weapon_MissileLauncher new_Struct)
    {
        syncVar_Struct_Networked_ServerSettings_Weapon_MissileLauncher = new_Struct;
    }

    /// <summary>
    /// Returns the current missile launcher SyncVar value.
    /// </summary>
    public Struct_Networked_ServerSettings_Weapon_MissileLauncher Get_syncVar_Struct_Networked_ServerSettings_Weapon_MissileLauncher()
    {
        return syncVar_Struct_Networked_ServerSettings_Weapon_MissileLauncher;
    }




    /// <summary>
    /// Refreshes the ION cannon panel, then cancels ready state.
    /// </summary>
    public void updateMultiplayerLobbyUI_Weapon_IONCannon()
    {
        if (!get_is_can_update_MultiplayerLobbyUI()) return;

        GameMaster.GM.getMultiplayerLobbyManager().getMultiplayerLobbyUI().getMultiplayerLobbyUI_Weapons().Get_MultiplayerLobbyUI_Weapon_ION_Cannon().updateMultiplayerLobbyUI_Weapon_IONCannon(Get_syncVar_Struct_Networked_ServerSettings_Weapon_IONCannon());

        GameMaster.GM.getMultiplayerLobbyManager().hostMadeChangesToGameSettings_CancelReadyState();
    }

    /// <summary>
    /// A [Server] setter for the ION cannon struct. Both the bulk copy and the base-settings path
    /// call it.
    /// </summary>
    [Server]
    public void Set_syncVar_Struct_Networked_ServerSettings_Weapon_ION_Cannon(Struct_Networked_ServerSettings_Weapon_IONCannon new_Struct)
    {
        syncVar_Struct_Networked_ServerSettings_Weapon_IONCannon = new_Struct;
    }


    /// <summary>
    /// Returns the current ION cannon SyncVar value.
    /// </summary>
    public Struct_Networked_ServerSettings_Weapon_IONCannon Get_syncVar_Struct_Networked_ServerSettings_Weapon_IONCannon()
    {
        return syncVar_Struct_Networked_ServerSettings_Weapon_IONCannon;
    }




    /// <summary>
    /// Refreshes the charged laser beam panel, then cancels ready state.
    /// </summary>
    public void updateMultiplayerLobbyUI_Weapon_ChargedLaserBeam()
    {
        if (!get_is_can_update_MultiplayerLobbyUI()) return;

        GameMaster.GM.getMultiplayerLobbyManager().getMultiplayerLobbyUI().getMultiplayerLobbyUI_Weapons().Get_MultiplayerLobbyUI_Weapon_ChargedLaserBeam().updateMultiplayerLobbyUI_Weapon_ChargedLaserBeam(Get_syncVar_Struct_Networked_ServerSettings_Weapon_ChargedLaserBeam());

        GameMaster.GM.getMultiplayerLobbyManager().hostMadeChangesToGameSettings_CancelReadyState();
    }

    /// <summary>
    /// A [Server] setter for the charged laser beam struct.
    /// </summary>
    [Server]
    public void Set_syncVar_Struct_Networked_ServerSettings_Weapon_ChargedLaserBeam(Struct_Networked_ServerSettings_Weapon_ChargedLaserBeam new_Struct)
    {
        syncVar_Struct_Networked_ServerSettings_Weapon_ChargedLaserBeam = new_Struct;
    }


    /// <summary>
    /// Returns the current charged laser beam SyncVar value.
    /// </summary>
    public Struct_Networked_ServerSettings_Weapon_ChargedLaserBeam Get_syncVar_Struct_Networked_ServerSettings_Weapon_ChargedLaserBeam()
    {
        return syncVar_Struct_Networked_ServerSettings_Weapon_ChargedLaserBeam;
    }



    /// <summary>
    /// Refreshes the black hole bomb panel, then cancels ready state.
    /// </summary>
    public void updateMultiplayerLobbyUI_Weapon_BlackHoleBomb()
    {
        if (!get_is_can_update_MultiplayerLobbyUI()) return;

        GameMaster.GM.getMultiplayerLobbyManager().getMultiplayerLobbyUI().getMultiplayerLobbyUI_Weapons().Get_MultiplayerLobbyUI_Weapon_BlackHoleBomb().updateMultiplayerLobbyUI_Weapon_BlackHoleBomb(Get_syncVar_Struct_Networked_ServerSettings_Weapon_BlackHoleBomb());

        GameMaster.GM.getMultiplayerLobbyManager().hostMadeChangesToGameSettings_CancelReadyState();
    }

    /// <summary>
    /// A [Server] setter for the black hole bomb struct.
    /// </summary>
    [Server]
    public void Set_syncVar_Struct_Networked_ServerSettings_Weapon_BlackHoleBomb(Struct_Networked_ServerSettings_Weapon_BlackHoleBomb new_Struct)
    {
        syncVar_Struct_Networked_ServerSettings_Weapon_BlackHoleBomb = new_Struct;
    }


    /// <summary>
    /// Returns the current black hole bomb SyncVar value.
    /// </summary>
    public Struct_Networked_ServerSettings_Weapon_BlackHoleBomb Get_syncVar_Struct_Networked_ServerSettings_Weapon_BlackHoleBomb()
    {
        return syncVar_Struct_Networked_ServerSettings_Weapon_BlackHoleBomb;
    }






    /// <summary>
    /// Refreshes the grappling hook panel, then cancels ready state.
    /// </summary>
    public void updateMultiplayerLobbyUI_Weapon_GrapplingHook()
    {
        if (!get_is_can_update_MultiplayerLobbyUI()) return;

        GameMaster.GM.getMultiplayerLobbyManager().getMultiplayerLobbyUI().getMultiplayerLobbyUI_Weapons().Get_MultiplayerLobbyUI_Weapon_GrapplingHook().updateMultiplayerLobbyUI_Weapon_GrapplingHook(Get_syncVar_Struct_Networked_ServerSettings_Weapon_GrapplingHook());

        GameMaster.GM.getMultiplayerLobbyManager().hostMadeChangesToGameSettings_CancelReadyState();
    }

    /// <summary>
    /// A [Server] setter for the grappling hook struct.
    /// </summary>
    [Server]
    public void Set_syncVar_Struct_Networked_ServerSettings_Weapon_GrapplingHook(Struct_Networked_ServerSettings_Weapon_GrapplingHook new_Struct)
    {
        syncVar_Struct_Networked_ServerSettings_Weapon_GrapplingHook = new_Struct;
    }


    /// <summary>
    /// Returns the current grappling hook SyncVar value.
    /// </summary>
    public Struct_Networked_ServerSettings_Weapon_GrapplingHook Get_syncVar_Struct_Networked_ServerSettings_Weapon_GrapplingHook()
    {
        return syncVar_Struct_Networked_ServerSettings_Weapon_GrapplingHook;
    }





    /// <summary>
    /// Refreshes the HE mine deployer panel, then cancels ready state.
    /// </summary>
    public void updateMultiplayerLobbyUI_Weapon_MineDeployer_HE()
    {
        if (!get_is_can_update_MultiplayerLobbyUI()) return;

        GameMaster.GM.getMultiplayerLobbyManager().getMultiplayerLobbyUI().getMultiplayerLobbyUI_Weapons().Get_MultiplayerLobbyUI_Weapon_MineDeployer_HE().updateMultiplayerLobbyUI_Weapon_MineDeployer_HE(Get_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_HE());

        GameMaster.GM.getMultiplayerLobbyManager().hostMadeChangesToGameSettings_CancelReadyState();
    }

    /// <summary>
    /// A [Server] setter for the HE mine deployer struct.
    /// </summary>
    [Server]
    public void Set_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_HE(Struct_Networked_ServerSettings_Weapon_MineDeployer_HE new_Struct)
    {
        syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_HE = new_Struct;
    }


    /// <summary>
    /// Returns the current HE mine deployer SyncVar value.
    /// </summary>
    public Struct_Networked_ServerSettings_Weapon_MineDeployer_HE Get_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_HE()
    {
        return syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_HE;
    }











    /// <summary>
    /// Refreshes the ION mine deployer panel, then cancels ready state.
    /// </summary>
    public void updateMultiplayerLobbyUI_Weapon_MineDeployer_ION()
    {
        if (!get_is_can_update_MultiplayerLobbyUI()) return;

        GameMaster.GM.getMultiplayerLobbyManager().getMultiplayerLobbyUI().getMultiplayerLobbyUI_Weapons().Get_MultiplayerLobbyUI_Weapon_MineDeployer_ION().updateMultiplayerLobbyUI_Weapon_MineDeployer_ION(Get_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_ION());

        GameMaster.GM.getMultiplayerLobbyManager().hostMadeChangesToGameSettings_CancelReadyState();
    }

    /// <summary>
    /// A [Server] setter for the ION mine deployer struct.
    /// </summary>
    [Server]
    public void Set_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_ION(Struct_Networked_ServerSettings_Weapon_MineDeployer_ION new_Struct)
    {
        syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_ION = new_Struct;
    }


    /// <summary>
    /// Returns the current ION mine deployer SyncVar value.
    /// </summary>
    public Struct_Networked_ServerSettings_Weapon_MineDeployer_ION Get_syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_ION()
    {
        return syncVar_Struct_Networked_ServerSettings_Weapon_MineDeployer_ION;
    }




    /// <summary>
    /// Refreshes the flak cannon panel, then cancels ready state.
    /// </summary>
    public void updateMultiplayerLobbyUI_Weapon_FlakCannon()
    {
        if (!get_is_can_update_MultiplayerLobbyUI()) return;

        GameMaster.GM.getMultiplayerLobbyManager().getMultiplayerLobbyUI().getMultiplayerLobbyUI_Weapons().Get_MultiplayerLobbyUI_Weapon_FlakCannon().updateMultiplayerLobbyUI_Weapon_FlakCannon(Get_syncVar_Struct_Networked_ServerSettings_Weapon_FlakCannon());

        GameMaster.GM.getMultiplayerLobbyManager().hostMadeChangesToGameSettings_CancelReadyState();
    }

    /// <summary>
    /// A [Server] setter for the flak cannon struct.
    /// </summary>
    [Server]
    public void Set_syncVar_Struct_Networked_ServerSettings_Weapon_FlakCannon(Struct_Networked_ServerSettings_Weapon_FlakCannon new_Struct)
    {
        syncVar_Struct_Networked_ServerSettings_Weapon_FlakCannon = new_Struct;
    }


    /// <summary>
    /// Returns the current flak cannon SyncVar value.
    /// </summary>
    public Struct_Networked_ServerSettings_Weapon_FlakCannon Get_syncVar_Struct_Networked_ServerSettings_Weapon_FlakCannon()
    {
        return syncVar_Struct_Networked_ServerSettings_Weapon_FlakCannon;
    }




    /// <summary>
    /// Refreshes the shockwave blaster panel, then cancels ready state.
    /// </summary>
    public void updateMultiplayerLobbyUI_Weapon_Shockwave_Blaster()
    {
        if (!get_is_can_update_MultiplayerLobbyUI()) return;

        GameMaster.GM.getMultiplayerLobbyManager().getMultiplayerLobbyUI().getMultiplayerLobbyUI_Weapons().Get_MultiplayerLobbyUI_Weapon_Shockwave_Blaster().updateMultiplayerLobbyUI_Weapon_Shockwave_Blaster(Get_syncVar_Struct_Networked_ServerSettings_Weapon_Shockwave_Blaster());

        GameMaster.GM.getMultiplayerLobbyManager().hostMadeChangesToGameSettings_CancelReadyState();
    }


    /// <summary>
    /// A [Server] setter for the shockwave blaster struct.
    /// </summary>
    [Server]
    public void Set_syncVar_Struct_Networked_ServerSettings_Weapon_Shockwave_Blaster(Struct_Networked_ServerSettings_Weapon_Shockwave_Blaster new_Struct)
    {
        syncVar_Struct_Networked_ServerSettings_Weapon_Shockwave_Blaster = new_Struct;
    }

    /// <summary>
    /// Returns the current shockwave blaster SyncVar value.
    /// </summary>
    public Struct_Networked_ServerSettings_Weapon_Shockwave_Blaster Get_syncVar_Struct_Networked_ServerSettings_Weapon_Shockwave_Blaster()
    {
        return syncVar_Struct_Networked_ServerSettings_Weapon_Shockwave_Blaster;
    }







    /// <summary>
    /// The single gate for every per-weapon UI refresh. Its checks run in order, and the first one
    /// that fails returns false.
    /// </summary>
    private bool get_is_can_update_MultiplayerLobbyUI()
    {
        // On the server, this blocks refreshes until the first bulk copy has set the flag. Pure
        // clients always pass this check.
        if (NetworkServer.active && !hasSetServerSettingsOnStart_ServerOnly) return false;

        // Outside the multiplayer lobby scene there are no weapon panels, and this object survives
        // scene loads, so hooks that fire during a match do nothing here.
        if (SceneManager.GetActiveScene().name != FinalSettings.sceneName_multiplayerLobby) return false;

        // Checked after the scene name, so the lobby manager is looked up only while the lobby
        // scene is active.
        if (GameMaster.GM.getMultiplayerLobbyManager() == null) return false;

        // All three checks passed, so the call chain through the lobby manager to the weapon
        // panels can go ahead.
        return true;
    }




    /// <summary>
    /// Lets other code see whether the server has finished loading the static weapon settings into
    /// the SyncVars. On a pure client, it stays false.
    /// </summary>
    public bool getHasSetServerSettingsOnStart_ServerOnly()
    {
        return hasSetServerSettingsOnStart_ServerOnly;
    }
}
