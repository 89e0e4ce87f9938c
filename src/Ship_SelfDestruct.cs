/*
 * Runs a timed self-destruct for a ship. setActivateSelfDestructSequence raises the synced flag,
 * resets the timer and clears movement input. It also releases grappling hooks on the main body,
 * starts effects on the engine and intact weapons and shields, and hides the local weapon UI. On
 * the server, update_hasActivatedSelfDestructState_SERVER adds frame time while the flag is set,
 * and aborts if the engine fixture is gone or destroyed. Once the chosen duration is reached it
 * calls selfDestruct. That clears the flag, spawns the explosion on the server and through an RPC
 * on clients, and destroys the main ship body.
 */
using UnityEngine;
using Mirror;


public class Ship_SelfDestruct : MonoBehaviour
{
    [SerializeField] private Ship ship;

    /// <summary>
    /// Template instantiated at the engine position for the self-destruct explosion.
    /// </summary>
    [SerializeField] private RaycastExplosion prefab_RaycastExplosion;



    /// <summary>
    /// Seconds accumulated since activation; set back to zero only by
    /// setActivateSelfDestructSequence.
    /// </summary>
    private float time_elapsed_fromActivatedSelfDestructSequence;


    /// <summary>
    /// Countdown length, fixed once in Start from the test-ship scene setting or the current game
    /// settings.
    /// </summary>
    private float playerShipSelfDestructSequenceTime;




