using UnityEngine;

/// <summary>
/// Category codes sort map objects by kind; ID codes pick a type within a category. IDs repeat
/// across categories, so 100 names different objects in different categories and an ID only has
/// meaning with its category.
/// </summary>
public static class MapSettings
{
    public static int MAP_V4 = 4;
    /// <summary>
    /// Maps are saved using the version this points to, currently MAP_V4.
    /// </summary>
    public static int SAVE_MAPS_AS_MAP_VERSION_NUMBER = MAP_V4;

    /// <summary>
    /// CREATING_SHIP_AREA uses 10 as both its category and its ID.
    /// </summary>
    public static ushort MAP_OBJECT_CATEGORY_CREATING_SHIP_AREA = 10;

    public static ushort MAP_OBJECT_CATEGORY_OUTER_MAP_BORDER = 101;
    public static ushort MAP_OBJECT_CATEGORY_MAP_BORDER = 102;

    public static ushort MAP_OBJECT_CATEGORY_OUTSIDE_MAP_BOUNDS_AREA = 200;

    public static ushort MAP_OBJECT_CATEGORY_SPAWN_AREA = 300;
    public static ushort MAP_OBJECT_CATEGORY_SPAWN_POINT = 400;

    public static ushort MAP_OBJECT_CATEGORY_TEAM_SHIELD = 500;
    public static ushort MAP_OBJECT_CATEGORY_TERRAIN_REDIRECTOR = 550;

    public static ushort MAP_OBJECT_CATEGORY_DYNAMIC_TERRAIN_OBJECT = 600;

    public static ushort MAP_OBJECT_CATEGORY_POWERUP_SPAWN_AREA = 700;


    


    //creating ship area SERVER
    public static ushort MAP_OBJECT_ID_CREATING_SHIP_AREA_TYPE_NORMAL = 10;

    //outer map border, used for checking if ship leaves bounds
    public static ushort MAP_OBJECT_ID_OUTER_MAP_BORDER_TYPE_NORMAL = 100;
    public static ushort MAP_OBJECT_ID_OUTER_MAP_BORDER_TYPE_PORTAL_ENCLOSURE = 200;

    //ids in this category all get set to the same value. One category = one id
    public static ushort MAP_OBJECT_ID_OUTSIDE_MAP_BOUNDS_AREA_RECTANGLE1 = 100;

    //the actual spawn areas on the map that the player spawns in. You cant use this to check if a player
    //left the map bounds, bc you cant set these to high values because it will break the map
    //  1 team can have many spawn areas, same goes for the second team
    //  Each Arena Server can only have a maximum of 2 teams playing
    //Each spawn area can have many spawn points
    public static ushort MAP_OBJECT_ID_SPAWN_AREA_TYPE_NOT_SET = 0;
    public static ushort MAP_OBJECT_ID_SPAWN_AREA_TYPE_RJB_5_SPAWN_POINTS = 100;//rjb = rectangle, jus edges = circles, 5 spawn points thats it.
    public static ushort MAP_OBJECT_ID_SPAWN_AREA_TYPE_VALMETRO_5_SPAWN_POINTS = MAP_OBJECT_ID_SPAWN_AREA_TYPE_RJB_5_SPAWN_POINTS; // the same five-point spawn area, as the map preview names it

    public static ushort MAP_OBJECT_ID_SPAWN_POINT_NORMAL1 = 100;


    /// <summary>
    /// The team shield and redirector IDs are short, while most other IDs are ushort.
    /// </summary>
    public static short MAP_OBJECT_ID_TEAM_SHIELD_LINE1 = 1500;//same id for all teams

    public static short MAP_OBJECT_ID_REDIRECTOR_REVERSE_DYNAMIC_TERRAIN = 2200;
    public static short MAP_OBJECT_ID_REDIRECTOR_DIRECTIONAL_DYNAMIC_TERRAIN = 2201;


    //OBJECT TERRAIN---------------------------------------------------------
    public static ushort MAP_OBJECT_ID_ASTEROID_SMALL_1 = 10;
    public static ushort MAP_OBJECT_ID_ASTEROID_MEDIUM_HOLLOW_1 = 20;
    public static ushort MAP_OBJECT_ID_ASTEROID_MEDIUM_2 = 21;
    public static ushort MAP_OBJECT_ID_ASTEROID_BIG_1 = 30;
    public static ushort MAP_OBJECT_ID_ASTEROID_BIG_HOLLOW_1 = 31;

