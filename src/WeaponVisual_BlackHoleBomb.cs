/*
 * Drives the black hole bomb weapon's visuals on a ship: sprites chosen by mount position, a
 * charging effect that grows while the projectile charges, and the charge and fire sounds. init
 * picks the sprites and registers three renderers with the dissolve effect used when weapons
 * change. startChargingProjectile resets the timer, reads the charge time from the current game
 * settings, and starts particles and audio. Each Update then computes a 0 to 1 progress, passes it
 * to the glow effect and scales the projectile visuals. stopChargingProjectile stops the emitters,
 * hides the rim and tweens the scale to zero; disconnecting from the main body does the same.
 */
using UnityEngine;
using Mirror;
using TMPro;
using UnityEngine.EventSystems;
using Heathen.SteamworksSDK.Matchmaking;
using ALINE;
using Unity.Mathematics;
using DG.Tweening;

public class WeaponVisual_BlackHoleBomb : MonoBehaviour, IWeaponVisuals {

    [SerializeField] private SpriteRenderer sprite_weaponBase;
    [SerializeField] private SpriteRenderer sprite_weaponBarrel;
    [SerializeField] private SpriteRenderer sprite_weaponBarrel_detail1;
    private WeaponVisuals weaponVisuals;
    /// <summary>
    /// Taken from the same GameObject in Awake. init and the weapon-change methods use it, so Awake
    /// has to run before them.
    /// </summary>
    private WeaponDissolveInOutEffect weaponDissolveInOutEffect;

    [SerializeField] private WeaponDetailGlowEffect weaponDetailGlowEffects1;

    [SerializeField] private Transform t_scalingProjectileVisuals;
    [SerializeField] private ParticleSystem ps_projectile_blackHole_visual_MAIN;
    [SerializeField] private ParticleSystem ps_projectile_blackHole_visual_center_orb;
    [SerializeField] private SpriteRenderer sr_projectile_blackHole_visual_glowing_rim;
    [SerializeField] private ParticleSystem ps_projectile_blackHole_visual_darkness_pull;
    [SerializeField] private ParticleSystem ps_projectile_blackHole_visual_light_pull;
    /// <summary>
    /// The charging visuals grow from 0.01 to 1 as progress goes from 0 to 1.
    /// </summary>
    private float scale_start_particleSystem_charging_projectile = 0.01f;
    private float scale_end_particleSystem_charging_projectile = 1f;
    private float scale_current_particleSystem_charging_projectile;
    /// <summary>
    /// Length of the DOTween shrink to zero that runs after charging stops.
    /// </summary>
    private float time_to_scale_projectile_visuals_to_zero_after_firing = 0.25f;

    [SerializeField] private AudioSourceScript audio_projectile_charging_and_firing;

    private float charging_progress_multiplier;
    private bool isChargingProjectile;
    private float time_elapsed_since_chargeLaserVisuals_started;
    /// <summary>
    /// Read once at the start of each charge from the current game settings.
    /// </summary>
    private float time_chargeTime;

    private void Awake() {
        weaponDissolveInOutEffect = transform.GetComponent<WeaponDissolveInOutEffect>();
    }

    private void Update() {
        updateChargingProgressMultiplier();
        // The glow is updated every frame, even when not charging, with the last progress value.
        weaponDetailGlowEffects1.update(isChargingProjectile, charging_progress_multiplier);

        if(isChargingProjectile) { updateProjectileVisualScale(); }
    }

