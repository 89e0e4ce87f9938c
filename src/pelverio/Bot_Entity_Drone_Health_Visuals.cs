/*
 * Gives a bot drone's ship damaged sprites and fire-and-smoke effects as its damage state rises.
 * Awake fills four lists of grid cells, one per side, and draws the heavily damaged target as 3 or
 * 4. Each call to Set_New_Bot_ShipBody_Damaged_State sets the sprite on every fixture, then spawns
 * effects until a counter reaches the target for that state. Each spawn takes one random cell from
 * a random side list and removes that side list, so each side gives at most one effect.
 * Do_before_destroying_bot_ship_body detaches the spawned effects and lets them fade out on their
 * own.
 */
using Mirror;
using System.Collections.Generic; // include this at the top of your script to use Lists
using UnityEngine;

namespace pelverio
{
    /// <summary>
    /// Spawned effects are never removed when the state drops, because the counter only grows; they
    /// are only detached in Do_before_destroying_bot_ship_body.
    /// </summary>
    public class Bot_Entity_Drone_Health_Visuals : MonoBehaviour
    {
        /// <summary>
        /// Supplies the ship whose fixtures and shipFixtures2DArray are read by every method here.
        /// </summary>
        [SerializeField] Bot_Entity_Drone bot_Entity_Drone;


        /// <summary>
        /// Each side list holds four cell indices into the ship's shipFixtures2DArray, filled in
        /// set_ship_fixture_positions_available_for_damaged_effects.
        /// </summary>
        [Header("Lists containing ShipFixtures available for damaged effects")]
        private List<Vector2Int> list_ship_fixture_positions_available_for_damaged_effect_top = new List<Vector2Int>();
        private List<Vector2Int> list_ship_fixture_positions_available_for_damaged_effect_bottom = new List<Vector2Int>();
        private List<Vector2Int> list_ship_fixture_positions_available_for_damaged_effect_left = new List<Vector2Int>();
        private List<Vector2Int> list_ship_fixture_positions_available_for_damaged_effect_right = new List<Vector2Int>();
        /// <summary>
        /// Starts with the four side lists, and one entry is removed on every pick, so it shrinks
        /// from 4 to 0 over the object's life.
        /// </summary>
        private List<List<Vector2Int>> list_of_all_lists_containing_ship_fixture_positions_available_for_damaged_effects = new List<List<Vector2Int>>();


        [Header("Prefabs ShipFixture damaged effects")]
        [SerializeField] GameObject pf_ShipFixture_damaged_effects;

        /// <summary>
        /// Counts picks, including picks whose cell is empty or destroyed, and is never reset, so a
        /// lower target after a higher one spawns nothing.
        /// </summary>
        private int current_number_of_ship_fixtures_with_damaged_effect = 0;

        /// <summary>
        /// Targets are totals, not increments: going from Lightly (1) to Medium (2) adds one
        /// effect.
        /// </summary>
        private int number_of_ship_fixtures_with_damaged_effect_LIGHTLY_DAMAGED = 1;
        private int number_of_ship_fixtures_with_damaged_effect_MEDIUM_DAMAGED = 2;
        /// <summary>
        /// The default 4 is overwritten in Awake.
        /// </summary>
        private int number_of_ship_fixtures_with_damaged_effect_HEAVILY_DAMAGED = 4; // set on Awake()

        /// <summary>
        /// Kept so the effects can be detached and faded when the ship body is destroyed.
        /// </summary>
        private List<ShipFixture_visuals_damaged_effects_controller> list_ShipFixture_visuals_damaged_effects_controller = new List<ShipFixture_visuals_damaged_effects_controller>();





        void Awake()
        {
            // The integer overload of Random.Range excludes the maximum, so this is 3 or 4.
            number_of_ship_fixtures_with_damaged_effect_HEAVILY_DAMAGED = UnityEngine.Random.Range(3, 5); // 3 - 4
            // Must run before any damage call, since every pick reads these lists.
            set_ship_fixture_positions_available_for_damaged_effects();
        }






