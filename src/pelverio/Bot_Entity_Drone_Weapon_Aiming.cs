/*
 * Computes, on the server, where each weapon fixture of a bot drone should aim, leading moving
 * targets and adding a wandering offset so shots are not perfect. Start-up builds one aiming slot
 * per ship weapon fixture. It then starts a coroutine that refreshes the slots of fixtures holding
 * a weapon every frame while the targeting component reports a target. Update meanwhile scales and
 * rotates the shared inaccuracy offset and moves the player's aim cursor onto the target. The
 * firing component reads the slots by fixture index, and the targeting component forces a refresh
 * of all slots when it sets a new target transform.
 */
using System.Collections;
using System.Collections.Generic;
using Mirror;
using UnityEngine;

namespace pelverio
{
    /// <summary>
    /// Aiming position for each weapon fixture and accounts for aiming inaccuracy.
    /// </summary>
    public class Bot_Entity_Drone_Weapon_Aiming : MonoBehaviour
    {
        // Components
        [SerializeField] Bot_Entity_Drone_WeaponManager bot_WeaponManager;
        /// <summary>
        /// Scratch value overwritten by each Get_aiming_position_for_weapon_fixture call; only the
        /// returned value is used.
        /// </summary>
        Vector3 aiming_position = Vector2.zero;
        /// <summary>
        /// A single offset is shared by every fixture, so all weapons drift together rather than
        /// independently.
        /// </summary>
        Vector3 aiming_position_inaccuracy_offset = Vector3.zero;
        float aiming_inaccuracy_offset_radius = 16;
        /// <summary>
        /// Ranges from 0 to 1 and shrinks the offset for close targets; see
        /// update_aiming_inaccuracy_offset_radius_distance_multiplier.
        /// </summary>
        float aiming_inaccuracy_offset_radius_distance_multiplier = 1;
        float distance_to_start_changing_aiming_inaccuracy_offset_radius_distance_multiplier;
        /// <summary>
        /// The speed is picked once per bot in Awake from this 3 to 6 range, so different bots
        /// circle their offset at different rates.
        /// </summary>
        float aiming_inaccuracy_movement_speed_min = 3;
        float aiming_inaccuracy_movement_speed_max = 6;
        float aiming_inaccuracy_movement_speed;
        float aiming_inaccuracy_current_angle = 0;

        /// <summary>
        /// Indexed like the ship's weapon fixture list. It stays empty until start-up fills it, so
        /// Get_WeaponFixture_Aiming_Position must not be called before then.
        /// </summary>
        List<Vector3> list_WeaponFixtures_Aiming_Positions; // Stores a aiming position for each weapon fixture.

        // ###

        private void Awake()
        {
            aiming_inaccuracy_movement_speed = Random.Range(aiming_inaccuracy_movement_speed_min, aiming_inaccuracy_movement_speed_max);

            // Mathf.Sin and Mathf.Cos read this value in radians, so the 0 to 360 range just gives
            // each bot a random starting phase.
            aiming_inaccuracy_current_angle = Random.Range(0f, 360f);

            list_WeaponFixtures_Aiming_Positions = new List<Vector3>();
        }
        public void Do_when_bot_has_finished_spawning_and_starts_playing()
        {
            // Create a list of aiming positions that can be used later on.
            for (int i = 0; i < bot_WeaponManager.Get_Ship().weaponManager.getList_ShipFixture_Weapons().Count; i++)
            {
                // A placeholder is added for every fixture, including null ones, so list indexes
                // line up with fixture indexes.
                list_WeaponFixtures_Aiming_Positions.Add(Vector3.zero);
            }

            StartCoroutine(Coroutine_Update_Weapon_Fixtures_Aiming_Positions_over_multiple_updates());
        }
        private void Update()
        {
            // Nothing runs until the drone reports its ship set up on both server and client.
            // After that, aiming is computed only where NetworkServer is active.
            if (!bot_WeaponManager.Get_bot_Entity_Drone().Get_has_set_up_ship_on_both_Server_and_Client()) return;

            if (NetworkServer.active)
            {
                // The multiplier is updated before the offset, so this frame's offset already uses
                // the current distance.
                update_aiming_inaccuracy_offset_radius_distance_multiplier();
                update_aiming_stuff_used_by_all();
            }
        }

