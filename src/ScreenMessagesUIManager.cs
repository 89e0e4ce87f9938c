/*
 * Creates, stacks and removes transient messages on a dedicated canvas. addSreenMessage
 * instantiates a message above the stack and gives it a color, a localization term and a lifetime
 * in seconds chosen by its type. It then bounces the message down into its slot and appends it to
 * the list. When a message expires or is pushed out, it calls messageDestroyed, which removes it
 * from the list and re-bounces every remaining message so the gap closes. A message's slot height
 * is its list index times space_between_messages, so the list order is the bottom-to-top order on
 * screen.
 */
using I2.Loc;
using System.Collections.Generic;
using TMPro;
using UnityEngine;


/// <summary>
/// This script manages the screenmessages in game
/// it keeps a list of all active messages, stacks them on screen
/// and moves the remaining ones when a message gets removed
/// </summary>
public class ScreenMessagesUIManager : MonoBehaviour
{
    /// <summary>
    /// Must carry a ScreenMessage_prefab component on its root, since addSreenMessage reads it with
    /// GetComponent and uses it right away.
    /// </summary>
    [SerializeField] private GameObject prefab_ScreenMessage;

    [SerializeField] private RectTransform rt_screenMessages_parent;

    [SerializeField] private Canvas canvas_this;

    /// <summary>
    /// Ordered oldest first; the index of each entry is its slot, so index 0 is the bottom message
    /// and the first one removed when the cap is exceeded.
    /// </summary>
    private List<ScreenMessage_prefab> list_ScreenMessages;

    //declare the initial local rectTransform and the distance between images 
    private float distance_to_instantiate_new_message_above_last_message = 100f;
    /// <summary>
    /// New messages start this far above their final slot and fall into it with an OutBounce ease.
    /// With 3 messages showing, a new one starts at y = 3*32 + 100 = 196 and lands at y = 96.
    /// </summary>
    private float space_between_messages = 32f;
    /// <summary>
    /// Vertical gap between slots, in local units of rt_screenMessages_parent.
    /// </summary>
    private float messageBounceDuration = .5f;
    /// <summary>
    /// Cap on visible messages; adding the 16th removes the oldest one immediately.
    /// </summary>
    private int maxNumberOfMessagesAtTheSameTime = 15;


    void Awake()
    {
        //set canvas sorting order
        canvas_this.sortingOrder = FinalSettings.Canvas_Sorting_Order_ScreenMessages;

        // Created here rather than at declaration, so destroyAllScreenMessages checks for null in
        // case it runs before Awake.
        list_ScreenMessages = new List<ScreenMessage_prefab>();
    }

    /// <summary>
    /// Shared setup for the localized branches: applies the color, sets the localization term on
    /// the Localize component of the text, then starts the lifetime timer. Any parameters the term
    /// needs are set by the caller before this runs.
    /// </summary>
    void setScreenMessageProperties(ScreenMessage_prefab screenMessage, Color color_mainText, string localization_term, float message_duration)
    {
        screenMessage.getTMP_Text().color = color_mainText;
        
        //set localized text
        screenMessage.getTMP_Text().GetComponent<Localize>().SetTerm(localization_term);

        // Starts the self-destruct coroutine; the branches pass lifetimes from 4 to 15 seconds
        // depending on how important the message is.
        screenMessage.initMessage(message_duration);
    }

