using pelverio;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Turns one weapon barrel toward the owning player's aim inside the cone set by aimAngleMinDegrees
/// and aimAngleMaxDegrees, and eases it back to rest when nobody has aimed near the cone for a
/// while.
/// </summary>
public class ShipFixture_WeaponBarrel : MonoBehaviour
{
	public GameObject prefab_ShipFixture_Weapon_WeaponBarrel_ExitPosition;
	[SerializeField] public ShipFixture_WeaponBarrel_ExitPosition weaponBarrelExitPosition;

	[SerializeField] public ShipFixture_Weapon shipFixtureWeapon;

	public float aimAngleMinDegrees;
	public float aimAngleMaxDegrees;

	private LayerMask layer_playerAimCursor;

	public bool isAimingAtTarget = false;
	public bool isAimCursorInsideAimingCone = false;
	float timer_timeSinceAimingAtTarget = 0;

	float parentTransformAngle;
	Vector2 cursorDirection;
	public float cursorAngle;

	public Quaternion barrelRotation;

	bool isResetRotationWhenNoTarget = true; // true: rotate the barrel back to its resting rotation when nobody aims at it. false: keep the last aimed rotation.
	float rayCastDistance = 500;

	float raycastDistance = 10;
	/// <summary>
	/// parentTransformAngle is still 0 here, so the first target rotation is the identity.
	/// </summary>
	void Start()
	{
		barrelRotation = Quaternion.AngleAxis(parentTransformAngle, Vector3.forward);

		// Shifted into a bit mask so the raycast in aimTowardsPosition2 only sees colliders on the
		// cursor sensor layer.
		layer_playerAimCursor = 1 << LayerMask.NameToLayer("Sensor_CursorSensor");
	}

	public void setWeaponBarrelExitPosition(float weaponBarrelLength)
	{
		weaponBarrelExitPosition.transform.localPosition = new Vector3(0, weaponBarrelLength, 0);
	}

	public void flipWeaponBarrelExitPosition()
	{
		// blockInt / 10 drops the last digit, so every blockInt in the same group of ten counts as
		// this slot. Those barrels are mirrored on x.
		if (shipFixtureWeapon.shipFixture.blockInt / 10 == BlockSettings.weaponSlot_sideMounted_right_topLeft_main)
		{
			//flip sideMounted_right_topLeft weapons
			weaponBarrelExitPosition.transform.localScale = new Vector3(Mathf.Abs(weaponBarrelExitPosition.transform.localScale.x) * -1, weaponBarrelExitPosition.transform.localScale.y, 0);
		}
		else
		{
			weaponBarrelExitPosition.transform.localScale = new Vector3(Mathf.Abs(weaponBarrelExitPosition.transform.localScale.x) * 1, weaponBarrelExitPosition.transform.localScale.y, 0);
		}
	}

	/// <summary>
	/// Call once per frame. The barrel eases toward barrelRotation instead of snapping, unless
	/// aimTowardsPosition2 is called with isAimInstant.
	/// </summary>
	public void updateRotateWeaponBarrelTowardsPosition()
	{
		if (isResetRotationWhenNoTarget)
		{
			// Only aimTowardsPosition2 resets this timer, and only when the cursor lands in the
			// cone or within the extra margin around it.
			timer_timeSinceAimingAtTarget += Time.deltaTime;
			// handle  checking if nobody was aiming at this turret in a certain ms, then reset the weapon cone to default and off from the player target:
			if (timer_timeSinceAimingAtTarget > GameSettingsManager.getCurrentGameSettings().timeWithNoTargetToResetRotation)
			{
				barrelRotation = Quaternion.AngleAxis(360, Vector3.forward);// this is now the turrets resting rotation, it will continue to spin.
			}
		}
		// Slerp with speed * deltaTime covers a fixed share of the remaining angle each frame, so
		// the turn slows as it nears the target.
		transform.localRotation = Quaternion.Slerp(transform.localRotation, barrelRotation, GameSettingsManager.getCurrentGameSettings().barrelRotationLerpSpeed * Time.deltaTime);
	}

