/*
 * Builds and updates the editable ship in the ship builder from a 2D grid of short block codes.
 * Start activates the builder ship and creates the ship body. createNewFullShip clears every
 * fixture and rebuilds the whole grid. editCurrentShip compares the new grid with the stored copy
 * of the last one and rebuilds only the cells that differ. Each fixture comes from the ship
 * creator reached through ship_ShipBuilder and is registered in the body at its grid index. The
 * mass and center-of-mass getters read the body's Rigidbody2D and return zero when the body or its
 * rigidbody is missing.
 */
using UnityEngine;

public class ShipBuilder_ShipCreator : MonoBehaviour
{
    [SerializeField]
    private ShipBuilderManager shipBuilderManager;
    [SerializeField]
    private Ship_ShipBuilder ship_ShipBuilder;
    [SerializeField]
    private ShipBody_ShipBuilder pf_ShipBody_ShipBuilder;
    private ShipBody_ShipBuilder shipBody;

    /// <summary>
    /// Copy of the last grid applied by createNewFullShip or editCurrentShip. editCurrentShip
    /// compares against it cell by cell, so a full create must run before the first edit.
    /// </summary>
    private short[,] shipBlockInt2DArray_current;


    public Vector2 getShipBody_CenterOfMass()
    {
        if (shipBody == null) return Vector2.zero;
        if (shipBody.transform.GetComponent<Rigidbody2D>() == null) return Vector2.zero;
        Vector2 vector2 = shipBody.transform.GetComponent<Rigidbody2D>().centerOfMass;
        return shipBody.transform.GetComponent<Rigidbody2D>().centerOfMass;
    }

    public float getShipWeight()
    {
        if (shipBody == null) return 0f;
        if (shipBody.transform.GetComponent<Rigidbody2D>() == null) return 0f;
        return shipBody.transform.GetComponent<Rigidbody2D>().mass;
    }


    void Start()
    {
        ship_ShipBuilder.gameObject.SetActive(true);
        // The body only exists after this, so create and edit calls made before Start would find
        // shipBody null.
        shipBody = Instantiate(pf_ShipBody_ShipBuilder);
    }

    public void createNewFullShip(short[,] shipBlockInt2DArray)
    {
        Debug.Log("[ShipBuilder_ShipCreator] createFullShip()");
        destroy_all_current_ShipFixtures();

        // A clone is stored so that later changes the caller makes to its own array do not alter
        // the baseline that edits are compared against.
        shipBlockInt2DArray_current = shipBlockInt2DArray.Clone() as short[,];

        // Sizes the body's fixture grid to the input grid. editCurrentShip later indexes the
        // stored grid with the new grid's bounds, so edits must keep the same dimensions.
        shipBody.CreateNewShipFixtures2DArray(
            shipBlockInt2DArray_current.GetLength(0),
            shipBlockInt2DArray_current.GetLength(1));
        for (short x = 0; x < shipBlockInt2DArray.GetLength(0); x++)
        {
            for (short y = 0; y < shipBlockInt2DArray.GetLength(1); y++)
            {
                // A code of 0 is empty space. Otherwise the code divided by 10 is the block ID
                // tested for filler; for example, 123 / 10 gives 12 under integer division. Filler
                // cells get no fixture of their own.
                if (shipBlockInt2DArray[x, y] == 0) // empty space
                {
                    // do nothing
                }
                else if (BlockSettings.isBlockIDFillerBlock(shipBlockInt2DArray[x, y] / 10))  // is filler block
                {
                    // do nothing
                }
                else
                {
                    // create new ship fixture
                    ShipFixture_ShipBuilder shipFixture_ShipBuilder = ship_ShipBuilder.getShip().getShipCreator().createShipFixtureFromShipIntArrayIndex(shipBlockInt2DArray, x, y, shipBody.gameObject, Vector2.zero).GetComponent<ShipFixture_ShipBuilder>();
                    shipBody.addShipFixture_in_index(shipFixture_ShipBuilder, x, y);
                }
            }
        }
    }

    public void editCurrentShip(short[,] shipBlockInt2DArray)
    {
        Debug.Log("[ShipBuilder_ShipCreator] editCurrentShip()");

        for (short x = 0; x < shipBlockInt2DArray.GetLength(0); x++)
        {
            for (short y = 0; y < shipBlockInt2DArray.GetLength(1); y++)
            {
                // Only cells whose code differs from the stored grid are touched. A changed cell
                // loses its old fixture first, so changing it to 0 or to a filler code simply
                // removes the fixture.
                if (shipBlockInt2DArray_current[x, y] == shipBlockInt2DArray[x, y])
                {
                    // no change
                    continue;
                }

                // destroy existing ship fixture
                if (shipBody.getShipFixtures2DArray()[x, y] != null)
                {
                    Debug.Log("Destroy fixture at pos [" + x.ToString() + ", " + y.ToString() + "]");
                    shipBody.destroyShipFixture_in_index(x, y);
                }


                // create new ship fixture
                if (shipBlockInt2DArray[x, y] == 0) // empty space
                {
                    // do nothing
                }
                else if (BlockSettings.isBlockIDFillerBlock(shipBlockInt2DArray[x, y] / 10))  // is filler block
                {
                    // do nothing
                }
                else
                {
                    Debug.Log("Create new fixture at pos [" + x.ToString() + ", " + y.ToString() + "]");
                    ShipFixture_ShipBuilder shipFixture_ShipBuilder = ship_ShipBuilder.getShip().getShipCreator().createShipFixtureFromShipIntArrayIndex(shipBlockInt2DArray, x, y, shipBody.gameObject, Vector2.zero).GetComponent<ShipFixture_ShipBuilder>();
                    shipBody.addShipFixture_in_index(shipFixture_ShipBuilder, x, y);
                }
            }
        }
        // Stored only after the loop, so the next edit compares against the state just applied.
        shipBlockInt2DArray_current = shipBlockInt2DArray.Clone() as short[,];
    }

    private void destroy_all_current_ShipFixtures()
    {
        shipBody.destroy_all_current_ShipFixtures();
    }

    public ShipBody_ShipBuilder getShipBody_ShipBuilder()
    {
        return shipBody;
    }
}
