/*
 * Each frame on the server, when bot debug drawing is switched on and the drone's ship has been
 * set up, draws an in-game text label at the ship's engine fixture naming the bot's current
 * behaviour state.
 */
using Drawing;
using Mirror;
using Unity.Mathematics;
using UnityEngine;

namespace pelverio
{
    public class Bot_Entity_Drone_DEBUG_DRAWER : MonoBehaviour
    {
        [SerializeField] private Bot_Entity_Drone bot_Entity_Drone;

        Vector2 draw_pos_health;
        Vector2 draw_pos_behaviour_state;

        void Update()
        {
            Debug_Draw();
        }

        private void Debug_Draw()
        {
            if (!NetworkServer.active) return;
            if (!Static_Bot_Settings.STATIC_IS_ENABLE_BOT_DEBUG_DRAWING) return;
            // Returns until ship setup has completed, because the lines below reach through the
            // ship to its engine fixture.
            if (!bot_Entity_Drone.Get_has_set_up_ship_on_both_Server_and_Client()) return;
            draw_pos_health = bot_Entity_Drone.Get_Ship().mainShipBody.engineFixture.transform.position;
            draw_pos_behaviour_state = bot_Entity_Drone.Get_Ship().mainShipBody.engineFixture.transform.position;
            Draw.ingame.Label2D((float3)bot_Entity_Drone.Get_Ship().mainShipBody.engineFixture.transform.position, bot_Entity_Drone.Get_Behaviour_State_Manager().Get_current_IBot_Behaviour_State().Get_Behavour_State_String(), 14, LabelAlignment.Center);
        }
    }
}
