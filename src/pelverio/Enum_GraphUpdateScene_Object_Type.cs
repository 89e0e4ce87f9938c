/*
 * Internal kinds of scene objects for graph updates: spawn point, team shield, or
 * outside-map-bounds area.
 */
using UnityEngine;

namespace pelverio
{
    enum ENUM_GraphUpdateScene_Object_Type
    {
        SPAWN_POINT,
        TEAM_SHIELD,
        OUTSIDE_MAP_BOUNDS_AREA,
    }
}
