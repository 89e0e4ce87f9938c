/*
 * Holds editor-set data for one ship fixture in the ship builder: a block id, two box colliders
 * and a polygon collider exposed through getters, and thruster settings. The settings are which
 * movement directions the fixture can power and its offset from the ship's centre of mass. The
 * code here contains no logic.
 */
using UnityEngine;


public class ShipFixture_ShipBuilder : MonoBehaviour
{
    public short blockInt;


    [Header("Colliders")]
    [SerializeField] BoxCollider2D boxCollider2D_1;
    [SerializeField] BoxCollider2D boxCollider2D_2;
    [SerializeField] PolygonCollider2D polygonCollider2D;

    public BoxCollider2D getBoxCollider2D_1()
    {
        return boxCollider2D_1;
    }
    public BoxCollider2D getBoxCollider2D_2()
    {
        return boxCollider2D_2;
    }
    public PolygonCollider2D getPolygonCollider2D()
    {
        return polygonCollider2D;
    }





    public bool isThruster = false;

    public bool isCanPowerForward = false;
    public bool isCanPowerReverse = false;
    public bool isCanPowerStrafeRight = false;
    public bool isCanPowerStrafeLeft = false;
    public bool isCanPowerRotateRight = false;
    public bool isCanPowerRotateLeft = false;

    /// <summary>
    /// Defaults to zero, meaning the thruster sits at the centre of mass until this is set.
    /// </summary>
    public Vector2 thrusterPositionFromCenterOfMass = new Vector2(0, 0);




}
