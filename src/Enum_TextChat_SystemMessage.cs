using UnityEngine;

/// <summary>
/// Most of the messages are found in the Loc table under the 'Chat' category
/// 
/// Using Enum for the correct language: https://i2localization.com/documentation/#/Terms-Specialization-Enums
/// </summary>
public enum Enum_TextChat_SystemMessage
{
    PlayerJoinedTheGame,
    PlayerLeftTheGame,

    KickingPlayer,

    HasBeenUnmuted,
    HasBeenMuted_1day,
    HasBeenMuted_1week,
    HasBeenMuted_permanently,
    TextChat_You_have_muted_all_players,

    HasBeenUnbanned,
    HasBeenBanned_1day,
    HasBeenBanned_1week,
    HasBeenBanned_permanently,
    Unable_to_ban_player_limit_exeeded,

    SpamProtection_MutedXSeconds,

    /// <summary>
    /// The three countdown steps must stay separate members, one for each second shown.
    /// </summary>
    MultiplayerLobby_GameStartingIn3Seconds,
    MultiplayerLobby_GameStartingIn2Seconds,
    MultiplayerLobby_GameStartingIn1Seconds,
    MultiplayerLobby_GameStarting_Interrupted,

    HostChangedGameSettings_CancelReadyStatus,

    Command_Roll,
    Command_Flip,
}
