/*
 * Decides on each physics step, on the server, which weapon fixtures of a bot drone may fire at
 * the current target, then fires them. Check_if_weapon_fixtures_can_fire_at_target turns every
 * live barrel toward the aiming position held for its index and stores a can-fire flag on each
 * fixture. Fire_Weapon_if_allowed then reads those flags, so the check must run first within the
 * same step. When no fixture had a clear line during a step, the targeting component is told so it
 * can count the failure.
 */
using Drawing;
using Mirror;
using UnityEngine;

namespace pelverio
{
    public class Bot_Entity_Drone_Weapon_Firing : MonoBehaviour
    {
        // Components
        [SerializeField] Bot_Entity_Drone_WeaponManager bot_weaponManager;

        // ## WHEN BOT GOT_ACTIVE

        private void FixedUpdate()
        {
            if (!bot_weaponManager.Get_bot_Entity_Drone().Get_has_set_up_ship_on_both_Server_and_Client()) return;

            if (NetworkServer.active)
            {
                // No firing work happens without a target. As a side effect, Get_has_target may
                // also retarget to the engine or clear the target.
                if (!bot_weaponManager.Get_Weapon_Targeting().Get_has_target()) return;

                Check_if_weapon_fixtures_can_fire_at_target();
                Fire_Weapon_if_allowed();
            }
        }

        // ### WEAPON FIRING

        void Fire_Weapon_if_allowed()
        {
            for (int i = 0; i < bot_weaponManager.Get_Ship().weaponManager.getList_ShipFixture_Weapons().Count; i++)
            {
                // Same null check as the pass above; destroyed fixtures skip that pass, so they
                // keep their previous flag and are skipped here too.
                if (bot_weaponManager.Get_Ship().weaponManager.getList_ShipFixture_Weapons()[i] == null || bot_weaponManager.Get_Ship().weaponManager.getList_ShipFixture_Weapons()[i].shipFixture.isDestroyed) continue;
                if (!bot_weaponManager.Get_Ship().weaponManager.getList_ShipFixture_Weapons()[i].Get_is_can_fire_at_target_BOTS_ONLY()) continue;

                bot_weaponManager.Get_Ship().weaponManager.getList_ShipFixture_Weapons()[i].fireWeapon();
                // Each shot re-rolls the fixture's delay before its next shot, based on the
                // drone's difficulty setting.
                bot_weaponManager.Get_Ship().weaponManager.getList_ShipFixture_Weapons()[i].Set_new_random_time_betweenShotsSetting_BOTS_ONLY(bot_weaponManager.Get_bot_Entity_Drone().Get_Bot_Difficulty_Setting());
            }
        }
        // ## CHECK IF WEAPON FIXTURES CAN FIRE

