/*
 * Keeps one ship's shield generator fixtures in a list and forwards per-frame update and
 * fixedUpdate calls to each live one. Removal nulls a slot instead of shrinking the list, so
 * indices stay stable and every loop skips null slots. A null slot also counts as a lost generator
 * in the disconnection check.
 */
using System.Collections.Generic;

public class ShipShieldGeneratorManager
{
    public Ship ship;

    List<ShipFixture_ShieldGenerator> list_shieldGeneratorFixtures;

    public ShipShieldGeneratorManager(Ship ship)
    {
        this.ship = ship;
        init();
    }

    public void init()
    {
        list_shieldGeneratorFixtures = new List<ShipFixture_ShieldGenerator>();


        for (int i = 0; i < list_shieldGeneratorFixtures.Count; i++)
        {
            if (list_shieldGeneratorFixtures[i] != null)
            {
                list_shieldGeneratorFixtures[i].shieldGeneratorManager = this;
            }
        }
    }

    /// <summary>
    /// A generator is ticked only if its slot is filled, it has a ship fixture, and that fixture is
    /// not destroyed.
    /// </summary>
    public void update()
    {
        for (int i = 0; i < list_shieldGeneratorFixtures.Count; i++)
        {
            if (list_shieldGeneratorFixtures[i] != null && list_shieldGeneratorFixtures[i].shipFixture != null && list_shieldGeneratorFixtures[i].shipFixture.isDestroyed == false)
            {
                list_shieldGeneratorFixtures[i].update();
            }
        }
    }

    public void fixedUpdate()
    {
        for (int i = 0; i < list_shieldGeneratorFixtures.Count; i++)
        {
            if (list_shieldGeneratorFixtures[i] != null && list_shieldGeneratorFixtures[i].shipFixture != null && list_shieldGeneratorFixtures[i].shipFixture.isDestroyed == false)
            {
                list_shieldGeneratorFixtures[i].fixedUpdate();
            }
        }
    }



    public ShipFixture_ShieldGenerator get_ShipFixture_ShieldGenerator_by_index(int index)
    {
        return list_shieldGeneratorFixtures[index];
    }

    public List<ShipFixture_ShieldGenerator> getList_ShipFixture_ShieldGenerators()
    {
        return list_shieldGeneratorFixtures;
    }

    /// <summary>
    /// The manager back-reference is set before the generator is appended, so it is in place when
    /// the generator is first ticked.
    /// </summary>
    public void add_ShipFixture_ShieldGenerator_to_list(ShipFixture_ShieldGenerator shipFixture_ShieldGenerator)
    {
        shipFixture_ShieldGenerator.shieldGeneratorManager = this;
        list_shieldGeneratorFixtures.Add(shipFixture_ShieldGenerator);
    }

    public void remove_ShipFixture_ShieldGenerator_from_list(ShipFixture_ShieldGenerator shipFixture_ShieldGenerator)
    {
        // The slot is nulled rather than removed, keeping the indices of
        // get_ShipFixture_ShieldGenerator_by_index valid. If the generator is not in the list,
        // IndexOf returns -1 and the indexer throws ArgumentOutOfRangeException.
        list_shieldGeneratorFixtures[list_shieldGeneratorFixtures.IndexOf(shipFixture_ShieldGenerator)] = null;
    }

    /// <summary>
    /// Breaks every remaining shield and then blocks it from repairing or recharging.
    /// </summary>
    public void break_and_disable_all_shield_generator_shields()
    {
        for (int i = 0; i < list_shieldGeneratorFixtures.Count; i++)
        {
            if (list_shieldGeneratorFixtures[i] != null)
            {
                list_shieldGeneratorFixtures[i].shieldGeneratorShield.setBreakShield(true);
                list_shieldGeneratorFixtures[i].shieldGeneratorShield.Set_is_prevent_shield_from_repairing_and_recharging_health(true);
            }
        }
    }




    /// <summary>
    /// Returns true at the first slot that was removed, lost its fixture, was destroyed, has no
    /// ship body, or is attached to a body other than the main ship body. An empty list returns
    /// false.
    /// </summary>
    public bool Get_has_any_shield_generator_fixtures_been_destroyed_or_disconnected()
    {
        for (int i = 0; i < list_shieldGeneratorFixtures.Count; i++)
        {
            if (list_shieldGeneratorFixtures[i] == null
                    || list_shieldGeneratorFixtures[i].shipFixture == null
                    || list_shieldGeneratorFixtures[i].shipFixture.isDestroyed == true
                    || list_shieldGeneratorFixtures[i].shipFixture.shipBody == null
                    || list_shieldGeneratorFixtures[i].shipFixture.shipBody.isMainShipBody == false)
            {
                return true;
            }
        }
        return false;
    }
}
