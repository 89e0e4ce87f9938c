/*
 * Holds the clips assigned in the Inspector and turns each named sound into an AudioClipSetting: a
 * clip, an AudioSettings type constant, a volume range, a distance range, a pitch range and a
 * final flag. Callers take a setting from a getter and pass it to
 * AudioSourceScript.setAudioClip_to_AudioSource, which copies it onto a Unity AudioSource and
 * draws a random volume and pitch from the ranges on each play. Every AudioSourceScript adds
 * itself to this manager's list in Start and removes itself in OnDestroy, so
 * stopAudioPlayingOnGameEnd can reach every live source. Static counters hold caps and counts for
 * fixture explosion sounds.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// AudioSourceScript and GlobalAudioManager reach this component through
/// GameMaster.GM.getAudioManager(), so that call must return an instance by the time their Start
/// runs.
/// </summary>
public class AudioManager : MonoBehaviour {



    [Header("Global sounds")]
    [SerializeField] private AudioClip audioClip_warningSound1;
	[SerializeField] private AudioClip audioClip_Game_Ended;
	[SerializeField] private AudioClip audioClip_Overtime_Started;

	[Header("Thrusters")]
	[SerializeField] private AudioClip audioClip_ship_thrusters1;

    [Header("Shield")]
    [SerializeField] private AudioClip audioClip_ship_shield_up;
    [SerializeField] private AudioClip audioClip_ship_shield_down;
	[SerializeField] private AudioClip audioClip_ship_shield_recharge;
	/// <summary>
	/// getAudioClipSetting_Ship_Shield_Hit picks one of these at random on each call, so the list
	/// needs at least one clip: Random.Range(0, 0) returns 0, and indexing an empty list throws.
	/// </summary>
	[SerializeField] private List<AudioClip> list_ShipShieldGeneratorShieldHit;

    [Header("Weapon fixture")]
    [SerializeField] private AudioClip audioClip_ship_weapon_teleportIn;
    [SerializeField] private AudioClip audioClip_ship_weapon_teleportOut;

    [Header("Weapons")]

    [Header("Burst laser")]
    [SerializeField] private AudioClip audioClip_weapon_burstLaser_firing;

    [Header("Missile launcher")]
    [SerializeField] private AudioClip audioClip_weapon_missileLauncher_firing;


    [Header("ION Cannon")]
    [SerializeField] private AudioClip audioClip_weapon_ION_Cannon_charging;
    [SerializeField] private AudioClip audioClip_weapon_ION_Cannon_firing;

    [Header("Charged laser beam")]
    [SerializeField] private AudioClip audioClip_weapon_SuperChargedLaserBeam_charging;
    [SerializeField] private AudioClip audioClip_weapon_SuperChargedLaserBeam_firing;


    [Header("Black hole bomb")]
    [SerializeField] private AudioClip audioClip_weapon_BlackHoleBomb_charging;
    [SerializeField] private AudioClip audioClip_weapon_BlackHoleBomb_firing;
    [SerializeField] private AudioClip audioClip_projectile_BlackHoleBomb;
    [SerializeField] private AudioClip audioClip_projectile_BlackHoleBomb_shrinking_before_exploding_into_blackHole;
    [SerializeField] private AudioClip audioClip_projectile_BlackHoleBomb_exploding_into_blackHole;
    [SerializeField] private AudioClip audioClip_BlackHole;



    [Header("Mine deployer")]
    [SerializeField] private AudioClip AC_weapon_MineDeployer_loading_projectile_mine_visuals;
    [SerializeField] private AudioClip AC_weapon_MineDeployer_firing;
    [SerializeField] private AudioClip AC_projectile_MineDeployer_mine_activating;
    [SerializeField] private AudioClip AC_projectile_MineDeployer_mine_pursuing_target_beep;
    [SerializeField] private AudioClip AC_projectile_MineDeployer_mine_dissolving_out;



    [Header("Flak cannon")]

    [Header("Grappling hook")]
    [SerializeField] private AudioClip audioClip_weapon_GrapplingHook_firing;
    [SerializeField] private AudioClip audioClip_projectile_GrapplingHook_attaching;

    [Header("Shockwave Blaster")]
    [SerializeField] private AudioClip audioClip_weapon_Shockwave_Blaster_charging;
    [SerializeField] private AudioClip audioClip_weapon_Shockwave_Blaster_firing;


    [Header("Explosions")]
    [SerializeField] private List<AudioClip> list_ShipFixturesExplosions;
    [SerializeField] private AudioClip audioClip_ship_engine_explosion;
    [SerializeField] private AudioClip audioClip_explosion_1;
    [SerializeField] private AudioClip audioClip_ION_explosion_1;


    [Header("Other")]

	private List<AudioSourceScript> list_All_Active_AudioSourceScripts;










	// Network ship fixture max audio played at the same time limit
	public static int maxNumberOfShipFixtureExplosionSoundsPlayingAtTheSameTime = 10;
	/// <summary>
	/// Cap and running count for fixture explosion sounds playing at the same moment; both are
	/// static, so every caller reads and writes one shared pair.
	/// </summary>
	public static int numberOfShipFixtureExplosionSoundsPlaying = 0;

	// Network fixed update iteration audio play limit
    public static int maxNumberOfShipFixtureExplosionSoundsBeingPlayedEachFixedUpdate = 2;
	/// <summary>
	/// Per-step cap of 2 and its counter; FixedUpdate zeroes the counter, so it only counts plays
	/// made since this component's last FixedUpdate.
	/// </summary>
	public static int numberOfShipFixtureExplosionSoundPlayedThisFixedUpdate = 0;

    /// <summary>
    /// Each range becomes the AudioSource's (minDistance, maxDistance) under logarithmic rolloff,
    /// so default sounds attenuate between 30 and 210 units and shield-range sounds between 15 and
    /// 75.
    /// </summary>
    private Vector2 v2_audio_distance_range_default = new Vector2(30f, 210f);
    private Vector2 v2_audio_distance_range_shield = new Vector2(15f, 75f);
    private Vector2 v2_audio_distance_range_MineDeployer_projectile_mine_pursuing_target_beep = new Vector2(20f, 100f);
    private Vector2 v2_audio_distance_range_MineDeployer_mine_visuals_fading_in_or_out = new Vector2(20f, 100f);
    /// <summary>
    /// Public and static, unlike the other ranges, so it can be read without an AudioManager
    /// instance; getAudioClipSetting_BlackHole uses it as well.
    /// </summary>
    public static Vector2 v2_audio_distance_range_blackHole = new Vector2(30f, 150f);



	/// <summary>
	/// The list is built here rather than at declaration; AudioSourceScript adds itself from Start,
	/// so this Awake must already have run or that Add throws on a null list.
	/// </summary>
	private void Awake() {

		list_All_Active_AudioSourceScripts = new List<AudioSourceScript>();

	}


	/// <summary>
	/// Runs once per physics step, independent of frame rate.
	/// </summary>
	private void FixedUpdate() {


		// Starts a fresh per-step count; the concurrent-playing count is not touched here.
		numberOfShipFixtureExplosionSoundPlayedThisFixedUpdate = 0;


	}





	/// <summary>
	/// Fixed 0.25 volume and 1.0 pitch because both range ends are equal; GlobalAudioManager loads
	/// this setting into its looping warning source.
	/// </summary>
	public AudioClipSetting getAudioClipSetting_WarningSound1() {
		return new AudioClipSetting(
            audioClip_warningSound1,
            AudioSettings.AudioType_UI,
            new Vector2(0.25f, 0.25f),
            v2_audio_distance_range_default,
            new Vector2(1f, 1f),
            true);
	}


	/// <summary>
	/// Same type, volume, distance and pitch as the warning sound; it differs only in its clip and
	/// in passing false as the final argument.
	/// </summary>
	public AudioClipSetting getAudioClipSetting_Game_Ended() {
		return new AudioClipSetting(
            audioClip_Game_Ended,
            AudioSettings.AudioType_UI,
            new Vector2(0.25f, 0.25f),
            v2_audio_distance_range_default,
            new Vector2(1f, 1f),
            false);
    }

    public AudioClipSetting getAudioClipSetting_Overtime_Started() {
        return new AudioClipSetting(
            audioClip_Overtime_Started,
            AudioSettings.AudioType_UI,
            new Vector2(0.25f, 0.25f),
            v2_audio_distance_range_default,
            new Vector2(1f, 1f),
            false);
    }

    /// <summary>
    /// Volume is read from AudioSettings.Audio_Thruster_Volume when this runs, so a later change to
    /// that value only affects settings built afterwards. This is the only HighPriority sound here,
    /// which AudioSourceScript maps to AudioSource priority 1.
    /// </summary>
    public AudioClipSetting getAudioClipSetting_Ship_Thrusters1() {
        return new AudioClipSetting(
            audioClip_ship_thrusters1,
            AudioSettings.AudioType_InGame_HighPriority,
            new Vector2(AudioSettings.Audio_Thruster_Volume, AudioSettings.Audio_Thruster_Volume),
            v2_audio_distance_range_default,
            new Vector2(1f, 1f),
            true);
	}

    /// <summary>
    /// Shield sounds use the short 15–75 range; raised plays at 0.2 volume and normal pitch, while
    /// lowered and recharge are pitched up to 1.3 and 1.5.
    /// </summary>
    public AudioClipSetting getAudioClipSetting_Ship_Shield_Up() {
        return new AudioClipSetting(
            audioClip_ship_shield_up,
            AudioSettings.AudioType_InGame_MediumPriority,
            new Vector2(0.2f, 0.2f),
            v2_audio_distance_range_shield,
            new Vector2(1f, 1f),
            true);
    }

    public AudioClipSetting getAudioClipSetting_Ship_Shield_Down() {
        return new AudioClipSetting(
            audioClip_ship_shield_down,
            AudioSettings.AudioType_InGame_MediumPriority,
            new Vector2(0.5f, 0.5f),
            v2_audio_distance_range_shield,
            new Vector2(1.3f, 1.3f),
            true);

    }

    /// <summary>
    /// At 0.075 this is among the quietest sounds, and it is LowPriority, so Unity drops it before
    /// higher-priority sources when voices run short.
    /// </summary>
    public AudioClipSetting getAudioClipSetting_Ship_Shield_Recharge() {
        return new AudioClipSetting(
            audioClip_ship_shield_recharge,
            AudioSettings.AudioType_InGame_LowPriority,
            new Vector2(0.075f, 0.075f),
            v2_audio_distance_range_shield,
            new Vector2(1.5f, 1.5f),
            true);
	}

	/// <summary>
	/// Each call may return a different clip, so fetch a new setting per hit rather than reusing
	/// one.
	/// </summary>
	public AudioClipSetting getAudioClipSetting_Ship_Shield_Hit() {
		return new AudioClipSetting(
            list_ShipShieldGeneratorShieldHit[Random.Range(0, list_ShipShieldGeneratorShieldHit.Count)],
            AudioSettings.AudioType_InGame_LowPriority,
            new Vector2(0.5f, 0.5f),
            v2_audio_distance_range_shield,
            new Vector2(1f, 1f),
            true);
	}


    /// <summary>
    /// Teleport sounds reuse the shield distance range rather than the default, and differ only in
    /// pitch: 0.7 for teleporting in, 1.2 for teleporting out.
    /// </summary>
    public AudioClipSetting getAudioClipSetting_Ship_Weapon_TeleportIn() {
        return new AudioClipSetting(
            audioClip_ship_weapon_teleportIn,
            AudioSettings.AudioType_InGame_LowPriority,
            new Vector2(0.07f, 0.07f),
            v2_audio_distance_range_shield,
            new Vector2(0.7f, 0.7f),
            true);
	}

    public AudioClipSetting getAudioClipSetting_Ship_Weapon_TeleportOut() {
        return new AudioClipSetting(
            audioClip_ship_weapon_teleportOut,
            AudioSettings.AudioType_InGame_LowPriority,
            new Vector2(0.07f, 0.07f),
            v2_audio_distance_range_shield,
            new Vector2(1.2f, 1.2f),
            true);
	}



    /// <summary>
    /// With pitch range (1, 1.1), each play() draws a pitch from that band, for example 1.05, so
    /// repeated shots vary slightly.
    /// </summary>
    public AudioClipSetting getAudioClipSetting_Weapon_BurstLaser_Firing() {
        return new AudioClipSetting(
            audioClip_weapon_burstLaser_firing,
            AudioSettings.AudioType_InGame_MediumPriority,
            new Vector2(0.3f, 0.3f),
            v2_audio_distance_range_default,
            new Vector2(1f, 1.1f),
            true);
	}

	/// <summary>
	/// Full volume with pitch drawn from 0.9 to 1.1 on each play.
	/// </summary>
	public AudioClipSetting getAudioClipSetting_Weapon_MissileLauncher_Firing() {
		return new AudioClipSetting(
            audioClip_weapon_missileLauncher_firing,
            AudioSettings.AudioType_InGame_MediumPriority,
            new Vector2(1f, 1f),
            v2_audio_distance_range_default,
            new Vector2(0.9f, 1.1f),
            true);
	}


	/// <summary>
	/// Charging sounds in this group use pitch 1 to 1.1, and the matching firing sounds use 0.9 to
	/// 1.1.
	/// </summary>
	public AudioClipSetting getAudioClipSetting_Weapon_ION_Cannon_Charging() {
		return new AudioClipSetting(
            audioClip_weapon_ION_Cannon_charging,
            AudioSettings.AudioType_InGame_MediumPriority,
            new Vector2(0.3f, 0.3f),
            v2_audio_distance_range_default,
            new Vector2(1f, 1.1f),
            true);
	}

	public AudioClipSetting getAudioClipSetting_Weapon_ION_Cannon_Firing() {
		return new AudioClipSetting(
            audioClip_weapon_ION_Cannon_firing,
            AudioSettings.AudioType_InGame_MediumPriority,
            new Vector2(0.5f, 0.5f),
            v2_audio_distance_range_default,
            new Vector2(0.9f, 1.1f),
            true);
	}


	/// <summary>
	/// Both beam sounds play at full volume; only the pitch band differs between charging and
	/// firing.
	/// </summary>
	public AudioClipSetting getAudioClipSetting_Weapon_SuperChargedLaserBeam_Charging() {
		return new AudioClipSetting(
            audioClip_weapon_SuperChargedLaserBeam_charging,
            AudioSettings.AudioType_InGame_MediumPriority,
            new Vector2(1f, 1f),
            v2_audio_distance_range_default,
            new Vector2(1f, 1.1f),
            true);
	}

	public AudioClipSetting getAudioClipSetting_Weapon_SuperChargedLaserBeam_Firing() {
		return new AudioClipSetting(
            audioClip_weapon_SuperChargedLaserBeam_firing,
            AudioSettings.AudioType_InGame_MediumPriority,
            new Vector2(1f, 1f),
            v2_audio_distance_range_default,
            new Vector2(0.9f, 1.1f),
            true);
	}


	public AudioClipSetting getAudioClipSetting_Weapon_BlackHoleBomb_Charging() {
		return new AudioClipSetting(
            audioClip_weapon_BlackHoleBomb_charging,
            AudioSettings.AudioType_InGame_MediumPriority,
            new Vector2(1f, 1f),
            v2_audio_distance_range_default,
            new Vector2(1f, 1.1f),
            true);
	}

	/// <summary>
	/// Its pitch range tops out at 1.0, unlike the 1.1 upper bound of the other firing sounds.
	/// </summary>
	public AudioClipSetting getAudioClipSetting_Weapon_BlackHoleBomb_Firing() {
		return new AudioClipSetting(
            audioClip_weapon_BlackHoleBomb_firing,
            AudioSettings.AudioType_InGame_MediumPriority,
            new Vector2(1f, 1f),
            v2_audio_distance_range_default,
            new Vector2(0.9f, 1f),
            true);
	}


	public AudioClipSetting getAudioClipSetting_Projectile_BlackHoleBomb() {
		return new AudioClipSetting(
            audioClip_projectile_BlackHoleBomb,
            AudioSettings.AudioType_InGame_MediumPriority,
            new Vector2(1f, 1f),
            v2_audio_distance_range_default,
            new Vector2(0.9f, 1.1f),
            true);
	}

	public AudioClipSetting getAudioClipSetting_Projectile_BlackHoleBomb_shrinking_before_exploding_into_blackHole() {
		return new AudioClipSetting(
            audioClip_projectile_BlackHoleBomb_shrinking_before_exploding_into_blackHole,
            AudioSettings.AudioType_InGame_MediumPriority,
            new Vector2(1f, 1f),
            v2_audio_distance_range_default,
            new Vector2(0.9f, 1.1f),
            true);
	}

	/// <summary>
	/// Volume 1.5 exceeds 1 before AudioSettings.MASTER_VOLUME is applied in AudioSourceScript.
	/// </summary>
	public AudioClipSetting getAudioClipSetting_Projectile_BlackHoleBomb_exploding_into_blackHole() {
		return new AudioClipSetting(
            audioClip_projectile_BlackHoleBomb_exploding_into_blackHole,
            AudioSettings.AudioType_InGame_MediumPriority,
            new Vector2(1.5f, 1.5f),
            v2_audio_distance_range_default,
            new Vector2(0.9f, 1.1f),
            true);
	}

	/// <summary>
	/// Uses the static black-hole range (30–150); its pitch of 0.4 to 0.5 is far below the 0.9–1.1
	/// used by most effects.
	/// </summary>
	public AudioClipSetting getAudioClipSetting_BlackHole() {
		return new AudioClipSetting(
            audioClip_BlackHole,
            AudioSettings.AudioType_InGame_MediumPriority,
            new Vector2(1.3f, 1.4f),
            v2_audio_distance_range_blackHole,
            new Vector2(0.4f, 0.5f),
            true);
	}





    /// <summary>
    /// Quiet at 0.3 volume, with the usual 0.9–1.1 pitch variation.
    /// </summary>
    public AudioClipSetting getAudioClipSetting_Weapon_GrapplingHook_Firing() {
		return new AudioClipSetting(
            audioClip_weapon_GrapplingHook_firing,
            AudioSettings.AudioType_InGame_MediumPriority,
            new Vector2(0.3f, 0.3f),
            v2_audio_distance_range_default,
            new Vector2(0.9f, 1.1f),
            true);
	}

	/// <summary>
	/// Fixed 0.1 volume and 0.7 pitch, since both range ends are equal, so every attach sounds the
	/// same.
	/// </summary>
	public AudioClipSetting getAudioClipSetting_Projectile_GrapplingHook_Attaching() {
		return new AudioClipSetting(
            audioClip_projectile_GrapplingHook_attaching,
            AudioSettings.AudioType_InGame_MediumPriority,
            new Vector2(0.1f, 0.1f),
            v2_audio_distance_range_default,
            new Vector2(0.7f, 0.7f),
            true);
	}


	/// <summary>
	/// LowPriority and very quiet at 0.03, using the 20–100 range that the mine dissolving sound
	/// shares.
	/// </summary>
	public AudioClipSetting getAudioClipSetting_Weapon_MineDeployer_fading_projectile_visuals_in() {
		return new AudioClipSetting(
            AC_weapon_MineDeployer_loading_projectile_mine_visuals,
            AudioSettings.AudioType_InGame_LowPriority,
            new Vector2(0.03f, 0.03f),
            v2_audio_distance_range_MineDeployer_mine_visuals_fading_in_or_out,
            new Vector2(0.9f, 0.95f),
            true);
	}

	public AudioClipSetting getAudioClipSetting_Weapon_MineDeployer_firing() {
		return new AudioClipSetting(
            AC_weapon_MineDeployer_firing,
            AudioSettings.AudioType_InGame_MediumPriority,
            new Vector2(0.2f, 0.2f),
            v2_audio_distance_range_default,
            new Vector2(0.9f, 1.1f),
            true);
	}

	/// <summary>
	/// Fixed 0.66 pitch and 0.05 volume on the default range.
	/// </summary>
	public AudioClipSetting getAudioClipSetting_Projectile_MineDeployer_mine_activating() {
		return new AudioClipSetting(
            AC_projectile_MineDeployer_mine_activating,
            AudioSettings.AudioType_InGame_MediumPriority,
            new Vector2(0.05f, 0.05f),
            v2_audio_distance_range_default,
            new Vector2(0.66f, 0.66f),
            true);
	}


    /// <summary>
    /// Pitch rises linearly with the multiplier and both range ends are equal, so play() does not
    /// randomize it.
    /// </summary>
    public AudioClipSetting getAudioClipSetting_Projectile_MineDeployer_mine_pursuing_target_beep(float distance_to_target_multiplier) {

        float min_pitch = 0.5f;
        float max_pitch = 1.5f;

        // Simplifies to 0.5 + multiplier, a linear blend from min_pitch to max_pitch: 0 gives 0.5,
        // 0.5 gives 1.0 and 1 gives 1.5. The input is not clamped, so 2 gives 2.5 and negative
        // values go below 0.5.
        float pitch = (max_pitch * distance_to_target_multiplier) + (min_pitch - (min_pitch * distance_to_target_multiplier));

        return new AudioClipSetting(
            AC_projectile_MineDeployer_mine_pursuing_target_beep,
            AudioSettings.AudioType_InGame_LowPriority,
            new Vector2(0.1f, 0.1f),
            v2_audio_distance_range_MineDeployer_projectile_mine_pursuing_target_beep,
            new Vector2(pitch, pitch),
            true);
	}

	/// <summary>
	/// Shares the 20–100 range with the loading sound, at fixed 1.0 pitch.
	/// </summary>
	public AudioClipSetting getAudioClipSetting_Projectile_MineDeployer_mine_dissolving_out() {
		return new AudioClipSetting(
            AC_projectile_MineDeployer_mine_dissolving_out,
            AudioSettings.AudioType_InGame_LowPriority,
            new Vector2(0.05f, 0.05f),
            v2_audio_distance_range_MineDeployer_mine_visuals_fading_in_or_out,
			new Vector2(1f, 1f),
			true);
	}



    /// <summary>
    /// Follows the same charging pattern as the other charged weapons: 0.3 volume and pitch 1 to
    /// 1.1.
    /// </summary>
    public AudioClipSetting getAudioClipSetting_Weapon_Shockwave_Blaster_Charging() {
        return new AudioClipSetting(
            audioClip_weapon_Shockwave_Blaster_charging,
            AudioSettings.AudioType_InGame_MediumPriority,
            new Vector2(0.3f, 0.3f),
            v2_audio_distance_range_default,
            new Vector2(1f, 1.1f),
            true);
	}

	/// <summary>
	/// Firing is louder than charging, 0.5 against 0.3.
	/// </summary>
	public AudioClipSetting getAudioClipSetting_Weapon_Shockwave_Blaster_Firing() {
		return new AudioClipSetting(
            audioClip_weapon_Shockwave_Blaster_firing,
            AudioSettings.AudioType_InGame_MediumPriority,
            new Vector2(0.5f, 0.5f),
            v2_audio_distance_range_default,
            new Vector2(0.9f, 1.1f),
            true);
	}








	/// <summary>
	/// Draws from list_ShipFixturesExplosions like the other four fixture explosion getters, which
	/// differ only in volume: 1.0 here, 0.3 for the small thruster and 0.5 for the rest.
	/// </summary>
	public AudioClipSetting getAudioClipSetting_Ship_Engine_Explosion() {
		return new AudioClipSetting(
            list_ShipFixturesExplosions[Random.Range(0, list_ShipFixturesExplosions.Count)],
            AudioSettings.AudioType_InGame_MediumPriority,
            new Vector2(1f, 1f),
            v2_audio_distance_range_default,
            new Vector2(0.9f, 1.1f),
            true);
	}

	public AudioClipSetting getAudioClipSetting_Ship_SmallThruster_Explosion() {
		return new AudioClipSetting(
            list_ShipFixturesExplosions[Random.Range(0, list_ShipFixturesExplosions.Count)],
            AudioSettings.AudioType_InGame_MediumPriority,
            new Vector2(0.3f, 0.3f),
            v2_audio_distance_range_default,
            new Vector2(0.9f, 1.1f),
            true);
	}

	public AudioClipSetting getAudioClipSetting_Ship_BigThruster_Explosion() {
		return new AudioClipSetting(
            list_ShipFixturesExplosions[Random.Range(0, list_ShipFixturesExplosions.Count)],
            AudioSettings.AudioType_InGame_MediumPriority,
            new Vector2(0.5f, 0.5f),
            v2_audio_distance_range_default,
            new Vector2(0.9f, 1.1f),
            true);
	}

	public AudioClipSetting getAudioClipSetting_Ship_WeaponFixture_Explosion() {
		return new AudioClipSetting(
            list_ShipFixturesExplosions[Random.Range(0, list_ShipFixturesExplosions.Count)],
            AudioSettings.AudioType_InGame_MediumPriority,
            new Vector2(0.5f, 0.5f),
            v2_audio_distance_range_default,
            new Vector2(0.9f, 1.1f),
            true);
	}

	public AudioClipSetting getAudioClipSetting_Ship_ShieldGenerator_Explosion() {
		return new AudioClipSetting(
            list_ShipFixturesExplosions[Random.Range(0, list_ShipFixturesExplosions.Count)],
            AudioSettings.AudioType_InGame_MediumPriority,
            new Vector2(0.5f, 0.5f),
            v2_audio_distance_range_default,
            new Vector2(0.9f, 1.1f),
            true);
	}


	/// <summary>
	/// Full volume; the ION variant below plays at 0.7.
	/// </summary>
	public AudioClipSetting getAudioClipSetting_Explosion1() {
		return new AudioClipSetting(
            audioClip_explosion_1,
            AudioSettings.AudioType_InGame_MediumPriority,
            new Vector2(1f, 1f),
            v2_audio_distance_range_default,
            new Vector2(0.9f, 1.1f),
            true);
	}

    /// <summary>
    /// Same settings as getAudioClipSetting_Explosion1 except the clip and the lower 0.7 volume.
    /// </summary>
    public AudioClipSetting getAudioClipSetting_ION_Explosion1() {
        return new AudioClipSetting(
            audioClip_ION_explosion_1,
            AudioSettings.AudioType_InGame_MediumPriority,
            new Vector2(0.7f, 0.7f),
            v2_audio_distance_range_default,
            new Vector2(0.9f, 1.1f),
            true);
    }





















    /// <summary>
    /// Walks every registered source and asks only those whose flag is set to stop; the rest keep
    /// playing through the game-end screen.
    /// </summary>
    public void stopAudioPlayingOnGameEnd() {
		for (int i = 0; i < list_All_Active_AudioSourceScripts.Count; i++) {

			// Skips entries that compare equal to null, which includes Unity objects already
			// destroyed but still in the list.
			if(list_All_Active_AudioSourceScripts[i] != null) {

				if(list_All_Active_AudioSourceScripts[i].getIsStopPlayingOnGameEnd()) {
					// stopAudio starts a fade-out rather than stopping at once; the source goes
					// silent in a later Update.
					list_All_Active_AudioSourceScripts[i].stopAudio();
				}

			}

		}

	}



	/// <summary>
	/// List.Add accepts duplicates; each AudioSourceScript calls this once, from its Start.
	/// </summary>
	public void addAudioSourceScript_to_list_All_Active_AudioSourceScripts(AudioSourceScript audioSourceScript) {
		list_All_Active_AudioSourceScripts.Add(audioSourceScript);
	}

	/// <summary>
	/// Removes only the first matching entry and does nothing if the script is absent.
	/// </summary>
	public void removeAudioSourceScript_from_list_All_Active_AudioSourceScripts(AudioSourceScript audioSourceScript) {
		list_All_Active_AudioSourceScripts.Remove(audioSourceScript);

	}


}
