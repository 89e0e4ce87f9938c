/*
 * Drives the sprites and sounds of the mine deployer on a ship fixture. `init` picks base, barrel
 * and mine sprites from the ship-fixture atlas for top or side mounting, and gives them dissolve
 * materials through two effects, one for the weapon body and one for the mine. It then hides the
 * mine. On each FixedUpdate, once the weapon's remaining cooldown drops below a threshold, the
 * mine fades in over exactly that remaining time and a fade-in sound plays. `setProjectileFired`
 * plays the firing sound and hides the mine again, which arms the cycle for the next shot. Nothing
 * runs before `init` sets `weaponVisuals`.
 */
using UnityEngine;

public class WeaponVisual_MineDeployer_HE : MonoBehaviour, IWeaponVisuals
{
    [Header("SET THESE IN EDITOR")]
    [SerializeField] private SpriteRenderer sr_weaponBase;
    [SerializeField] private SpriteRenderer sr_weaponBarrel;

    [SerializeField] private SpriteRenderer sr_projectile_mine;

    [SerializeField] private WeaponDissolveInOutEffect weaponDissolveInOutEffect;
    [SerializeField] private WeaponDissolveInOutEffect weaponDissolveInOutEffect_Projectile_Mine;

    [SerializeField] private AudioSourceScript audio_projectile_charging_and_firing;

    [Header("OTHER")]
    private WeaponVisuals weaponVisuals;

    /// <summary>
    /// This is set when a fade-in starts and cleared when the mine is hidden, so each cooldown
    /// starts at most one fade-in.
    /// </summary>
    private bool hasStartedFadingIn_Mine_sprite_before_firing = false;
    /// <summary>
    /// This is set whenever the mine is hidden. The next FixedUpdate clears it and returns without
    /// checking the cooldown.
    /// </summary>
    private bool isWaitOneUpdate_before_check_if_should_start_fading_in_mine_projectile_sprite = false;
    /// <summary>
    /// The fade-in threshold is compared with the fixture's remaining cooldown. For example, a
    /// remaining time of 0.7 is below 1, so the mine fades in over 0.7 and finishes as the weapon
    /// can fire again.
    /// </summary>
    private float max_time_remaining_before_fading_mine_in = 1f;



    public void init(WeaponVisuals weaponVisuals)
    {
        this.weaponVisuals = weaponVisuals;

        // Top-mounted and side-mounted weapons use different sprite names; the sorting orders are
        // the same in both branches.
        if (weaponVisuals.getShipFixture_Weapon().getIsTopMountedWeapon())
        {
            // When this client setting is off, the base sprite is cleared, so only the barrel and
            // the mine are drawn.
            if (ClientSettings.IS_USE_TOP_MOUNTED_BASE_SPRITE)
            {
                sr_weaponBase.sprite = GameMaster.GM.getSpriteAtlas_shipFixtures().GetSprite
                (StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponVisuals.Get_Weapon_ID()).sprite_file_name_top_mounted_weapon_base);
            }
            else
            {
                sr_weaponBase.sprite = null;
            }

            sr_weaponBarrel.sprite = GameMaster.GM.getSpriteAtlas_shipFixtures().GetSprite
            (StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponVisuals.Get_Weapon_ID()).sprite_file_name_top_mounted_weapon_barrel);

            sr_projectile_mine.sprite = GameMaster.GM.getSpriteAtlas_shipFixtures().GetSprite("weapon_MineDeployer_HE_top_mine");

