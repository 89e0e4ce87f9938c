/*
 * Drives the on-ship look and sound of the shockwave blaster: sprites, a dissolve during weapon
 * swaps, and a barrel emitter glow that brightens as a shot charges. The owning WeaponVisuals
 * calls init first, which picks top- or side-mounted sprites and builds the renderer array the
 * dissolve calls need. startChargingProjectile sets the charge flag and charge time, and Update
 * advances progress and feeds it into the glow. stopChargingProjectile clears the flag and forces
 * the glow back to idle.
 */
using Mirror;
using UnityEngine;

namespace pelverio
{
    public class WeaponVisual_Shockwave_Blaster : MonoBehaviour, IWeaponVisuals
    {
        [Header("BASE VARIABLES")]
        [SerializeField]
        private SpriteRenderer sr_weaponBase;
        [SerializeField]
        private SpriteRenderer sr_weaponBarrel;
        [SerializeField]
        private WeaponDissolveInOutEffect weapon_Dissolve_In_Out_Effect;
        /// <summary>
        /// Holds the base and barrel only and is built in init, so the swap fade methods need init
        /// to have run. The emitter sprite is hidden and shown separately.
        /// </summary>
        private SpriteRenderer[] sprite_renderers_to_dissolve_when_changing_weapons;
        [SerializeField]
        private AudioSourceScript audio_projectile_charging_and_firing;


        /// <summary>
        /// Atlas names for the emitter overlay; init picks one by mounting position.
        /// </summary>
        private string file_name_barrel_emitter_sprite_position_top_mounted = "weapon_shockwave_blaster_top_barrel_emitter1";

        private string file_name_barrel_emitter_sprite_position_side_mounted = "weapon_shockwave_blaster_side_barrel_emitter1";

        [SerializeField]
        private SpriteRenderer sr_barrel_emitter1;
        [SerializeField]
        private Glow_Effect_Controller_v2 glow_Effect_Controller_barrel_emitter;
        private WeaponVisuals weaponVisuals;


        /// <summary>
        /// The emitter glows at 0.075 of full strength while idle and at 1.0 when fully charged.
        /// update_visual_effects blends between the two by charge progress.
        /// </summary>
        float barrel_emitter_intensity_multiplier_when_idle = 0.075f;
        float barrel_emitter_intensity_multiplier_when_max_charged = 1.0f;

        /// <summary>
        /// Charge progress from 0 to 1. It advances only while charging and is set back to 0 by
        /// reset_charging_progress_multiplier.
        /// </summary>
        private float charging_progress_multiplier = 0f;


        private bool is_charging_projectile = false;
        private float time_elapsed_since_charging_projectile_started = 0f;
        /// <summary>
        /// Read from the current game settings at each charge start, so a settings change applies
        /// from the next charge.
        /// </summary>
        private float time_it_takes_to_fully_charge;

        [Header("WEAPON SPECIFIC VARIABLES")]

        private bool test = false;


        private void Awake() 
        {
            // The emitter stays hidden until setChangingWeapon_In_Finished is called.
            sr_barrel_emitter1.enabled = false;
        }

        public void init(WeaponVisuals weaponVisuals)
        {
            this.weaponVisuals = weaponVisuals;

            sprite_renderers_to_dissolve_when_changing_weapons = new SpriteRenderer[]{ sr_weaponBase, sr_weaponBarrel };

            if (weaponVisuals.getShipFixture_Weapon().getIsTopMountedWeapon())
            {
                // With this client setting off, the base renderer gets no sprite and only the
                // barrel is drawn.
                if (ClientSettings.IS_USE_TOP_MOUNTED_BASE_SPRITE)
                {
                    sr_weaponBase.sprite = GameMaster.GM.getSpriteAtlas_shipFixtures().GetSprite(StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponVisuals.Get_Weapon_ID()).sprite_file_name_top_mounted_weapon_base);
                }
                else
                {
                    sr_weaponBase.sprite = null;
                }
                sr_weaponBarrel.sprite = GameMaster.GM.getSpriteAtlas_shipFixtures().GetSprite(StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponVisuals.Get_Weapon_ID()).sprite_file_name_top_mounted_weapon_barrel);


                sr_barrel_emitter1.sprite = GameMaster.GM.getSpriteAtlas_shipFixtures().GetSprite(file_name_barrel_emitter_sprite_position_top_mounted);

