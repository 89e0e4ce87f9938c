/*
 * Manages the muzzle flash effect at a weapon barrel's exit point. setWeaponID schedules the
 * previous flash object for destruction, looks up the new weapon's optional muzzle flash prefab,
 * spawns it as a child at this transform and finds its IWeapon_Muzzle_Flash on the root or first
 * child. Play and Stop do nothing while no flash component was found. weaponDestroyed detaches
 * this object and destroys it after a delay.
 */
using UnityEngine;
using pelverio;

public class ShipFixture_WeaponBarrel_ExitPosition : MonoBehaviour
{
	/// <summary>
	/// Delay in seconds for both deferred destroys, so particles that are still playing can finish.
	/// </summary>
	private float time_to_finish_particles_before_destroy = 2;

	private GameObject obj_muzzleFlash;
	private IWeapon_Muzzle_Flash weapon_muzzle_flash;

	public void setWeaponID(short weaponID)
	{
		Destroy(obj_muzzleFlash, time_to_finish_particles_before_destroy);
		weapon_muzzle_flash = null;

		// The library lookup runs twice, once for the null test and once for Instantiate.
		if (GameMaster.GM.Get_SO_WeaponLibrary().Get_SO_WeaponBase_by_Weapon_ID(weaponID).Get_pf_MuzzleFlash_OPTIONAL() != null)
		{
			obj_muzzleFlash = Instantiate(GameMaster.GM.Get_SO_WeaponLibrary().Get_SO_WeaponBase_by_Weapon_ID(weaponID).Get_pf_MuzzleFlash_OPTIONAL(), transform.position, transform.rotation, transform);

			weapon_muzzle_flash = obj_muzzleFlash.GetComponent<IWeapon_Muzzle_Flash>();
			if (weapon_muzzle_flash == null)
			{
				// Fallback for prefabs whose flash component sits on the first child rather than
				// the root.
				weapon_muzzle_flash = obj_muzzleFlash.transform.GetChild(0).GetComponent<IWeapon_Muzzle_Flash>();
			}

			if (weapon_muzzle_flash == null)
			{
				Debug.LogError("[ShipFixture_WeaponBarrel_ExitPosition] IWeapon_Muzzle_Flash is NULL");
			}
		}
	}

	public void Play_Muzzle_Flash_effect()
	{
		if (weapon_muzzle_flash != null)
		{
			weapon_muzzle_flash.Play();
		}
	}

	public void Stop_Muzzle_Flash_effect()
	{
		if (weapon_muzzle_flash != null)
		{
			weapon_muzzle_flash.Stop();
		}
	}

	public void weaponDestroyed()
	{
		// Unparenting keeps the flash alive on its own while the weapon's hierarchy goes away.
		transform.parent = null;
		Stop_Muzzle_Flash_effect();
		Destroy(gameObject, time_to_finish_particles_before_destroy);
	}
}
