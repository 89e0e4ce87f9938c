/*
 * Runs a ship's engine fixture. Setup silences the thruster sound, adds the engine to the name
 * tags, starts the flames if the ship is already in play and shows the bot-only objects only for
 * bots. Destruction withdraws the engine from UI and game objectives. setAudio_ThrusterSound turns
 * the count of powered thrusters into pitch and volume. The self-destruct effect stays hidden from
 * Awake until Play_SelfDestructSequenceActivated_ParticleEffect shows it.
 */
using UnityEngine;
using Mirror;
using TMPro;
using pelverio;

public class ShipFixture_Engine : MonoBehaviour
{
    public GameObject prefab_RaycastExplosion;

    [SerializeField]
    public ShipFixture shipFixture;

    [SerializeField]
    private ShipFixture_Engine_Visual engineVisuals;

    [SerializeField]
    public ParticleSystem ps_selfDestructSequenceActivated_main;

    [SerializeField]
    public bool isProvidingPower = true;

    [Header("Audio")]
    [SerializeField]
    private AudioSourceScript audioSourceScript_thrusters;

    [Header("BOT STUFF")]
    [SerializeField]
    private GameObject obj_BUT_STUFF;

    [SerializeField]
    private Bot_Expression_Display_Manager bot_Expression_Display_Manager;





    private void OnEnable()
    {
        
    }



    private void OnDisable()
    {
        // Particle systems stop whenever the component is disabled, so a disabled engine leaves no
        // flames running.
        engineVisuals.stopParticleSystems();
    }





    public void Set_Up_After_Being_Enabled_And_Variables_Has_Been_Set()
    {
        // Passing zero powered thrusters stops the thruster loop if it is playing, so setup always
        // begins silent.
        setAudio_ThrusterSound(0, 0);

        addEngine_to_ShipPlayerNameTagUI();


        // Visuals start here only when the ship's synced flag says it is created and in play;
        // otherwise startAllVisuals must come from a later call.
        if (shipFixture.shipBody.ship.getSyncVar_hasShipBeenCreatedAndIsInPlay_OnServer())
        {
            startAllVisuals();
        }

        engineVisuals.setParticleSystemColors();



        // Bot players get the bot object shown and their expression display set up; for other
        // player types the object is hidden and its manager is never set up.
        if (shipFixture.shipBody.ship.player.Get_Player_Type() == ENUM_PLAYER_TYPE.BOT_PLAYER)
        {
            obj_BUT_STUFF.SetActive(true);
            bot_Expression_Display_Manager.Set_Up_After_Being_Enabled_And_Variables_Has_Been_Set();
        }
        else
        {
            obj_BUT_STUFF.SetActive(false);
        }
    }




    private void Awake()
    {
        // Stopping and deactivating the effect on Awake keeps it hidden until it is explicitly
        // played.
        Stop_SelfDestructSequenceActivated_ParticleEffect();
    }



    private void Start()
    {
        // The clip is assigned on Start; setAudio_ThrusterSound only plays whatever clip the
        // source already holds.
        audioSourceScript_thrusters.setAudioClip_to_AudioSource(GameMaster.GM.getAudioManager().getAudioClipSetting_Ship_Thrusters1());
    }









    // SHIP UI

    public void addEngine_to_ShipPlayerNameTagUI()
    {
        // Every link of the manager chain is checked, so with no game manager, in-game UI or
        // name-tag manager the engine is simply not added.
        if (GameMaster.GM.getGameManager() != null &&
            GameMaster.GM.getGameManager().inGameUIManager != null &&
            GameMaster.GM.getGameManager().inGameUIManager.getShipPlayerNameTagsManager() != null)
        {
            GameMaster.GM.getGameManager().inGameUIManager.getShipPlayerNameTagsManager().addShipPlayerNameTag(this);
        }
    }


    public void removeEngine_from_ShipPlayerNameTagUI()
    {
        if (GameMaster.GM.getGameManager() != null &&
            GameMaster.GM.getGameManager().inGameUIManager != null &&
            GameMaster.GM.getGameManager().inGameUIManager.getShipPlayerNameTagsManager() != null)
        {
            GameMaster.GM.getGameManager().inGameUIManager.getShipPlayerNameTagsManager().removeShipPlayerNameTag(this);
        }
    }












    /// <summary>
    /// Destruction first removes the engine from name tags, capture points, item pickup areas, the
    /// outside-bounds warning and the minimap, then optionally explodes, and last hides the
    /// self-destruct effect.
    /// </summary>
    public void fixtureDestroyed(bool isPlayParticleEffect_and_createExplosions)
    {
        removeEngine_from_ShipPlayerNameTagUI();


        remove_Engine_from_Capture_the_Point();

        remove_Engine_from_Powerup_capture_area();

        remove_Ship_from_OutsideMapBoundsArea();

        removeSpacecraftFromMinimap();

        if (isPlayParticleEffect_and_createExplosions)
        {
            create_explosion();
        }

        Stop_SelfDestructSequenceActivated_ParticleEffect();
    }



    private void removeSpacecraftFromMinimap()
    {
        if (GameMaster.GM.getGameManager().inGameUIManager != null)
        {
            if (GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager() != null)
            {
                if (GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager().getMinimap_SpacecraftManager() != null)
                {
                    GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager().getMinimap_SpacecraftManager().remove_Minimap_UI_Spacecraft_object(this);
                }
            }
        }
    }




