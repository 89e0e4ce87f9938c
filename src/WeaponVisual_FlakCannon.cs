/*
 * Visual side of a mounted flak cannon: sprite renderers for base and barrel, a dissolve effect
 * for weapon changes, and an audio source for firing. Awake caches the dissolve component; init
 * then picks sprites from the ship-fixtures atlas by weapon ID and mounting. The change-weapon
 * calls pass both renderers to that effect to fade in or out.
 */
using UnityEngine;

public class WeaponVisual_FlakCannon : MonoBehaviour, IWeaponVisuals
{
    [SerializeField] private SpriteRenderer sprite_weaponBase = null;
    [SerializeField] private SpriteRenderer sprite_weaponBarrel = null;

    private WeaponVisuals weaponVisuals = null;

    // Dissolve
    private WeaponDissolveInOutEffect weaponDissolveInOutEffect;

    [SerializeField] private AudioSourceScript audio_projectile_charging_and_firing = null;







    private void Awake()
    {
        // Taken from the same GameObject; init and the fade methods reach it through
        // getWeaponDissolveInOutEffect, so if the component is missing they throw on a null
        // reference.
        weaponDissolveInOutEffect = transform.GetComponent<WeaponDissolveInOutEffect>();
    }

    public void init(WeaponVisuals weaponVisuals)
    {
        this.weaponVisuals = weaponVisuals;

        if (weaponVisuals.getShipFixture_Weapon().getIsTopMountedWeapon())
        {
            // On top mounts the base sprite depends on a client setting; when it is off, the base
            // renderer gets no sprite and only the barrel shows.
            if (ClientSettings.IS_USE_TOP_MOUNTED_BASE_SPRITE)
                sprite_weaponBase.sprite = GameMaster.GM.getSpriteAtlas_shipFixtures().GetSprite(StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponVisuals.Get_Weapon_ID()).sprite_file_name_top_mounted_weapon_base);
            else
                sprite_weaponBase.sprite = null;
            

            sprite_weaponBarrel.sprite = GameMaster.GM.getSpriteAtlas_shipFixtures().GetSprite(StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponVisuals.Get_Weapon_ID()).sprite_file_name_top_mounted_weapon_barrel);
            // The barrel gets the higher sorting order, so it is drawn over the base; the
            // side-mounted branch leaves sorting orders as they are.
            sprite_weaponBase.sortingOrder = 1;
            sprite_weaponBarrel.sortingOrder = 2;
        }
        else
        {
            sprite_weaponBase.sprite = GameMaster.GM.getSpriteAtlas_shipFixtures().GetSprite(StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponVisuals.Get_Weapon_ID()).sprite_file_name_side_mounted_weapon_base);
            sprite_weaponBarrel.sprite = GameMaster.GM.getSpriteAtlas_shipFixtures().GetSprite(StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponVisuals.Get_Weapon_ID()).sprite_file_name_side_mounted_weapon_barrel);
        }
        // Both renderers get the dissolve material whichever branch ran, including a base renderer
        // left without a sprite.
        getWeaponDissolveInOutEffect().set_DissolveEffect_Material_to_SpriteRenderers(new SpriteRenderer[] {
                this.sprite_weaponBase,
                this.sprite_weaponBarrel
                });
    }

    public void setProjectileFired()
    {
        // The clip is set again before every play.
        audio_projectile_charging_and_firing.setAudioClip_to_AudioSource(GameMaster.GM.getAudioManager().getAudioClipSetting_Weapon_MissileLauncher_Firing());
        audio_projectile_charging_and_firing.play();
    }
    public void startChargingProjectile()
    {
    }
    public void stopChargingProjectile()
    {
    }
    public void setWeaponDisconnectedFromMainBody()
    {
    }

    public void setChangingWeapon_In_over_time(float fadeTime)
    {
        getWeaponDissolveInOutEffect().reverseDissolve_fadeIn(fadeTime, new SpriteRenderer[] {
                this.sprite_weaponBase,
                this.sprite_weaponBarrel
                });
    }

    public void setChangingWeapon_Out_over_time(float fadeTime)
    {
        getWeaponDissolveInOutEffect().startDissolve_fadeOut(fadeTime, new SpriteRenderer[] {
                this.sprite_weaponBase,
                this.sprite_weaponBarrel
                });
    }

    public void setChangingWeapon_In_Finished()
    {
    }

    public WeaponDissolveInOutEffect getWeaponDissolveInOutEffect()
    {
        return weaponDissolveInOutEffect;
    }
}
