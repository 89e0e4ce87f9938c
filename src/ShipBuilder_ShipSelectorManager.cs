/*
 * Declares an empty MonoBehaviour for the ship builder's ship selector manager.
 */
using UnityEngine;

public class ShipBuilder_ShipSelectorManager : MonoBehaviour
{
}
