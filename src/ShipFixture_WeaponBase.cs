/*
 * Declares an empty component type with no fields or methods.
 */
using pelverio;
using System.Numerics;
using UnityEngine;
using Mirror;

public class ShipFixture_WeaponBase : MonoBehaviour
{
}
