/*
 * Declares an empty MonoBehaviour for the ship builder's ship selector.
 */
using UnityEngine;

public class ShipBuilder_ShipSelector : MonoBehaviour
{
}
