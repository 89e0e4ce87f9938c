/*
 * Skeleton for a weapon's on-ship visuals, laid out like the shockwave blaster visuals but with
 * empty effect hooks. init is called by the owning WeaponVisuals. It picks top- or side-mounted
 * base and barrel sprites and prepares them for the dissolve used in weapon swaps. Charging tracks
 * elapsed time against the black hole bomb charge time and keeps a 0-to-1 progress value. Charge
 * and fire clips play on one shared audio source.
 */
using UnityEngine;

namespace pelverio
{
    public class WeaponVisual_TEMPLATE : MonoBehaviour, IWeaponVisuals
    {
        [Header("BASE VARIABLES")]
        [SerializeField]
        private SpriteRenderer sr_weaponBase;
        [SerializeField]
        private SpriteRenderer sr_weaponBarrel;
        [SerializeField]
        private WeaponDissolveInOutEffect weapon_Dissolve_In_Out_Effect;
        /// <summary>
        /// Filled in init. The swap fade methods pass it to the dissolve, so they need init to have
        /// run first.
        /// </summary>
        private SpriteRenderer[] sprite_renderers_to_dissolve_when_changing_weapons;
        [SerializeField]
        private AudioSourceScript audio_projectile_charging_and_firing;


        private WeaponVisuals weaponVisuals;


        private float charging_progress_multiplier = 0f;


        private bool is_charging_projectile = false;
        private float time_elapsed_since_charging_projectile_started = 0f;
        private float time_it_takes_to_fully_charge;

        [Header("WEAPON SPECIFIC VARIABLES")]

        private bool test = false;




        public void init(WeaponVisuals weaponVisuals)
        {
            this.weaponVisuals = weaponVisuals;

            sprite_renderers_to_dissolve_when_changing_weapons = new SpriteRenderer[]{ sr_weaponBase, sr_weaponBarrel };

            // Unlike the shockwave blaster, the top-mounted branch always assigns a base sprite.
            if (weaponVisuals.getShipFixture_Weapon().getIsTopMountedWeapon())
            {
                sr_weaponBase.sprite = GameMaster.GM.getSpriteAtlas_shipFixtures().GetSprite(StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponVisuals.Get_Weapon_ID()).sprite_file_name_top_mounted_weapon_base);
                sr_weaponBarrel.sprite = GameMaster.GM.getSpriteAtlas_shipFixtures().GetSprite(StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponVisuals.Get_Weapon_ID()).sprite_file_name_top_mounted_weapon_barrel);
                // Barrel sortingOrder 2 draws it above the base at 1.
                sr_weaponBase.sortingOrder = 1;
                sr_weaponBarrel.sortingOrder = 2;
            }
            else
            {
                sr_weaponBase.sprite = GameMaster.GM.getSpriteAtlas_shipFixtures().GetSprite(StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponVisuals.Get_Weapon_ID()).sprite_file_name_side_mounted_weapon_base);
                sr_weaponBarrel.sprite = GameMaster.GM.getSpriteAtlas_shipFixtures().GetSprite(StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponVisuals.Get_Weapon_ID()).sprite_file_name_side_mounted_weapon_barrel);
                sr_weaponBase.sortingOrder = 1;
                sr_weaponBarrel.sortingOrder = 2;
            }


            // Applies the dissolve material to base and barrel before any swap fade runs.
            getWeaponDissolveInOutEffect().set_DissolveEffect_Material_to_SpriteRenderers(sprite_renderers_to_dissolve_when_changing_weapons);
        }

        private void Update() 
        {
            // Progress is updated before the visual hook, so the hook sees this frame's value.
            update_charging_progress_multiplier();

            update_visual_effects();
        }

        /// <summary>
        /// Empty hook that runs every frame, charging or not.
        /// </summary>
        private void update_visual_effects()
        {


        }

        public void setProjectileFired()
        {
            // Charge and fire clips share one audio source, so each play uses whichever clip was
            // set last.
            audio_projectile_charging_and_firing.setAudioClip_to_AudioSource(GameMaster.GM.getAudioManager().getAudioClipSetting_Weapon_BlackHoleBomb_Firing());
            audio_projectile_charging_and_firing.play();
        }

        public void startChargingProjectile()
        {
            is_charging_projectile = true;
            time_elapsed_since_charging_projectile_started = 0f;
            // The charge time comes from the black hole bomb settings, and elapsed time restarts
            // from zero on each start.
            time_it_takes_to_fully_charge = GameSettingsManager.getCurrentGameSettings().weapon_BlackHoleBomb.baseSettings.time_to_charge_projectile;

            start_playing_charge_projectile_effects();


            audio_projectile_charging_and_firing.setAudioClip_to_AudioSource(GameMaster.GM.getAudioManager().getAudioClipSetting_Weapon_BlackHoleBomb_Charging());
            audio_projectile_charging_and_firing.play();
        }

        private void start_playing_charge_projectile_effects()
        {
        }

        public void stopChargingProjectile()
        {
            // Stopping clears only the flag. The progress value keeps its last reading until the
            // first Update after a new charge starts.
            is_charging_projectile = false;
            stop_playing_charge_projectile_effects();
        }
        
        private void stop_playing_charge_projectile_effects()
        {
        }

        public void setWeaponDisconnectedFromMainBody()
        {
            // Only ends any charge; this template has no emitter to hide.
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
        }
        /// <summary>
        /// Called when the fade-in ends; the shockwave blaster shows its emitter at this point.
        /// </summary>
        public void setChangingWeapon_In_Finished()
        {
            // Start effects or whatever else you want
        }




        public void update_charging_progress_multiplier()
        {
            if (is_charging_projectile)
            {
                time_elapsed_since_charging_projectile_started += Time.deltaTime;
                // Example with a 1.5 s charge time: 0.75 s elapsed gives progress 0.5. After 2 s,
                // elapsed is clamped to 1.5 and progress stays at 1.
                if (time_elapsed_since_charging_projectile_started > time_it_takes_to_fully_charge) time_elapsed_since_charging_projectile_started = time_it_takes_to_fully_charge;

                charging_progress_multiplier = time_elapsed_since_charging_projectile_started / time_it_takes_to_fully_charge;
                if (charging_progress_multiplier > 1f) charging_progress_multiplier = 1f;
            }
        }
    }
}
