/*
 * Declares the per-hit record that explosion rays sort by, plus a plain, non-component manager
 * class that creates an empty list of raycast explosion visuals when it is constructed. The
 * record's ordering puts the hit with the largest stored fraction first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RaycastExplosionManager
{
    public GameObject prefab_RaycastExplosion;

    private List<RaycastExplosionVisual> list_explosionVisuals;

    /// <summary>
    /// This is not a MonoBehaviour, so the constructor is where the list gets created, and Unity
    /// does not call the Update and FixedUpdate methods below.
    /// </summary>
    public RaycastExplosionManager()
    {
        init();
    }

    private void init()
    {
        list_explosionVisuals = new List<RaycastExplosionVisual>();
    }

    public void update()
    {

    }

    public void addRaycastExplosionAtPosition(Vector2 position, float explosionDamage, float explosionDamageRadius, float explosionImpulsePower, float explosionImpulseRadius, int ownerPlayerID)
    {

    }

    private void Update() {

    }

    private void FixedUpdate() {

    }

}

public class RaycastExplosionSortingObject : IComparable<RaycastExplosionSortingObject> {

    public Collider2D collider;
    /// <summary>
    /// RaycastExplosion stores 1 minus the hit's fraction of the ray length here, so the value is 1
    /// at the explosion center and 0 at the ray's end.
    /// </summary>
    public float fraction;
    public Vector2 collisionPoint;

    public RaycastExplosionSortingObject(Collider2D collider, float fraction, Vector2 collisionPoint) {
        this.collider = collider;
        this.fraction = fraction;
        this.collisionPoint = collisionPoint;
    }

    public int CompareTo(RaycastExplosionSortingObject other) {
        // The comparison is reversed, which sorts in descending order. With the stored 1 −
        // fraction values, the nearest hit comes first.
        return other.fraction.CompareTo(fraction);
    }

}
