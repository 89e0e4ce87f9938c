/*
 * Runs one weapon mount on a ship. It holds the selected weapon ID and that weapon's timing
 * settings, swaps weapons out and back in, recharges ammo, and allows firing only when no cooldown
 * blocks it. update and fixedUpdate are plain methods, not Unity messages, so they run only when
 * called. fixedUpdate first rebuilds isCanShoot from the cooldown checks; then, on the server
 * only, it charges and fires when input and aim allow. A weapon change starts a change-out; when
 * it ends, setSelectedWeaponID loads the new weapon's settings and script and starts a change-in.
 */
using UnityEngine;
using Mirror;
using UnityEngine.SceneManagement;
using DG.Tweening;
using System;
using pelverio;

public class ShipFixture_Weapon : MonoBehaviour {
	[Header("Weapon scripts")]
	[SerializeField] GameObject gameObject_to_put_weaponScripts_on;
	/// <summary>
	/// Filled through Set_iWeapon_selected_weapon while set_iWeapon_selected_weapon runs; stays
	/// null when no script registers, and most callers check for that.
	/// </summary>
	private IWeapon iWeapon_selected_weapon;

	[Header("Prefabs")]
	public GameObject prefab_ShipFixture_WeaponBarrel;
	public GameObject prefab_ShipFixture_WeaponBase;
	public GameObject prefab_weaponBlock_UI_Visuals;
	public GameObject prefab_WeaponBlockSensor;
	public GameObject prefab_weaponVisuals_main;
	public GameObject prefab_RaycastExplosion;

	[Header("OTHER")]
	[SerializeField] public ShipFixture shipFixture;
	public ShipWeaponManager shipWeaponManager;
	[SerializeField] public ShipFixture_WeaponBarrel weaponBarrel;
	[SerializeField] ShipFixture_WeaponBase weaponBase;
	[SerializeField] WeaponVisuals weaponVisuals;
	[SerializeField] ShipFixture_WeaponBlockSensor weaponBlockSensor;

	[Header("THESE ARE SET THROUGH CODE")]
	public ShipFixture_WeaponBlock_UI_Visuals weaponBlock_UI_Visuals;
	public WeaponBlockPrefferedWeapon weaponBlockPreferredWeapon;
	AudioSourceScript audio_teleporting_weapon_in_out;

	public WeaponFixture_AimingCone_UI weaponFixture_AimingCone_UI;
	public bool doesHaveWeaponBlock_UI_Visuals = false;
	bool isTopMountedWeapon;
	/// <summary>
	/// Reset in setup and raised once by fixedUpdate, so the disconnect handling runs a single time
	/// per setup.
	/// </summary>
	public bool isFixtureDisconnectedFromMainShipBody;

	/// <summary>
	/// setStartWeapon sets this to -1 so the first setSelectedWeaponID call always sees a different
	/// ID and runs the full load.
	/// </summary>
	public short selectedWeaponID;
	public byte previouslySelectedWeaponID_serverOnly = FinalSettings.weapon_NoWeapon_EmptyWeaponSlot_itemID;

	public bool isShootingInput = false;
	public bool isCancelShootingInput = false;
	/// <summary>
	/// Rebuilt from scratch in every FixedUpdate_checkWeaponCooldowns call, so any other write
	/// lasts only until the next fixed step.
	/// </summary>
	bool isCanShoot = false; // MAIN BOOLEAN INDICATING IF THE WEAPON FIXTURE IS ALLOWED TO SHOOT
	bool isChargingProjectile = false;
	bool isCooldownBetweenShotsInBurst = false;
	public bool isCooldownBetweenShots = false;
	public bool isRechargingAmmo = false;
	bool isReloading = false;
	bool isChangingWeapon_in = false;
	bool isChangingWeapon_out = false;
	/// <summary>
	/// Records a change-out that was requested while a projectile was charging; fireWeapon consumes
	/// it after the shot.
	/// </summary>
	bool isChangeWeaponOutAfterChargingAndFiringProjectile = false;
	bool isPauseCooldowns = false;
	public bool isDisabledByBeingToCloseToSpawnPoint;

	byte weapon_id_to_change_to;
	public byte magazineCapacity;
	public byte ammoInMagazine;

	float time_changeWeaponSetting_in;
	float time_changeWeaponSetting_out;
	public float time_rechargeAmmoSetting;
	public float time_betweenShotsSetting;
	float time_betweenShotsInBurstSetting;
	float time_chargeProjectileSetting;

	float elapsedTime_changeWeapon;
	public float elapsedTime_rechargeAmmo;
	public float elapsedTime_betweenShots;
	float elapsedTime_betweenShotsInBurstSetting;
	float elapsedTime_chargeProjectile;

	/// <summary>
	/// Taken once, in the fixed step after a shot cooldown is requested;
	/// time_remaining_until_weapon_can_fire below is refreshed every frame or step instead.
	/// </summary>
	float time_until_weapon_can_fire_again_after_firing_or_changing_weapon;
	bool is_set_time_until_weapon_can_fire_again_after_firing_or_changing_weapon_next_fixed_update;
	float time_remaining_until_weapon_can_fire;

	public float time_elapsed_no_cooldowns_and_not_hovered_by_cursor = 0;
	/// <summary>
	/// Seconds of full ammo and readiness (or an empty slot) before the block UI fades out.
	/// </summary>
	float time_withFullAmmoNoCooldown_beforeFadingOut = 3;

	bool isShouldFadeOutWeaponVisuals;
	bool isFadeInWeaponVisuals;

	private int previous_ammoInMagazine = -1;

	bool isCurrentlyTryingToChangeOutThisWeapon;

	bool is_can_fire_at_target_BOTS_ONLY = false;

	/// <summary>
	/// Keeps the teleport-in sound silent for the first change-in only; cleared once that change-in
	/// starts.
	/// </summary>
	bool is_block_sound_when_changing_in_because_it_is_first_weapon_equipped = true;

	void Awake() {
		// Used by setChangingWeaponIn and setChangingWeaponOut to play the teleport sounds.
		audio_teleporting_weapon_in_out = transform.GetComponent<AudioSourceScript>();
	}