    public void init(WeaponVisuals weaponVisuals) {
        this.weaponVisuals = weaponVisuals;

        // A top-mounted base sprite is shown only when the client setting allows it; otherwise it
        // is null and only the barrel is drawn.
        if(weaponVisuals.getShipFixture_Weapon().getIsTopMountedWeapon() == true) {
            if(ClientSettings.IS_USE_TOP_MOUNTED_BASE_SPRITE == true) {
                sprite_weaponBase.sprite = GameMaster.GM.getSpriteAtlas_shipFixtures().GetSprite(StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponVisuals.Get_Weapon_ID()).sprite_file_name_top_mounted_weapon_base);
            } else {
                sprite_weaponBase.sprite = null;
            }

            sprite_weaponBarrel.sprite = GameMaster.GM.getSpriteAtlas_shipFixtures().GetSprite(StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponVisuals.Get_Weapon_ID()).sprite_file_name_top_mounted_weapon_barrel);
            // The barrel at order 2 draws over the base at order 1 in both mount branches.
            sprite_weaponBase.sortingOrder = 1;
            sprite_weaponBarrel.sortingOrder = 2;
           
        } else {
            sprite_weaponBase.sprite = GameMaster.GM.getSpriteAtlas_shipFixtures().GetSprite(StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponVisuals.Get_Weapon_ID()).sprite_file_name_side_mounted_weapon_base);
            sprite_weaponBarrel.sprite = GameMaster.GM.getSpriteAtlas_shipFixtures().GetSprite(StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponVisuals.Get_Weapon_ID()).sprite_file_name_side_mounted_weapon_barrel);
            sprite_weaponBase.sortingOrder = 1;
            sprite_weaponBarrel.sortingOrder = 2;
            
        }

        // The detail renderer is included in the dissolve setup even though init does not assign
        // its sprite.
        getWeaponDissolveInOutEffect().set_DissolveEffect_Material_to_SpriteRenderers(new SpriteRenderer[] { sprite_weaponBase, sprite_weaponBarrel, sprite_weaponBarrel_detail1 });
    }

    #region Charging_Visuals

    public void updateChargingProgressMultiplier() {
        if(isChargingProjectile == true) {
            time_elapsed_since_chargeLaserVisuals_started += Time.deltaTime;
            // Elapsed time is clamped to the charge time. For example, a charge time of 2 and
            // elapsed 0.5 give progress 0.25.
            if(time_elapsed_since_chargeLaserVisuals_started > time_chargeTime) { time_elapsed_since_chargeLaserVisuals_started = time_chargeTime; }
            charging_progress_multiplier = time_elapsed_since_chargeLaserVisuals_started / time_chargeTime;
            if(charging_progress_multiplier > 1) { charging_progress_multiplier = 1; }
        }
    }

    public void updateProjectileVisualScale() {
        // For example, progress 0.5 gives 0.01 + 0.5 × 0.99 = 0.505.
        scale_current_particleSystem_charging_projectile = scale_start_particleSystem_charging_projectile + (charging_progress_multiplier * (scale_end_particleSystem_charging_projectile - scale_start_particleSystem_charging_projectile));

        // Assigning a Vector2 sets the z scale to 0 through Unity's implicit conversion.
        t_scalingProjectileVisuals.localScale = new Vector2(scale_current_particleSystem_charging_projectile, scale_current_particleSystem_charging_projectile);
    }

    public void scaleProjectileVisualToZero() {
        // Tweens from the last charged scale down to 0 over 0.25, calling
        // setScaleProjectileVisualTo on each step.
        DOVirtual.Float(scale_current_particleSystem_charging_projectile, 0, time_to_scale_projectile_visuals_to_zero_after_firing, setScaleProjectileVisualTo);
    }

    public void setScaleProjectileVisualTo(float f) {
        scale_current_particleSystem_charging_projectile = f;
        t_scalingProjectileVisuals.localScale = new Vector2(scale_current_particleSystem_charging_projectile, scale_current_particleSystem_charging_projectile);
    }

    #endregion // Charging_Visuals

    public void setProjectileFired() {
        // Uses the same audio source as charging, so the firing clip replaces the charging clip.
        audio_projectile_charging_and_firing.setAudioClip_to_AudioSource(GameMaster.GM.getAudioManager().getAudioClipSetting_Weapon_BlackHoleBomb_Firing());
        audio_projectile_charging_and_firing.play();
    }

    public void startChargingProjectile() {
        isChargingProjectile = true;
        time_elapsed_since_chargeLaserVisuals_started = 0;
        time_chargeTime = GameSettingsManager.getCurrentGameSettings().weapon_BlackHoleBomb.baseSettings.time_to_charge_projectile;

        // Only the stored value resets here; the transform takes the new scale on the next Update
        // while charging.
        scale_current_particleSystem_charging_projectile = scale_start_particleSystem_charging_projectile;

        // The center orb and light pull systems are not started here, but stopChargingProjectile
        // stops them.
        ps_projectile_blackHole_visual_MAIN.Play();
        sr_projectile_blackHole_visual_glowing_rim.gameObject.SetActive(true);
        ps_projectile_blackHole_visual_darkness_pull.Play();

        audio_projectile_charging_and_firing.setAudioClip_to_AudioSource(GameMaster.GM.getAudioManager().getAudioClipSetting_Weapon_BlackHoleBomb_Charging());
        audio_projectile_charging_and_firing.play();
    }

    public void stopChargingProjectile() {
        isChargingProjectile = false;
        // Called once with charging now false, so the glow shows the stopped state and whether the
        // fixture is disconnected.
        weaponDetailGlowEffects1.updateColor(isChargingProjectile, charging_progress_multiplier, weaponVisuals.getShipFixture_Weapon().isFixtureDisconnectedFromMainShipBody);

        // StopEmitting lets live particles finish. The center orb uses StopEmittingAndClear, which
        // removes its particles at once.
        ps_projectile_blackHole_visual_MAIN.Stop(false, ParticleSystemStopBehavior.StopEmitting);
        ps_projectile_blackHole_visual_center_orb.Stop(false, ParticleSystemStopBehavior.StopEmittingAndClear);
        sr_projectile_blackHole_visual_glowing_rim.gameObject.SetActive(false);
        ps_projectile_blackHole_visual_darkness_pull.Stop(false, ParticleSystemStopBehavior.StopEmitting);
        ps_projectile_blackHole_visual_light_pull.Stop(false, ParticleSystemStopBehavior.StopEmitting);

        scaleProjectileVisualToZero();
    }

    public void setWeaponDisconnectedFromMainBody() {
        // Disconnection uses the same teardown as a normal stop.
        stopChargingProjectile();
    }

    public void setChangingWeapon_In_over_time(float fadeTime) {
        getWeaponDissolveInOutEffect().reverseDissolve_fadeIn(fadeTime, new SpriteRenderer[] { sprite_weaponBase, sprite_weaponBarrel, sprite_weaponBarrel_detail1 });
    }

    public void setChangingWeapon_Out_over_time(float fadeTime) {
        getWeaponDissolveInOutEffect().startDissolve_fadeOut(fadeTime, new SpriteRenderer[] { sprite_weaponBase, sprite_weaponBarrel, sprite_weaponBarrel_detail1 });
    }

    public void setChangingWeapon_In_Finished() {
        // When the fade-in ends, the glow effect puts its material back on its renderers.
        weaponDetailGlowEffects1.setGlowMaterialToSpriteRenderers();
    }

    public WeaponDissolveInOutEffect getWeaponDissolveInOutEffect() {
        return weaponDissolveInOutEffect;
    }
}
