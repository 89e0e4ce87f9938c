using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Builds the fixture object of one ship cell. A cell value is the block id times ten plus the
/// rotation (0..3, each step a quarter turn clockwise), as ShipCreator_Ship_v1 stores it. In a
/// match the fixture comes from the PoolManager pool for its kind and is registered with the
/// ship's managers; in the ship builder scene the ship's builder fixture prefab is used instead.
/// </summary>
public class ShipCreator
{
    private Ship ship;

    public ShipCreator(Ship ship)
    {
        this.ship = ship;
    }

    /// <summary>
    /// The first index is the row (positionInShipArrayY), the second the column, the order
    /// ShipBuilder_ShipCreator passes them in. The cell must hold a main block, not a filler. The
    /// fixture is parented to shipBody and placed at its cell, with the grid centred on the body
    /// and positionOffset added; a 2x2 fixture sits in the middle of its four cells.
    /// </summary>
    public GameObject createShipFixtureFromShipIntArrayIndex(short[,] shipBlockInt2DArray, int positionInShipArrayY, int positionInShipArrayX, GameObject shipBody, Vector2 positionOffset)
    {
        short blockInt = shipBlockInt2DArray[positionInShipArrayY, positionInShipArrayX];
        int blockID = blockInt / 10;

        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_shipBuilder)
        {
            GameObject shipFixture_ShipBuilder_GO = Object.Instantiate(ship.prefab_ShipFixture_ShipBuilder, shipBody.transform);
            ShipFixture_ShipBuilder shipFixture_ShipBuilder = shipFixture_ShipBuilder_GO.GetComponent<ShipFixture_ShipBuilder>();
            shipFixture_ShipBuilder.blockInt = blockInt;
            shipFixture_ShipBuilder.isThruster = blockID == BlockSettings.smallThruster || blockID == BlockSettings.bigThruster_baseLeft_main;

            setLocalPositionAndRotation(shipFixture_ShipBuilder_GO.transform, shipBlockInt2DArray, positionInShipArrayY, positionInShipArrayX, positionOffset);
            setColliders(shipFixture_ShipBuilder.getBoxCollider2D_1(), shipFixture_ShipBuilder.getBoxCollider2D_2(), shipFixture_ShipBuilder.getPolygonCollider2D(), blockID);

            return shipFixture_ShipBuilder_GO;
        }

        ShipBody body = shipBody.GetComponent<ShipBody>();

        // Pooled objects wait inactive; activating first runs Awake, which the fixture needs
        // before it is parented.
        ShipFixture shipFixture = getPool(blockID).GetPooledObject();
        shipFixture.gameObject.SetActive(true);

        shipFixture.blockInt = blockInt;
        shipFixture.positionInShipArrayY = (short)positionInShipArrayY;
        shipFixture.positionInShipArrayX = (short)positionInShipArrayX;
        shipFixture.damagedState = ENUM_ShipFixture_DamagedState.No_Damage;
        shipFixture.maxHealth = BlockSettings.getBlockMaxHealth(blockID);
        shipFixture.health = shipFixture.maxHealth;

        shipFixture.setNewParentShipBody(body);
        setLocalPositionAndRotation(shipFixture.transform, shipBlockInt2DArray, positionInShipArrayY, positionInShipArrayX, positionOffset);
        setColliders(shipFixture.getBoxCollider2D_1(), shipFixture.getBoxCollider2D_2(), shipFixture.getPolygonCollider2D(), blockID);

        // Registered before the set up below, which already reaches the managers.
        if (shipFixture.get_isEngine())
        {
            ship.engineFixture = shipFixture.shipFixture_Engine;
        }
        else if (shipFixture.get_isThruster())
        {
            shipFixture.shipFixture_Thruster.setThrusterPower(BlockSettings.getThrusterPower(blockID));
            ship.ship_Thruster_Manager.add_ShipFixture_Thruster_to_list(shipFixture.shipFixture_Thruster);
        }
        else if (shipFixture.get_isWeapon())
        {
            ship.weaponManager.add_ShipFixture_Weapon_to_list(shipFixture.shipFixture_Weapon);
        }
        else if (shipFixture.get_isShieldGenerator())
        {
            ship.shieldGeneratorManager.add_ShipFixture_ShieldGenerator_to_list(shipFixture.shipFixture_ShieldGenerator);
        }
        else
        {
            body.list_normal_shipFixtures_on_this_ShipBody.Add(shipFixture);
        }

