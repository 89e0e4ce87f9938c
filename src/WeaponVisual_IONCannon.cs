/*
 * Drives the ion cannon's on-ship look: its sprites, a particle effect that grows while charging,
 * and a glow on the barrel. Awake caches the dissolve effect. init must run before the charging or
 * glow methods, because it picks sprites by mount type, places the barrel-exit child, makes the
 * glow material and finds the particle systems. While charging, Update moves a 0-to-1 progress
 * value each frame, which scales the particles and blends the glow from idle toward fully charged.
 * Stopping, disconnecting and weapon-change calls reset the glow or run the dissolve fade on both
 * sprites.
 */
using UnityEngine;

public class WeaponVisual_IONCannon : MonoBehaviour, IWeaponVisuals
{
    [SerializeField] private SpriteRenderer sprite_weaponBase;
    [SerializeField] private SpriteRenderer sprite_weaponBarrel;

    private WeaponVisuals weaponVisuals;
    private Transform transform_barrel_exit_position_for_visual_only;

    private ParticleSystem particleSystem_charging_projectile_main;
    private ParticleSystem particleSystem_charging_projectile_glow;
    private ParticleSystem particleSystem_charging_projectile_flare;
    private ParticleSystem particleSystem_charging_projectile_sparks;
    /// <summary>
    /// The particle scale moves linearly between these two values. For example, at progress 0.5 the
    /// scale is 0.01 + 0.5 * 1.49 = 0.755.
    /// </summary>
    private const float scale_start_particleSystem_charging_projectile = 0.01f;
    private const float scale_end_particleSystem_charging_projectile = 1.5f;
    private float scale_current_particleSystem_charging_projectile;

    private bool isWeaponDisconnectedFromMainBody;

    public Material material_original_read_only_glowShader;
    private Material glowMaterial;

    [ColorUsage(true, true)] public Color color_glowColor_current;
    [ColorUsage(true, true)] public Color color_glowColor_idle;
    /// <summary>
    /// The intensity values are used as powers of two in setGlowColors, giving 2 for idle, 32 for
    /// fully charged and 1 for no glow.
    /// </summary>
    private float color_glowColor_idle_intensity = 1f;
    private float color_glowColor_idle_intensity_multiplier;
    [ColorUsage(true, true)] public Color color_glowColor_maxCharged;
    private float color_glowColor_maxCharged_intensity = 5f;
    private float color_glowColor_maxCharged_intensity_multiplier;
    [ColorUsage(true, true)] public Color color_glowColor_noGlow;
    private float color_glowColor_noGlow_intensity = 0f;
    private float color_glowColor_noGlow_intensity_multiplier;

    private WeaponDissolveInOutEffect weaponDissolveInOutEffect;

    [SerializeField] private AudioSourceScript audio_projectile_charging_and_firing;

    private float charging_progress_multiplier; // multiplier between 0 and 1
    /// <summary>
    /// Set by startChargeProjectileVisuals and cleared by stopChargingProjectile. Update only
    /// advances charging while it is true.
    /// </summary>
    public bool isChargineProjectile;
    public float time_elapsed_since_charging_projectile_started;
    public float time_to_charge_projectile;

    private void Awake() 
    {
        weaponDissolveInOutEffect = transform.GetComponent<WeaponDissolveInOutEffect>();
    }

    public void setGlowColors() 
    {
        // The colors are HDR, so channels can go above 1. With intensity 1 the multiplier is 2, so
        // idle blue is 190/255 * 2 ≈ 1.49.
        color_glowColor_idle_intensity_multiplier = Mathf.Pow(2.0f, color_glowColor_idle_intensity);
        color_glowColor_idle = new Color(
            0f * color_glowColor_idle_intensity_multiplier,
            25f / 255f * color_glowColor_idle_intensity_multiplier,
            190f / 255f * color_glowColor_idle_intensity_multiplier,
            0);

        // With intensity 5 the multiplier is 32, giving green ≈ 3.14 and blue ≈ 23.84 for the
        // fully charged glow.
        color_glowColor_maxCharged_intensity_multiplier = Mathf.Pow(2.0f, color_glowColor_maxCharged_intensity);
        color_glowColor_maxCharged = new Color(
            0f * color_glowColor_maxCharged_intensity_multiplier,
            25f / 255f * color_glowColor_maxCharged_intensity_multiplier,
            190f / 255f * color_glowColor_maxCharged_intensity_multiplier,
            0);

        color_glowColor_noGlow = new Color(0f, 0f, 0f, 0);
    }

