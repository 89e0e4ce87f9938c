/*
 * Drives the missile launcher's look on a ship: it picks base and barrel sprites for a top or side
 * mount, gives both renderers the dissolve material, and plays the firing sound. Awake must run
 * before init, since init reads the dissolve effect that Awake fetches. The fade-in and fade-out
 * calls used when switching weapons go through the same effect and renderers. The charging,
 * disconnect and change-finished hooks of IWeaponVisuals are left empty for this weapon.
 */
using UnityEngine;

public class WeaponVisual_MissileLauncher : MonoBehaviour, IWeaponVisuals
{
    /// <summary>
    /// Base and barrel renderers come from the inspector; init only swaps their sprites.
    /// </summary>
    [SerializeField]
    private SpriteRenderer sprite_weaponBase;

    [SerializeField]
    private SpriteRenderer sprite_weaponBarrel;

    /// <summary>
    /// Kept from init; only init reads it.
    /// </summary>
    private WeaponVisuals weaponVisuals;

    /// <summary>
    /// Not serialized, so it is found on the same GameObject in Awake and is null if that component
    /// is missing.
    /// </summary>
    private WeaponDissolveInOutEffect weaponDissolveInOutEffect;


    [SerializeField]
    private AudioSourceScript audio_projectile_charging_and_firing;



    















    /// <summary>
    /// Fetches the dissolve effect before init or any fade call needs it.
    /// </summary>
    private void Awake()
    {
        weaponDissolveInOutEffect = transform.GetComponent<WeaponDissolveInOutEffect>();
    }




    /// <summary>
    /// Sprite names come from the base settings for this weapon's ID in the current game settings,
    /// looked up in the ship-fixtures atlas.
    /// </summary>
    public void init(WeaponVisuals weaponVisuals)
    {
        this.weaponVisuals = weaponVisuals;
        if (weaponVisuals.getShipFixture_Weapon().getIsTopMountedWeapon()) // if it is mounted to the top of the main ship body
        {
            // When top-mounted base sprites are turned off, the base renderer is cleared and only
            // the barrel is drawn.
            if (ClientSettings.IS_USE_TOP_MOUNTED_BASE_SPRITE)
            {
                sprite_weaponBase.sprite = GameMaster.GM.getSpriteAtlas_shipFixtures().GetSprite(StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponVisuals.Get_Weapon_ID()).sprite_file_name_top_mounted_weapon_base);
            }
            else
            {
                sprite_weaponBase.sprite = null;
            }
            sprite_weaponBarrel.sprite = GameMaster.GM.getSpriteAtlas_shipFixtures().GetSprite(StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponVisuals.Get_Weapon_ID()).sprite_file_name_top_mounted_weapon_barrel);

            // Sorting order 2 keeps the barrel drawn over the base; the side-mount branch leaves
            // both orders as set on the prefab.
            sprite_weaponBase.sortingOrder = 1;
            sprite_weaponBarrel.sortingOrder = 2;
        }
        else    // if it is not mounted to the top of the main ship body, it must be mounted to the side
        {
            // Side mounts always get a base sprite; ClientSettings only affects top mounts.
            sprite_weaponBase.sprite = GameMaster.GM.getSpriteAtlas_shipFixtures().GetSprite(StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponVisuals.Get_Weapon_ID()).sprite_file_name_side_mounted_weapon_base);
            sprite_weaponBarrel.sprite = GameMaster.GM.getSpriteAtlas_shipFixtures().GetSprite(StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponVisuals.Get_Weapon_ID()).sprite_file_name_side_mounted_weapon_barrel);
        }


        // Both renderers are switched to the dissolve material here, so the fade methods below
        // work only after init.
        getWeaponDissolveInOutEffect().set_DissolveEffect_Material_to_SpriteRenderers(new SpriteRenderer[] { sprite_weaponBase, sprite_weaponBarrel }); // set dissolve effect material (ie. shader) to sr_weaponBase and sr_weaponBarrel
    }


    /// <summary>
    /// The firing clip is set on the shared source right before play; no charging clip is used for
    /// this weapon.
    /// </summary>
    public void setProjectileFired()
    {
        audio_projectile_charging_and_firing.setAudioClip_to_AudioSource(GameMaster.GM.getAudioManager().getAudioClipSetting_Weapon_MissileLauncher_Firing());
        audio_projectile_charging_and_firing.play();
    }


    /// <summary>
    /// The launcher has no charging stage to show.
    /// </summary>
    public void startChargingProjectile()
    {

    }


    public void stopChargingProjectile()
    {

    }


    public void setWeaponDisconnectedFromMainBody()
    {

    }




    public void setChangingWeapon_In_over_time(float fadeTime) // start fading in over fadeTime
    {
        getWeaponDissolveInOutEffect().reverseDissolve_fadeIn(fadeTime, new SpriteRenderer[] { sprite_weaponBase, sprite_weaponBarrel });
    }

    /// <summary>
    /// Fades out the same two renderers that the fade-in restores.
    /// </summary>
    public void setChangingWeapon_Out_over_time(float fadeTime) // start fading out over fadeTime
    {
        getWeaponDissolveInOutEffect().startDissolve_fadeOut(fadeTime, new SpriteRenderer[] { sprite_weaponBase, sprite_weaponBarrel });
    }


    public void setChangingWeapon_In_Finished()
    {

    }









    /// <summary>
    /// Returns the component fetched in Awake.
    /// </summary>
    public WeaponDissolveInOutEffect getWeaponDissolveInOutEffect() { return weaponDissolveInOutEffect; }
}
