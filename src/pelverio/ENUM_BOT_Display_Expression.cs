/*
 * Bot display expressions: neutral, happy, angry or hurt, with Neutral as the default.
 */
using UnityEngine;

namespace pelverio
{
    public enum ENUM_BOT_Display_Expression
    {
        Neutral,
        Happy,
        Angry,
        Hurt,
    }
}
