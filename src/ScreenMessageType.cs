/*
 * Lists the on-screen messages the game can show, grouped by area: map editor saves, limits and
 * simulation, map manager, ship builder and selecter, lobby list connection and hosting failures,
 * multiplayer lobby, Steam invites, demo locks, and a catch-all Custom_message.
 */
using UnityEngine;

public enum ScreenMessageType
{
    /// <summary>
    /// MapEditor_SavedMapChanges is value 0, the default for any field of this type.
    /// </summary>
    MapEditor_SavedMapChanges,
    MapEditor_SavedMapAsNew,
    MapEditor_DeletedMap,

    MapEditor_SelectedMapDoesNotMeetMapRequirements,
    MapEditor_UnableToPlaceMapObject_LimitReached,
    MapEditor_UnableToDupliateMapObjects_LimitReached,

    MapEditor_PlayingMapSimulation,
    MapEditor_StoppingMapSimulation,
    MapEditor_MapSimulation_in_progress_unable_to_do_action,
    MapEditor_MapSimulation_in_progress_unable_to_save_map,

    SCREEN_MESSAGE_MAPMANAGER_NO_MAP_SELECTED,

    ShipBuilder_Ship_does_not_meet_requirements,
    ShipBuilder_Spacecraft_copied,

    ShipManager_too_many_spacecrafts_selected_for_combat,

    ShipSelecter_CopyShip_ShipAlreadyExist,
    ShipSelecter_CopyShip_ShipCopiedSuccessfully,

    /// <summary>
    /// The generic connection failure comes first, followed by three variants that each name a
    /// specific reason.
    /// </summary>
    LobbyList_UnableToConnectToLobby,
    LobbyList_UnableToConnectToLobby_Reason_LobbyDoesntExist,
    LobbyList_UnableToConnectToLobby_Reason_LobbyIsFull,
    LobbyList_UnableToConnectToLobby_Reason_YouAreBannedFromLobby,

    LobbyList_UnableToHostGame_Reason_No_Playable_Spacecrafts_Selected_For_Combat,
    LobbyList_UnableToHostGame_Reason_No_Playable_Maps_Available,

    MultiplayerLobby_ADD_BOT_WARNING_TEAM_FULL,

    MapManager_Select_a_map_to_create_game,

    STEAM_GAME_INVITE_ACCEPTED_IN_MAP_EDITOR,
    STEAM_GAME_INVITE_ACCEPTED_IN_ANOTHER_GAME,

    DEMO_APP_GameLobby_Some_Server_Settings_Are_Locked,
    DEMO_APP_GameLobby_Multiplayer_is_Locked,

    /// <summary>
    /// Custom_message is last, so members added before it shift its numeric value.
    /// </summary>
    Custom_message
}