        shipFixture.Set_Up_After_Being_Enabled_And_Variables_Has_Been_Set();

        return shipFixture.gameObject;
    }

    private PooledObject_ShipFixture getPool(int blockID)
    {
        if (blockID == BlockSettings.bigEngine_topLeft_main)
            return PoolManager.instance.getPooledObject_ShipFixture_Engine();
        if (blockID == BlockSettings.smallThruster || blockID == BlockSettings.bigThruster_baseLeft_main)
            return PoolManager.instance.getPooledObject_ShipFixture_Thruster();
        if (blockID == BlockSettings.weaponSlot_topMounted_topLeft_main || blockID == BlockSettings.weaponSlot_sideMounted_left_topLeft_main || blockID == BlockSettings.weaponSlot_sideMounted_right_topLeft_main)
            return PoolManager.instance.getPooledObject_ShipFixture_Weapon();
        if (blockID == BlockSettings.shieldGenerator_topLeft_main)
            return PoolManager.instance.getPooledObject_ShipFixture_ShieldGenerator();

        return PoolManager.instance.getPooledObject_ShipFixture();
    }

    /// <summary>
    /// Rows run downward and columns to the right. For example, in a 24x24 grid the cell [0, 0]
    /// sits at (-11.5, 11.5) metres from the body centre.
    /// </summary>
    private static void setLocalPositionAndRotation(Transform t, short[,] shipBlockInt2DArray, int positionInShipArrayY, int positionInShipArrayX, Vector2 positionOffset)
    {
        int blockID = shipBlockInt2DArray[positionInShipArrayY, positionInShipArrayX] / 10;
        int rotation = shipBlockInt2DArray[positionInShipArrayY, positionInShipArrayX] % 10;

        Vector2 cellPosition = new Vector2(
            positionInShipArrayX - (shipBlockInt2DArray.GetLength(1) - 1) / 2f,
            -(positionInShipArrayY - (shipBlockInt2DArray.GetLength(0) - 1) / 2f));

        if (BlockSettings.isShipFixture2x2(blockID))
        {
            // The bottom-right offset is [column, row] to the diagonal cell, so half of it is the
            // middle of the four cells.
            int[] index_bottomRight = BlockSettings.get2x2Block_BottomRight_index(rotation);
            cellPosition += new Vector2(index_bottomRight[0] * 0.5f, -index_bottomRight[1] * 0.5f);
        }

        t.localPosition = cellPosition * FinalSettings.shipFixtureStandardSize_inMeter + positionOffset;
        t.localRotation = Quaternion.Euler(0f, 0f, -90f * rotation);
    }

    /// <summary>
    /// Shaped blocks use the polygon collider, every other block a box of its full size; the
    /// second box is not used. The density follows the block, so the body's mass adds up from its
    /// blocks.
    /// </summary>
    private static void setColliders(BoxCollider2D boxCollider2D_1, BoxCollider2D boxCollider2D_2, PolygonCollider2D polygonCollider2D, int blockID)
    {
        Vector2[] shape = getBlockColliderShape(blockID);
        float blockSize = FinalSettings.shipFixtureStandardSize_inMeter;

        boxCollider2D_2.enabled = false;

        if (shape == null)
        {
            boxCollider2D_1.size = BlockSettings.isShipFixture2x2(blockID) ? new Vector2(2 * blockSize, 2 * blockSize) : new Vector2(blockSize, blockSize);
            boxCollider2D_1.offset = Vector2.zero;
            boxCollider2D_1.density = BlockSettings.getBlockDensity(blockID);
            boxCollider2D_1.enabled = true;
            polygonCollider2D.enabled = false;
        }
        else
        {
            for (int i = 0; i < shape.Length; i++)
            {
                shape[i] *= blockSize;
            }
            polygonCollider2D.points = shape;
            polygonCollider2D.density = BlockSettings.getBlockDensity(blockID);
            polygonCollider2D.enabled = true;
            boxCollider2D_1.enabled = false;
        }
    }

    /// <summary>
    /// Outline of a 1x1 block in its unrotated frame, in cells from -0.5 to 0.5. Each outline
    /// covers the sides the block connects on in BlockSettings.canBlockConnect; for example the
    /// half block connects on the bottom edge and the lower halves of its sides, so it is the lower
    /// half of the cell. Null means a full box. Armored shapes share the regular outlines.
    /// </summary>
    private static Vector2[] getBlockColliderShape(int blockID)
    {
        int shapeID = BlockSettings.isBlockArmored(blockID) ? blockID - 50 : blockID;

        if (shapeID == BlockSettings.regular_slopedBlock) return points(-.5f, -.5f, .5f, -.5f, .5f, .5f);
        if (shapeID == BlockSettings.regular_smallGradualSlopedBlock_right) return points(-.5f, -.5f, .5f, -.5f, .5f, 0f);
        if (shapeID == BlockSettings.regular_smallGradualSlopedBlock_left) return points(-.5f, -.5f, .5f, -.5f, -.5f, 0f);
        if (shapeID == BlockSettings.regular_bigGradualSlopedBlock_right) return points(-.5f, -.5f, .5f, -.5f, .5f, .5f, -.5f, 0f);
        if (shapeID == BlockSettings.regular_bigGradualSlopedBlock_left) return points(-.5f, -.5f, .5f, -.5f, .5f, 0f, -.5f, .5f);
        if (shapeID == BlockSettings.regular_halfBlock) return points(-.5f, -.5f, .5f, -.5f, .5f, 0f, -.5f, 0f);
        if (shapeID == BlockSettings.regular_halfBlockWithSlopedCorner_left) return points(-.5f, -.5f, .5f, -.5f, .5f, 0f, 0f, 0f);
        if (shapeID == BlockSettings.regular_halfBlockWithSlopedCorner_right) return points(-.5f, -.5f, .5f, -.5f, 0f, 0f, -.5f, 0f);
        if (shapeID == BlockSettings.regular_quarterBlock) return points(0f, -.5f, .5f, -.5f, .5f, 0f, 0f, 0f);
        if (shapeID == BlockSettings.regular_slopedQuarterBlock) return points(0f, -.5f, .5f, -.5f, .5f, 0f);
        if (shapeID == BlockSettings.regular_blockWithSlopedCorner) return points(-.5f, -.5f, .5f, -.5f, .5f, .5f, 0f, .5f, -.5f, 0f);
        if (shapeID == BlockSettings.regular_diagonalBlockFat) return points(-.5f, -.5f, 0f, -.5f, .5f, 0f, .5f, .5f, 0f, .5f, -.5f, 0f);
        if (shapeID == BlockSettings.regular_diagonalBlockThin) return points(-.5f, -.5f, 0f, -.5f, .5f, 0f, .5f, .5f);
        if (shapeID == BlockSettings.regular_diagonalBlockSteep_right) return points(-.5f, -.5f, 0f, -.5f, .5f, .5f, 0f, .5f);
        if (shapeID == BlockSettings.regular_diagonalBlockSteep_left) return points(0f, -.5f, .5f, -.5f, 0f, .5f, -.5f, .5f);
        // The small thruster is 7/8 of a cell, as its density in BlockSettings assumes: the upper
        // half and a narrowing nozzle below.
        if (shapeID == BlockSettings.smallThruster) return points(-.5f, .5f, .5f, .5f, .5f, 0f, .25f, -.5f, -.25f, -.5f, -.5f, 0f);

        return null;
    }

    private static Vector2[] points(params float[] xy)
    {
        Vector2[] result = new Vector2[xy.Length / 2];
        for (int i = 0; i < result.Length; i++)
        {
            result[i] = new Vector2(xy[2 * i], xy[2 * i + 1]);
        }
        return result;
    }
}
