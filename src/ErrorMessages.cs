/*
 * Holds two static integer codes, 1 and 2, for weapon-slot assignment errors.
 */
using UnityEngine;

public class ErrorMessages 
{

    public static int error_shipSelector_assignWeaponToWeaponSlot_noAvailableWeapons = 1;
    public static int error_shipSelector_assignWeaponToWeaponSlot_weaponFixtureDestroyed = 2;

}
