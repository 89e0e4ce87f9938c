/*
 * Equips a bot drone's ship with its starting weapons and answers line-of-sight questions for the
 * targeting, aiming and firing components beside it.
 * Do_when_bot_has_finished_spawning_and_starts_playing must run before anything reads Get_Ship. It
 * caches the ship from the drone, equips weapons through the ship's networked systems, then starts
 * targeting and aiming in that order. The two line-of-sight checks use the same raycast and differ
 * only in their team-specific layer masks. The getters let the sibling components reach each other
 * through this manager.
 */
using UnityEngine;

namespace pelverio
{
    public class Bot_Entity_Drone_WeaponManager : MonoBehaviour
    {
        // Components
        [SerializeField] Bot_Entity_Drone bot_Entity_Drone;
        [SerializeField] Bot_Entity_Drone_Weapon_Targeting weapon_Targeting;
        [SerializeField] Bot_Entity_Drone_Weapon_Aiming weapon_Aiming;
        [SerializeField] Bot_Entity_Drone_Weapon_Firing weapon_Firing;
        Ship ship;

        // ###

        public void Equip_Starting_Weapons()
        {
            // The fixture index decides the weapon. With five live fixtures, index 0 gets the
            // missile launcher, index 3 the ION cannon, and indexes 1, 2 and 4 the laser gun. Null
            // or destroyed fixtures are skipped and left as they were.
            for (int i = 0; i < ship.weaponManager.getList_ShipFixture_Weapons().Count; i++)
            {
                if (ship.weaponManager.getList_ShipFixture_Weapons()[i] == null || ship.weaponManager.getList_ShipFixture_Weapons()[i].shipFixture.isDestroyed ) continue;
                if (i == 0) { Equip_Weapon_to_weapon_fixture_index((byte)i, FinalSettings.weapon_MissileLauncher_itemID); }
                else if (i == 3) { Equip_Weapon_to_weapon_fixture_index((byte)i, FinalSettings.weapon_IONCannon_itemID); }
                else { Equip_Weapon_to_weapon_fixture_index((byte)i, FinalSettings.weapon_LaserGun_itemID); }
            }
        }
        public void Equip_Weapon_to_weapon_fixture_index(byte weapon_fixture_index, byte weapon_ID)
        {
            // The weapon ID is applied through the ship's networked systems component and is not
            // stored in this class.
            ship.getShip_Systems_Networked().setWeaponFixtureWeaponID(weapon_fixture_index, weapon_ID);
        }

        // ## WHEN BOT STARTS

        public void Do_when_bot_has_finished_spawning_and_starts_playing()
        {
            // Cached first because Equip_Starting_Weapons and the aiming start-up below both reach
            // the ship through this field or Get_Ship.
            ship = bot_Entity_Drone.Get_Ship();

            Equip_Starting_Weapons();
            weapon_Targeting.Do_when_bot_has_finished_spawning_and_starts_playing();
            weapon_Aiming.Do_when_bot_has_finished_spawning_and_starts_playing();
        }

        // ### LOS - RAYCASTING

        public bool Get_is_line_of_sight_for_FIRING_WEAPON_from_world_position_to_target_ok(Vector3 world_position, Vector3 target_position)
        {
            // A team number that is neither team 1 nor team 2 leaves the mask at 0. A mask of 0
            // matches no layers, so the cast hits nothing and the path is reported clear.
            int layermask_used_for_los = 0;
            if (Get_bot_Entity_Drone().Get_Ship().shipTeamNumber == FinalSettings.team1Number) layermask_used_for_los = FinalSettings.layer_BOT_weapon_firing_line_of_sight_raycasting_team_1;
            else if (Get_bot_Entity_Drone().Get_Ship().shipTeamNumber == FinalSettings.team2Number) layermask_used_for_los = FinalSettings.layer_BOT_weapon_firing_line_of_sight_raycasting_team_2;

            // The Vector3 inputs are narrowed to 2D, which drops z. The cast runs exactly the
            // distance between the two points, so a collider lying beyond the target is not
            // counted.
            Vector2 targetDirection = (target_position - world_position).normalized;
            float targetDistance = Vector2.Distance(world_position, target_position);

            RaycastHit2D[] raycast_hit = Physics2D.RaycastAll(world_position, targetDirection, targetDistance, layermask_used_for_los);
            // Any single hit on the masked layers is enough to block the line.
            if (raycast_hit.Length != 0) return false;
            return true;
        }
        public bool Get_is_line_of_sight_for_TARGETING_from_world_position_to_target_ok(Vector3 world_position, Vector3 target_position)
        {
            // This is the same cast as the firing check but with the targeting layer masks, so
            // what blocks choosing a target can differ from what blocks shooting at it.
            int layermask_used_for_los = 0;
            if (Get_bot_Entity_Drone().Get_Ship().shipTeamNumber == FinalSettings.team1Number) layermask_used_for_los = FinalSettings.layer_BOT_weapon_targeting_line_of_sight_raycasting_team_1;
            else if (Get_bot_Entity_Drone().Get_Ship().shipTeamNumber == FinalSettings.team2Number) layermask_used_for_los = FinalSettings.layer_BOT_weapon_targeting_line_of_sight_raycasting_team_2;

            Vector2 targetDirection = (target_position - world_position).normalized;
            float targetDistance = Vector2.Distance(world_position, target_position);

            RaycastHit2D[] raycast_hit = Physics2D.RaycastAll(world_position, targetDirection, targetDistance, layermask_used_for_los);
            if (raycast_hit.Length != 0) return false;
            return true;
        }
        // ## GETTERS
        public Bot_Entity_Drone Get_bot_Entity_Drone()
        {
            return bot_Entity_Drone;
        }
        public Ship Get_Ship()
        {
            return ship;
        }
        public Bot_Entity_Drone_Weapon_Targeting Get_Weapon_Targeting()
        {
            return weapon_Targeting;
        }
        public Bot_Entity_Drone_Weapon_Aiming Get_Weapon_Aiming()
        {
            return weapon_Aiming;
        }
        public Bot_Entity_Drone_Weapon_Firing Get_Bot_Entity_Drone_Weapon_Firing()
        {
            return weapon_Firing;
        }
        

    }
}
