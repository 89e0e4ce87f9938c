/*
 * Drives the client-side look of the charged laser beam weapon. init picks the top-mounted or
 * side-mounted sprites, reads the maximum beam length, sets the glow colours and clones the glow
 * material. It must run before setGlowMaterialToWeaponBarrel, which uses that material.
 * startChargingProjectile sets isChargeLaserVisuals, and from then Update advances a 0..1 progress
 * value each frame. Update uses that progress to grow the particle effect, blend the barrel glow
 * from the idle colour to the max-charged colour, and blink a raycast laser pointer whose gaps
 * shrink as charging goes on. Stopping the charge restores the idle glow, and disconnecting the
 * weapon switches it to no glow. Weapon-change fades go through the WeaponDissolveInOutEffect
 * cached in Awake.
 */
using UnityEngine;

public class WeaponVisual_Super_Charged_Laser_Beam : MonoBehaviour, IWeaponVisuals
{
    [SerializeField] SpriteRenderer sprite_weaponBase;
    [SerializeField] SpriteRenderer sprite_weaponBarrel;

    WeaponVisuals weaponVisuals;

    [SerializeField] Transform transform_barrel_exit_position;
    [SerializeField] LineRenderer laser_pointer_lineRenderer;
    [SerializeField] ParticleSystem particleSystem_laser_charging_main;
    /// <summary>
    /// These are the particle system's local scale at progress 0 and at progress 1. For example,
    /// progress 0.5 gives 0.1 + 0.5 × 2.9 = 1.55.
    /// </summary>
    float scale_start = 0.1f;
    float scale_end = 3f;
    float scale_current;
    /// <summary>
    /// Set by setWeaponDisconnectedFromMainBody and never cleared in this class. updateColor uses
    /// it to pick the no-glow colour when the weapon is not charging.
    /// </summary>
    bool isWeaponDisconnectedFromMainBody;

    WeaponDissolveInOutEffect weaponDissolveInOutEffect;

    /// <summary>
    /// This shared asset is left untouched. init clones it into glowMaterial so that SetColor
    /// affects only this weapon's barrel.
    /// </summary>
    public Material material_glow_original_read_only;
    Material glowMaterial;
    [ColorUsage(true, true)]                        public Color  color_glowColor_current;
    [ColorUsage(true, true)]                        public Color  color_glowColor_idle;
    /// <summary>
    /// These intensities are used as powers of 2. Idle intensity 1 gives a multiplier of 2, and
    /// max-charged intensity 7 gives a multiplier of 128.
    /// </summary>
    float color_glowColor_idle_intensity                            = 1f;
    float                  color_glowColor_idle_intensity_multiplier;
    [ColorUsage(true, true)]                        public Color  color_glowColor_maxCharged;
    float color_glowColor_maxCharged_intensity                      = 7f;
    float                  color_glowColor_maxCharged_intensity_multiplier;
    [ColorUsage(true, true)]                        public Color  color_glowColor_noGlow;
    float color_glowColor_noGlow_intensity                          = 0f;
    float                  color_glowColor_noGlow_intensity_multiplier;

    [SerializeField] AudioSourceScript  audio_projectile_charging_and_firing;

    float charging_progress_multiplier;
    float laser_beam_max_beam_length;
    Vector2 laserBeam_StartPosition;
    Vector2 laserBeam_EndPosition;

    void Awake()
    {
        weaponDissolveInOutEffect = transform.GetComponent<WeaponDissolveInOutEffect>();
    }

    /// <summary>
    /// Overwrites any colours set in the inspector. Only the red channel is non-zero: 191/255 ≈
    /// 0.749, times 2, gives an idle red of about 1.498. Times 128 gives a max-charged red of about
    /// 95.9.
    /// </summary>
    public void setGlowColors()
    {
        color_glowColor_idle_intensity_multiplier       = Mathf.Pow(2, color_glowColor_idle_intensity);
        color_glowColor_idle                            = new Color(191f * (1f / 255f) * color_glowColor_idle_intensity_multiplier, 0 * (1f / 255f) * color_glowColor_idle_intensity_multiplier, 0 * (1f / 255f) * color_glowColor_idle_intensity_multiplier, 0f);    //0.7490196

        color_glowColor_maxCharged_intensity_multiplier = Mathf.Pow(2, color_glowColor_maxCharged_intensity);
        color_glowColor_maxCharged                      = new Color(191f * (1f / 255f) * color_glowColor_maxCharged_intensity_multiplier, 0 * (1f / 255f) * color_glowColor_maxCharged_intensity_multiplier, 0 * (1f / 255f) * color_glowColor_maxCharged_intensity_multiplier, 0f);    //0.7490196

        color_glowColor_noGlow                          = new Color(0f, 0f, 0f, 0f);

    }