	/// <summary>
	/// Needs shipFixture and its blockInt to be set already. Clears the flags, records the mount
	/// kind, and places base and barrel at the empty-slot offset and aim cone for this block. It
	/// then selects the empty slot as the starting weapon.
	/// </summary>
	public void Set_Up_After_Being_Enabled_And_Variables_Has_Been_Set() {
		isFixtureDisconnectedFromMainShipBody = false;
		doesHaveWeaponBlock_UI_Visuals = false;
		isShootingInput = false;

		setIsTopMountedWeapon();

		Vector2 setting_base_and_barrel_positionOffset = StaticWeaponSettings.getCurrentWeaponSetting_base_and_barrel_positionOffset(FinalSettings.weapon_NoWeapon_EmptyWeaponSlot_itemID, shipFixture.blockInt);
		weaponBarrel.setAimConeAnglesDegrees(StaticWeaponSettings.getCurrentWeaponSetting_AimConeAnglesDegrees(FinalSettings.weapon_NoWeapon_EmptyWeaponSlot_itemID, shipFixture.blockInt));
		weaponBarrel.transform.localPosition = setting_base_and_barrel_positionOffset;
		weaponBase.transform.localPosition = setting_base_and_barrel_positionOffset;

		setStartWeapon();
	}

	/// <summary>
	/// Runs after the ship exists because setDoesHaveWeaponBlockVisuals reads the ship's
	/// self-destruct flag, its player and the game settings.
	/// </summary>
	public void do_after_ship_has_been_created() {
		setDoesHaveWeaponBlockVisuals();
	}

	public void setStartWeapon() {
		selectedWeaponID = -1;
		// Passing true sets the change-in time to zero, so the empty slot is equipped at once with
		// no change-in delay.
		setSelectedWeaponID(FinalSettings.weapon_NoWeapon_EmptyWeaponSlot_itemID, true);
	}

	/// <summary>
	/// Does work only while this fixture is on the main body and not destroyed. It turns the barrel
	/// unless the slot is empty, self-destruct is active, or the weapon locks barrel rotation. It
	/// also drives the UI fade.
	/// </summary>
	public void update() {
		if (shipFixture.shipBody.isMainShipBody && !shipFixture.isDestroyed) {
			if (
				get_Selected_Weapon_ID() != FinalSettings.weapon_NoWeapon_EmptyWeaponSlot_itemID
				&& !shipFixture.shipBody.ship.syncVar_hasActivatedSelfDestructSequence
				&& weaponBarrel != null
				&& iWeapon_selected_weapon != null
				&& !iWeapon_selected_weapon.get_Is_Lock_WeaponBarrel_Rotation()
				) {
				weaponBarrel.updateRotateWeaponBarrelTowardsPosition();
			}
			if (doesHaveWeaponBlock_UI_Visuals && weaponBlock_UI_Visuals != null) {
				weaponBlock_UI_Visuals.updateFadeInFadeOutVisuals();
			}
			// For the local player the countdown is refreshed here every frame; for other players
			// fixedUpdate refreshes it, so each fixture refreshes it in exactly one of the two
			// places.
			if (shipFixture.shipBody.ship.player.isPlayerLocal()) {
				update_time_remaining_until_weapon_can_fire();
			}
		}
	}

	/// <summary>
	/// The two fade flags are kept mutually exclusive: setting one clears the other.
	/// </summary>
	public void setShouldFadeOutWeaponVisuals() {
		isShouldFadeOutWeaponVisuals = true;
		isFadeInWeaponVisuals = false;
	}
	public void setFadeInWeaponVisuals() {
		isFadeInWeaponVisuals = true;
		isShouldFadeOutWeaponVisuals = false;
	}
	public void updateShouldFadeOutWeaponVisuals() {
		// && binds tighter than ||, so this reads (full magazine and ready) or empty slot. For
		// example, if each call adds 0.02, 150 calls in that state reach the 3 s threshold. Any
		// other state resets the timer.
		if (
			ammoInMagazine == magazineCapacity && isCanShoot
			|| get_Selected_Weapon_ID() == FinalSettings.weapon_NoWeapon_EmptyWeaponSlot_itemID) {
			time_elapsed_no_cooldowns_and_not_hovered_by_cursor += Time.deltaTime;
			if (time_elapsed_no_cooldowns_and_not_hovered_by_cursor >= time_withFullAmmoNoCooldown_beforeFadingOut) {
				// Called again on every later call while the state holds, because the timer keeps
				// growing until the state changes.
				weaponBlock_UI_Visuals.setFadeVisualOut();
			}
		}
		else {
			time_elapsed_no_cooldowns_and_not_hovered_by_cursor = 0;
		}
	}

	/// <summary>
	/// Order matters here. The cooldown check must run before the fire check so firing sees this
	/// step's isCanShoot.
	/// </summary>
	public void fixedUpdate() {
		if (shipFixture.shipBody.isMainShipBody && !shipFixture.isDestroyed) {
			fixedUpdate_aimWeaponBarrelTowardsCursor();
			FixedUpdate_checkWeaponCooldowns();
			if (doesHaveWeaponBlock_UI_Visuals && weaponBlock_UI_Visuals != null) {
				updateShouldFadeOutWeaponVisuals();
				weaponBlock_UI_Visuals.update();
			}
			fixedUpdate_checkIfShouldFireProjectile();
			if (!shipFixture.shipBody.ship.player.isPlayerLocal()) {
				update_time_remaining_until_weapon_can_fire();
			}
		}
		else if (!isFixtureDisconnectedFromMainShipBody && !shipFixture.shipBody.isMainShipBody) {
			setFixtureDisconnectedFromMainShipBody();
		}

		// setShootingInput(false) only raises the cancel flag, so input held earlier stays true
		// through this step's fire check. It is cleared at the very end of the step.
		if (isCancelShootingInput) {
			isShootingInput = false;
			isCancelShootingInput = false;
		}
	}

	/// <summary>
	/// Server only. Charging starts when the ship has this weapon's ID group active, isCanShoot is
	/// set, input is held, the barrel is on target or the cursor is inside the aim cone, and the
	/// ship is not too close to spawn. Once charging, the timer runs whether or not input is still
	/// held.
	/// </summary>
	public void fixedUpdate_checkIfShouldFireProjectile() {
		if (NetworkServer.active) {
			if (shipFixture.shipBody.ship.isWeaponIDGroupActivated(get_Selected_Weapon_ID())) {
				if (
					isCanShoot
					&& isShootingInput
					&& (weaponBarrel.isAimingAtTarget || weaponBarrel.isAimCursorInsideAimingCone)
					&& !isDisabledByBeingToCloseToSpawnPoint
				) {
					chargeWeaponProjectile();
				}
			}
			// With a charge time of 0, the charge started just above fires in the same step, since
			// any delta reaches 0. With 0.5 s and 0.02 s steps, the shot comes after 25 steps.
			if (isChargingProjectile) {
				elapsedTime_chargeProjectile += Time.deltaTime;
				if (elapsedTime_chargeProjectile >= time_chargeProjectileSetting) {
					isChargingProjectile = false;
					elapsedTime_chargeProjectile = 0;
					fireWeapon();
				}
			}
		}
	}