        // ## WEAPON AIMING POSITIONS

        IEnumerator Coroutine_Update_Weapon_Fixtures_Aiming_Positions_over_multiple_updates()
        {
            yield return null;

            while (true)
            {
                // Waits one frame at a time while there is no target. Note that Get_has_target may
                // itself retarget or reset the targeting state.
                while (!bot_WeaponManager.Get_Weapon_Targeting().Get_has_target())
                {
                    yield return null;
                }
                for (int i = 0; i < bot_WeaponManager.Get_Ship().weaponManager.getList_ShipFixture_Weapons().Count; i++)
                {
                    if (bot_WeaponManager.Get_Ship().weaponManager.getList_ShipFixture_Weapons()[i] == null) continue;
                    // Empty weapon slots keep their previous position, or zero, because there is
                    // no projectile to lead.
                    if (bot_WeaponManager.Get_Ship().weaponManager.getList_ShipFixture_Weapons()[i].get_Selected_Weapon_ID() == FinalSettings.weapon_NoWeapon_EmptyWeaponSlot_itemID) continue;

                    // Update the aiming position for the weapon
                    update_aiming_position_for_weapon_fixture(i);
                }

                yield return null;
            }
        }

        // ##

        void update_aiming_inaccuracy_offset_radius_distance_multiplier()
        {
            // The threshold is half the scan range. With a range of 100 and a target 20 away, the
            // multiplier is 20 / 50 = 0.4, so a radius of 16 becomes an offset of 6.4. At a
            // distance of 50 or more the multiplier stays 1.
            distance_to_start_changing_aiming_inaccuracy_offset_radius_distance_multiplier = 0.5f * bot_WeaponManager.Get_Weapon_Targeting().Get_target_scan_range();

            if (bot_WeaponManager.Get_Weapon_Targeting().Get_distance_from_bot_engine_to_target() >= distance_to_start_changing_aiming_inaccuracy_offset_radius_distance_multiplier)
            {
                aiming_inaccuracy_offset_radius_distance_multiplier = 1;
            }
            else
            {
                aiming_inaccuracy_offset_radius_distance_multiplier = bot_WeaponManager.Get_Weapon_Targeting().Get_distance_from_bot_engine_to_target() / distance_to_start_changing_aiming_inaccuracy_offset_radius_distance_multiplier;
            }
        }

        // ###