        /// <summary>
        /// Each side gets four cells along one edge: top at y 9, bottom at y 14, left at x 9, right
        /// at x 14, each spanning 10 to 13 on the other axis.
        /// </summary>
        void set_ship_fixture_positions_available_for_damaged_effects()
        {
            list_ship_fixture_positions_available_for_damaged_effect_top.Add(new Vector2Int(10, 9));
            list_ship_fixture_positions_available_for_damaged_effect_top.Add(new Vector2Int(11, 9));
            list_ship_fixture_positions_available_for_damaged_effect_top.Add(new Vector2Int(12, 9));
            list_ship_fixture_positions_available_for_damaged_effect_top.Add(new Vector2Int(13, 9));

            list_ship_fixture_positions_available_for_damaged_effect_bottom.Add(new Vector2Int(10, 14));
            list_ship_fixture_positions_available_for_damaged_effect_bottom.Add(new Vector2Int(11, 14));
            list_ship_fixture_positions_available_for_damaged_effect_bottom.Add(new Vector2Int(12, 14));
            list_ship_fixture_positions_available_for_damaged_effect_bottom.Add(new Vector2Int(13, 14));

            list_ship_fixture_positions_available_for_damaged_effect_left.Add(new Vector2Int(9, 10));
            list_ship_fixture_positions_available_for_damaged_effect_left.Add(new Vector2Int(9, 11));
            list_ship_fixture_positions_available_for_damaged_effect_left.Add(new Vector2Int(9, 12));
            list_ship_fixture_positions_available_for_damaged_effect_left.Add(new Vector2Int(9, 13));

            list_ship_fixture_positions_available_for_damaged_effect_right.Add(new Vector2Int(14, 10));
            list_ship_fixture_positions_available_for_damaged_effect_right.Add(new Vector2Int(14, 11));
            list_ship_fixture_positions_available_for_damaged_effect_right.Add(new Vector2Int(14, 12));
            list_ship_fixture_positions_available_for_damaged_effect_right.Add(new Vector2Int(14, 13));


            // Order of the sides doesn't matter, because the pick index is random.
            list_of_all_lists_containing_ship_fixture_positions_available_for_damaged_effects.Add(list_ship_fixture_positions_available_for_damaged_effect_top);
            list_of_all_lists_containing_ship_fixture_positions_available_for_damaged_effects.Add(list_ship_fixture_positions_available_for_damaged_effect_bottom);
            list_of_all_lists_containing_ship_fixture_positions_available_for_damaged_effects.Add(list_ship_fixture_positions_available_for_damaged_effect_left);
            list_of_all_lists_containing_ship_fixture_positions_available_for_damaged_effects.Add(list_ship_fixture_positions_available_for_damaged_effect_right);
        }






        public void Set_New_Bot_ShipBody_Damaged_State(ENUM_ShipFixture_DamagedState damagedState)
        {
            // Returns without changing sprites or effects when the ship, its body or its engine
            // fixture is missing or the body is destroyed.
            if (bot_Entity_Drone.Get_Ship() == null) return;
            if (bot_Entity_Drone.Get_Ship().mainShipBody == null) return;
            if (bot_Entity_Drone.Get_Ship().mainShipBody.isDestroyed) return;
            if (bot_Entity_Drone.Get_Ship().mainShipBody.engineFixture == null) return;
            if (bot_Entity_Drone.Get_Ship().mainShipBody.isDestroyed) return;

            // Sprites are set on every call, No_Damage included, so this also sets the fixtures'
            // sprites for an undamaged state.
            update_bot_shipBody_shipFixtures_damaged_state(damagedState);
            create_shipFixture_visual_effect(damagedState);
        }




        /// <summary>
        /// Runs over every fixture on the main body and hands the same state to each fixture's
        /// setSprite.
        /// </summary>
        public void update_bot_shipBody_shipFixtures_damaged_state(ENUM_ShipFixture_DamagedState shipFixture_DamagedState)
        {
            // Can be MainBody, Engine, Cockpit, or any other type of ShipFixture used to build a ship.

            for (int i = 0; i < bot_Entity_Drone.Get_Ship().mainShipBody.list_ALL_shipFixtures_on_this_ShipBody.Count; i++)
            {
                bot_Entity_Drone.Get_Ship().mainShipBody.list_ALL_shipFixtures_on_this_ShipBody[i].setSprite(shipFixture_DamagedState);
            }
        }







        /// <summary>
        /// Spawns effects until the counter meets the target for the state. Example:
        /// Heavily_Damaged with a target of 4 from a counter of 0 makes four picks, one from each
        /// side list, leaving the outer list empty. The largest target is 4 and there are four side
        /// lists, so the loops stop before the outer list runs out.
        /// </summary>
        void create_shipFixture_visual_effect(ENUM_ShipFixture_DamagedState shipFixture_DamagedState)
        {
            // No_Damage spawns nothing and leaves any existing effects in place.
            if (shipFixture_DamagedState == ENUM_ShipFixture_DamagedState.No_Damage)
            {
                // do nothing
            }

            else if (shipFixture_DamagedState == ENUM_ShipFixture_DamagedState.Lightly_Damaged)
            {
                while (current_number_of_ship_fixtures_with_damaged_effect < number_of_ship_fixtures_with_damaged_effect_LIGHTLY_DAMAGED)
                {
                    apply_ShipFixture_visuals_damaged_effects_to_ShipFixture(get_random_ship_fixture_position_available_for_damaged_effect());
                }
            }

            else if (shipFixture_DamagedState == ENUM_ShipFixture_DamagedState.Medium_Damaged)
            {
                while (current_number_of_ship_fixtures_with_damaged_effect < number_of_ship_fixtures_with_damaged_effect_MEDIUM_DAMAGED)
                {
                    apply_ShipFixture_visuals_damaged_effects_to_ShipFixture(get_random_ship_fixture_position_available_for_damaged_effect());
                }
            }

            else if (shipFixture_DamagedState == ENUM_ShipFixture_DamagedState.Heavily_Damaged)
            {
                while (current_number_of_ship_fixtures_with_damaged_effect < number_of_ship_fixtures_with_damaged_effect_HEAVILY_DAMAGED)
                {
                    apply_ShipFixture_visuals_damaged_effects_to_ShipFixture(get_random_ship_fixture_position_available_for_damaged_effect());
                }
            }
        }