	/// <summary>
	/// True takes effect at once and drops any pending release; false only schedules a release for
	/// the end of the next fixedUpdate.
	/// </summary>
	public void setShootingInput(bool isShooting) {
		if (isShooting) {
			isShootingInput = true;
			isCancelShootingInput = false;
		}
		else if (!isShooting) {
			isCancelShootingInput = true;
		}
	}

	/// <summary>
	/// On the server, marks charging and, for weapons with a charge time, sends an RPC to start the
	/// charging visuals. The RPC carries this fixture's index in the manager's weapon list, cast to
	/// byte.
	/// </summary>
	public void chargeWeaponProjectile() {
		if (NetworkServer.active && !isChargingProjectile) {
			isChargingProjectile = true;
			if (StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(get_Selected_Weapon_ID()).time_to_charge_projectile > 0) {
				shipFixture.shipBody.ship.getShip_Systems_Networked().Rpc_StartChargingWeaponVisuals((byte)shipFixture.shipBody.ship.weaponManager.getList_ShipFixture_Weapons().IndexOf(this));
			}
		}
		// Runs wherever visuals exist, server included, so a host both sends the RPC and starts
		// its own visuals. The flag set here also keeps isCanShoot false on that instance.
		if (weaponVisuals != null) {
			isChargingProjectile = true;
			if (StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(get_Selected_Weapon_ID()).time_to_charge_projectile > 0) {
				weaponVisuals.startChargingProjectile();
			}
		}
	}

	public void set_show_weapon_UI_visual_instantly() {
		if (doesHaveWeaponBlock_UI_Visuals && weaponBlock_UI_Visuals != null) {
			weaponBlock_UI_Visuals.setShowVisualInstant();
		}
	}

	public void fireWeapon_checkForObstaclesToWeaponBarrelExit() {
	}

	/// <summary>
	/// Does the same bookkeeping as fireWeapon, but takes the ammo count after the shot from the
	/// caller instead of subtracting one. It also ends the charge and switches the visuals to the
	/// fired state.
	/// </summary>
	public void setValuesFromFiredProjectile(byte ammoInMagazineAfterFiring) {
		isChargingProjectile = false;
		setAmmoInMagazine(ammoInMagazineAfterFiring);
		isCooldownBetweenShotsInBurst = true;
		setIsCooldownBetweenShots(true);
		set_show_weapon_UI_visual_instantly();
		if (weaponVisuals != null) {
			weaponVisuals.stopChargingProjectile();
			weaponVisuals.setProjectileFired();
		}
	}

	/// <summary>
	/// The server spends a round, snaps the barrel to the target, lets the weapon script fire, and
	/// starts both cooldowns. Other instances only snap the barrel and play the muzzle flash. On
	/// every instance, a change-out that was deferred during charging starts afterwards.
	/// </summary>
	public void fireWeapon() {
		if (NetworkServer.active) {
			setAmmoInMagazine((byte)(ammoInMagazine - 1));
			weaponBarrel.aimBarrelTowardsTargetInstant();
			if (iWeapon_selected_weapon != null) {
				iWeapon_selected_weapon.fireWeapon(this);
			}
			isCooldownBetweenShotsInBurst = true;
			setIsCooldownBetweenShots(true);

			// A pickup weapon that runs dry takes one of that weapon out of the player's
			// inventory, if the game setting allows it. Nothing is taken in the test ship scene.
			if (StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(get_Selected_Weapon_ID()).is_weapon_item_pickup) {
				if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_testShipScene) {
				}
				else {
					if (ammoInMagazine == 0) {
						if (GameSettingsManager.getCurrentGameSettings().isRemoveWeaponPickupsAfterFiring) {
							shipFixture.shipBody.ship.player.removeAvailableWeaponFromPlayer(get_Selected_Weapon_ID(), 1);
						}
					}

				}
			}
		}
		else {
			weaponBarrel.aimBarrelTowardsTargetInstant();
			weaponBarrel.weaponBarrelExitPosition.Play_Muzzle_Flash_effect();
		}

