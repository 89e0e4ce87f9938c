/*
 * Radar visibility modes: normal, hiding enemies, hiding enemies and friends, or showing everyone
 * permanently.
 */
using UnityEngine;

public enum Enum_ShipRadarMode
{
    Normal,
    Hide_enemies,
    Hide_enemies_and_friends,
    Show_everyone_permanently
}