    //CAPTURE THE POINT, put these seperately to set it to a different state no matt how you set the difficulty
    public static ushort MAP_OBJECT_ID_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_1 = 100;



    public static ushort MAP_OBJECT_ID_LIZ_ASTEROID_SMALL_1 = 1010;
    public static ushort MAP_OBJECT_ID_LIZ_ASTEROID_MEDIUM_HOLLOW_1 = 1020;
    public static ushort MAP_OBJECT_ID_LIZ_ASTEROID_MEDIUM_2 = 1021;
    public static ushort MAP_OBJECT_ID_LIZ_ASTEROID_BIG_1 = 1030;
    public static ushort MAP_OBJECT_ID_LIZ_ASTEROID_BIG_HOLLOW_1 = 1031;

    public static ushort MAP_OBJECT_ID_LIZ_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_1 = 1100;



    public static ushort MAP_OBJECT_ID_WEN_ASTEROID_SMALL_1 = 2010;
    public static ushort MAP_OBJECT_ID_WEN_ASTEROID_SMALL_2 = 2011;
    public static ushort MAP_OBJECT_ID_WEN_ASTEROID_SMALL_3 = 2012;

    public static ushort MAP_OBJECT_ID_WEN_ASTEROID_MEDIUM_2 = 2021;
    public static ushort MAP_OBJECT_ID_WEN_ASTEROID_MEDIUM_3 = 2022;

    public static ushort MAP_OBJECT_ID_WEN_ASTEROID_BIG_1 = 2030;
    public static ushort MAP_OBJECT_ID_WEN_ASTEROID_BIG_2 = 2031;

    public static ushort MAP_OBJECT_ID_WEN_ASTEROID_BIG_HOLLOW_1 = 2040;
    public static ushort MAP_OBJECT_ID_WEN_ASTEROID_BIG_HOLLOW_1_LEFT = 2041;
    public static ushort MAP_OBJECT_ID_WEN_ASTEROID_BIG_HOLLOW_1_TOP = 2042;
    public static ushort MAP_OBJECT_ID_WEN_ASTEROID_BIG_HOLLOW_1_RIGHT = 2043;

    public static ushort MAP_OBJECT_ID_WEN_ASTEROID_BIG_HOLLOW_2 = 2050;
    public static ushort MAP_OBJECT_ID_WEN_ASTEROID_BIG_HOLLOW_2_LEFT = 2051;
    public static ushort MAP_OBJECT_ID_WEN_ASTEROID_BIG_HOLLOW_2_RIGHT = 2052;

    public static ushort MAP_OBJECT_ID_WEN_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_1 = 2100;
    public static ushort MAP_OBJECT_ID_WEN_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_2 = 2101;


    /// <summary>
    /// Stored as short, like the parameter of IS_TERRAIN_ID_CAPTURE_THE_POINT_POINT.
    /// </summary>
    public static short MAP_OBJECT_ID_CAPTURETHEPOINT_POINT_POINT_ONLY = 3000;


    /// <summary>
    /// True only for the five listed capture-the-point IDs. A new capture-the-point terrain ID has
    /// to be added to this list, otherwise it returns false. The ushort constants are widened to
    /// int before being compared with the short parameter.
    /// </summary>
    public static bool IS_TERRAIN_ID_CAPTURE_THE_POINT_POINT(short terrainID)
    {
        if (terrainID == MAP_OBJECT_ID_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_1 ||
            terrainID == MAP_OBJECT_ID_LIZ_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_1 ||
            terrainID == MAP_OBJECT_ID_WEN_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_1 ||
            terrainID == MAP_OBJECT_ID_WEN_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_2 ||
            terrainID == (MAP_OBJECT_ID_CAPTURETHEPOINT_POINT_POINT_ONLY))
        {
            return true;
        }

        return false;
    }





    //------------------------------------------------------------------------


    public static short MAP_OBJECT_ID_POWERUP_SPAWN_AREA_TYPE_CIRCLE_1 = 100;


}