    public void init(WeaponVisuals weaponVisuals) 
    {
        this.weaponVisuals = weaponVisuals;
        // This expects the barrel sprite's first child to be the exit point, and the charge
        // particle system to be that exit point's first child.
        transform_barrel_exit_position_for_visual_only = sprite_weaponBarrel.transform.GetChild(0);      

        if (weaponVisuals.getShipFixture_Weapon().getIsTopMountedWeapon()) 
        {
            // On top mounts the base sprite can be turned off by a client setting. Setting it to
            // null hides the base.
            if (ClientSettings.IS_USE_TOP_MOUNTED_BASE_SPRITE) 
            {
                sprite_weaponBase.sprite = GameMaster.GM.getSpriteAtlas_shipFixtures().GetSprite(StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponVisuals.Get_Weapon_ID()).sprite_file_name_top_mounted_weapon_base);
            } 
            else 
            {
                sprite_weaponBase.sprite = null;
            }
            sprite_weaponBarrel.sprite = GameMaster.GM.getSpriteAtlas_shipFixtures().GetSprite(StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponVisuals.Get_Weapon_ID()).sprite_file_name_top_mounted_weapon_barrel);
            // On top mounts the barrel draws above the base. On side mounts, a few lines below,
            // the base draws above the barrel.
            sprite_weaponBase.sortingOrder = 1;
            sprite_weaponBarrel.sortingOrder = 2;
            // The exit point is moved out along local y by the barrel length found for this weapon
            // and slot.
            transform_barrel_exit_position_for_visual_only.localPosition = new Vector2(0, StaticWeaponSettings.getCurrentWeaponSetting_temp_weaponBarrelLength(FinalSettings.weapon_IONCannon_itemID, BlockSettings.weaponSlot_topMounted_topLeft_main * 10));
        } 
        else 
        {
            sprite_weaponBase.sprite = GameMaster.GM.getSpriteAtlas_shipFixtures().GetSprite(StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponVisuals.Get_Weapon_ID()).sprite_file_name_side_mounted_weapon_base);
            sprite_weaponBarrel.sprite = GameMaster.GM.getSpriteAtlas_shipFixtures().GetSprite(StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponVisuals.Get_Weapon_ID()).sprite_file_name_side_mounted_weapon_barrel);
            sprite_weaponBase.sortingOrder = 3;
            sprite_weaponBarrel.sortingOrder = 1;
            transform_barrel_exit_position_for_visual_only.localPosition = new Vector2(0, StaticWeaponSettings.getCurrentWeaponSetting_temp_weaponBarrelLength(FinalSettings.weapon_IONCannon_itemID, BlockSettings.weaponSlot_sideMounted_left_topLeft_main * 10));
        }
        setGlowColors();
        // A new material copied from the shared one, so changing _Color only affects this weapon.
        glowMaterial = new Material(material_original_read_only_glowShader);
        particleSystem_charging_projectile_main = transform_barrel_exit_position_for_visual_only.transform.GetChild(0).GetComponent<ParticleSystem>();
        // The glow, flare and sparks systems are found by child index 0, 1 and 2 under the main
        // charge system, so reordering that hierarchy would break this.
        particleSystem_charging_projectile_glow = particleSystem_charging_projectile_main.transform.GetChild(0).GetComponent<ParticleSystem>();
        particleSystem_charging_projectile_flare = particleSystem_charging_projectile_main.transform.GetChild(1).GetComponent<ParticleSystem>();
        particleSystem_charging_projectile_sparks = particleSystem_charging_projectile_main.transform.GetChild(2).GetComponent<ParticleSystem>();

        // Both sprites start with the dissolve material. The barrel only gets the glow material
        // once the weapon has finished changing in.
        getWeaponDissolveInOutEffect().set_DissolveEffect_Material_to_SpriteRenderers(new SpriteRenderer[2] {sprite_weaponBase, sprite_weaponBarrel});
    }

    public void setGlowMaterialToWeaponBarrel()
    {
        sprite_weaponBarrel.material = glowMaterial;
        setGlowMaterialColor(color_glowColor_idle);
    }

    private void Update() 
    {
        if (isChargineProjectile) 
        {            
            // Elapsed time is capped at the charge time, so progress stays at or below 1. For
            // example, with a 1 s charge after 0.5 s the progress is 0.5.
            time_elapsed_since_charging_projectile_started = time_elapsed_since_charging_projectile_started + Time.deltaTime;
            if (time_elapsed_since_charging_projectile_started > time_to_charge_projectile) { time_elapsed_since_charging_projectile_started = time_to_charge_projectile; }
            charging_progress_multiplier = time_elapsed_since_charging_projectile_started / time_to_charge_projectile;
            if (charging_progress_multiplier > 1f) { charging_progress_multiplier = 1f; }

            updateScale();
            updateColor();
        }
    }

    public void setGlowMaterialColor(Color color) 
    {
        glowMaterial.SetColor("_Color", color);
    }

    public void updateColor() 
    {
        if (isChargineProjectile) 
        {
            // A linear blend of each channel from idle to fully charged. At progress 0.5 blue ≈
            // 1.49 * 0.5 + 23.84 * 0.5 ≈ 12.67.
            color_glowColor_current = new Color(
                color_glowColor_idle.r * (1 - charging_progress_multiplier) + color_glowColor_maxCharged.r * charging_progress_multiplier,
                color_glowColor_idle.g * (1 - charging_progress_multiplier) + color_glowColor_maxCharged.g * charging_progress_multiplier,
                color_glowColor_idle.b * (1 - charging_progress_multiplier) + color_glowColor_maxCharged.b * charging_progress_multiplier,
                color_glowColor_idle.a * (1 - charging_progress_multiplier) + color_glowColor_maxCharged.a * charging_progress_multiplier
            );
            setGlowMaterialColor(color_glowColor_current);
        } 
        else if (isWeaponDisconnectedFromMainBody) 
        {
            setGlowMaterialColor(color_glowColor_noGlow);
        }
        else
        {
            setGlowMaterialColor(color_glowColor_idle);
        }
    }

    public void updateScale() 
    {
        
        scale_current_particleSystem_charging_projectile = scale_start_particleSystem_charging_projectile + ((charging_progress_multiplier * (scale_end_particleSystem_charging_projectile - scale_start_particleSystem_charging_projectile)));
        particleSystem_charging_projectile_main.transform.localScale = new Vector2(scale_current_particleSystem_charging_projectile, scale_current_particleSystem_charging_projectile);
    }

    /// <summary>
    /// Resets the timer and scale, then plays the main system. Unity's Play also starts the child
    /// systems by default.
    /// </summary>
    public void startChargeProjectileVisuals(float time) 
    {
        isChargineProjectile = true;
        time_elapsed_since_charging_projectile_started = 0;
        time_to_charge_projectile = time;
        scale_current_particleSystem_charging_projectile = scale_start_particleSystem_charging_projectile;
        particleSystem_charging_projectile_main.Play();
    }

    public void setProjectileFired() 
    {
        audio_projectile_charging_and_firing.setAudioClip_to_AudioSource(GameMaster.GM.getAudioManager().getAudioClipSetting_Weapon_ION_Cannon_Firing());
        audio_projectile_charging_and_firing.play();
    }

    public void startChargingProjectile() 
    {
        // The charge time comes from the current game settings. One audio source is used for both
        // charging and firing, by swapping its clip.
        startChargeProjectileVisuals(GameSettingsManager.getCurrentGameSettings().weapon_IONCannon.baseSettings.time_to_charge_projectile);
        audio_projectile_charging_and_firing.setAudioClip_to_AudioSource(GameMaster.GM.getAudioManager().getAudioClipSetting_Weapon_ION_Cannon_Charging());
        audio_projectile_charging_and_firing.play();
    }

    public void stopChargingProjectile()
    {        
        isChargineProjectile = false;
        // Each system is stopped on its own (withChildren false). Main and sparks are cleared at
        // once, while glow and flare stop emitting and let existing particles fade.
        particleSystem_charging_projectile_main.Stop(false, ParticleSystemStopBehavior.StopEmittingAndClear);
        particleSystem_charging_projectile_glow.Stop(false, ParticleSystemStopBehavior.StopEmitting);
        particleSystem_charging_projectile_flare.Stop(false, ParticleSystemStopBehavior.StopEmitting);
        particleSystem_charging_projectile_sparks.Stop(false, ParticleSystemStopBehavior.StopEmittingAndClear);
        setGlowMaterialColor(color_glowColor_idle);
    }

    public void setWeaponDisconnectedFromMainBody() 
    {
        // stopChargingProjectile sets the idle glow, so the flag is set afterward and updateColor
        // runs last to switch to no glow.
        stopChargingProjectile();
        isWeaponDisconnectedFromMainBody = true;
        updateColor();
    }

    public void setChangingWeapon_In_over_time(float fadeTime) 
    {
        // Fades both sprites in over fadeTime. setChangingWeapon_In_Finished then puts the glow
        // material on the barrel.
        getWeaponDissolveInOutEffect().reverseDissolve_fadeIn(fadeTime, new SpriteRenderer[2] {sprite_weaponBase, sprite_weaponBarrel});
    }

    public void setChangingWeapon_Out_over_time(float fadeTime)
    {
        getWeaponDissolveInOutEffect().startDissolve_fadeOut(fadeTime, new SpriteRenderer[2] {sprite_weaponBase, sprite_weaponBarrel});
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
