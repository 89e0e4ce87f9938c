using UnityEngine;
using UnityEngine.Profiling;

/// <summary>
/// Visuals for the mine deployer: besides the base and barrel, a separate mine sprite is kept fully
/// dissolved and only fades in during the last second before the weapon can fire, then vanishes
/// again on firing.
/// </summary>
public class WeaponVisual_MineDeployer_ION : MonoBehaviour , IWeaponVisuals
{

    [Header("SET THESE IN EDITOR")]

    [SerializeField]
    private SpriteRenderer sr_weaponBase;

    [SerializeField]
    private SpriteRenderer sr_weaponBarrel;

    [SerializeField]
    private SpriteRenderer sr_projectile_mine;


    [SerializeField]
    private WeaponDissolveInOutEffect weaponDissolveInOutEffect;

    [SerializeField]
    private WeaponDissolveInOutEffect weaponDissolveInOutEffect_Projectile_Mine;


    [SerializeField]
    private AudioSourceScript audio_projectile_charging_and_firing;

    [Header("OTHER")]
    private WeaponVisuals weaponVisuals;


    /// <summary>
    /// Set once the mine fade-in has begun so it is started at most once per firing cycle; reset
    /// whenever the mine is hidden again.
    /// </summary>
    private bool hasStartedFadingIn_Mine_sprite_before_firing = false;
    /// <summary>
    /// Set true each time the mine is hidden, so the next FixedUpdate skips the cooldown check
    /// once.
    /// </summary>
    private bool isWaitOneUpdate_before_check_if_should_start_fading_in_mine_projectile_sprite = false;

    /// <summary>
    /// Fade-in starts when the remaining cooldown drops below this many seconds. With a 0.6 s
    /// remainder at first check, the mine fades in over 0.6 s and is fully visible exactly when the
    /// weapon can fire.
    /// </summary>
    private float max_time_remaining_before_fading_mine_in = 1; // 1 sec





    /// <summary>
    /// Must run before FixedUpdate does any work; until weaponVisuals is set, the per-tick check
    /// returns early.
    /// </summary>
    public void init(WeaponVisuals weaponVisuals)
    {
        this.weaponVisuals = weaponVisuals;


        if (weaponVisuals.getShipFixture_Weapon().getIsTopMountedWeapon()) // if it is mounted to the top of the main ship body
        {
            if (ClientSettings.IS_USE_TOP_MOUNTED_BASE_SPRITE)
            {
                sr_weaponBase.sprite = GameMaster.GM.getSpriteAtlas_shipFixtures().GetSprite(StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponVisuals.Get_Weapon_ID()).sprite_file_name_top_mounted_weapon_base);
            }
            else
            {
                sr_weaponBase.sprite = null;
            }
            sr_weaponBarrel.sprite = GameMaster.GM.getSpriteAtlas_shipFixtures().GetSprite(StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponVisuals.Get_Weapon_ID()).sprite_file_name_top_mounted_weapon_barrel);

            // The mine sprite name is fixed here rather than read from the weapon settings, unlike
            // the base and barrel sprites.
            sr_projectile_mine.sprite = GameMaster.GM.getSpriteAtlas_shipFixtures().GetSprite("weapon_MineDeployer_ION_top_mine");