        void update_aiming_stuff_used_by_all()
        {
            if (!bot_WeaponManager.Get_Weapon_Targeting().Get_has_target()) return;

            // A radius of 0 freezes the offset at its last value, which is zero unless a nonzero
            // radius ran earlier.
            if (aiming_inaccuracy_offset_radius != 0)
            {
                // With a speed of 4 and a 0.02 s frame, the angle advances 0.08 radians, so the
                // offset circles the target once every 2π/4 ≈ 1.57 s.
                aiming_inaccuracy_current_angle += aiming_inaccuracy_movement_speed * Time.deltaTime;
                aiming_position_inaccuracy_offset = new Vector2(Mathf.Sin(aiming_inaccuracy_current_angle), Mathf.Cos(aiming_inaccuracy_current_angle)) * (aiming_inaccuracy_offset_radius * aiming_inaccuracy_offset_radius_distance_multiplier);
            }

            // The cursor and the synced cursor position receive the raw target position, without
            // lead or offset; the barrels use the per-fixture positions instead.
            bot_WeaponManager.Get_bot_Entity_Drone().Get_Ship().player.getPlayer_AimCursor().setPosition(bot_WeaponManager.Get_Weapon_Targeting().Get_Target_Transform().position);
            bot_WeaponManager.Get_bot_Entity_Drone().Get_Bot_Entity_Drone_Networked().Set_syncVar_bot_aiming_cursor_position(bot_WeaponManager.Get_Weapon_Targeting().Get_Target_Transform().position);
        }
        Vector3 Get_aiming_position_for_weapon_fixture(ShipFixture_Weapon shipFixture_Weapon)
        {
            float weapon_projectile_velocity = 0;

            aiming_position = Vector2.zero;

            // Velocity stays 0 for an empty slot and for an unknown weapon ID; in the unknown case
            // an error is logged first.
            if (shipFixture_Weapon.get_Selected_Weapon_ID() == FinalSettings.weapon_NoWeapon_EmptyWeaponSlot_itemID) { }
            else if (shipFixture_Weapon.get_Selected_Weapon_ID() == FinalSettings.weapon_LaserGun_itemID) { weapon_projectile_velocity = GameSettingsManager.getCurrentGameSettings().weapon_BurstLaser.projectile_velocity; }
            else if (shipFixture_Weapon.get_Selected_Weapon_ID() == FinalSettings.weapon_MissileLauncher_itemID) { weapon_projectile_velocity = GameSettingsManager.getCurrentGameSettings().weapon_MissileLauncher.projectile_velocity; }
            else if (shipFixture_Weapon.get_Selected_Weapon_ID() == FinalSettings.weapon_IONCannon_itemID) { weapon_projectile_velocity = GameSettingsManager.getCurrentGameSettings().weapon_IONCannon.projectile_velocity; }
            else { Debug.LogError("[Bot_Entity_Drone_Weapon_Aiming] Get_aiming_position_for_weapon_fixture() - WEAPON NOT ADDED TO BOT AIMING!"); }

            // A nonzero velocity leads the target by computing an intercept from the barrel
            // position and the target's velocity. Otherwise the fixture aims straight at the
            // target's present position.
            if (weapon_projectile_velocity != 0)
            {
                aiming_position = StaticMethods.CalculateIntercept(bot_WeaponManager.Get_Weapon_Targeting().Get_Target_Transform().position, bot_WeaponManager.Get_Weapon_Targeting().Get_Target_Velocity(), shipFixture_Weapon.weaponBarrel.transform.position, weapon_projectile_velocity);
            }
            else
            {
                aiming_position = bot_WeaponManager.Get_Weapon_Targeting().Get_Target_Transform().position;
            }

            // The inaccuracy is added after the lead, so it shifts the intercept point itself.
            return aiming_position + aiming_position_inaccuracy_offset;
        }
        private void update_aiming_position_for_weapon_fixture(int weapon_fixture_index)
        {
            list_WeaponFixtures_Aiming_Positions[weapon_fixture_index] = Get_aiming_position_for_weapon_fixture(bot_WeaponManager.Get_Ship().weaponManager.getList_ShipFixture_Weapons()[weapon_fixture_index]);
        }
        /// <summary>
        /// Unlike the coroutine, this also refreshes empty-slot fixtures, which then aim straight
        /// at the target plus the offset. The targeting component calls it whenever it sets a new
        /// target transform.
        /// </summary>
        public void update_ALL_aiming_position_for_weapon_fixtures()
        {
            if (!bot_WeaponManager.Get_Weapon_Targeting().Get_has_target()) return;

            for (int i = 0; i < bot_WeaponManager.Get_Ship().weaponManager.getList_ShipFixture_Weapons().Count; i++)
            {
                if (bot_WeaponManager.Get_Ship().weaponManager.getList_ShipFixture_Weapons()[i] == null) continue;
                update_aiming_position_for_weapon_fixture(i);
            }
        }
        // ## GETTERS

        public Vector3 Get_WeaponFixture_Aiming_Position(int weapon_fixture_index)
        {
            return list_WeaponFixtures_Aiming_Positions[weapon_fixture_index];
        }

        /// <summary>
        /// Setting 0 stops update_aiming_stuff_used_by_all from recomputing the offset.
        /// </summary>
        public void Set_aiming_inaccuracy_offset_radius(float aiming_inaccuracy_offset_radius)
        {
            this.aiming_inaccuracy_offset_radius = aiming_inaccuracy_offset_radius;
        }
    }
}