    /// <summary>
    /// Builds and shows one message for the given type. optionalTextInfo is used only by the types
    /// that insert it into their text: the map name for the map editor save and delete types, the
    /// error code for the lobby connection failure, and the whole text for Custom_message. Other
    /// types ignore it.
    /// </summary>
    public void addSreenMessage(ScreenMessageType screen_message_type, string optionalTextInfo = null)
    {
        //instantiate new game object
        GameObject gameObject_newScreenMessage = Instantiate(prefab_ScreenMessage, rt_screenMessages_parent);
        // Takes the component from the root of the new instance, not from its children.
        ScreenMessage_prefab screenMessage_new = gameObject_newScreenMessage.transform.GetComponent<ScreenMessage_prefab>();
        // Linked before any timer starts, so destroyMessage can always reach the manager.
        screenMessage_new.setScreenMessagesUIManager(this);

        //set message starting position
        screenMessage_new.setStartPosition(new Vector2(0, (list_ScreenMessages.Count) * space_between_messages + distance_to_instantiate_new_message_above_last_message));

        //Map Maker

        if (screen_message_type == ScreenMessageType.MapEditor_SavedMapChanges)
        {

            //set parameters
            screenMessage_new.getLocalizationParamsManager().SetParameterValue("mapName", "<color=white>" + optionalTextInfo + "</color>", true);

            // Green marks a successful save; the map name placed in the mapName parameter above is
            // wrapped in a white color tag so it stands out inside the green text.
            setScreenMessageProperties(screenMessage_new, Color.green, StringSettings.SCREEN_MESSAGE_MAPMAKER_SAVED_MAP_CHANGES, 4);
        }
        else if (screen_message_type == ScreenMessageType.MapEditor_SavedMapAsNew)
        {

            //set parameters
            screenMessage_new.getLocalizationParamsManager().SetParameterValue("mapName", "<color=white>" + optionalTextInfo + "</color>", true);

            setScreenMessageProperties(screenMessage_new, Color.green, StringSettings.SCREEN_MESSAGE_MAPMAKER_SAVED_MAP_AS_NEW, 4);
        }
        else if (screen_message_type == ScreenMessageType.MapEditor_DeletedMap)
        {
            //set parameters
            screenMessage_new.getLocalizationParamsManager().SetParameterValue("mapName", "<color=white>" + optionalTextInfo + "</color>", true);

            // Deletion uses the same mapName parameter but shows in red.
            setScreenMessageProperties(screenMessage_new, Color.red, StringSettings.SCREEN_MESSAGE_MAPMAKER_MAP_DELETED, 4);
        }
        else if (screen_message_type == ScreenMessageType.MapEditor_SelectedMapDoesNotMeetMapRequirements)
        {
            // From here on, types without a text parameter only pick a color, a term and a
            // lifetime.
            setScreenMessageProperties(screenMessage_new, Color.red, StringSettings.SCREEN_MESSAGE_MAPMAKER_SELECTED_MAP_DOES_NOT_MEET_REQUIREMENTS, 4);
        }
        else if (screen_message_type == ScreenMessageType.SCREEN_MESSAGE_MAPMANAGER_NO_MAP_SELECTED)
        {
            setScreenMessageProperties(screenMessage_new, Color.red, StringSettings.SCREEN_MESSAGE_MAPMANAGER_NO_MAP_SELECTED, 4);
        }

        //map editor simulation
        //playing simulation
        else if (screen_message_type == ScreenMessageType.MapEditor_PlayingMapSimulation)
        {
            setScreenMessageProperties(screenMessage_new, Color.white, StringSettings.SCREEN_MESSAGE_MAPMAKER_PLAYING_MAP_SIMULATION, 4);
        }
        //stopping simulation
        else if (screen_message_type == ScreenMessageType.MapEditor_StoppingMapSimulation)
        {
            setScreenMessageProperties(screenMessage_new, Color.white, StringSettings.SCREEN_MESSAGE_MAPMAKER_STOPPING_MAP_SIMULATION, 4);
        }
        //simulation in progress
        else if (screen_message_type == ScreenMessageType.MapEditor_MapSimulation_in_progress_unable_to_do_action)
        {
            setScreenMessageProperties(screenMessage_new, Color.yellow, StringSettings.SCREEN_MESSAGE_MAPMAKER_MAP_SIMULATION_IN_PROGRESS_UNABLE_TO_DO_ACTION, 4);
        }

        //simulation in progress
        else if (screen_message_type == ScreenMessageType.MapEditor_MapSimulation_in_progress_unable_to_save_map)
        {
            setScreenMessageProperties(screenMessage_new, Color.yellow, StringSettings.SCREEN_MESSAGE_MAPMAKER_MAP_SIMULATION_IN_PROGRESS_UNABLE_TO_SAVE_MAP, 4);
        }

        //Map
        else if (screen_message_type == ScreenMessageType.MapEditor_UnableToPlaceMapObject_LimitReached)
        {
            setScreenMessageProperties(screenMessage_new, Color.yellow, StringSettings.SCREEN_MESSAGE_MAPMAKER_UNABLE_TO_PLACE_MAP_OBJECT_TOO_MANY_MAP_OBJECTS_PLACED, 4);
        }

        else if (screen_message_type == ScreenMessageType.MapEditor_UnableToDupliateMapObjects_LimitReached)
        {
            setScreenMessageProperties(screenMessage_new, Color.yellow, StringSettings.SCREEN_MESSAGE_MAPMAKER_UNABLE_TO_DUPLICATE_MAP_OBJECTS_TOO_MANY_MAP_OBJECTS_PLACED, 4);
        }

        //Ship Builder
        else if (screen_message_type == ScreenMessageType.ShipBuilder_Ship_does_not_meet_requirements)
        {
            setScreenMessageProperties(screenMessage_new, Color.red, StringSettings.SCREEN_MESSAGE_SHIPBUILDER_SHIP_DOES_NOT_MEET_REQUIREMENTS, 5);
        }

        else if (screen_message_type == ScreenMessageType.ShipBuilder_Spacecraft_copied)
        {
            setScreenMessageProperties(screenMessage_new, Color.white, StringSettings.SCREEN_MESSAGE_SHIPBUILDER_SHIP_COPIED, 5);
        }

        //Ship Manager
        else if (screen_message_type == ScreenMessageType.ShipManager_too_many_spacecrafts_selected_for_combat)
        {
            // Lasts 7 seconds, longer than most messages, as do the two hosting failures below.
            setScreenMessageProperties(screenMessage_new, Color.red, StringSettings.SHIPMANAGER_WARNING_TEXT_NUMBER_OF_SHIPS_SELECTED_FOR_COMBAT_EXEEDED, 7);
        }

        //Ship Selecter
        else if (screen_message_type == ScreenMessageType.ShipSelecter_CopyShip_ShipAlreadyExist)
        {
            setScreenMessageProperties(screenMessage_new, Color.white, StringSettings.SCREEN_MESSAGE_SHIPSELECTER_COPYSHIP_SHIP_ALREADY_SAVED, 5);
        }
        else if (screen_message_type == ScreenMessageType.ShipSelecter_CopyShip_ShipCopiedSuccessfully)
        {
            setScreenMessageProperties(screenMessage_new, Color.green, StringSettings.SCREEN_MESSAGE_SHIPSELECTER_COPYSHIP_SHIP_SAVED_SUCCESSFULLY, 5);
        }

        else if (screen_message_type == ScreenMessageType.MapManager_Select_a_map_to_create_game)
        {
            // Shows for 10 seconds; only the two invite messages below stay longer, at 15.
            setScreenMessageProperties(screenMessage_new, Color.white, StringSettings.MAPMANAGER_SELECT_A_MAP_TO_CREATE_GAME, 10);
        }

        else if (screen_message_type == ScreenMessageType.LobbyList_UnableToConnectToLobby)
        {
            //set parameters
            screenMessage_new.getLocalizationParamsManager().SetParameterValue("errorCode", "<color=red>" + optionalTextInfo + "</color>", true);

            // The error code is wrapped in a red color tag inside white text; the code is set as
            // the errorCode parameter before the term is applied.
            setScreenMessageProperties(screenMessage_new, Color.white, StringSettings.LOBBYLIST_UNABLE_TO_CONNECT_TO_LOBBY, 5);
        }

        else if (screen_message_type == ScreenMessageType.LobbyList_UnableToConnectToLobby_Reason_LobbyDoesntExist)
        {
            setScreenMessageProperties(screenMessage_new, Color.white, StringSettings.LOBBYLIST_UNABLE_TO_CONNECT_TO_LOBBY_REASON_LOBBY_DOES_NOT_EXIST_ANYMORE, 5);
        }

        else if (screen_message_type == ScreenMessageType.LobbyList_UnableToConnectToLobby_Reason_LobbyIsFull)
        {
            setScreenMessageProperties(screenMessage_new, Color.white, StringSettings.LOBBYLIST_UNABLE_TO_CONNECT_TO_LOBBY_REASON_LOBBY_IS_FULL, 5);
        }

        else if (screen_message_type == ScreenMessageType.LobbyList_UnableToConnectToLobby_Reason_YouAreBannedFromLobby)
        {
            setScreenMessageProperties(screenMessage_new, Color.white, StringSettings.LOBBYLIST_UNABLE_TO_CONNECT_TO_LOBBY_REASON_YOU_ARE_BANNED, 5);
        }

        //LobbyList When game hosted
        else if (screen_message_type == ScreenMessageType.LobbyList_UnableToHostGame_Reason_No_Playable_Spacecrafts_Selected_For_Combat)
        {
            setScreenMessageProperties(screenMessage_new, Color.red, StringSettings.LOBBYLIST_UNABLE_TO_HOST_LOBBY_REASON_NO_PLAYABLE_SPACECRAFTS_SELECTED_FOR_COMBAT, 7);
        }

        else if (screen_message_type == ScreenMessageType.LobbyList_UnableToHostGame_Reason_No_Playable_Maps_Available)
        {
            setScreenMessageProperties(screenMessage_new, Color.red, StringSettings.LOBBYLIST_UNABLE_TO_HOST_LOBBY_REASON_NO_PLAYABLE_MAPS_FOUND, 7);
        }

        //Multiplayer Lobby

        else if (screen_message_type == ScreenMessageType.MultiplayerLobby_ADD_BOT_WARNING_TEAM_FULL)
        {
            setScreenMessageProperties(screenMessage_new, Color.white, StringSettings.MULTIPLAYERLOBBY_SETTINGS_BOTS_ADD_BOT_WARNING_TEAM_FULL, 5);
        }

        //steam invites
        else if (screen_message_type == ScreenMessageType.STEAM_GAME_INVITE_ACCEPTED_IN_MAP_EDITOR)
        {
            setScreenMessageProperties(screenMessage_new, Color.red, StringSettings.STEAM_GAME_INVITE_ACCEPTED_IN_MAP_EDITOR, 15);
        }

        else if (screen_message_type == ScreenMessageType.STEAM_GAME_INVITE_ACCEPTED_IN_ANOTHER_GAME)
        {
            setScreenMessageProperties(screenMessage_new, Color.red, StringSettings.STEAM_GAME_INVITE_ACCEPTED_IN_ANOTHER_GAME, 15);
        }

        //demo app
        else if (screen_message_type == ScreenMessageType.DEMO_APP_GameLobby_Some_Server_Settings_Are_Locked)
        {
            setScreenMessageProperties(screenMessage_new, Color.yellow, StringSettings.SCREEN_MESSAGE_DEMO_APP_SERVER_SETTINGS_ARE_LOCKED, 6);
        }

        else if (screen_message_type == ScreenMessageType.DEMO_APP_GameLobby_Multiplayer_is_Locked)
        {
            setScreenMessageProperties(screenMessage_new, Color.yellow, StringSettings.DEMO_APP_UNABLE_TO_INVITE_FRIENDS_MULTIPLAYER_IS_LOCKED, 6);
        }
        else if (screen_message_type == ScreenMessageType.Custom_message)
        {
            // Bypasses localization: the raw string is written straight into the text component,
            // in white, for 5 seconds.
            screenMessage_new.getTMP_Text().color = Color.white;
            screenMessage_new.getTMP_Text().text = optionalTextInfo;

            screenMessage_new.initMessage(5);
        }


        //no message set cause there was an error
        else
        {
            // Any type not matched above still produces a visible message, in red with fixed error
            // text, so the stack layout and lifetime handling stay the same.
            screenMessage_new.getTMP_Text().color = Color.red;
            screenMessage_new.getTMP_Text().text = "ERROR: NO TEXT SET";

            // Same 5 second lifetime as a custom message.
            screenMessage_new.initMessage(5);
        }

        //set bounce to position
        screenMessage_new.setBounceToPosition(new Vector2(0, 0 + (list_ScreenMessages.Count) * space_between_messages), messageBounceDuration);

        //add screen message to list
        list_ScreenMessages.Add(screenMessage_new);

        //if is too many messages active, then delete first message
        if (list_ScreenMessages.Count > maxNumberOfMessagesAtTheSameTime)
        {
            // Removes the oldest entry. Through messageDestroyed this also shifts every message
            // down by one slot, including the one just added: the 16th message, which was heading
            // to y = 480, is re-sent to y = 448.
            list_ScreenMessages[0].destroyMessage();
        }
    }

