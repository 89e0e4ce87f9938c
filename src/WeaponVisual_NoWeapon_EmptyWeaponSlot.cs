/*
 * Shows the sprites for an empty weapon slot and fades them with the dissolve effect when weapons
 * are swapped. Awake caches the dissolve component from the same GameObject, init chooses base and
 * barrel sprites from the ship-fixture atlas using sprite names from the current game settings for
 * this weapon id, and then gives both renderers to the dissolve effect. Awake has to run before
 * init, because init uses the cached component.
 */
using UnityEngine;

public class WeaponVisual_NoWeapon_EmptyWeaponSlot : MonoBehaviour, IWeaponVisuals
{
    [SerializeField] private SpriteRenderer sprite_weaponBase;
    [SerializeField] private SpriteRenderer sprite_weaponBarrel;
    /// <summary>
    /// Set in init and kept for the lifetime of the visual.
    /// </summary>
    private WeaponVisuals weaponVisuals;

    private WeaponDissolveInOutEffect weaponDissolveInOutEffect;

    private void Awake()
    {
        weaponDissolveInOutEffect = transform.GetComponent<WeaponDissolveInOutEffect>();
    }

    /// <summary>
    /// The mount orientation is read from the fixture, so the top-mounted or side-mounted sprite
    /// names are used to match it.
    /// </summary>
    public void init(WeaponVisuals weaponVisuals)
    {
        this.weaponVisuals = weaponVisuals;

        if(weaponVisuals.getShipFixture_Weapon().getIsTopMountedWeapon())
        {
            // With the client flag off, the base sprite is cleared, so only the barrel shows on a
            // top mount.
            if(ClientSettings.IS_USE_TOP_MOUNTED_BASE_SPRITE)
            {
                sprite_weaponBase.sprite = GameMaster.GM.getSpriteAtlas_shipFixtures().GetSprite(
                    StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(
                        weaponVisuals.Get_Weapon_ID()).sprite_file_name_top_mounted_weapon_base);
            }
            else
            {
                sprite_weaponBase.sprite = null;
            }
            sprite_weaponBarrel.sprite = GameMaster.GM.getSpriteAtlas_shipFixtures().GetSprite(
                StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(
                    weaponVisuals.Get_Weapon_ID()).sprite_file_name_top_mounted_weapon_barrel);
            //put base sprite behind barrel
            sprite_weaponBase.sortingOrder = 1;
            sprite_weaponBarrel.sortingOrder = 2;
        }
        else
        {
            // The side-mounted branch does not change the sorting orders, so both renderers keep
            // their existing orders.
            sprite_weaponBase.sprite = GameMaster.GM.getSpriteAtlas_shipFixtures().GetSprite(
                StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(
                    weaponVisuals.Get_Weapon_ID()).sprite_file_name_side_mounted_weapon_base);
            sprite_weaponBarrel.sprite = GameMaster.GM.getSpriteAtlas_shipFixtures().GetSprite(
                StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(
                    weaponVisuals.Get_Weapon_ID()).sprite_file_name_side_mounted_weapon_barrel);
        }

        getWeaponDissolveInOutEffect().set_DissolveEffect_Material_to_SpriteRenderers(sprite_weaponBase, sprite_weaponBarrel);
    }

    /// <summary>
    /// The firing, charging and disconnect callbacks have no body, so those events leave an empty
    /// slot unchanged.
    /// </summary>
    public void setProjectileFired()
    {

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

    /// <summary>
    /// Fade-in and fade-out both pass the same two renderers that init gave to the dissolve effect.
    /// </summary>
    public void setChangingWeapon_In_over_time(float fadeTime)
    {
      getWeaponDissolveInOutEffect().reverseDissolve_fadeIn(fadeTime, sprite_weaponBase, sprite_weaponBarrel);
    }

    public void setChangingWeapon_Out_over_time(float fadeTime)
    {
      getWeaponDissolveInOutEffect().startDissolve_fadeOut(fadeTime, sprite_weaponBase, sprite_weaponBarrel);
    }

    public void setChangingWeapon_In_Finished()
    {
    }

    public WeaponDissolveInOutEffect getWeaponDissolveInOutEffect()
    {
      return weaponDissolveInOutEffect;
    }
}
