/*
 * Match phases from unset, lobby and waiting for ship selection, through countdown and early ship
 * spawning, to play, overtime and end.
 */
using UnityEngine;

public enum Enum_GameState
{
    NOT_SET,
    IN_LOBBY, // server ship selecter ui
    IS_WAITING_FOR_ENOUGH_PLAYERS_TO_SELECT_SHIP_TO_START_COUNTDOWN,
    IS_COUNTING_DOWN,
    IS_COUNTING_DOWN_AND_HAS_STARTED_SPAWNING_SHIPS_BEFORE_GAME_STARTS,
    GAME_IN_PROGRESS,
    GAME_IN_OVERTIME,
    GAME_ENDED
}
