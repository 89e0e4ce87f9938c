/*
 * Hands out map-element sprites stored in inspector-assigned fields. Each getter builds a new
 * list, picks which fields to add based on an ID, and returns it; an unrecognised ID gives an
 * empty list rather than null. Both getSprite_MapObject overloads draw on the same sprite fields:
 * the short one compares literal numbers and the ushort one compares MapSettings constants.
 * Multi-part objects come back in a fixed order, such as outline before inner part. The class
 * holds no state besides the sprite fields, so the getters can be called in any order.
 */
using System.Collections.Generic;
using UnityEngine.UIElements;
using UnityEngine.InputSystem;
using System.Runtime.CompilerServices;
using System.Net.NetworkInformation;
using System.Text;  // for converting string array to byte array
using System.Net.Sockets;
using Mirror;

using UnityEngine;
using static UnityEngine.UI.GridLayoutGroup;
using Color = UnityEngine.Color;
using Debug = UnityEngine.Debug;
using static UnityEngine.EventSystems.EventTrigger;
using pelverio;
using JetBrains.Annotations;
using static Heathen.SteamworksIntegration.M_Controller;
using Int2 = UnityEngine.Vector2Int;
using static UnityEngine.Networking.UnityWebRequest;




    /// <summary>
    /// A MonoBehaviour so the sprite fields can be filled in the inspector. Texture2DManager keeps
    /// a reference to it and returns that from getTexture2DManager_MapObjects.
    /// </summary>
    public class Texture2DManager_MapObjects : MonoBehaviour
    {

    //#########################################################################################
    // Variable names
    //#########################################################################################


    // REFERENCES

    [SerializeField] //44
    Sprite sprite_TERRAIN_ID_ASTEROID_SMALL_1;

    /// <summary>
    /// The hollow medium asteroid and its inner part are returned together: outline at index 0,
    /// inner part at index 1.
    /// </summary>
    [SerializeField] //45
    Sprite sprite_TERRAIN_ID_ASTEROID_MEDIUM_HOLLOW_1;

    [SerializeField] //46
    Sprite sprite_TERRAIN_ID_ASTEROID_MEDIUM_HOLLOW_1_innerpart;

    [SerializeField] //47
    Sprite sprite_TERRAIN_ID_ASTEROID_MEDIUM_2;

    /// <summary>
    /// The big hollow asteroid and its inner part form another outline/inner pair, selected by ID
    /// 31 in the short overload.
    /// </summary>
    [SerializeField] //48
    Sprite sprite_TERRAIN_ID_ASTEROID_BIG_1;

    [SerializeField] //49
    Sprite sprite_TERRAIN_ID_ASTEROID_BIG_HOLLOW_1;

    [SerializeField] //50
    Sprite sprite_TERRAIN_ID_ASTEROID_BIG_HOLLOW_1_innerpart;


    /// <summary>
    /// The capture-the-point variant has its own outline/inner pair, chosen by ID 100 in the short
    /// overload rather than by the plain big hollow ID.
    /// </summary>
    [SerializeField] //51
    Sprite sprite_TERRAIN_ID_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_1;

    [SerializeField] //52
    Sprite sprite_TERRAIN_ID_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_1_innerpart;


    /// <summary>
    /// The LIZ pairs are selected by IDs 1031 and 1100 in the short overload.
    /// </summary>
    [SerializeField] //53
    Sprite sprite_TERRAIN_ID_LIZ_ASTEROID_BIG_HOLLOW_1;

    [SerializeField] //54
    Sprite sprite_TERRAIN_ID_LIZ_ASTEROID_BIG_HOLLOW_1_innerpart;


    [SerializeField] //55
    Sprite sprite_TERRAIN_ID_LIZ_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_1;

    [SerializeField] //56
    Sprite sprite_TERRAIN_ID_LIZ_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_1_innerpart;

    /// <summary>
    /// The three small WEN variants map to IDs 2010, 2011 and 2012 in the short overload, one
    /// sprite each.
    /// </summary>
    [SerializeField] //57
    Sprite sprite_TERRAIN_ID_WEN_ASTEROID_SMALL_1;
    [SerializeField] //58
    Sprite sprite_TERRAIN_ID_WEN_ASTEROID_SMALL_2;
    [SerializeField] //59
    Sprite sprite_TERRAIN_ID_WEN_ASTEROID_SMALL_3;

    [SerializeField] //60
    Sprite sprite_TERRAIN_ID_WEN_ASTEROID_MEDIUM_2;
    [SerializeField] //61
    Sprite sprite_TERRAIN_ID_WEN_ASTEROID_MEDIUM_3;

    [SerializeField] //62
    Sprite sprite_TERRAIN_ID_WEN_ASTEROID_BIG_1;
    [SerializeField] //63
    Sprite sprite_TERRAIN_ID_WEN_ASTEROID_BIG_2;

    [SerializeField] //64
    Sprite sprite_TERRAIN_ID_WEN_ASTEROID_BIG_HOLLOW_1;
    [SerializeField] //65
    Sprite sprite_TERRAIN_ID_WEN_ASTEROID_BIG_HOLLOW_1_innerpart;
    /// <summary>
    /// LEFT, TOP and RIGHT are each returned alone under IDs 2041, 2042 and 2043. They are never
    /// bundled with the full hollow asteroid of ID 2040.
    /// </summary>
    [SerializeField] //66
    Sprite sprite_TERRAIN_ID_WEN_ASTEROID_BIG_HOLLOW_1_LEFT;
    [SerializeField] //67
    Sprite sprite_TERRAIN_ID_WEN_ASTEROID_BIG_HOLLOW_1_TOP;
    [SerializeField] //68
    Sprite sprite_TERRAIN_ID_WEN_ASTEROID_BIG_HOLLOW_1_RIGHT;

    /// <summary>
    /// The second WEN hollow asteroid has only LEFT and RIGHT pieces, under IDs 2051 and 2052. The
    /// full pair is under 2050.
    /// </summary>
    [SerializeField] //69
    Sprite sprite_TERRAIN_ID_WEN_ASTEROID_BIG_HOLLOW_2;
    [SerializeField] //70
    Sprite sprite_TERRAIN_ID_WEN_ASTEROID_BIG_HOLLOW_2_innerpart;
    [SerializeField] //71
    Sprite sprite_TERRAIN_ID_WEN_ASTEROID_BIG_HOLLOW_2_LEFT;
    [SerializeField] //72
    Sprite sprite_TERRAIN_ID_WEN_ASTEROID_BIG_HOLLOW_2_RIGHT;

    /// <summary>
    /// The WEN capture-the-point outline/inner pairs are chosen by IDs 2100 and 2101.
    /// </summary>
    [SerializeField] //73
    Sprite sprite_TERRAIN_ID_WEN_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_1;
    [SerializeField] //74
    Sprite sprite_TERRAIN_ID_WEN_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_1_innerpart;
    [SerializeField] //75
    Sprite sprite_TERRAIN_ID_WEN_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_2;
    [SerializeField] //76
    Sprite sprite_TERRAIN_ID_WEN_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_2_innerpart;



    /// <summary>
    /// These four spawn-area layers are returned together by both getSprite_SpawnArea overloads.
    /// </summary>
    [SerializeField] //74
    Sprite sprite_SPAWN_AREA_TYPE_TOR_5_SPAWN_POINTS_ship;

    [SerializeField] //75
    Sprite sprite_SPAWN_AREA_TYPE_TOR_5_SPAWN_POINTS_openRoof;

    [SerializeField] //76
    Sprite sprite_SPAWN_AREA_TYPE_TOR_5_SPAWN_POINTS_hangar_interior;

    /// <summary>
    /// The shield sprite is also the only entry returned by getSprite_TeamShield, so replacing it
    /// changes both results.
    /// </summary>
    [SerializeField] //79
    Sprite sprite_SPAWN_AREA_TYPE_TOR_5_SPAWN_POINTS_shield;

    [SerializeField] //80
    Sprite sprite_SPAWNPOINT1_FULL;

    /// <summary>
    /// The sharp and blurred boundary lines are returned together, sharp first.
    /// </summary>
    [SerializeField] //79
    Sprite sprite_OUT_OF_MAP_BOUNDS_LINES;

    [SerializeField] //79
    Sprite sprite_OUT_OF_MAP_BOUNDS_LINES_blurred;

    /// <summary>
    /// The power-up circle and its glow are returned together, circle first.
    /// </summary>
    [SerializeField] //79
    Sprite sprite_POWER_UP_AREA_CIRCLE;

    [SerializeField] //79
    Sprite sprite_POWER_UP_AREA_CIRCLE_glow;

    [SerializeField] //79
    Sprite sprite_OBJECTIVE_CIRCLE;

    [SerializeField] //79
    Sprite sprite_OBJECTIVE_CIRCLE_glow;


    //#########################################################################################
    // GETTER AND SETTERS
    //#########################################################################################



    //273
    // [0] is the default.
    public List<Sprite> getSprite_MapObject(short TERRAIN_TYPE, short TERRAIN_OBJECT_ID)
    {
        // A new list is built on every call, so a caller may modify or keep it without affecting
        // other calls.
        List<Sprite> sprites = new List<Sprite>();

        // Only terrain type 10 is handled. Any other type returns an empty list whatever the
        // object ID is.
        if (TERRAIN_TYPE == 10)
        {
            // The first matching ID wins. An ID with no branch leaves the list empty, so callers
            // must check Count before reading index 0. A field left unassigned in the inspector is
            // added as a null entry, so a non-empty list can still hold null.
            if (TERRAIN_OBJECT_ID == 10)
                sprites.Add(sprite_TERRAIN_ID_ASTEROID_SMALL_1);
            else if (TERRAIN_OBJECT_ID == 20)
            {
                sprites.Add(sprite_TERRAIN_ID_ASTEROID_MEDIUM_HOLLOW_1);
                sprites.Add(sprite_TERRAIN_ID_ASTEROID_MEDIUM_HOLLOW_1_innerpart);
            }
            else if (TERRAIN_OBJECT_ID == 21)
                sprites.Add(sprite_TERRAIN_ID_ASTEROID_MEDIUM_2);

            else if (TERRAIN_OBJECT_ID == 30)
                sprites.Add(sprite_TERRAIN_ID_ASTEROID_BIG_1);

            else if (TERRAIN_OBJECT_ID == 31)
            {
                // Big hollow asteroid: outline at index 0, inner part at index 1, the same layout
                // as every other two-sprite branch here.
                sprites.Add(sprite_TERRAIN_ID_ASTEROID_BIG_HOLLOW_1);
                sprites.Add(sprite_TERRAIN_ID_ASTEROID_BIG_HOLLOW_1_innerpart);
            }
            else if (TERRAIN_OBJECT_ID == 100)
            {
                sprites.Add(sprite_TERRAIN_ID_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_1);
                sprites.Add(sprite_TERRAIN_ID_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_1_innerpart);
            }
            else if (TERRAIN_OBJECT_ID == 1031)
            {
                sprites.Add(sprite_TERRAIN_ID_LIZ_ASTEROID_BIG_HOLLOW_1);
                sprites.Add(sprite_TERRAIN_ID_LIZ_ASTEROID_BIG_HOLLOW_1_innerpart);
            }
            else if (TERRAIN_OBJECT_ID == 1100)
            {
                sprites.Add(sprite_TERRAIN_ID_LIZ_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_1);
                sprites.Add(sprite_TERRAIN_ID_LIZ_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_1_innerpart);
            }
            else if (TERRAIN_OBJECT_ID == 2010)
                sprites.Add(sprite_TERRAIN_ID_WEN_ASTEROID_SMALL_1);
            else if (TERRAIN_OBJECT_ID == 2011)
                sprites.Add(sprite_TERRAIN_ID_WEN_ASTEROID_SMALL_2);
            else if (TERRAIN_OBJECT_ID == 2012)
                sprites.Add(sprite_TERRAIN_ID_WEN_ASTEROID_SMALL_3);

            else if (TERRAIN_OBJECT_ID == 2021)
                sprites.Add(sprite_TERRAIN_ID_WEN_ASTEROID_MEDIUM_2);
            else if (TERRAIN_OBJECT_ID == 2022)
                sprites.Add(sprite_TERRAIN_ID_WEN_ASTEROID_MEDIUM_3);

            else if (TERRAIN_OBJECT_ID == 2030)
                sprites.Add(sprite_TERRAIN_ID_WEN_ASTEROID_BIG_1);
            else if (TERRAIN_OBJECT_ID == 2031)
                sprites.Add(sprite_TERRAIN_ID_WEN_ASTEROID_BIG_2);

            else if (TERRAIN_OBJECT_ID == 2040)
            {
                // For ID 2040 only the full outline and inner part are returned. The separate edge
                // pieces need their own IDs.
                sprites.Add(sprite_TERRAIN_ID_WEN_ASTEROID_BIG_HOLLOW_1);
                sprites.Add(sprite_TERRAIN_ID_WEN_ASTEROID_BIG_HOLLOW_1_innerpart);
            }
            else if (TERRAIN_OBJECT_ID == 2041)
                sprites.Add(sprite_TERRAIN_ID_WEN_ASTEROID_BIG_HOLLOW_1_LEFT);
            else if (TERRAIN_OBJECT_ID == 2042)
                sprites.Add(sprite_TERRAIN_ID_WEN_ASTEROID_BIG_HOLLOW_1_TOP);
            else if (TERRAIN_OBJECT_ID == 2043)
                sprites.Add(sprite_TERRAIN_ID_WEN_ASTEROID_BIG_HOLLOW_1_RIGHT);

            else if (TERRAIN_OBJECT_ID == 2050)
            {
                sprites.Add(sprite_TERRAIN_ID_WEN_ASTEROID_BIG_HOLLOW_2);
                sprites.Add(sprite_TERRAIN_ID_WEN_ASTEROID_BIG_HOLLOW_2_innerpart);
            }
            else if (TERRAIN_OBJECT_ID == 2051)
                sprites.Add(sprite_TERRAIN_ID_WEN_ASTEROID_BIG_HOLLOW_2_LEFT);
            else if (TERRAIN_OBJECT_ID == 2052)
                sprites.Add(sprite_TERRAIN_ID_WEN_ASTEROID_BIG_HOLLOW_2_RIGHT);

            else if (TERRAIN_OBJECT_ID == 2100)
            {
                sprites.Add(sprite_TERRAIN_ID_WEN_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_1);
                sprites.Add(sprite_TERRAIN_ID_WEN_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_1_innerpart);
            }
            else if (TERRAIN_OBJECT_ID == 2101)
            {
                sprites.Add(sprite_TERRAIN_ID_WEN_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_2);
                sprites.Add(sprite_TERRAIN_ID_WEN_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_2_innerpart);
            }
        }

        // The result is empty for an unknown type or ID, and never null.
        return sprites;
    }

    //274
    // [0] is the default.
    public List<Sprite> getSprite_MapObject(ushort CATEGORY_ID, ushort MAP_OBJECT_ID)
    {
        // This overload returns the same fields in the same orders as the short one, but matches
        // against MapSettings constants instead of literal numbers.
        List<Sprite> sprites = new List<Sprite>();

        // Branches are checked top to bottom and the first match wins. An ID equal to none of the
        // constants returns an empty list.
        if (MAP_OBJECT_ID == MapSettings.MAP_OBJECT_ID_ASTEROID_SMALL_1)
            sprites.Add(sprite_TERRAIN_ID_ASTEROID_SMALL_1);
        else if (MAP_OBJECT_ID == MapSettings.MAP_OBJECT_ID_ASTEROID_MEDIUM_HOLLOW_1)
        {
            sprites.Add(sprite_TERRAIN_ID_ASTEROID_MEDIUM_HOLLOW_1);
            sprites.Add(sprite_TERRAIN_ID_ASTEROID_MEDIUM_HOLLOW_1_innerpart);
        }
        else if (MAP_OBJECT_ID == MapSettings.MAP_OBJECT_ID_ASTEROID_MEDIUM_2)
            sprites.Add(sprite_TERRAIN_ID_ASTEROID_MEDIUM_2);

        else if (MAP_OBJECT_ID == MapSettings.MAP_OBJECT_ID_ASTEROID_BIG_1)
            sprites.Add(sprite_TERRAIN_ID_ASTEROID_BIG_1);

        else if (MAP_OBJECT_ID == MapSettings.MAP_OBJECT_ID_ASTEROID_BIG_HOLLOW_1)
        {
            // Outline first, inner part second, matching the short overload's ID 31 branch.
            sprites.Add(sprite_TERRAIN_ID_ASTEROID_BIG_HOLLOW_1);
            sprites.Add(sprite_TERRAIN_ID_ASTEROID_BIG_HOLLOW_1_innerpart);
        }
        else if (MAP_OBJECT_ID == MapSettings.MAP_OBJECT_ID_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_1)
        {
            sprites.Add(sprite_TERRAIN_ID_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_1);
            sprites.Add(sprite_TERRAIN_ID_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_1_innerpart);
        }
        else if (MAP_OBJECT_ID == MapSettings.MAP_OBJECT_ID_LIZ_ASTEROID_BIG_HOLLOW_1)
        {
            sprites.Add(sprite_TERRAIN_ID_LIZ_ASTEROID_BIG_HOLLOW_1);
            sprites.Add(sprite_TERRAIN_ID_LIZ_ASTEROID_BIG_HOLLOW_1_innerpart);
        }
        else if (MAP_OBJECT_ID == MapSettings.MAP_OBJECT_ID_LIZ_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_1)
        {
            sprites.Add(sprite_TERRAIN_ID_LIZ_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_1);
            sprites.Add(sprite_TERRAIN_ID_LIZ_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_1_innerpart);
        }
        else if (MAP_OBJECT_ID == MapSettings.MAP_OBJECT_ID_WEN_ASTEROID_SMALL_1)
            sprites.Add(sprite_TERRAIN_ID_WEN_ASTEROID_SMALL_1);
        else if (MAP_OBJECT_ID == MapSettings.MAP_OBJECT_ID_WEN_ASTEROID_SMALL_2)
            sprites.Add(sprite_TERRAIN_ID_WEN_ASTEROID_SMALL_2);
        else if (MAP_OBJECT_ID == MapSettings.MAP_OBJECT_ID_WEN_ASTEROID_SMALL_3)
            sprites.Add(sprite_TERRAIN_ID_WEN_ASTEROID_SMALL_3);

        else if (MAP_OBJECT_ID == MapSettings.MAP_OBJECT_ID_WEN_ASTEROID_MEDIUM_2)
            sprites.Add(sprite_TERRAIN_ID_WEN_ASTEROID_MEDIUM_2);
        else if (MAP_OBJECT_ID == MapSettings.MAP_OBJECT_ID_WEN_ASTEROID_MEDIUM_3)
            sprites.Add(sprite_TERRAIN_ID_WEN_ASTEROID_MEDIUM_3);

        else if (MAP_OBJECT_ID == MapSettings.MAP_OBJECT_ID_WEN_ASTEROID_BIG_1)
            sprites.Add(sprite_TERRAIN_ID_WEN_ASTEROID_BIG_1);
        else if (MAP_OBJECT_ID == MapSettings.MAP_OBJECT_ID_WEN_ASTEROID_BIG_2)
            sprites.Add(sprite_TERRAIN_ID_WEN_ASTEROID_BIG_2);

        else if (MAP_OBJECT_ID == MapSettings.MAP_OBJECT_ID_WEN_ASTEROID_BIG_HOLLOW_1)
        {
            // Outline first, inner part second. The LEFT, TOP and RIGHT pieces below are separate
            // IDs returning one sprite each.
            sprites.Add(sprite_TERRAIN_ID_WEN_ASTEROID_BIG_HOLLOW_1);
            sprites.Add(sprite_TERRAIN_ID_WEN_ASTEROID_BIG_HOLLOW_1_innerpart);
        }
        else if (MAP_OBJECT_ID == MapSettings.MAP_OBJECT_ID_WEN_ASTEROID_BIG_HOLLOW_1_LEFT)
            sprites.Add(sprite_TERRAIN_ID_WEN_ASTEROID_BIG_HOLLOW_1_LEFT);
        else if (MAP_OBJECT_ID == MapSettings.MAP_OBJECT_ID_WEN_ASTEROID_BIG_HOLLOW_1_TOP)
            sprites.Add(sprite_TERRAIN_ID_WEN_ASTEROID_BIG_HOLLOW_1_TOP);
        else if (MAP_OBJECT_ID == MapSettings.MAP_OBJECT_ID_WEN_ASTEROID_BIG_HOLLOW_1_RIGHT)
            sprites.Add(sprite_TERRAIN_ID_WEN_ASTEROID_BIG_HOLLOW_1_RIGHT);

        else if (MAP_OBJECT_ID == MapSettings.MAP_OBJECT_ID_WEN_ASTEROID_BIG_HOLLOW_2)
        {
            sprites.Add(sprite_TERRAIN_ID_WEN_ASTEROID_BIG_HOLLOW_2);
            sprites.Add(sprite_TERRAIN_ID_WEN_ASTEROID_BIG_HOLLOW_2_innerpart);
        }
        else if (MAP_OBJECT_ID == MapSettings.MAP_OBJECT_ID_WEN_ASTEROID_BIG_HOLLOW_2_LEFT)
            sprites.Add(sprite_TERRAIN_ID_WEN_ASTEROID_BIG_HOLLOW_2_LEFT);
        else if (MAP_OBJECT_ID == MapSettings.MAP_OBJECT_ID_WEN_ASTEROID_BIG_HOLLOW_2_RIGHT)
            sprites.Add(sprite_TERRAIN_ID_WEN_ASTEROID_BIG_HOLLOW_2_RIGHT);

        else if (MAP_OBJECT_ID == MapSettings.MAP_OBJECT_ID_WEN_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_1)
        {
            sprites.Add(sprite_TERRAIN_ID_WEN_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_1);
            sprites.Add(sprite_TERRAIN_ID_WEN_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_1_innerpart);
        }
        else if (MAP_OBJECT_ID == MapSettings.MAP_OBJECT_ID_WEN_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_2)
        {
            sprites.Add(sprite_TERRAIN_ID_WEN_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_2);
            sprites.Add(sprite_TERRAIN_ID_WEN_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_2_innerpart);
        }

        // The list is empty if no constant matched.
        return sprites;
    }




    //275
    // [0] is the default.
    public List<Sprite> getSprite_SpawnArea(short spawnAreaType)
    {
        // Type 1 is the only value handled. It gives four layers in the order ship, openRoof,
        // shield, hangar_interior. This differs from the field declaration order, so index 2 is
        // the shield and index 3 the hangar interior.
        List<Sprite> sprites = new List<Sprite>();

        if (spawnAreaType == 1)
        {
            sprites.Add(sprite_SPAWN_AREA_TYPE_TOR_5_SPAWN_POINTS_ship);
            sprites.Add(sprite_SPAWN_AREA_TYPE_TOR_5_SPAWN_POINTS_openRoof);
            sprites.Add(sprite_SPAWN_AREA_TYPE_TOR_5_SPAWN_POINTS_shield);
            sprites.Add(sprite_SPAWN_AREA_TYPE_TOR_5_SPAWN_POINTS_hangar_interior);
        }

        // Any other type returns an empty list.
        return sprites;
    }


    //275
    // [0] is the default.
    public List<Sprite> getSprite_SpawnArea(ushort spawnAreaType)
    {
        // Same four layers in the same order as the short overload, selected by a MapSettings
        // constant instead of the literal 1.
        List<Sprite> sprites = new List<Sprite>();

        if (spawnAreaType == MapSettings.MAP_OBJECT_ID_SPAWN_AREA_TYPE_RJB_5_SPAWN_POINTS)
        {
            sprites.Add(sprite_SPAWN_AREA_TYPE_TOR_5_SPAWN_POINTS_ship);
            sprites.Add(sprite_SPAWN_AREA_TYPE_TOR_5_SPAWN_POINTS_openRoof);
            sprites.Add(sprite_SPAWN_AREA_TYPE_TOR_5_SPAWN_POINTS_shield);
            sprites.Add(sprite_SPAWN_AREA_TYPE_TOR_5_SPAWN_POINTS_hangar_interior);
        }

        // The list is empty when spawnAreaType is any other value.
        return sprites;
    }

    //277
    public List<Sprite> getSprite_TeamShield(ushort spawnAreaType)
    {
        // The parameter is compared against the team-shield constant. The result holds the spawn
        // area's shield sprite or nothing.
        List<Sprite> sprites = new List<Sprite>();

        if (spawnAreaType == MapSettings.MAP_OBJECT_ID_TEAM_SHIELD_LINE1)
        {
            sprites.Add(sprite_SPAWN_AREA_TYPE_TOR_5_SPAWN_POINTS_shield);
        }

        // An unmatched value yields an empty list.
        return sprites;
    }


    //276
    public List<Sprite> getSprite_SpawnPoint()
    {
        // There is no ID to choose on, so the list always holds exactly one entry.
        List<Sprite> sprites = new List<Sprite>();

        sprites.Add(sprite_SPAWNPOINT1_FULL);

        return sprites;
    }


    //287
    public List<Sprite> getSprite_OUT_OF_MAP_BOUNDS()
    {
        // Two entries: the sharp lines at index 0 and the blurred version at index 1.
        List<Sprite> sprites = new List<Sprite>();

        sprites.Add(sprite_OUT_OF_MAP_BOUNDS_LINES);
        sprites.Add(sprite_OUT_OF_MAP_BOUNDS_LINES_blurred);

        return sprites;
    }

    //303
    public List<Sprite> getSprite_POWER_UP_AREA()
    {
        // Two entries: the circle at index 0 and its glow at index 1.
        List<Sprite> sprites = new List<Sprite>();

        sprites.Add(sprite_POWER_UP_AREA_CIRCLE);
        sprites.Add(sprite_POWER_UP_AREA_CIRCLE_glow);

        return sprites;
    }


    //393
    public List<Sprite> getSprite_ObjectiveCircle()
    {
        // One entry, the objective circle, with no ID to select on.
        List<Sprite> sprites = new List<Sprite>();

        sprites.Add(sprite_OBJECTIVE_CIRCLE);

        return sprites;
    }



}
