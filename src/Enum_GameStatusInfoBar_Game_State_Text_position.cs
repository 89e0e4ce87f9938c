/*
 * Internal choice of where the status bar's game state text sits: normal, or above the ship
 * selecter.
 */
using UnityEngine;

enum Enum_GameStatusInfoBar_Game_State_Text_position
{
    Normal,
    Above_Ship_Selecter
}
