/*
 * Game modes; NO_GAMEMODE_SET is zero, so a default value means no mode is chosen.
 */
using UnityEngine;

public enum Enum_GameMode
{
    NO_GAMEMODE_SET,
    CAPTURE_THE_POINT,
    TESTING_SHIP
}
