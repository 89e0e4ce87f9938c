/*
 * Byte-backed damage levels for a ship fixture, from No_Damage (0) up to Heavily_Damaged (3).
 */
using UnityEngine;

public enum ENUM_ShipFixture_DamagedState : byte
{
    No_Damage,
    Lightly_Damaged,
    Medium_Damaged,
    Heavily_Damaged
}