        /// <summary>
        /// Counts the pick before checking the cell, so an empty or destroyed cell still uses up a
        /// slot and the caller's while loop still ends.
        /// </summary>
        void apply_ShipFixture_visuals_damaged_effects_to_ShipFixture(Vector2Int ship_fixture_position)
        {
            current_number_of_ship_fixtures_with_damaged_effect++;

            // Indexes the ship grid with the picked cell; no effect is made on a missing or
            // destroyed fixture.
            if (bot_Entity_Drone.Get_Ship().shipFixtures2DArray[ship_fixture_position.x, ship_fixture_position.y] == null) return;
            if (bot_Entity_Drone.Get_Ship().shipFixtures2DArray[ship_fixture_position.x, ship_fixture_position.y].isDestroyed) return;

            ShipFixture shipFixture = bot_Entity_Drone.Get_Ship().shipFixtures2DArray[ship_fixture_position.x, ship_fixture_position.y];
            
            // Spawned as a child of the fixture so it moves and turns with it.
            GameObject ob = Instantiate(pf_ShipFixture_damaged_effects, shipFixture.transform);
            ShipFixture_visuals_damaged_effects_controller shipFixture_visuals_damaged_effects_controller = ob.GetComponent<ShipFixture_visuals_damaged_effects_controller>();
            // Remembered for cleanup in Do_before_destroying_bot_ship_body.
            list_ShipFixture_visuals_damaged_effects_controller.Add(shipFixture_visuals_damaged_effects_controller);
            shipFixture_visuals_damaged_effects_controller.Play_fire_and_smoke();
        }







        /// <summary>
        /// Picks a random side list, then a random cell in it, then removes that whole side list
        /// from the outer list. The other three cells of that side are never used afterward.
        /// </summary>
        Vector2Int get_random_ship_fixture_position_available_for_damaged_effect()
        {
            int list_position_to_use = UnityEngine.Random.Range(0, list_of_all_lists_containing_ship_fixture_positions_available_for_damaged_effects.Count);
            int random_ship_fixture_position_in_list = UnityEngine.Random.Range(0, list_of_all_lists_containing_ship_fixture_positions_available_for_damaged_effects[list_position_to_use].Count);
            Vector2Int random_ship_fixture_position = list_of_all_lists_containing_ship_fixture_positions_available_for_damaged_effects[list_position_to_use][random_ship_fixture_position_in_list];
            list_of_all_lists_containing_ship_fixture_positions_available_for_damaged_effects.RemoveAt(list_position_to_use);
            return random_ship_fixture_position;
        }









        /// <summary>
        /// Detaches each spawned effect from the ship so it outlives the ship body, stops its
        /// particle systems and destroys it 5 seconds later, letting smoke and fire fade.
        /// </summary>
        public void Do_before_destroying_bot_ship_body()
        {
            // Skips the cleanup while the scene isn't loaded, for example during unloading.
            if (!this.gameObject.scene.isLoaded) return;

            // Walks backward because entries are removed with RemoveAt while looping.
            for (int i = list_ShipFixture_visuals_damaged_effects_controller.Count - 1; i >= 0; i--)
            {
                // Entries that Unity has already destroyed compare equal to null; they are skipped
                // and stay in the list.
                if (list_ShipFixture_visuals_damaged_effects_controller[i] == null)
                {
                    continue;
                }
                else
                {
                    // Unparenting first keeps the effect alive when the ship body is destroyed.
                    list_ShipFixture_visuals_damaged_effects_controller[i].transform.parent = null;
                    list_ShipFixture_visuals_damaged_effects_controller[i].Stop_all_particleSystems();
                    // The 5-second delay lets already-emitted particles finish before the object
                    // goes away.
                    Destroy(list_ShipFixture_visuals_damaged_effects_controller[i].gameObject, 5);
                    list_ShipFixture_visuals_damaged_effects_controller.RemoveAt(i);
                }
            }
        }




    }
}