            sr_weaponBase.sortingOrder = 1;
            sr_weaponBarrel.sortingOrder = 2;
        }
        else    // if it is not mounted to the top of the main ship body, it must be mounted to the side
        {
            sr_weaponBase.sprite = GameMaster.GM.getSpriteAtlas_shipFixtures().GetSprite(StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponVisuals.Get_Weapon_ID()).sprite_file_name_side_mounted_weapon_base);
            sr_weaponBarrel.sprite = GameMaster.GM.getSpriteAtlas_shipFixtures().GetSprite(StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponVisuals.Get_Weapon_ID()).sprite_file_name_side_mounted_weapon_barrel);

            sr_projectile_mine.sprite = GameMaster.GM.getSpriteAtlas_shipFixtures().GetSprite("weapon_MineDeployer_ION_side_mine");

            sr_weaponBase.sortingOrder = 1;
            sr_weaponBarrel.sortingOrder = 2;
        }


        // The materials must be assigned before any dissolve call, including the instant fade-out
        // just below.
        getWeaponDissolveInOutEffect().set_DissolveEffect_Material_to_SpriteRenderers(new SpriteRenderer[] { sr_weaponBase, sr_weaponBarrel }); // set dissolve effect material (ie. shader) to sr_weaponBase and sr_weaponBarrel
        weaponDissolveInOutEffect_Projectile_Mine.set_DissolveEffect_Material_to_SpriteRenderers(new SpriteRenderer[] { sr_projectile_mine }); // set dissolve effect material (ie. shader) to sr_projectile_mine


        // Starts the weapon with the mine hidden and arms the one-update wait.
        Set_Sprite_Projectile_Mine_to_instantly_fully_faded_out();
    }



    private void FixedUpdate()
    {
        check_if_should_start_fading_in_mine_projectile_sprite();
    }





    /// <summary>
    /// Runs every physics tick. Both null checks guard the ticks before init and after the fixture
    /// is gone.
    /// </summary>
    private void check_if_should_start_fading_in_mine_projectile_sprite()
    {
        if (weaponVisuals == null) return;
        if (weaponVisuals.getShipFixture_Weapon() == null) return;


        if (isWaitOneUpdate_before_check_if_should_start_fading_in_mine_projectile_sprite)
        {   // skip updating this one time, to give all the sprites (ie. SpriteRenderers) a frame or 2 to create their renderer  so we don't get any null-reference errors
            isWaitOneUpdate_before_check_if_should_start_fading_in_mine_projectile_sprite = false;
        }
        else
        {
            if (hasStartedFadingIn_Mine_sprite_before_firing)
            {   // we have already started fading in the mine projectile sprite, so don't check this any further
                return;
            }


            // if the weapon cooldown till firing time is less than max_time_remaining_before_fading_mine_in, then start the mine projectile fading-in effect
            if (weaponVisuals.getShipFixture_Weapon().Get_time_remaining_until_weapon_can_fire(false) < max_time_remaining_before_fading_mine_in)
            {
                // start fading in mine effect
                Set_Sprite_Projectile_Mine_to_fade_in_over_time(weaponVisuals.getShipFixture_Weapon().Get_time_remaining_until_weapon_can_fire(false));
            }
        }
    }



    /// <summary>
    /// Hiding the mine here also clears the started flag, so the next cooldown can trigger a new
    /// fade-in.
    /// </summary>
    public void setProjectileFired()
    {
        audio_projectile_charging_and_firing.setAudioClip_to_AudioSource(GameMaster.GM.getAudioManager().getAudioClipSetting_Weapon_MineDeployer_firing());
        audio_projectile_charging_and_firing.play();

        Set_Sprite_Projectile_Mine_to_instantly_fully_faded_out();
    }


    public void startChargingProjectile() { }
    public void stopChargingProjectile() { }

    public void setWeaponDisconnectedFromMainBody() { }




    public void setChangingWeapon_In_over_time(float fadeTime) // start fading in over fadeTime
    {
        getWeaponDissolveInOutEffect().reverseDissolve_fadeIn(fadeTime, new SpriteRenderer[] { sr_weaponBase, sr_weaponBarrel });
    }


    public void setChangingWeapon_Out_over_time(float fadeTime) // start fading out over fadeTime
    {
        getWeaponDissolveInOutEffect().startDissolve_fadeOut(fadeTime, new SpriteRenderer[] { sr_weaponBase, sr_weaponBarrel });
        // The mine effect is given sr_projectile_mine here, not the base and barrel renderers.
        weaponDissolveInOutEffect_Projectile_Mine.startDissolve_fadeOut(fadeTime, new SpriteRenderer[] { sr_projectile_mine });
    }


    public void setChangingWeapon_In_Finished() { }







    public WeaponDissolveInOutEffect getWeaponDissolveInOutEffect() { return weaponDissolveInOutEffect; }









    /// <summary>
    /// A fade time of 0 hides the mine at once.
    /// </summary>
    public void Set_Sprite_Projectile_Mine_to_instantly_fully_faded_out()
    {
        weaponDissolveInOutEffect_Projectile_Mine.startDissolve_fadeOut(0, new SpriteRenderer[] { sr_projectile_mine });

        hasStartedFadingIn_Mine_sprite_before_firing = false;
        isWaitOneUpdate_before_check_if_should_start_fading_in_mine_projectile_sprite = true;
    }


    public void Set_Sprite_Projectile_Mine_to_fade_in_over_time(float time_to_fade_in)
    {
        weaponDissolveInOutEffect_Projectile_Mine.reverseDissolve_fadeIn(time_to_fade_in, new SpriteRenderer[] { sr_projectile_mine });

        hasStartedFadingIn_Mine_sprite_before_firing = true;

        // The fade-in sound is skipped while the same source is still playing, for example the
        // firing clip, so it never cuts that clip off.
        if (!audio_projectile_charging_and_firing.get_is_audio_playing()) // if no other sound is playing
            {
            // play mine fading in sound
            audio_projectile_charging_and_firing.setAudioClip_to_AudioSource(GameMaster.GM.getAudioManager().getAudioClipSetting_Weapon_MineDeployer_fading_projectile_visuals_in());
            audio_projectile_charging_and_firing.play();
        }
    }
}