                sr_weaponBase.sortingOrder = 1;
                sr_weaponBarrel.sortingOrder = 2;
            }
            else // If not Top Mounted Weapon
            {
                sr_weaponBase.sprite = GameMaster.GM.getSpriteAtlas_shipFixtures().GetSprite(StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponVisuals.Get_Weapon_ID()).sprite_file_name_side_mounted_weapon_base);
                sr_weaponBarrel.sprite = GameMaster.GM.getSpriteAtlas_shipFixtures().GetSprite(StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponVisuals.Get_Weapon_ID()).sprite_file_name_side_mounted_weapon_barrel);

                sr_barrel_emitter1.sprite = GameMaster.GM.getSpriteAtlas_shipFixtures().GetSprite(file_name_barrel_emitter_sprite_position_side_mounted);

                sr_weaponBase.sortingOrder = 1;
                sr_weaponBarrel.sortingOrder = 2;
            }        


            // The dissolve material is applied before any fade runs. The reset then forces one
            // glow update, so the emitter starts at the 0.075 idle intensity.
            getWeaponDissolveInOutEffect().set_DissolveEffect_Material_to_SpriteRenderers(sprite_renderers_to_dissolve_when_changing_weapons);
            reset_charging_progress_multiplier();
        }

        private void Update() 
        {
            // Progress is advanced before the glow is set, so the glow matches this frame's
            // charge.
            update_charging_progress_multiplier();
            update_visual_effects(false);
        }

        private void update_visual_effects(bool is_force_update)
        {
            // Skips work while idle, but a forced call still runs so that stopping a charge can
            // return the glow to idle.
            if (!is_charging_projectile && !is_force_update) return;

            // Linear blend: at progress 0.5 the value is 0.075 + (1.0 − 0.075) × 0.5 = 0.5375; at
            // 0 it is 0.075 and at 1 it is 1.0.
            barrel_emitter_intensity_multiplier_current = barrel_emitter_intensity_multiplier_when_idle + (barrel_emitter_intensity_multiplier_when_max_charged - barrel_emitter_intensity_multiplier_when_idle) * charging_progress_multiplier;

            glow_Effect_Controller_barrel_emitter.Set_Glow_IntensityMultiplier( barrel_emitter_intensity_multiplier_current );
        }

        private float barrel_emitter_intensity_multiplier_current;




        public void setProjectileFired()
        {
            // Charging and firing share one audio source, so the firing clip is set on the same
            // source the charging clip used.
            audio_projectile_charging_and_firing.setAudioClip_to_AudioSource(GameMaster.GM.getAudioManager().getAudioClipSetting_Weapon_Shockwave_Blaster_Firing());
            audio_projectile_charging_and_firing.play();            
        }

        public void startChargingProjectile()
        {
            is_charging_projectile = true;
            // Each start begins from zero elapsed time, even if an earlier charge was never
            // stopped.
            time_elapsed_since_charging_projectile_started = 0f;
            time_it_takes_to_fully_charge = GameSettingsManager.getCurrentGameSettings().weapon_Shockwave_Blaster.baseSettings.time_to_charge_projectile;

            audio_projectile_charging_and_firing.setAudioClip_to_AudioSource(GameMaster.GM.getAudioManager().getAudioClipSetting_Weapon_Shockwave_Blaster_Charging());
            audio_projectile_charging_and_firing.play();

            start_playing_charge_projectile_effects();
        }

        private void start_playing_charge_projectile_effects()
        {

        }

        public void stopChargingProjectile()
        {
            is_charging_projectile = false;
            stop_playing_charge_projectile_effects();
        }
        
        private void stop_playing_charge_projectile_effects()
        {
            // Forcing the update is what returns the glow to idle. Without it,
            // update_visual_effects would return early, because the charging flag is already
            // false.
            reset_charging_progress_multiplier();
        }

        public void setWeaponDisconnectedFromMainBody()
        {
            // A disconnected weapon hides its emitter and ends any charge, which also resets the
            // glow to idle.
            sr_barrel_emitter1.enabled = false;
            stopChargingProjectile();
        }




        public WeaponDissolveInOutEffect getWeaponDissolveInOutEffect()
        {
            return weapon_Dissolve_In_Out_Effect;
        }

        public void setChangingWeapon_In_over_time(float fadeTime)
        {
            getWeaponDissolveInOutEffect().reverseDissolve_fadeIn(fadeTime,sprite_renderers_to_dissolve_when_changing_weapons);
        }
        public void setChangingWeapon_Out_over_time(float fadeTime)
        {
            getWeaponDissolveInOutEffect().startDissolve_fadeOut(fadeTime, sprite_renderers_to_dissolve_when_changing_weapons);
            // The emitter is hidden as the fade-out begins, not when it ends. It returns only
            // through setChangingWeapon_In_Finished.
            sr_barrel_emitter1.enabled = false;
        }
        public void setChangingWeapon_In_Finished()
        {
            sr_barrel_emitter1.enabled = true;
        }




        public void update_charging_progress_multiplier()
        {
            if (!is_charging_projectile) return;

            // Example with a 2 s charge time: after 0.5 s progress is 0.25. Once elapsed passes 2
            // s it is held at 2, so progress stays at 1.
            time_elapsed_since_charging_projectile_started += Time.deltaTime;
            if (time_elapsed_since_charging_projectile_started > time_it_takes_to_fully_charge) time_elapsed_since_charging_projectile_started = time_it_takes_to_fully_charge;

            charging_progress_multiplier = time_elapsed_since_charging_projectile_started / time_it_takes_to_fully_charge;
            if (charging_progress_multiplier > 1f) charging_progress_multiplier = 1f;
        }

        private void reset_charging_progress_multiplier()
        {
            charging_progress_multiplier = 0f;
            update_visual_effects(true);
        }
    }
}