            sr_weaponBase.sortingOrder = 1;
            sr_weaponBarrel.sortingOrder = 2;
        }
        else
        {
            sr_weaponBase.sprite = GameMaster.GM.getSpriteAtlas_shipFixtures().GetSprite
            (StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponVisuals.Get_Weapon_ID()).sprite_file_name_side_mounted_weapon_base);

            sr_weaponBarrel.sprite = GameMaster.GM.getSpriteAtlas_shipFixtures().GetSprite
            (StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponVisuals.Get_Weapon_ID()).sprite_file_name_side_mounted_weapon_barrel);

            sr_projectile_mine.sprite = GameMaster.GM.getSpriteAtlas_shipFixtures().GetSprite("weapon_MineDeployer_HE_side_mine");


            sr_weaponBase.sortingOrder = 1;
            sr_weaponBarrel.sortingOrder = 2;
        }

        // The dissolve materials must be set before the fade-out call below, which acts on the
        // mine renderer.
        getWeaponDissolveInOutEffect().set_DissolveEffect_Material_to_SpriteRenderers(new SpriteRenderer[] {sr_weaponBase, sr_weaponBarrel});
        weaponDissolveInOutEffect_Projectile_Mine.set_DissolveEffect_Material_to_SpriteRenderers(new SpriteRenderer[] { sr_projectile_mine });

        // The mine starts hidden, and the check waits one FixedUpdate before it first runs.
        Set_Sprite_Projectile_Mine_to_instantly_fully_faded_out();
    }

    private void FixedUpdate()
    {
        check_if_should_start_fading_in_mine_projectile_sprite();
    }

    private void check_if_should_start_fading_in_mine_projectile_sprite()
    {
        // Until `init` runs, or while the fixture is missing, the method does nothing.
        if (weaponVisuals == null) return;
        if (weaponVisuals.getShipFixture_Weapon() == null) return;

        if(isWaitOneUpdate_before_check_if_should_start_fading_in_mine_projectile_sprite)
        {
            isWaitOneUpdate_before_check_if_should_start_fading_in_mine_projectile_sprite = false;
            return;
        }

        // Once a fade-in has started, nothing more happens until the mine is hidden again.
        if (hasStartedFadingIn_Mine_sprite_before_firing) return;

        if (weaponVisuals.getShipFixture_Weapon().Get_time_remaining_until_weapon_can_fire(false) < max_time_remaining_before_fading_mine_in)
        {
            Set_Sprite_Projectile_Mine_to_fade_in_over_time(weaponVisuals.getShipFixture_Weapon().Get_time_remaining_until_weapon_can_fire(false));
        }
    }


    /// <summary>
    /// Called when a mine is fired. It hides the mine preview and resets both flags, so the next
    /// cooldown can fade it in again.
    /// </summary>
    public void setProjectileFired()
    {
        ///play sfx's
        audio_projectile_charging_and_firing.setAudioClip_to_AudioSource(GameMaster.GM.getAudioManager().getAudioClipSetting_Weapon_MineDeployer_firing());
        audio_projectile_charging_and_firing.play();

        Set_Sprite_Projectile_Mine_to_instantly_fully_faded_out();
    }

    /// <summary>
    /// The methods for charging, disconnecting and finishing a weapon change are empty, so this
    /// weapon shows nothing for those events.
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

    public void setChangingWeapon_In_over_time(float fadeTime)
    {
        getWeaponDissolveInOutEffect().reverseDissolve_fadeIn(fadeTime, new SpriteRenderer[] { sr_weaponBase, sr_weaponBarrel });
    }

    /// <summary>
    /// Fading out covers both the body and the mine. The fade-in above restores only the body; the
    /// mine comes back through the cooldown check.
    /// </summary>
    public void setChangingWeapon_Out_over_time(float fadeTime)
    {
        getWeaponDissolveInOutEffect().startDissolve_fadeOut(fadeTime, new SpriteRenderer[] { sr_weaponBase, sr_weaponBarrel });
        weaponDissolveInOutEffect_Projectile_Mine.startDissolve_fadeOut(fadeTime, new SpriteRenderer[] { sr_projectile_mine });
    }

    public void setChangingWeapon_In_Finished()
    {
    }



    public WeaponDissolveInOutEffect getWeaponDissolveInOutEffect()
    {
        return weaponDissolveInOutEffect;
    }

    public void Set_Sprite_Projectile_Mine_to_instantly_fully_faded_out()
    {
        // A duration of zero makes the dissolve instant.
        weaponDissolveInOutEffect_Projectile_Mine.startDissolve_fadeOut(0, new SpriteRenderer[] { sr_projectile_mine });

        hasStartedFadingIn_Mine_sprite_before_firing = false;
        isWaitOneUpdate_before_check_if_should_start_fading_in_mine_projectile_sprite = true;
    }

    public void Set_Sprite_Projectile_Mine_to_fade_in_over_time(float time_to_fade_in)
    {
        weaponDissolveInOutEffect_Projectile_Mine.reverseDissolve_fadeIn(time_to_fade_in, new SpriteRenderer[] { sr_projectile_mine });

        hasStartedFadingIn_Mine_sprite_before_firing = true;

        // The fade-in sound starts only when the source is idle, so a firing clip that is still
        // playing is not cut off; in that case this sound is skipped.
        if(!audio_projectile_charging_and_firing.get_is_audio_playing())
        {
            audio_projectile_charging_and_firing.setAudioClip_to_AudioSource(GameMaster.GM.getAudioManager().getAudioClipSetting_Weapon_MineDeployer_fading_projectile_visuals_in());
            audio_projectile_charging_and_firing.play();
        }
    }

}
