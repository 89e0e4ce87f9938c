/*
 * Tracks a bot drone's health and turns damage into either destruction of its engine fixture or a
 * damaged-state step. set_bot_ship_starting_health must run before damage arrives, as it fills the
 * maximum and current health that damage is measured against. The chosen state goes to a synced
 * variable on Bot_Entity_Drone_Networked, whose hook passes it to the visuals component held here.
 */
using UnityEngine;

namespace pelverio
{
    public class Bot_Entity_Drone_Health_Manager : MonoBehaviour
    {
        [SerializeField] private Bot_Entity_Drone bot_Entity_Drone;
        [SerializeField] private Bot_Entity_Drone_Health_Visuals bot_Entity_Drone_Health_Visuals;

        float bot_max_starting_health;
        float bot_current_health;

        private void Awake()
        {
        }

        public void set_bot_ship_starting_health()
        {
            // Maximum health is the bot drone base health times the difficulty multiplier times
            // the all-bots multiplier; for example 100 × 1.5 × 2 gives 300, which also becomes the
            // current health.
            bot_max_starting_health = GameSettingsManager.getCurrentGameSettings().settings_Bots.bot_drone_ship_health.value * 
                Static_Bot_Settings.Get_Bot_Difficulty_Settings(bot_Entity_Drone.Get_Bot_Difficulty_Setting()).bot_drone_ship_health_multiplier * GameSettingsManager.getCurrentGameSettings().settings_Bots.bot_health_multiplier_all_bots;
            bot_current_health = bot_max_starting_health;
        }

        public void Deal_Damage_to_Bot(float damage_dealt_negative_number, ulong taking_Damage_From_PlayerID)
        {
            // Damage is subtracted first, so it still counts when the ship, its body or its engine
            // fixture is missing or destroyed; those cases then return with no visual change.
            bot_current_health += damage_dealt_negative_number;

            if (bot_Entity_Drone.Get_Ship() == null) return;
            if (bot_Entity_Drone.Get_Ship().mainShipBody == null) return;
            if (bot_Entity_Drone.Get_Ship().mainShipBody.isDestroyed) return;
            if (bot_Entity_Drone.Get_Ship().mainShipBody.engineFixture == null) return;
            if (bot_Entity_Drone.Get_Ship().mainShipBody.engineFixture.isDestroyed) return;

            if (bot_current_health <= 0)
            {
                bot_Entity_Drone.Get_Ship().mainShipBody.engineFixture.destroyFixture(bot_Entity_Drone.Get_Ship().isPlayFixtureDestroyedParticleEffectsAndExplosions(), false);
                return;
            }

            // Health as a percent of maximum is tested against damaged3, then damaged2, then
            // damaged1, and the first threshold it falls below wins; e.g. 30 of 300 is 10 percent,
            // so a damaged3 threshold of 25 gives Heavily_Damaged. Above every threshold the state
            // is left unchanged.
            if ((bot_current_health / bot_max_starting_health) * 100f < GameSettingsManager.getCurrentGameSettings().settings_Ship.shipFixture_sprite_damaged3_threshold)
            {
                Set_Bot_ShipBody_Damaged_State(ENUM_ShipFixture_DamagedState.Heavily_Damaged);
                return;
            }

            if ((bot_current_health / bot_max_starting_health) * 100f < GameSettingsManager.getCurrentGameSettings().settings_Ship.shipFixture_sprite_damaged2_threshold)
            {
                Set_Bot_ShipBody_Damaged_State(ENUM_ShipFixture_DamagedState.Medium_Damaged);
                return;
            }

            if ((bot_current_health / bot_max_starting_health) * 100f < GameSettingsManager.getCurrentGameSettings().settings_Ship.shipFixture_sprite_damaged1_threshold)
            {
                Set_Bot_ShipBody_Damaged_State(ENUM_ShipFixture_DamagedState.Lightly_Damaged);
                return;
            }

        }

        public void Do_before_destroying_bot_ship_body()
        {
            bot_Entity_Drone_Health_Visuals.Do_before_destroying_bot_ship_body();
        }


        // -------------- Hooks for setting health -------------


        public void Set_Bot_ShipBody_Damaged_State(ENUM_ShipFixture_DamagedState damagedState)
        {
            // Only a changed state is written to the synced variable whose hook updates the
            // visuals.
            if (bot_Entity_Drone.Get_Bot_Entity_Drone_Networked().Get_syncVar_bot_ship_damaged_state() == damagedState) return;
            bot_Entity_Drone.Get_Bot_Entity_Drone_Networked().Set_syncVar_bot_ship_damaged_state(damagedState);
        }

        public float Get_current_health()
        {
            return bot_current_health;
        }

        public Bot_Entity_Drone_Health_Visuals Get_Bot_Entity_Drone_Health_Visuals()
        {
            return bot_Entity_Drone_Health_Visuals;
        }
    }
}