        void Check_if_weapon_fixtures_can_fire_at_target()
        {
            // Set as soon as any fixture has a clear line, even one still reloading or one the
            // weapon rules then hold back. Only a missing line counts as a failure.
            bool is_weapon_firing_at_least_one_time = false;

            for (int i = 0; i < bot_weaponManager.Get_Ship().weaponManager.getList_ShipFixture_Weapons().Count; i++)
            {
                if (bot_weaponManager.Get_Ship().weaponManager.getList_ShipFixture_Weapons()[i] == null || bot_weaponManager.Get_Ship().weaponManager.getList_ShipFixture_Weapons()[i].shipFixture.isDestroyed) continue;

                // The flag is cleared first, so every early continue below leaves the fixture
                // unable to fire this step.
                bot_weaponManager.Get_Ship().weaponManager.getList_ShipFixture_Weapons()[i].Set_is_can_fire_at_target_BOTS_ONLY(false);
                // The barrel turns toward its aiming position every step, even when the fixture
                // ends up not firing.
                bot_weaponManager.Get_Ship().weaponManager.getList_ShipFixture_Weapons()[i].weaponBarrel.aimTowardsPosition2(bot_weaponManager.Get_Weapon_Aiming().Get_WeaponFixture_Aiming_Position(i), false, false);

                // Firing requires either the target inside the barrel's aiming cone or the barrel
                // already aiming at it; one of the two is enough.
                if (!bot_weaponManager.Get_Weapon_Targeting().Get_has_target() || (!bot_weaponManager.Get_Ship().weaponManager.getList_ShipFixture_Weapons()[i].weaponBarrel.isAimCursorInsideAimingCone && !bot_weaponManager.Get_Ship().weaponManager.getList_ShipFixture_Weapons()[i].weaponBarrel.isAimingAtTarget)) continue;

                // Is there line of sight?
                if (!bot_weaponManager.Get_is_line_of_sight_for_FIRING_WEAPON_from_world_position_to_target_ok(bot_weaponManager.Get_Ship().weaponManager.getList_ShipFixture_Weapons()[i].weaponBarrel.weaponBarrelExitPosition.transform.position, bot_weaponManager.Get_Weapon_Aiming().Get_WeaponFixture_Aiming_Position(i)))
                {
                    // Debug colours: red for a blocked line, yellow for a clear line but not ready
                    // to fire, green for clear and ready.
                    if (Static_Bot_Settings.STATIC_IS_ENABLE_BOT_DEBUG_DRAWING) debug_draw_aiming_line(bot_weaponManager.Get_Ship().weaponManager.getList_ShipFixture_Weapons()[i], bot_weaponManager.Get_Weapon_Aiming().Get_WeaponFixture_Aiming_Position(i), Color.red);
                    continue;
                }
                else
                {
                    is_weapon_firing_at_least_one_time = true;

                    // A fixture that is not ready here has already been counted as having line of
                    // sight above.
                    if (!bot_weaponManager.Get_Ship().weaponManager.getList_ShipFixture_Weapons()[i].getIsCanFire())
                    {
                        if (Static_Bot_Settings.STATIC_IS_ENABLE_BOT_DEBUG_DRAWING) debug_draw_aiming_line(bot_weaponManager.Get_Ship().weaponManager.getList_ShipFixture_Weapons()[i], bot_weaponManager.Get_Weapon_Aiming().Get_WeaponFixture_Aiming_Position(i), Color.yellow);
                        continue;
                    }
                    else
                    {
                        if (Static_Bot_Settings.STATIC_IS_ENABLE_BOT_DEBUG_DRAWING) Draw.ingame.xy.Line(bot_weaponManager.Get_Ship().weaponManager.getList_ShipFixture_Weapons()[i].weaponBarrel.weaponBarrelExitPosition.transform.position, bot_weaponManager.Get_Weapon_Aiming().Get_WeaponFixture_Aiming_Position(i), Color.green);
                    }

                    // Weapon-specific rules can still hold back a ready fixture.
                    if (!Get_should_specific_weapon_fire(bot_weaponManager.Get_Ship().weaponManager.getList_ShipFixture_Weapons()[i])) continue;

                    bot_weaponManager.Get_Ship().weaponManager.getList_ShipFixture_Weapons()[i].Set_is_can_fire_at_target_BOTS_ONLY(true);
                }
            }

            // If none of the weapons where able to fire at target, then it's concluded that bot don't have line of sight to target.
            if (!is_weapon_firing_at_least_one_time)
            {
                // Counts once per physics step with no clear line, not once per fixture.
                bot_weaponManager.Get_Weapon_Targeting().Set_Weapons_Failed_to_have_line_of_sight_to_target();
            }
        }
        void debug_draw_aiming_line(ShipFixture_Weapon weaponFixture, Vector3 weaponFixture_aiming_position, Color color)
        {
            if (!Static_Bot_Settings.STATIC_IS_ENABLE_BOT_DEBUG_DRAWING) return;
            Draw.ingame.xy.Line(weaponFixture.weaponBarrel.weaponBarrelExitPosition.transform.position, weaponFixture_aiming_position, color); // Debug - draw aiming line to cursor.
        }
        /// <summary>
        /// Only the ION cannon is restricted: against a ship body, it fires only while a shield
        /// generator shield on that body is active. Every other weapon returns true, and so does
        /// any weapon when the target is a mine or there is no ship body.
        /// </summary>
        bool Get_should_specific_weapon_fire(ShipFixture_Weapon shipFixture_Weapon)
        {
            if (bot_weaponManager.Get_Weapon_Targeting().Get_Target_ShipBody() != null)
            {
                if (shipFixture_Weapon.get_Selected_Weapon_ID() == FinalSettings.weapon_IONCannon_itemID)
                {
                    if (bot_weaponManager.Get_Weapon_Targeting().Get_Target_ShipBody().Get_is_any_shield_generator_shields_active_on_this_ship_body())
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            else if (bot_weaponManager.Get_Weapon_Targeting().Get_target_Projectile_Mine() != null)
            {
                
            }

            return true;
        }
    }
}