    public void init(WeaponVisuals weaponVisuals)
    {
        this.weaponVisuals    = weaponVisuals;

        // Read once here, so a later change to the current settings does not reach the raycast
        // until init runs again.
        laser_beam_max_beam_length = GameSettingsManager.getCurrentGameSettings().weapon_ChargedLaserBeam.projectile_max_beam_length.value;

        //set sprites from atlas
        if (weaponVisuals.getShipFixture_Weapon().getIsTopMountedWeapon())
        {
            // A top-mounted base sprite can be switched off entirely by setting it to null.
            if (ClientSettings.IS_USE_TOP_MOUNTED_BASE_SPRITE)
            {
                sprite_weaponBase.sprite    = GameMaster.GM.getSpriteAtlas_shipFixtures().GetSprite(  StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponVisuals.Get_Weapon_ID()).sprite_file_name_top_mounted_weapon_base);
            }
            else
            {
                sprite_weaponBase.sprite                                                                 = null;
            }

            sprite_weaponBarrel.sprite  = GameMaster.GM.getSpriteAtlas_shipFixtures().GetSprite(  StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponVisuals.Get_Weapon_ID()).sprite_file_name_top_mounted_weapon_barrel);
            // The barrel is drawn above the base. The side-mounted branch leaves the sorting
            // orders as they were set in the prefab.
            sprite_weaponBase.sortingOrder      = 1;
            sprite_weaponBarrel.sortingOrder    = 2;
        }
        else
        {
            sprite_weaponBase.sprite    = GameMaster.GM.getSpriteAtlas_shipFixtures().GetSprite(  StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponVisuals.Get_Weapon_ID()).sprite_file_name_side_mounted_weapon_base);
            sprite_weaponBarrel.sprite  = GameMaster.GM.getSpriteAtlas_shipFixtures().GetSprite  (  StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponVisuals.Get_Weapon_ID()).sprite_file_name_side_mounted_weapon_barrel);
        }

        setGlowColors();

        // Each init creates a new material instance from the read-only original.
        glowMaterial = new Material(material_glow_original_read_only);
        
        // The dissolve effect's material is put on both renderers here.
        // setGlowMaterialToWeaponBarrel later replaces the barrel's material.
        getWeaponDissolveInOutEffect().set_DissolveEffect_Material_to_SpriteRenderers(new SpriteRenderer[] { sprite_weaponBase, sprite_weaponBarrel });
    }

    /// <summary>
    /// Runs once the fade-in finishes, so the dissolve material stays on the barrel until the
    /// fade-in is complete.
    /// </summary>
    public void setGlowMaterialToWeaponBarrel()
    {
        sprite_weaponBarrel.material = glowMaterial;

        setGlowMaterialColor(color_glowColor_idle);
    }

    /// <summary>
    /// Nothing updates unless the weapon is charging, so the pointer blinking and the glow blending
    /// stop once charging stops.
    /// </summary>
    void Update()
    {
        if (isChargeLaserVisuals)
        {
            // Progress is updated first so that the scale, colour and pointer all use this frame's
            // value.
            updateChargingProgressMultiplier();

            updateScale();

            updateColor();

            updateLaserPointerVisual();
        }

    }

    public void updateLaserPointerVisual()
    {
        // The blink timer can hide the pointer this frame, and in that case no raycast is done.
        updateLaserPointerVisual_blinking_timer();

        if (isShowLaserPointer)
        {
            laserBeam_StartPosition = transform_barrel_exit_position.position;
            // The firing direction is local up (0,1) rotated by the barrel exit's z angle.
            Vector2 shootingDirection = StaticMethods.rotateVector(new Vector2(0f, 1f), transform_barrel_exit_position.eulerAngles.z);

            // -1 means all layers. It is used when the ship's team matches neither team number.
            int layerMask = -1;

            if (weaponVisuals.getShipFixture_Weapon().shipFixture.shipBody.ship.shipTeamNumber == FinalSettings.team1Number)
                layerMask = FinalSettings.layer_projectile_chargedLaserBeam_rayCast_collision_team1;

            else if (weaponVisuals.getShipFixture_Weapon().shipFixture.shipBody.ship.shipTeamNumber == FinalSettings.team2Number)
                layerMask = FinalSettings.layer_projectile_chargedLaserBeam_rayCast_collision_team2;

            RaycastHit2D rayCast = Physics2D.Raycast(laserBeam_StartPosition, shootingDirection, laser_beam_max_beam_length, layerMask);

            // With no hit, the beam runs to full length: start (0,0), direction (0,1) and length
            // 150 give an end of (0,150). With a hit, the beam stops at the hit point.
            if (rayCast.collider == null)
            {
                laserBeam_EndPosition = laserBeam_StartPosition + shootingDirection * laser_beam_max_beam_length;
            }
            else
            {
                laserBeam_EndPosition = rayCast.point;
            }

            //settings
            laser_pointer_lineRenderer.positionCount = 2; //sets how many points the line will draw between. 2 positions will make it go straight from start to finish
            laser_pointer_lineRenderer.SetPosition(0, laserBeam_StartPosition);    //set positions of beginning and end
            laser_pointer_lineRenderer.SetPosition(1, laserBeam_EndPosition);

        }
    }

    public void setGlowMaterialColor(Color color)
    {
        glowMaterial.SetColor("_Color", color);
    }
    /// <summary>
    /// Hiding drops the point count to 0 so that no old segment shows when the line is enabled
    /// again. Positions are rewritten on the next raycast.
    /// </summary>
    public void setShowLaserPointerVisual(bool isShow)
    {
        if(!isShow)
        {
            laser_pointer_lineRenderer.positionCount = 0;
        }
        this.isShowLaserPointer = isShow;

        laser_pointer_lineRenderer.enabled = isShow;
    }

    /// <summary>
    /// `time` is the full charge duration: progress reaches 1 once that many seconds have passed.
    /// </summary>
    public void startChargeProjectileVisuals(float time)
    {
        isChargeLaserVisuals                        = true;
        time_elapsed_since_chargeLaserVisuals_started = 0f;
        time_chargeTime                             = time;

        // The particle transform's scale is only applied on the next Update through updateScale.
        scale_current                               = scale_start;

        particleSystem_laser_charging_main.Play();

        setShowLaserPointerVisual(true);
    }

    /// <summary>
    /// Elapsed time and scale are not reset here; the next start resets them.
    /// </summary>
    public void stopChargeProjectileVisuals()
    {
        isChargeLaserVisuals = false;

        particleSystem_laser_charging_main.Stop();

        setGlowMaterialColor(color_glowColor_idle);
        setShowLaserPointerVisual(false);
    }

    public void updateChargingProgressMultiplier()
    {
        if (isChargeLaserVisuals)
        {
            // Elapsed time is clamped to the charge time so progress never exceeds 1. For example,
            // 1.5 s into a 3 s charge gives 0.5.
            time_elapsed_since_chargeLaserVisuals_started += Time.deltaTime;
            if (time_elapsed_since_chargeLaserVisuals_started > time_chargeTime)
                time_elapsed_since_chargeLaserVisuals_started = time_chargeTime;

            charging_progress_multiplier        = time_elapsed_since_chargeLaserVisuals_started / time_chargeTime;

            if (charging_progress_multiplier > 1)
                charging_progress_multiplier    = 1;
        }
    }

    public void updateScale()
    {
        scale_current = (scale_start + charging_progress_multiplier * (scale_end - scale_start));
        particleSystem_laser_charging_main.transform.localScale = new Vector2(scale_current, scale_current);
    }

    public void updateColor()
    {
        // A linear blend for each channel. At progress 0.5 the red value is 1.498 × 0.5 + 95.875 ×
        // 0.5 ≈ 48.7.
        if (isChargeLaserVisuals)
        {
            color_glowColor_current = new Color(
                   color_glowColor_idle.r * (1f - charging_progress_multiplier) + color_glowColor_maxCharged.r * charging_progress_multiplier,
                   color_glowColor_idle.g * (1f - charging_progress_multiplier) + color_glowColor_maxCharged.g * charging_progress_multiplier,
                   color_glowColor_idle.b * (1f - charging_progress_multiplier) + color_glowColor_maxCharged.b * charging_progress_multiplier,
                   color_glowColor_idle.a * (1f - charging_progress_multiplier) + color_glowColor_maxCharged.a * charging_progress_multiplier
                );

            setGlowMaterialColor(color_glowColor_current);
        }
        else if(isWeaponDisconnectedFromMainBody)
        {
            setGlowMaterialColor(color_glowColor_noGlow);
        }
        else
        {
            setGlowMaterialColor(color_glowColor_idle);
        }


    }

    /// <summary>
    /// The pointer shows for 0.05 s, then hides for 0.5 × (1 − progress) seconds. Progress 0 gives
    /// a 0.5 s gap, progress 0.8 gives 0.1 s, and progress 1 gives no gap, so the pointer reappears
    /// on the next frame.
    /// </summary>
    float time_starting_time_between_blinks = 0.5f;
    float time_blink_show_duration = 0.05f;
    float time_elapsed_since_started_showing_laserPointer = 0f;
    /// <summary>
    /// Alternates between two phases, each with its own timer. A timer resets when its phase ends,
    /// and the phase switches through setShowLaserPointerVisual.
    /// </summary>
    public void updateLaserPointerVisual_blinking_timer()
    {
        if (isShowLaserPointer)
        {
            time_elapsed_since_started_showing_laserPointer += Time.deltaTime;
            if (time_elapsed_since_started_showing_laserPointer >= time_blink_show_duration)
            {
                time_elapsed_since_started_showing_laserPointer = 0f;
                setShowLaserPointerVisual(false);
            }
        }
        else
        {
            time_elapsed_since_last_blink += Time.deltaTime;
            if (time_elapsed_since_last_blink >= time_starting_time_between_blinks * (1f - charging_progress_multiplier))
            {
                time_elapsed_since_last_blink = 0f;
                setShowLaserPointerVisual(true);
            }
        }
    }
    /// <summary>
    /// Starts false. startChargeProjectileVisuals shows the pointer at once, so the blinking begins
    /// in the showing phase.
    /// </summary>
    bool isShowLaserPointer = false;

    public bool     isChargeLaserVisuals;
    public float    time_elapsed_since_chargeLaserVisuals_started;
    public float    time_chargeTime;
    float time_elapsed_since_last_blink;

    /// <summary>
    /// Loads the firing clip into the same audio source used for charging, so it replaces the
    /// charging sound.
    /// </summary>
    public void setProjectileFired()
    {
        //audio
        audio_projectile_charging_and_firing.setAudioClip_to_AudioSource(  GameMaster.GM.getAudioManager().getAudioClipSetting_Weapon_SuperChargedLaserBeam_Firing());
        audio_projectile_charging_and_firing.play();
    }

    public void startChargingProjectile()
    {
        // The charge duration comes from the current game settings, so the charging visuals match
        // the configured time_to_charge_projectile.
        startChargeProjectileVisuals(GameSettingsManager.getCurrentGameSettings().weapon_ChargedLaserBeam.baseSettings.time_to_charge_projectile);

        audio_projectile_charging_and_firing.setAudioClip_to_AudioSource(  GameMaster.GM.getAudioManager().getAudioClipSetting_Weapon_SuperChargedLaserBeam_Charging());
        audio_projectile_charging_and_firing.play();
    }

    public void stopChargingProjectile()
    {
        stopChargeProjectileVisuals();
    }

    /// <summary>
    /// Charging stops before the flag is set, so updateColor takes the disconnected branch and
    /// shows no glow.
    /// </summary>
    public void setWeaponDisconnectedFromMainBody()
    {
        stopChargingProjectile();

        isWeaponDisconnectedFromMainBody = true;

        updateColor();
    }

    public void setChangingWeapon_In_over_time(float fadeTime)
    {
        // Both sprites fade together. setChangingWeapon_In_Finished then puts the glow material
        // back on the barrel.
        getWeaponDissolveInOutEffect().reverseDissolve_fadeIn(fadeTime, new SpriteRenderer[] { sprite_weaponBase, sprite_weaponBarrel });
    }
    public void setChangingWeapon_Out_over_time(float fadeTime)
    {
        getWeaponDissolveInOutEffect().startDissolve_fadeOut(fadeTime, new SpriteRenderer[] { sprite_weaponBase, sprite_weaponBarrel });
    }

    public void setChangingWeapon_In_Finished()
    {
        setGlowMaterialToWeaponBarrel();
    }

    public WeaponDissolveInOutEffect getWeaponDissolveInOutEffect()
    {
        return weaponDissolveInOutEffect;
    }
}