    private void Start() 
    {
        // The test ship scene takes its duration from ClientSettings; every other scene uses the
        // game settings value.
        if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == FinalSettings.sceneName_testShipScene)
        {
            playerShipSelfDestructSequenceTime = ClientSettings.playerShipSelfDestructSequenceTime_in_TEST_SHIP_SCENE; // use less time in test ship scene
        }
        else
        {
            playerShipSelfDestructSequenceTime = GameSettingsManager.getCurrentGameSettings().settings_Ship.ship_self_destruct_sequence_time.value;
        }
    }


    public void update_hasActivatedSelfDestructState_SERVER()
    {
        if(NetworkServer.active)
        {
            if(ship.syncVar_hasActivatedSelfDestructSequence == true)
            {
                // Losing the engine cancels the countdown by clearing the synced flag, so no
                // explosion follows.
                if(ship.engineFixture == null || ship.engineFixture.shipFixture.isDestroyed)
                {
                    ship.NetworksyncVar_hasActivatedSelfDestructSequence = false; // Abort Self Destruct Sequence
                    return;
                }

                // Update
                time_elapsed_fromActivatedSelfDestructSequence += Time.deltaTime;

                // Kill Ship Body
                if(time_elapsed_fromActivatedSelfDestructSequence >= playerShipSelfDestructSequenceTime)
                {
                    // selfDestruct clears the flag, so later calls stop advancing the timer and do
                    // not fire again.
                    selfDestruct();
                }
            }
        }
    }




    /// <summary>
    /// Expects a non-null engine fixture and player, since both are used without checks.
    /// </summary>
    public void setActivateSelfDestructSequence()
    {
        // Setting this synced flag also sends the client branch of
        // ShipMovement.updateThrusterPower to the cleared move flags.
        ship.NetworksyncVar_hasActivatedSelfDestructSequence = true;

        // Reset Time
        time_elapsed_fromActivatedSelfDestructSequence = 0f;

        // Set Ship Movement To False
        ship.getShipMovement().setAllPlayerMovementInputToFalse();

        // Release All GrapplingHooks On Primary Ship Body
        ship.Release_All_GrapplingHooks_On_Main_ShipBody();

        // ACTUAL SELF DESTRUCT SEQUENCE

        // Particle Effect, Etc
        ship.engineFixture.Play_SelfDestructSequenceActivated_ParticleEffect();

        
        // Set Weapons, Shields, Etc Sparking Particle Effects
        for (int i = 0; i < ship.weaponManager.getList_ShipFixture_Weapons().Count; i++)
        {
            // Null or destroyed weapons are skipped.
            if(ship.weaponManager.get_ShipFixture_Weapon_by_index(i) != null && ship.weaponManager.get_ShipFixture_Weapon_by_index(i).shipFixture.isDestroyed == false)
            {
                ship.weaponManager.get_ShipFixture_Weapon_by_index(i).setDoesHaveWeaponBlockVisuals();
            } 
        }

        for (int i = 0; i < ship.shieldGeneratorManager.getList_ShipFixture_ShieldGenerators().Count; i++)
        {
            // Shield generators also need a non-null shipFixture before their destroyed state can
            // be read.
            if(ship.shieldGeneratorManager.get_ShipFixture_ShieldGenerator_by_index(i) != null && ship.shieldGeneratorManager.get_ShipFixture_ShieldGenerator_by_index(i).shipFixture != null && ship.shieldGeneratorManager.get_ShipFixture_ShieldGenerator_by_index(i).shipFixture.isDestroyed == false)
            {
                ship.shieldGeneratorManager.get_ShipFixture_ShieldGenerator_by_index(i).setDoesHaveShieldGeneratorVisuals();
            } 
        }

        // CLIENT // Remove Weapons UI On Screen
        if(ship.player.isPlayerLocal() == true)
        {
            // Each UI piece is null-checked, so a missing game manager or bar simply skips hiding
            // it.
            if(GameMaster.GM.getGameManager() != null && GameMaster.GM.getGameManager().inGameUIManager != null)
            {
                // Remove Weapons Bar UI
                if(GameMaster.GM.getGameManager().inGameUIManager.getActiveWeaponsBar() != null)
                {
                    GameMaster.GM.getGameManager().inGameUIManager.getActiveWeaponsBar().setShowActiveWeaponsBar(false);
                }

                // Remove Weapons Aiming UI
                if(GameMaster.GM.getGameManager().inGameUIManager.get_weaponFixture_WeaponAiming_UI_Manager() != null)
                {
                    GameMaster.GM.getGameManager().inGameUIManager.get_weaponFixture_WeaponAiming_UI_Manager().setShowUI(false);
                }
            }

        }
    }

    


    // Server Check
    [Server]
    public void selfDestruct()
    {
        // Abort Self Destruct Sequence
        ship.NetworksyncVar_hasActivatedSelfDestructSequence = false;

        // With no intact main body the flag is still cleared, but no explosion or destruction
        // happens.
        if(ship.mainShipBody != null && ship.mainShipBody.isDestroyed == false)
        {
            // Self Destruct Explosion
            createRaycastExplosion_on_selfDestruct(); // SERVER
            // The server creates its own explosion directly and asks clients to create theirs
            // through the ship's RPC.
            ship.Rpc_createRaycastExplosion_on_selfDestruct(); // CLIENTS

            Debug.Log("DESTROY SHIP BODY!");
            // Whether fixture particle effects and explosions play is taken from the ship.
            ship.mainShipBody.destroyShipBody(ship.isPlayFixtureDestroyedParticleEffectsAndExplosions());
        }
    }



    // Explosion On Self Destruct
    public void createRaycastExplosion_on_selfDestruct()
    {
        // Returns without spawning if the ship or its engine fixture is missing.
        if(ship == null) return;
        if(ship.engineFixture == null) return;

        Debug.Log("createRaycastExplosion_on_selfDestruct!");

        GameObject p1_explosion_prefab_RaycastExplosion = Instantiate(prefab_RaycastExplosion.gameObject, ship.engineFixture.transform.position, Quaternion.identity);
        RaycastExplosion p1_explosion_raycastExplosion = p1_explosion_prefab_RaycastExplosion.gameObject.GetComponent<RaycastExplosion>();
        // The first argument is true only when no server is active, that is on clients. Damage,
        // radius, impulse power and impulse radius come from the current ship settings, and the
        // explosion is credited to the player's ID and the ship's team.
        p1_explosion_raycastExplosion.initExplosion_after_next_FixedUpdate(!NetworkServer.active, Enum_ExplosionType.SHIP_SELF_DESTRUCT, GameSettingsManager.getCurrentGameSettings().settings_Ship.ship_self_destruct_explosion_damage.value, GameSettingsManager.getCurrentGameSettings().settings_Ship.ship_self_destruct_explosion_damage_radius.value, GameSettingsManager.getCurrentGameSettings().settings_Ship.ship_self_destruct_explosion_impulse_power.value, GameSettingsManager.getCurrentGameSettings().settings_Ship.ship_self_destruct_explosion_impulse_radius.value, ship.player.getSyncVar_playerID(), ship.shipTeamNumber);
    }
}