    /// <summary>
    /// Convenience entry for free text that skips the type switch, showing the string unlocalized
    /// for 5 seconds.
    /// </summary>
    public void addScreenMessage_Custom(string screenMessage)
    {
        addSreenMessage(ScreenMessageType.Custom_message, screenMessage);
    }

    /// <summary>
    /// Called by each message from its destroyMessage. The list is searched by reference, and the
    /// remaining messages are repositioned whether or not the message was found.
    /// </summary>
    public void messageDestroyed(ScreenMessage_prefab screenMessage)
    {
        list_ScreenMessages.Remove(screenMessage);

        update_positions_after_message_deleted();
    }

    /// <summary>
    /// Each destroyMessage call removes its entry through messageDestroyed, so the list shrinks
    /// during the loop. Walking from the end keeps each index valid, and every removal also
    /// triggers a reposition of the messages still left.
    /// </summary>
    public void destroyAllScreenMessages()
    {
        if (list_ScreenMessages != null)
        {
            //iterate backwards, destroying a message removes it from the list
            for (int i = list_ScreenMessages.Count - 1; i >= 0; i--)
            {
                list_ScreenMessages[i].destroyMessage();
            }
        }
    }

    /// <summary>
    /// Re-sends every message to the slot for its current index. With 0.5 second bounce tweens, the
    /// remaining stack visibly drops to close the gap left by the removed message.
    /// </summary>
    public void update_positions_after_message_deleted()
    {
        for (int i = 0; i < list_ScreenMessages.Count; i++)
        {
            //set new position
            list_ScreenMessages[i].setBounceToPosition(new Vector2(0, 0 + (i) * space_between_messages), messageBounceDuration);
        }
    }
}
