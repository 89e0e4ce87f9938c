/*
 * Keeps the thruster fixtures of one ship in a list and sets itself as each fixture's manager when
 * the fixture is added. Removing a fixture nulls its slot but leaves the slot in place, so indexes
 * stay stable. The damage check counts such null slots as lost thrusters.
 */
using System.Collections.Generic;
using UnityEngine;

namespace pelverio
{
    public class Ship_Thruster_Manager
    {
        public Ship ship;
        private List<ShipFixture_Thruster> list_ShipFixture_Thruster;

        public Ship_Thruster_Manager(Ship ship)
        {
            this.ship = ship;
            list_ShipFixture_Thruster = new List<ShipFixture_Thruster>();
        }

        public bool Get_has_any_thruster_fixtures_been_destroyed_or_disconnected()
        {
            for (int i = 0; i < list_ShipFixture_Thruster.Count; i++)
            {
                // Any missing entry, destroyed fixture, missing body, or body that is not the main
                // ship body makes this return true straight away.
                if (
                list_ShipFixture_Thruster[i] == null ||
                list_ShipFixture_Thruster[i].shipFixture == null ||
                list_ShipFixture_Thruster[i].shipFixture.isDestroyed ||
                list_ShipFixture_Thruster[i].shipFixture.shipBody == null ||
                    !list_ShipFixture_Thruster[i].shipFixture.shipBody.isMainShipBody // when a ship loses its main body   
                )
                {
                    return true;
                }
            }
            return false;
        }

        public ShipFixture_Thruster get_ShipFixture_Thruster_by_index(int index)
        {
            return list_ShipFixture_Thruster[index];
        }
        public List<ShipFixture_Thruster> getList_ShipFixture_Thruster()
        {
            return list_ShipFixture_Thruster;
        }
        public void add_ShipFixture_Thruster_to_list(ShipFixture_Thruster shipFixture_Thruster)
        {
            shipFixture_Thruster.ship_Thruster_Manager = this;
            list_ShipFixture_Thruster.Add(shipFixture_Thruster);
        }

        public void remove_ShipFixture_Weapon_from_list(ShipFixture_Thruster shipFixture_Thruster)
        {
            // Sets the slot to null instead of removing it. If the thruster is not in the list,
            // IndexOf returns -1 and the indexer throws.
            list_ShipFixture_Thruster[list_ShipFixture_Thruster.IndexOf(shipFixture_Thruster)] = null;
        }
    }
}
