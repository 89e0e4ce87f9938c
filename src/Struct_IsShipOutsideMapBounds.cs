/*
 * Pairs a flag for whether a ship is outside the map bounds with a float counter of time spent
 * outside.
 */
using Unity.Mathematics;

public struct Struct_IsShipOutsideMapBounds
{
    public bool isOutsideMapBounds;
    public float time_counter_timeSpentOutsideMapBounds;

    public Struct_IsShipOutsideMapBounds(bool isOutsideMapBounds, float time_counter_timeSpentOutsideMapBounds)
    {
        this.isOutsideMapBounds = isOutsideMapBounds;
        this.time_counter_timeSpentOutsideMapBounds = time_counter_timeSpentOutsideMapBounds;
    }
}