	/// <summary>
	/// Clears both flags, then sets isAimCursorInsideAimingCone only when the cursor angle lies in
	/// the cone. isAimingAtTarget is set only if the barrel's ray hits the owning player's own
	/// cursor.
	/// </summary>
	public void aimTowardsPosition2(Vector3 aimPosition, bool isAimInstant, bool isPlayerLocal)
	{
		isAimingAtTarget = false;
		isAimCursorInsideAimingCone = false;

		parentTransformAngle = transform.parent.rotation.eulerAngles.z;
		cursorDirection = new Vector2(aimPosition.x - transform.position.x, aimPosition.y - transform.position.y);
		// Angle in degrees, measured from the barrel's local up and relative to the parent's z
		// rotation. Example: parent at 0 and cursor straight right gives atan2 = 0, so 0 + 90 - 0
		// = 90.
		cursorAngle = Mathf.Atan2(cursorDirection.y, cursorDirection.x) * 57.29578f + 90 - parentTransformAngle; // 57.29578F = (180 / Mathf.PI)

		// The wrap brings results into [0, 360]. Atan2 gives -180..180, so +90 minus a parent
		// angle in [0, 360) stays inside -450..270, so values below -360 are wrapped twice.
		if (cursorAngle > 360)
		{
			cursorAngle -= 360;
		}
		else if (cursorAngle < 0)
		{
			cursorAngle += cursorAngle < -360 ? 720 : 360;
		}

		// Both ends of the cone are inclusive. A cone that crosses 0/360 can't be expressed with a
		// single min and max here.
		if (cursorAngle >= aimAngleMinDegrees && cursorAngle <= aimAngleMaxDegrees)
		{
			if (shipFixtureWeapon.shipFixture.blockInt / 10 == BlockSettings.weaponSlot_sideMounted_right_topLeft_main)
			{
				// The angle is negated for mirrored slots so they turn the opposite way. The +180
				// offset is applied to both kinds of slot.
				barrelRotation = Quaternion.AngleAxis(-cursorAngle + 180, Vector3.forward);//this is the turrets locked onto cursor rotation, it will continue to aim at the target.
			}
			else
			{
				barrelRotation = Quaternion.AngleAxis(cursorAngle + 180, Vector3.forward);//this is the turrets locked onto cursor rotation, it will continue to aim at the target.
			}

			// With isAimInstant the barrel jumps straight to the target. Otherwise
			// updateRotateWeaponBarrelTowardsPosition eases it there.
			if (isAimInstant)
			{
				transform.localRotation = barrelRotation;//this is the turrets locked onto cursor rotation, it will continue to aim at the target.
			}
			// Set even when the ray finds no cursor, so this flag only means the angle fits the
			// cone.
			isAimCursorInsideAimingCone = true;
			timer_timeSinceAimingAtTarget = 0; // Aiming at target so reset the timer timeSinceAimingAtTarget:
		}
		else if ((cursorAngle < aimAngleMinDegrees) && (cursorAngle + GameSettingsManager.getCurrentGameSettings().aimCursorExtraAngleFromMinMaxToRotateWeapon > aimAngleMinDegrees))
		{
			if (shipFixtureWeapon.shipFixture.blockInt / 10 == BlockSettings.weaponSlot_sideMounted_right_topLeft_main)
			{
				barrelRotation = Quaternion.AngleAxis(-aimAngleMinDegrees + 180, Vector3.forward);//this will be the rotation that the turret rests on is no target is found (in nobody was aiming)
			}
			else
			{
				barrelRotation = Quaternion.AngleAxis(aimAngleMinDegrees + 180, Vector3.forward);//this will be the rotation that the turret rests on is no target is found (in nobody was aiming)
			}
			timer_timeSinceAimingAtTarget = 0; // Aiming close to target so reset the timer timeSinceAimingAtTarget:
		}
		else if ((cursorAngle > aimAngleMaxDegrees) && (cursorAngle - GameSettingsManager.getCurrentGameSettings().aimCursorExtraAngleFromMinMaxToRotateWeapon < aimAngleMaxDegrees))
		{
			if (shipFixtureWeapon.shipFixture.blockInt / 10 == BlockSettings.weaponSlot_sideMounted_right_topLeft_main)
			{
				barrelRotation = Quaternion.AngleAxis(-aimAngleMaxDegrees + 180, Vector3.forward);//this will be the rotation that the turret rests on is no target is found (in nobody was aiming)
			}
			else
			{
				barrelRotation = Quaternion.AngleAxis(aimAngleMaxDegrees + 180, Vector3.forward);//this will be the rotation that the turret rests on is no target is found (in nobody was aiming)
			}
			timer_timeSinceAimingAtTarget = 0; // Aiming close to target so reset the timer timeSinceAimingAtTarget:
		}

		// Casts from the exit point along the barrel axis, from pivot to exit. It hits only the
		// cursor sensor layer and reaches up to rayCastDistance.
		RaycastHit2D[] hits = Physics2D.RaycastAll(weaponBarrelExitPosition.transform.position, weaponBarrelExitPosition.transform.position - transform.position, rayCastDistance, layer_playerAimCursor);

		for (int i = 0; i < hits.Length; i++)
		{
			if (hits[i].collider == null)
			{
				continue;
			}

			if (hits[i].collider.gameObject.CompareTag(StaticVariables.tag_PlayerAimCursor))
			{
				if (hits[i].collider.gameObject.GetComponentInParent<Player_AimCursor>() == null)
				{
					continue;
				}
				Player_AimCursor player_AimCursor = hits[i].collider.gameObject.GetComponentInParent<Player_AimCursor>();
				if (player_AimCursor.getPlayer() == null)
				{
					continue;
				}
				// Another player's cursor on the line is skipped, so only the ship owner's cursor
				// counts as a target.
				if (player_AimCursor.getPlayer().getSyncVar_playerID() != shipFixtureWeapon.shipFixture.shipBody.ship.player.getSyncVar_playerID())
				{
					continue;
				}
				isAimingAtTarget = true;

				return;
			}
		}
	}
	public void aimBarrelTowardsTargetInstant()
	{
		transform.localRotation = barrelRotation;
	}

	/// <summary>
	/// x is the cone minimum and y the maximum, both in degrees in the same frame as cursorAngle.
	/// </summary>
	public void setAimConeAnglesDegrees(Vector2 aimAngles_inDegrees)
	{
		aimAngleMinDegrees = aimAngles_inDegrees.x;
		aimAngleMaxDegrees = aimAngles_inDegrees.y;
		if (shipFixtureWeapon.weaponFixture_AimingCone_UI != null)
		{
			shipFixtureWeapon.weaponFixture_AimingCone_UI.set_aimConeAngle();
		}
	}
}
