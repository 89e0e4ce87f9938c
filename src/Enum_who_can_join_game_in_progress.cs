using UnityEngine;

// This is here because the enum names are not case sensitive in the server list
public enum Enum_who_can_join_game_in_progress
{
    Anyone_can_connect,
    Reconnect_only,
    Joining_game_in_progress_DISABLED
}
