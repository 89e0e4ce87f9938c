/*
 * Trigger callbacks for a weapon block's sensor collider. Entering a shield generator sensor turns
 * off collisions between the two colliders for good. While the local player's aim cursor overlaps,
 * the weapon's HUD panel fades in. Overlapping a spawn point sets the fixture's disabled flag on
 * every stay, and exiting clears it.
 */
using UnityEngine;
using pelverio;

public class ShipFixture_WeaponBlockSensor : MonoBehaviour
{
	[SerializeField] private ShipFixture_Weapon weaponFixture;

	private void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.gameObject.CompareTag(StaticVariables.tag_ShieldGeneratorBlockSensor))
		{
			// IgnoreCollision removes this pair from further contact.
			Physics2D.IgnoreCollision(gameObject.GetComponent<Collider2D>(), collision.gameObject.GetComponent<Collider2D>());
		}
	}

	private void OnTriggerStay2D(Collider2D collision)
	{
		if (collision.gameObject.CompareTag(StaticVariables.tag_PlayerAimCursor))
		{
			if (collision.gameObject.GetComponentInParent<Player_AimCursor>() != null)
			{
				Player_AimCursor player_AimCursor = collision.gameObject.GetComponentInParent<Player_AimCursor>();
				// Only the local player's own cursor reveals the HUD panel.
				if (player_AimCursor != null && player_AimCursor.getPlayer() != null && player_AimCursor.getPlayer().isPlayerLocal())
				{
					if (weaponFixture.doesHaveWeaponBlock_UI_Visuals)
					{
						weaponFixture.weaponBlock_UI_Visuals.setFadeVisualIn();
					}
				}
			}
		}
		else if (collision.gameObject.CompareTag(StaticVariables.tag_SpawnPoint))
		{
			// Set on each stay rather than on enter, so the flag is set again if something else
			// clears it while the overlap lasts.
			weaponFixture.isDisabledByBeingToCloseToSpawnPoint = true;
		}
	}

	private void OnTriggerExit2D(Collider2D collision)
	{
		if (collision.gameObject.CompareTag(StaticVariables.tag_SpawnPoint))
		{
			weaponFixture.isDisabledByBeingToCloseToSpawnPoint = false;
		}
	}
}
