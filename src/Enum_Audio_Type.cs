/*
 * Audio categories: music, UI, general in-game, and in-game sounds at high, medium and low
 * priority.
 */
using UnityEngine;

public enum Enum_Audio_Type
{
    AudioType_Music,
    AudioType_UI,
    AudioType_InGame,
    AudioType_InGame_HighPriority,
    AudioType_InGame_MediumPriority,
    AudioType_InGame_LowPriority
}
