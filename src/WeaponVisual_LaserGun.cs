/*
 * Drives the visuals for a weapon using the laser gun layout, set up with Burst Laser fire-heat
 * sprites, colors and firing audio. init picks base and barrel sprites by mount position. It then
 * configures a child WeaponVisual_BarrelHeatColorFading with a fire-heat sprite and timings from
 * client settings. Each setProjectileFired restarts the heat fade and plays the firing clip. The
 * charging and disconnect hooks do nothing; weapon changes run the dissolve effect over the base
 * and barrel renderers.
 */
using UnityEngine;
using Mirror;
using TMPro;
using UnityEngine.EventSystems;
using Heathen.SteamworksSDK.Matchmaking;
using ALINE;
using Unity.Mathematics;
using DG.Tweening;

public class WeaponVisual_LaserGun : MonoBehaviour, IWeaponVisuals {

    [SerializeField] private SpriteRenderer sprite_weaponBase;
    [SerializeField] private SpriteRenderer sprite_weaponBarrel;
    private WeaponVisuals weaponVisuals;
    private WeaponDissolveInOutEffect weaponDissolveInOutEffect;

    /// <summary>
    /// Public, but init overwrites it with the component found under a fixed child path.
    /// </summary>
    public WeaponVisual_BarrelHeatColorFading weaponVisual_BarrelHeatColorFading;

    [SerializeField] private AudioSourceScript audio_projectile_charging_and_firing;

    private void Awake() {
        weaponDissolveInOutEffect = transform.GetComponent<WeaponDissolveInOutEffect>();
    }

    public void init(WeaponVisuals weaponVisuals) {
        this.weaponVisuals = weaponVisuals;

        // Depends on the prefab layout: the first child of the second child. GetChild throws if
        // either index is out of range.
        weaponVisual_BarrelHeatColorFading = transform.GetChild(1).GetChild(0).GetComponent<WeaponVisual_BarrelHeatColorFading>();
        
        if(weaponVisuals.getShipFixture_Weapon().getIsTopMountedWeapon() == true) {

            // top mounted weaponDisplay_Base
            if(ClientSettings.IS_USE_TOP_MOUNTED_BASE_SPRITE == true) {
                // A top-mounted base sprite is shown only when the client setting allows it;
                // otherwise the base is left empty.
                sprite_weaponBase.sprite = GameMaster.GM.getSpriteAtlas_shipFixtures().GetSprite(StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponVisuals.Get_Weapon_ID()).sprite_file_name_top_mounted_weapon_base);
            } else {
                sprite_weaponBase.sprite = null;
            }

            // top mounted weaponDisplay_Barrel / weaponVisuals.weaponBarrel
            sprite_weaponBarrel.sprite = GameMaster.GM.getSpriteAtlas_shipFixtures().GetSprite(StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponVisuals.Get_Weapon_ID()).sprite_file_name_top_mounted_weapon_barrel);
            // Sort orders are set only for top mounts; side mounts keep whatever the prefab has.
            sprite_weaponBase.sortingOrder = 1;
            sprite_weaponBarrel.sortingOrder = 2;

            // setValues also resets the heat multiplier to 0, so the overlay stays hidden until
            // the first shot.
            weaponVisual_BarrelHeatColorFading.setValues(GameMaster.GM.getSpriteAtlas_shipFixtures().GetSprite("weapon_laserBurst_top_barrel_fireHeat"), StaticColorVariables.color_weaponVisual_LaserGun_BarrelHeatColorFading_burstLaser, ClientSettings.WeaponVisual_BarrelHeatColorFading_BurstLaser_time_for_lerp_to_go_from_1_to_0, ClientSettings.WeaponVisual_BarrelHeatColorFading_BurstLaser_maxColor_alphaValue);
           
        } else { // is side mount

            // side mounted weaponDisplay_Base
            sprite_weaponBase.sprite = GameMaster.GM.getSpriteAtlas_shipFixtures().GetSprite(StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponVisuals.Get_Weapon_ID()).sprite_file_name_side_mounted_weapon_base);

            // side mounted weaponDisplay_Barrel / weaponVisuals.weaponBarrel
            sprite_weaponBarrel.sprite = GameMaster.GM.getSpriteAtlas_shipFixtures().GetSprite(StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponVisuals.Get_Weapon_ID()).sprite_file_name_side_mounted_weapon_barrel);

            // Same as the top-mount setup, but with the side-mounted fire-heat sprite.
            weaponVisual_BarrelHeatColorFading.setValues(GameMaster.GM.getSpriteAtlas_shipFixtures().GetSprite("weapon_laserBurst_side_barrel_fireHeat"), StaticColorVariables.color_weaponVisual_LaserGun_BarrelHeatColorFading_burstLaser, ClientSettings.WeaponVisual_BarrelHeatColorFading_BurstLaser_time_for_lerp_to_go_from_1_to_0, ClientSettings.WeaponVisual_BarrelHeatColorFading_BurstLaser_maxColor_alphaValue);
        }

        // Only base and barrel are dissolved; the heat overlay is not in the list.
        getWeaponDissolveInOutEffect().set_DissolveEffect_Material_to_SpriteRenderers(new SpriteRenderer[] { sprite_weaponBase, sprite_weaponBarrel });
    }

    

    public void setProjectileFired() {
        // Each shot resets the heat to full, so rapid fire keeps the barrel at maximum tint.
        weaponVisual_BarrelHeatColorFading.setWeaponJustFired();

        // Sets the clip each time before playing.
        audio_projectile_charging_and_firing.setAudioClip_to_AudioSource(GameMaster.GM.getAudioManager().getAudioClipSetting_Weapon_BurstLaser_Firing());
        audio_projectile_charging_and_firing.play();
    }

    /// <summary>
    /// Empty, as are the other interface hooks this weapon does not need.
    /// </summary>
    public void startChargingProjectile() {
        
    }

    public void stopChargingProjectile() {
        
    }

    public void setWeaponDisconnectedFromMainBody() {
        
    }

    public void setChangingWeapon_In_over_time(float fadeTime) {
        getWeaponDissolveInOutEffect().reverseDissolve_fadeIn(fadeTime, new SpriteRenderer[] { sprite_weaponBase, sprite_weaponBarrel });
    }

    public void setChangingWeapon_Out_over_time(float fadeTime) {
        getWeaponDissolveInOutEffect().startDissolve_fadeOut(fadeTime, new SpriteRenderer[] { sprite_weaponBase, sprite_weaponBarrel });
    }

    public void setChangingWeapon_In_Finished() {
        
    }

    public WeaponDissolveInOutEffect getWeaponDissolveInOutEffect() {
        return weaponDissolveInOutEffect;
    }
}