		// Starts the change-out that setChangingWeaponOut put off because a projectile was
		// charging.
		if (isChangeWeaponOutAfterChargingAndFiringProjectile) {
			isChangeWeaponOutAfterChargingAndFiringProjectile = false;
			setChangingWeaponOut(true);
		}
	}

	/// <summary>
	/// A pickup weapon with an empty magazine never enters a shot cooldown. The check below reads
	/// the parameter, not the field, so a true request still schedules the time-until-fire snapshot
	/// even when the field was forced false.
	/// </summary>
	public void setIsCooldownBetweenShots(bool isCooldownBetweenShots) {
		if (StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(get_Selected_Weapon_ID()).is_weapon_item_pickup && ammoInMagazine == 0) {
			this.isCooldownBetweenShots = false;
		}
		else {
			this.isCooldownBetweenShots = isCooldownBetweenShots;
		}

		if (isCooldownBetweenShots) {
			is_set_time_until_weapon_can_fire_again_after_firing_or_changing_weapon_next_fixed_update = true;
		}
	}




	/// <summary>
	/// Returns early on a missing or destroyed fixture, a disconnected player, no aim cursor, no
	/// barrel, an empty slot, no weapon script, or locked barrel rotation.
	/// </summary>
	public void fixedUpdate_aimWeaponBarrelTowardsCursor() {
		if (this.shipFixture == null) return;
		if (this.shipFixture.isDestroyed) return;
		if (this.shipFixture.shipBody.ship.player.syncVar_isDisconnected) return;
		if (this.shipFixture.shipBody.ship.player.getPlayer_AimCursor() == null) return;
		if (this.weaponBarrel == null) return;
		if (get_Selected_Weapon_ID() == FinalSettings.weapon_NoWeapon_EmptyWeaponSlot_itemID) return;
		if (iWeapon_selected_weapon == null) return;
		if (iWeapon_selected_weapon.get_Is_Lock_WeaponBarrel_Rotation()) return;

		// Bot players on the server are not aimed at the cursor here; everyone else aims at the
		// cursor, with the flag for a local player passed on.
		if (NetworkServer.active && shipFixture.shipBody.ship.player.Get_Player_Type() == ENUM_PLAYER_TYPE.BOT_PLAYER) {
			
		}
		else {
			weaponBarrel.aimTowardsPosition2(this.shipFixture.shipBody.ship.player.getPlayer_AimCursor().transform.position,
			false, this.shipFixture.shipBody.ship.player.isPlayerLocal());
		}
	}

	/// <summary>
	/// Starts from true and runs the change timer. The ammo and shot timers run only while no
	/// change is under way. After the timers, which may have just ended a cooldown, any remaining
	/// block forces isCanShoot back to false.
	/// </summary>
	public void FixedUpdate_checkWeaponCooldowns() {
		isCanShoot = true;
		checkCooldownChangingWeapon();
		// Ammo recharge and shot cooldowns stay frozen during a weapon change.
		if (!getIsChangingWeapon()) {
			checkCooldownRechargingAmmo();
			checkCooldownBetweenShotsInBurst();
			checkCooldownBetweenShots();
		}

		if (isChargingProjectile) {
			isCanShoot = false;
		}
		if (isCooldownBetweenShotsInBurst) {
			isCanShoot = false;
		}
		if (isCooldownBetweenShots) {
			isCanShoot = false;
		}
		if (getIsChangingWeapon()) {
			isCanShoot = false;
		}
		if (ammoInMagazine <= 0) {
			isCanShoot = false;
		}

		// Taken here, after this step's flags are settled, so the snapshot uses the current state.
		if (is_set_time_until_weapon_can_fire_again_after_firing_or_changing_weapon_next_fixed_update) {
			time_until_weapon_can_fire_again_after_firing_or_changing_weapon = Get_time_remaining_until_weapon_can_fire(true);
			is_set_time_until_weapon_can_fire_again_after_firing_or_changing_weapon_next_fixed_update = false;
		}
	}

	/// <summary>
	/// Pickup weapons never recharge. Others gain one round per time_rechargeAmmoSetting, paused
	/// during a change, with no weapon script, or while the script pauses cooldowns. Example:
	/// capacity 3, ammo 0, 1.5 s per round gives ammo 1 at 1.5 s and full at 4.5 s. Time beyond
	/// each threshold is dropped because the timer resets to 0.
	/// </summary>
	public void checkCooldownRechargingAmmo() {
		if (StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(get_Selected_Weapon_ID()).is_weapon_item_pickup) {

		}
		else {

			// Set again on the next step after each round, as long as the magazine is still below
			// capacity.
			if (ammoInMagazine < magazineCapacity)
				isRechargingAmmo = true;

			if (isRechargingAmmo && !getIsChangingWeapon() && iWeapon_selected_weapon != null && !iWeapon_selected_weapon.get_Is_Pause_Weapon_Cooldowns()) {
				elapsedTime_rechargeAmmo += Time.deltaTime;
				if (elapsedTime_rechargeAmmo >= time_rechargeAmmoSetting) {
					setAmmoInMagazine((byte)(ammoInMagazine + 1));
					elapsedTime_rechargeAmmo = 0;
					isRechargingAmmo = false;
					if (weaponBlock_UI_Visuals != null)
						weaponBlock_UI_Visuals.setIsNeedUpdateAmmoBars(true);
				}
			}
		}
	}

	public void checkCooldownBetweenShotsInBurst() {
		if (isCooldownBetweenShotsInBurst) {
			isCanShoot = false;
			// Reads as isPauseCooldowns || (script present && script pauses cooldowns); while
			// paused, the elapsed time is kept, not reset.
			if (isPauseCooldowns || iWeapon_selected_weapon != null && iWeapon_selected_weapon.get_Is_Pause_Weapon_Cooldowns()) {
				return;
			}
			elapsedTime_betweenShotsInBurstSetting += Time.deltaTime;
			if (elapsedTime_betweenShotsInBurstSetting >= time_betweenShotsInBurstSetting) {
				isCooldownBetweenShotsInBurst = false;
				isCanShoot = true;
				elapsedTime_betweenShotsInBurstSetting = 0;
			}
		}
	}

	/// <summary>
	/// Ends through setIsCooldownBetweenShots(false), which does not schedule a new time-until-fire
	/// snapshot.
	/// </summary>
	public void checkCooldownBetweenShots() {
		if (isCooldownBetweenShots) {
			isCanShoot = false;
			if (isPauseCooldowns || iWeapon_selected_weapon != null && iWeapon_selected_weapon.get_Is_Pause_Weapon_Cooldowns()) {
				return;
			}
			elapsedTime_betweenShots += Time.deltaTime;
			if (elapsedTime_betweenShots >= time_betweenShotsSetting) {
				setIsCooldownBetweenShots(false);
				isCanShoot = true;
				elapsedTime_betweenShots = 0;
			}
		}
	}

	/// <summary>
	/// Change-in takes priority over change-out, and both share elapsedTime_changeWeapon. A
	/// change-out requested during a change-in waits, then counts from 0 once the change-in ends.
	/// When no change is under way and the target ID differs from the selected one, a change-out
	/// starts.
	/// </summary>
	public void checkCooldownChangingWeapon() {
		if (getIsChangingWeapon()) {
			isCanShoot = false;
			if (isPauseCooldowns) {
				return;
			}
			if (isChangingWeapon_in) {
				elapsedTime_changeWeapon += Time.deltaTime;
				if (elapsedTime_changeWeapon >= time_changeWeaponSetting_in) {
					setChangingWeaponIn(false);
					elapsedTime_changeWeapon = 0;
				}
			}
			else if (isChangingWeapon_out) {
				elapsedTime_changeWeapon += Time.deltaTime;
				// Leaving the empty slot skips the out delay, so the new weapon loads on the first
				// step of the change-out.
				if (elapsedTime_changeWeapon >= time_changeWeaponSetting_out || get_Selected_Weapon_ID() == FinalSettings.weapon_NoWeapon_EmptyWeaponSlot_itemID) {
					setChangingWeaponOut(false);
					elapsedTime_changeWeapon = 0;
					set_new_weapon_after_fading_out_weapon();
				}
			}
		}
		else if (!getIsChangingWeapon()) {
			if (!(get_Selected_Weapon_ID() == getWeapon_id_to_change_to())) {
				setChangingWeaponOut(true);
			}
		}
	}

	/// <summary>
	/// Acts only on a real state change. Starting plays the change-in visuals over
	/// time_changeWeaponSetting_in and the teleport sound, unless another sound is playing or this
	/// is the first equip. Ending finishes the visuals only when no change-out is pending as well.
	/// </summary>
	public void setChangingWeaponIn(bool isChangingIn) {
		if (!(isChangingWeapon_in == isChangingIn)) {
			isChangingWeapon_in = isChangingIn;
			if (isChangingIn) {
				if (weaponVisuals != null) {
					weaponVisuals.setChangingWeapon_In_over_time(time_changeWeaponSetting_in);

					if (audio_teleporting_weapon_in_out.getAudioSource() == null
						|| !audio_teleporting_weapon_in_out.getAudioSource().isPlaying) {

						if (!is_block_sound_when_changing_in_because_it_is_first_weapon_equipped) {
							audio_teleporting_weapon_in_out.setAudioClip_to_AudioSource(
								GameMaster.GM.getAudioManager().getAudioClipSetting_Ship_Weapon_TeleportIn());
							audio_teleporting_weapon_in_out.play();
						}
					}
				}

				// Sits outside the visuals check, so the first change-in clears the mute even on
				// fixtures without visuals.
				is_block_sound_when_changing_in_because_it_is_first_weapon_equipped = false;
			}
			else if (!isChangingWeapon_in && !isChangingWeapon_out) {
				if (weaponVisuals != null) {
					weaponVisuals.setWeaponChangingInFinished();
				}
				// The UI is shown only when no other weapon has been requested in the meantime.
				if (weaponBlock_UI_Visuals != null && getWeapon_id_to_change_to() == get_Selected_Weapon_ID()) {
					set_show_weapon_UI_visual_instantly();
				}
			}
		}
	}

	/// <summary>
	/// Acts only on a real state change. A start request during charging only sets the deferral
	/// flag and leaves isChangingWeapon_out false; fireWeapon asks again after the shot. Starting
	/// plays the out visuals, plays the teleport sound unless the slot is empty, and hides the UI
	/// at once.
	/// </summary>
	public void setChangingWeaponOut(bool isChangingOut) {
		if (!(isChangingWeapon_out == isChangingOut)) {
			if (isChangingOut && isChargingProjectile) {
				isChangeWeaponOutAfterChargingAndFiringProjectile = true;
			}
			else {
				isChangingWeapon_out = isChangingOut;
				if (isChangingOut) {
					if (weaponVisuals != null) {
						weaponVisuals.setChangingWeapon_Out_over_time(time_changeWeaponSetting_out);
						if (audio_teleporting_weapon_in_out.getAudioSource() == null
							|| !audio_teleporting_weapon_in_out.getAudioSource().isPlaying) {

							if (get_Selected_Weapon_ID() != FinalSettings.weapon_NoWeapon_EmptyWeaponSlot_itemID) {
								audio_teleporting_weapon_in_out.setAudioClip_to_AudioSource(
									GameMaster.GM.getAudioManager().getAudioClipSetting_Ship_Weapon_TeleportOut());
								audio_teleporting_weapon_in_out.play();
							}
						}
					}

					if (weaponBlock_UI_Visuals != null) {
						weaponBlock_UI_Visuals.setHideVisualInstant();
					}
				}
			}
		}
	}

	/// <summary>
	/// Called when a change-out ends; passing false loads the change-in time from the weapon
	/// settings.
	/// </summary>
	public void set_new_weapon_after_fading_out_weapon() {
		setSelectedWeaponID(getWeapon_id_to_change_to(), false);
	}

	/// <summary>
	/// If a change-out is already under way, only the target is updated, so the latest target is
	/// the one loaded when it ends.
	/// </summary>
	public void setWeapon_id_to_change_to(byte weapon_id_to_change_to) {
		this.weapon_id_to_change_to = weapon_id_to_change_to;
		setChangingWeaponOut(true);
	}

	public byte getWeapon_id_to_change_to() {
		return weapon_id_to_change_to;
	}

	/// <summary>
	/// When the ID differs, this swaps the script, reloads timings, capacity, aim cone, offsets and
	/// ammo, and updates the projectile limits for the old and new IDs. The visuals ID, the
	/// change-in start, the inventory check and the recharge reset run whether or not the ID
	/// changed.
	/// </summary>
	public void setSelectedWeaponID(short new_weaponID, bool isStartingWeapon) {
		short previouslySelectedWeaponID = get_Selected_Weapon_ID();
		if (previouslySelectedWeaponID != new_weaponID) {
			if (iWeapon_selected_weapon != null) {
				iWeapon_selected_weapon.do_when_changing_into_another_weapon();
			}

			// Stored before the ammo and cooldown setters below, because both look up the pickup
			// flag through get_Selected_Weapon_ID.
			selectedWeaponID = new_weaponID;
			set_iWeapon_selected_weapon(previouslySelectedWeaponID, new_weaponID);

			if (isStartingWeapon) {
				time_changeWeaponSetting_in = 0;
			}
			else {
				time_changeWeaponSetting_in = StaticWeaponSettings.getCurrentWeaponSetting_time_changeWeaponSetting_in(new_weaponID);
			}

			time_changeWeaponSetting_out = StaticWeaponSettings.getCurrentWeaponSetting_time_changeWeaponSetting_out(new_weaponID);
			magazineCapacity = StaticWeaponSettings.getCurrentWeaponSetting_magazineCapacity(new_weaponID);
			time_rechargeAmmoSetting = StaticWeaponSettings.getCurrentWeaponSetting_time_rechargeAmmo(new_weaponID);
			time_betweenShotsSetting = StaticWeaponSettings.getCurrentWeaponSetting_time_betweenShots(new_weaponID);
			time_chargeProjectileSetting = StaticWeaponSettings.getCurrentWeaponSetting_time_chargeProjectileSetting(new_weaponID);
			Vector2 setting_base_and_barrel_positionOffset = StaticWeaponSettings.getCurrentWeaponSetting_base_and_barrel_positionOffset(new_weaponID, shipFixture.blockInt);
			float setting_temp_weaponBarrelLength = StaticWeaponSettings.getCurrentWeaponSetting_temp_weaponBarrelLength(new_weaponID, shipFixture.blockInt);
			weaponBarrel.setAimConeAnglesDegrees(StaticWeaponSettings.getCurrentWeaponSetting_AimConeAnglesDegrees(new_weaponID, shipFixture.blockInt));

			// Pickup weapons get back the ammo kept on the weapon manager. Others start empty and
			// refill one round per recharge interval.
			if (StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(new_weaponID).is_weapon_item_pickup) {
				setAmmoInMagazine(shipFixture.shipBody.ship.weaponManager.ammo_remaining_on_powerup_weapon);
			}
			else {
				setAmmoInMagazine(0);
			}
			// For a pickup with an empty magazine the cooldown stays false, but the
			// time-until-fire snapshot is still scheduled.
			setIsCooldownBetweenShots(true);
			weaponBase.transform.localPosition = setting_base_and_barrel_positionOffset;
			weaponBarrel.transform.localPosition = setting_base_and_barrel_positionOffset;
			weaponBarrel.setWeaponBarrelExitPosition(setting_temp_weaponBarrelLength);
			weaponBarrel.weaponBarrelExitPosition.setWeaponID(new_weaponID);

			if (doesHaveWeaponBlock_UI_Visuals)
				weaponBlock_UI_Visuals.setAmmoSlots(magazineCapacity);

			// The server trims deployed projectiles for the weapon being left; every instance
			// refreshes the limit text for both IDs.
			if (NetworkServer.active) {
				shipWeaponManager.getShipProjectileManager().Check_max_number_of_projectiles_deployed_and_destroy_oldest_SERVER_ONLY(previouslySelectedWeaponID);
			}
			shipWeaponManager.getShipProjectileManager().Update_max_number_of_projectiles_deployed_and_update_text(previouslySelectedWeaponID, true);
			shipWeaponManager.getShipProjectileManager().Update_max_number_of_projectiles_deployed_and_update_text(new_weaponID, true);

			shipFixture.shipBody.ship.Set_player_selected_new_weapon_this_update();
		}
		if (weaponVisuals != null) weaponVisuals.setWeaponID(new_weaponID);
		// It runs after the visuals have the new ID and after time_changeWeaponSetting_in is
		// loaded, which it passes on to the visuals.
		setChangingWeaponIn(true); // this needs to be set last
		if (shipFixture.shipBody.ship.player.isPlayerLocal()) {
			shipFixture.shipBody.ship.setCheckIfPlayerHasWeaponsInInventoryThatIsNotEquipped_nextUpdate(true);
		}
		// Progress toward the next round is not carried over from the previous weapon.
		elapsedTime_rechargeAmmo = 0;
	}

	/// <summary>
	/// Drops the script reference first. Unity's Destroy takes effect at the end of the frame, so
	/// the old components stay attached briefly while the new script is added.
	/// </summary>
	void destroy_all_components_on_gameObject_to_put_weapon_scripts_on() {
		Set_iWeapon_selected_weapon(null);
		foreach (Component component in Get_gameObject_to_put_weaponScripts_on().GetComponents<Component>()) {
			if (component is Transform) {
				continue;
			}
			else {
				Destroy(component);
			}
		}
	}

	/// <summary>
	/// Clears the holder, then has the weapon library entry for the new ID attach its script. Any
	/// script that registered through Set_iWeapon_selected_weapon is then given this fixture.
	/// </summary>
	void set_iWeapon_selected_weapon(short previous_selected_weapon_ID, short new_selected_weapon_ID) {
		destroy_all_components_on_gameObject_to_put_weapon_scripts_on();
		GameMaster.GM.Get_SO_WeaponLibrary().Get_SO_WeaponBase_by_Weapon_ID(new_selected_weapon_ID).Set_WeaponScript_to_ShipFixture_Weapon(this);

		if (iWeapon_selected_weapon != null) {
			iWeapon_selected_weapon.set_ShipFixture_Weapon(this);
		}
	}

	/// <summary>
	/// For pickup weapons the count is copied to the weapon manager, which setSelectedWeaponID
	/// reads back when that weapon is selected again.
	/// </summary>
	public void setAmmoInMagazine(byte ammoInMagazine) {
		this.ammoInMagazine = ammoInMagazine;
		if (weaponBlock_UI_Visuals != null)
			weaponBlock_UI_Visuals.setIsNeedUpdateAmmoBars(true);

		if (StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(get_Selected_Weapon_ID()).is_weapon_item_pickup) {
			shipFixture.shipBody.ship.weaponManager.ammo_remaining_on_powerup_weapon = ammoInMagazine;
		}
	}



	public bool getIsChangingWeapon() {
		if (isChangingWeapon_in || isChangingWeapon_out) {
			return true;
		}
		return false;
	}

	public bool getIsChangingWeapon_In() {
		return isChangingWeapon_in;
	}
	public bool getIsChangingWeapon_Out() {
		return isChangingWeapon_out;
	}

	/// <summary>
	/// Creates the ammo UI as a child of the fixture and orients it by blockInt. The tens digit
	/// picks the mount kind and the units digit picks the flips. Example: frameHeight 32 at 32
	/// pixels per meter gives an offset of 1 - 0.5 = 0.5.
	/// </summary>
	public void initWeaponBlock_UI_Visual() {
		GameObject weaponBlock_UI_Visuals_GO = Instantiate(prefab_weaponBlock_UI_Visuals,
			new Vector3(shipFixture.transform.position.x,
			shipFixture.transform.position.y, 0), shipFixture.transform.rotation, shipFixture.transform);
		this.weaponBlock_UI_Visuals = weaponBlock_UI_Visuals_GO.GetComponent<ShipFixture_WeaponBlock_UI_Visuals>();
		this.weaponBlock_UI_Visuals.init(this);

		bool isFlipX = false;
		bool isFlipY = false;

		float frame_one_pixel_offset = 1 - (weaponBlock_UI_Visuals.frameHeight / 2f / FinalSettings.PixelsPerMeter);

		// Integer division and modulo split blockInt; for example, 37 gives 3 for the mount check
		// and 7 for the flip checks.
		if (shipFixture.blockInt / 10 == BlockSettings.weaponSlot_topMounted_topLeft_main) {
			weaponBlock_UI_Visuals.transform.localPosition = new Vector3(0, -frame_one_pixel_offset);
			if (shipFixture.blockInt % 10 == 1 || shipFixture.blockInt % 10 == 2) isFlipX = true;
			if (shipFixture.blockInt % 10 == 1 || shipFixture.blockInt % 10 == 2) isFlipY = true;
		}
		else if (shipFixture.blockInt / 10 == BlockSettings.weaponSlot_sideMounted_left_topLeft_main) {
			// Side mounts rotate the frame 90 degrees and shift it along local x; top mounts shift
			// it down along local y.
			weaponBlock_UI_Visuals.transform.localEulerAngles = Vector3.forward * 90;
			weaponBlock_UI_Visuals.transform.localPosition = new Vector3(frame_one_pixel_offset, 0);

			if (shipFixture.blockInt % 10 == 2 || shipFixture.blockInt % 10 == 3) isFlipX = true;
			if (shipFixture.blockInt % 10 == 2 || shipFixture.blockInt % 10 == 3) isFlipY = true;
		}
		else if (shipFixture.blockInt / 10 == BlockSettings.weaponSlot_sideMounted_right_topLeft_main) {
			weaponBlock_UI_Visuals.transform.localEulerAngles = Vector3.forward * 90;
			weaponBlock_UI_Visuals.transform.localPosition = new Vector3(frame_one_pixel_offset, 0);
			if (shipFixture.blockInt % 10 == 2 || shipFixture.blockInt % 10 == 3) isFlipX = true;
			if (shipFixture.blockInt % 10 == 0 || shipFixture.blockInt % 10 == 1) isFlipY = true;
		}

		float x_scale = 1;
		float y_scale = 1;
		if (isFlipX) x_scale = -1;
		if (isFlipY) y_scale = -1;

		weaponBlock_UI_Visuals.transform.localScale = new Vector3(x_scale, y_scale, 1);

		if (get_Selected_Weapon_ID() != 0) {
			weaponBlock_UI_Visuals.setAmmoSlots(magazineCapacity);
		}
	}

	/// <summary>
	/// No UI during self-destruct. If the setting shows it for all ships, every main body gets one;
	/// otherwise only the local player's main body does. It then destroys an unwanted UI or creates
	/// a missing one.
	/// </summary>
	public void setDoesHaveWeaponBlockVisuals() {
		if (shipFixture.shipBody.ship.syncVar_hasActivatedSelfDestructSequence) {
			doesHaveWeaponBlock_UI_Visuals = false;
		}
		else if (GameSettingsManager.getCurrentGameSettings().isShowWeaponBlockVisualsForAllShips) {
			if (shipFixture.shipBody.isMainShipBody) {
				doesHaveWeaponBlock_UI_Visuals = true;
			}
			else {
				doesHaveWeaponBlock_UI_Visuals = false;
			}
		}
		else if (shipFixture.shipBody.ship.player.isPlayerLocal() && shipFixture.shipBody.isMainShipBody) {
			doesHaveWeaponBlock_UI_Visuals = true;
		}
		else {
			doesHaveWeaponBlock_UI_Visuals = false;
		}

		if (!doesHaveWeaponBlock_UI_Visuals && weaponBlock_UI_Visuals != null) {
			if (weaponBlock_UI_Visuals != null)
				weaponBlock_UI_Visuals.destroyObject();
		}
		else if (doesHaveWeaponBlock_UI_Visuals && weaponBlock_UI_Visuals == null) {
			initWeaponBlock_UI_Visual();
		}
	}

	/// <summary>
	/// Removes the UI and runs the shared destroyed-or-disconnected handling, with an optional
	/// explosion. It also updates the projectile limits for the current weapon.
	/// </summary>
	public void fixtureDestroyed(bool isPlayParticleEffect_and_createExplosions) {
		if (doesHaveWeaponBlock_UI_Visuals && weaponBlock_UI_Visuals != null)
			weaponBlock_UI_Visuals.destroyObject();
		setDestroyedOrDisconnectedFromMainBody();

		if (isPlayParticleEffect_and_createExplosions) {
			create_explosion();
		}
		// This is needed in cases where a weapon is destroyed after it has been fired and the previous weapon should be deleted.
		if (NetworkServer.active) {
			shipWeaponManager.getShipProjectileManager().Check_max_number_of_projectiles_deployed_and_destroy_oldest_SERVER_ONLY(get_Selected_Weapon_ID());
		}
		shipWeaponManager.getShipProjectileManager().Update_max_number_of_projectiles_deployed_and_update_text(get_Selected_Weapon_ID(), false);
	}

	/// <summary>
	/// Deals damage only on the server; elsewhere the explosion is visuals only. Strength and radii
	/// come from the ship settings, and the team comes from the ship.
	/// </summary>
	public void create_explosion() {
		GameObject raycastExplosion_GO = Instantiate(prefab_RaycastExplosion, transform.position, Quaternion.identity);
		RaycastExplosion raycastExplosion = raycastExplosion_GO.GetComponent<RaycastExplosion>();
		raycastExplosion.initExplosion(
			isVisualsOnly: !NetworkServer.active,
			explosion_type: Enum_ExplosionType.SHIP_FIXTURE_WEAPONBLOCK_EXPLODING,
			explosionDamage: GameSettingsManager.getCurrentGameSettings().settings_Ship.weaponBlock_destroyed_explosion_damage,
			explosionDamageRadius: GameSettingsManager.getCurrentGameSettings().settings_Ship.weaponBlock_destroyed_explosion_damageRadius,
			explosionImpulsePower: GameSettingsManager.getCurrentGameSettings().settings_Ship.weaponBlock_destroyed_explosion_impulsePower,
			explosionImpulseRadius: GameSettingsManager.getCurrentGameSettings().settings_Ship.weaponBlock_destroyed_explosion_impulseRadius,
			ownerPlayerID: 304ul,
			explosion_teamNumber: shipFixture.shipBody.ship.shipTeamNumber
		);
		if (ClientSettings.IS_ENABLE_LONG_LASTING_VISUAL_EFFECTS_ON_SHIPS) {
			shipFixture.shipBody.getShipBody_MaskedSpritesManager().createEffect_Explosion1(transform.localPosition, new Vector2(1.2f, 1.2f));
		}
	}

	public void setFixtureDisconnectedFromMainShipBody() {
		isFixtureDisconnectedFromMainShipBody = true;
		setDestroyedOrDisconnectedFromMainBody();
	}
	/// <summary>
	/// The in-game UI is told the fixture's grid position, for the local player only, and not while
	/// the starting bodies are being built. The visuals are marked as disconnected only if the
	/// fixture is not destroyed, so the destroy path skips that step.
	/// </summary>
	public void setDestroyedOrDisconnectedFromMainBody() {
		if (shipFixture.shipBody.ship.player.isPlayerLocal()) {
			if (!shipFixture.shipBody.ship.getIsCreatingStartingShipBodies()) {
				if (GameMaster.GM.getGameManager() != null && GameMaster.GM.getGameManager().inGameUIManager != null) {
					GameMaster.GM.getGameManager().inGameUIManager.setWeaponFixtureDestroyed(shipFixture.positionInShipArrayY,
						shipFixture.positionInShipArrayX, get_Selected_Weapon_ID());
				}
			}
		}

		if (shipFixture != null && !shipFixture.isDestroyed) {
			if (weaponVisuals != null) weaponVisuals.setWeaponDisconnectedFromMainBody();
		}

		if (iWeapon_selected_weapon != null) {
			iWeapon_selected_weapon.do_when_destroyed_or_disconnected_from_main_body();
		}
	}

	/// <summary>
	/// Top mounts set true and both side mounts set false; any other tens digit leaves the value
	/// unchanged.
	/// </summary>
	public void setIsTopMountedWeapon() {
		if (shipFixture.blockInt / 10 == BlockSettings.weaponSlot_sideMounted_left_topLeft_main
			|| shipFixture.blockInt / 10 == BlockSettings.weaponSlot_sideMounted_right_topLeft_main) {
			isTopMountedWeapon = false;
		}
		else if (shipFixture.blockInt / 10 == BlockSettings.weaponSlot_topMounted_topLeft_main) {
			isTopMountedWeapon = true;
		}
	}

	public bool getIsTopMountedWeapon() {
		return isTopMountedWeapon;
	}
	public WeaponVisuals getWeaponVisuals() {
		return weaponVisuals;
	}

	public bool getIsCanFire() {
		return isCanShoot;
	}

	public bool getIsCurrentlyTryingToChangeOutThisWeapon() {
		return isCurrentlyTryingToChangeOutThisWeapon;
	}

	public void setIsCurrentlyTryingToChangeOutThisWeapon(bool value) {
		isCurrentlyTryingToChangeOutThisWeapon = value;
	}

	public short get_Selected_Weapon_ID() {
		return selectedWeaponID;
	}

	/// <summary>
	/// GetComponent returns null when the current script is not a grappling hook.
	/// </summary>
	public Weapon_GrapplingHook get_weapon_GrapplingHook() {
		return Get_gameObject_to_put_weaponScripts_on().gameObject.GetComponent<Weapon_GrapplingHook>();
	}

	/// <summary>
	/// Zero when firing is possible. During a change-in it adds the rest of the change-in time plus
	/// a cooldown estimate: the shot interval for pickups, otherwise the larger of recharge and
	/// shot interval, since non-pickups start empty. Example: change-in 1.0 s with 0.4 elapsed,
	/// recharge 2, interval 0.5 gives 0.6 + 2 = 2.6. Charging, burst cooldowns and change-outs give
	/// 0.
	/// </summary>
	void update_time_remaining_until_weapon_can_fire() {
		time_remaining_until_weapon_can_fire = 0;

		if (isCanShoot) {

		}
		else if (isChangingWeapon_in) {
			time_remaining_until_weapon_can_fire += time_changeWeaponSetting_in - elapsedTime_changeWeapon;
			if (StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(get_Selected_Weapon_ID()).is_weapon_item_pickup) {
				time_remaining_until_weapon_can_fire += time_betweenShotsSetting;
			}
			else {
				time_remaining_until_weapon_can_fire += Mathf.Max(time_rechargeAmmoSetting, time_betweenShotsSetting);
			}
		}
		else if (ammoInMagazine < 1) {
			float time_recharge_ammo_remaining = time_rechargeAmmoSetting - elapsedTime_rechargeAmmo;
			float time_between_shots_remaining = 0;
			if (isCooldownBetweenShots)
				time_between_shots_remaining = time_betweenShotsSetting - elapsedTime_betweenShots;

			// Example: recharge 2 s with 1.5 s elapsed leaves 0.5, shot cooldown 0.8 s with 0.1 s
			// elapsed leaves 0.7, so the result is 0.7.
			time_remaining_until_weapon_can_fire += Mathf.Max(time_recharge_ammo_remaining, time_between_shots_remaining);
		}
		else if (isCooldownBetweenShots) {
			time_remaining_until_weapon_can_fire += time_betweenShotsSetting - elapsedTime_betweenShots;
		}
	}

	/// <summary>
	/// This function is NOT that accurate and the UI is only for casual info, not a competitive game mechanic. The reason for this is that it is changed during fixed update and only once.
	/// </summary>
	/// <returns></returns>
	public float Get_time_until_weapon_can_fire_again_after_firing_or_changing_weapon() {
		return time_until_weapon_can_fire_again_after_firing_or_changing_weapon;
	}

	/// <summary>
	/// This will update the time remaining from now. Which is more accurate for UI and User information purposes.
	/// </summary>
	/// <returns></returns>
	public float Get_time_remaining_until_weapon_can_fire(bool is_force_update_time) {
		if (is_force_update_time) {
			update_time_remaining_until_weapon_can_fire();
		}

		return time_remaining_until_weapon_can_fire;
	}

	public GameObject Get_gameObject_to_put_weaponScripts_on() {
		return gameObject_to_put_weaponScripts_on;
	}

	public void Set_iWeapon_selected_weapon(IWeapon iWeapon_selected_weapon) {
		this.iWeapon_selected_weapon = iWeapon_selected_weapon;
	}

	public void Set_is_can_fire_at_target_BOTS_ONLY(bool is_can_fire_at_target_BOTS_ONLY) {
		this.is_can_fire_at_target_BOTS_ONLY = is_can_fire_at_target_BOTS_ONLY;
	}
	public bool Get_is_can_fire_at_target_BOTS_ONLY() {
		return is_can_fire_at_target_BOTS_ONLY;
	}


	/// <summary>
	/// Interval = base + base × random multiplier. Example: base 1.0 s with a range of 0.2 to 0.5
	/// gives 1.2 to 1.5 s. The next setSelectedWeaponID overwrites it with the plain setting.
	/// </summary>
	public void Set_new_random_time_betweenShotsSetting_BOTS_ONLY(ENUM_Bot_Difficulty_Setting bot_Difficulty_Setting) {
		float extra_time_between_shots_random = StaticWeaponSettings.getCurrentWeaponSetting_time_betweenShots(this.selectedWeaponID) * UnityEngine.Random.Range(
			Static_Bot_Settings.Get_Bot_Difficulty_Settings(bot_Difficulty_Setting).bot_drone_extra_time_between_shots_multiplier_MIN_MAX.x,
			Static_Bot_Settings.Get_Bot_Difficulty_Settings(bot_Difficulty_Setting).bot_drone_extra_time_between_shots_multiplier_MIN_MAX.y);

		this.time_betweenShotsSetting = StaticWeaponSettings.getCurrentWeaponSetting_time_betweenShots(this.selectedWeaponID) + extra_time_between_shots_random;
	}
}
