/*
 * Bot difficulty levels ordered Braindead, Easy, Normal, Hard, Insane, so numeric comparison
 * follows that order.
 */
using UnityEngine;

namespace pelverio
{
    public enum ENUM_Bot_Difficulty_Setting
    {
        Braindead,
        Easy,
        Normal,
        Hard,
        Insane
    }
}
