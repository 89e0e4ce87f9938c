/*
 * Categories that group input actions by context, such as in-game, hangar, map editor or lobby,
 * for duplicate checks.
 */
using UnityEngine;

public enum Enum_InputAction_Check_For_Duplicate_Category
{
    NOT_SET,
    In_Game,
    Hangar,
    Map_Editor,
    Tutorial,
    Server_List,
    Multiplayer_Lobby,
    Always_Enabled,
    Used_Everywhere,
    In_Game_and_Multiplayer_Lobby
}