    public void remove_Engine_from_Capture_the_Point()
    {
        if (GameMaster.GM.getGameManager().gameObjectiveManager == null)
            return;
        if (GameMaster.GM.getGameManager().gameObjectiveManager.getCaptureThePointManager() == null)
            return;

        GameMaster.GM.getGameManager().gameObjectiveManager.getCaptureThePointManager().remove_Engine_from_all_CapturePoints(this);
    }

    public void remove_Engine_from_Powerup_capture_area()
    {
        if (GameMaster.GM.getGameManager().gameObjectiveManager == null)
            return;
        if (GameMaster.GM.getGameManager().gameObjectiveManager.getItemPickupManager() == null)
            return;

        GameMaster.GM.getGameManager().gameObjectiveManager.getItemPickupManager().remove_Engine_from_all_CapturePoints(this);
    }


    public void remove_Ship_from_OutsideMapBoundsArea()
    {
        if (GameMaster.GM.getGameManager().inGameUIManager == null)
            return;
        if (GameMaster.GM.getGameManager().inGameUIManager.getOutsideMapBoundsWarning() == null)
            return;

        // No engine is passed; the warning only recomputes whether it should still be displayed.
        GameMaster.GM.getGameManager().inGameUIManager.getOutsideMapBoundsWarning().update_should_display_OutsideMapBounds_Warning();
    }




    public void Stop_SelfDestructSequenceActivated_ParticleEffect()
    {
        ps_selfDestructSequenceActivated_main.Stop();
        ps_selfDestructSequenceActivated_main.gameObject.SetActive(false);
    }



    public void Play_SelfDestructSequenceActivated_ParticleEffect()
    {
        // The object is activated before Play because a particle system on an inactive GameObject
        // does not play.
        ps_selfDestructSequenceActivated_main.gameObject.SetActive(true);
        ps_selfDestructSequenceActivated_main.Play();
    }










    


    // EXPLOSION

    public void create_explosion()
    {
        // The explosion spawns at the first child's position, so GetChild(0) throws if the engine
        // has no children.
        GameObject raycastExplosion_temp = Instantiate(prefab_RaycastExplosion, transform.GetChild(0).position, Quaternion.identity);
        // The first argument is true when this instance is not running as a server; damage and
        // impulse values come from the current engine-block game settings, and the ship's team
        // number goes last.
        raycastExplosion_temp.GetComponent<RaycastExplosion>().initExplosion(
            NetworkServer.active == false,
            Enum_ExplosionType.SHIP_FIXTURE_REACTOR_EXPLODING,
            GameSettingsManager.getCurrentGameSettings().settings_Ship.engineBlock_destroyed_explosion_damage,
            GameSettingsManager.getCurrentGameSettings().settings_Ship.engineBlock_destroyed_explosion_damageRadius,
            GameSettingsManager.getCurrentGameSettings().settings_Ship.engineBlock_destroyed_explosion_impulsePower,
            GameSettingsManager.getCurrentGameSettings().settings_Ship.engineBlock_destroyed_explosion_impulseRadius,
            301ul,
            shipFixture.shipBody.ship.shipTeamNumber
            );
    }




    public void setAudio_ThrusterSound(int numberOfThrustersPoweredOn, int total_number_of_thrusters_on_start)
    {
        if (audioSourceScript_thrusters == null || audioSourceScript_thrusters.getAudioSource() == null)
            return;


        if (numberOfThrustersPoweredOn == 0)
        {
            if (audioSourceScript_thrusters.getAudioSource().isPlaying)
            {
                audioSourceScript_thrusters.stopAudio();
            }
        }
        else
        {
            // lerp places the powered count between 1 and the starting total: with 5 at start and
            // 3 powered it is (3−1)/(5−1) = 0.5, with 1 powered it is 0. A total of 0 or 1 uses 1,
            // which also avoids dividing by zero.
            float lerp = total_number_of_thrusters_on_start <= 1
                ? 1f
                : (numberOfThrustersPoweredOn - 1f) / (total_number_of_thrusters_on_start - 1f);

            // Pitch and the volume multiplier both move linearly from their minimum to maximum
            // settings, so at lerp 0.5 each sits halfway.
            float pitch = AudioSettings.Audio_Thruster_Min_Pitch + (AudioSettings.Audio_Thruster_Max_Pitch - AudioSettings.Audio_Thruster_Min_Pitch) * lerp;

            float pitchVolumeMultiplier = AudioSettings.Audio_Thruster_Min_Volume_Multiplier + (AudioSettings.Audio_Thruster_Max_Volume_Multiplier - AudioSettings.Audio_Thruster_Min_Volume_Multiplier) * lerp;

            
            // update audio source settings
            audioSourceScript_thrusters.setPitch(pitch);
            audioSourceScript_thrusters.setVolume(AudioSettings.Audio_Thruster_Volume * pitchVolumeMultiplier);

            // The loop starts only if not already playing, so repeated updates change pitch and
            // volume without restarting the clip.
            if (audioSourceScript_thrusters.getAudioSource().isPlaying == false)
            {
                audioSourceScript_thrusters.playLooping();
            }
        }
    }







    public void startAllVisuals()
    {
        if (engineVisuals != null)
        {
            engineVisuals.playParticleSystems();
        }
    }




    public ShipFixture_Engine_Visual get_Engine_Visuals()
    {
        return engineVisuals;
    }





    public Bot_Expression_Display_Manager Get_Bot_Expression_Display_Manager()
    {
        return bot_Expression_Display_Manager;
    }
}
