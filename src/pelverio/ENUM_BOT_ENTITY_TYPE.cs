/*
 * BOT_ENTITY_DRONE is the only bot entity kind listed, so it is also the default.
 */
using UnityEngine;

namespace pelverio
{
    public enum ENUM_BOT_ENTITY_TYPE
    {
        BOT_ENTITY_DRONE
    }
}
