/*
 * A Vector2-like pair of floats marked [System.Serializable], defaulting to (0, 0).
 */
using UnityEngine;

[System.Serializable]
public class Vector2_Serializable
{
    public float x = 0;
    public float y = 0;

    public Vector2_Serializable() { }
    public Vector2_Serializable(float x, float y)
    {
        this.x = x;
        this.y = y;
    }
}
