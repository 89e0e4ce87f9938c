/*
 * Holds a ship preview texture together with a flag marking whether the ship is empty.
 */
using UnityEngine;

public class ShipBuilder_ShipSelector_Texture2DObject
{
    public Texture2D texture2D;
    public bool isEmpty;

    public ShipBuilder_ShipSelector_Texture2DObject(Texture2D texture2D, bool isEmpty)
    {
        this.texture2D = texture2D;
        this.isEmpty = isEmpty;
    }
}
