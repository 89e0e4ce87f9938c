/*
 * How a bot picks a target: the closest available one, or a random one within range.
 */
using UnityEngine;

namespace pelverio
{
    public enum ENUM_Bot_Target_Selecting_Type
    {
        Closest_available_target,
        Random_target_within_range
    }
}
