/*
 * Scene listener component bound to a runtime set of IBotEntity items.
 */
using UnityEngine;

namespace pelverio
{
    public class IBotEntity_RuntimeSet_SO_Event_Listener : RuntimeSet_SO_Event_Listener<IBotEntity>
    {
    }
}
