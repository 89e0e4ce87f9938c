using System.Collections.Generic;
using I2.Loc;
using Mirror;
using Steamworks;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The local player's text chat window, in the lobby and in the match. It shows and hides the chat
/// box, holds the typing state and the messaging channel (all or team), sends the typed message
/// through TextChat_Networked and creates the received chat and system messages from the
/// TextChat_TextMessage prefab. It outlives scene loads; the network master destroys it when the
/// player leaves the server.
/// </summary>
public class TextChatManager : MonoBehaviour
{
    /// <summary>
    /// Team players start typing on the default channel, or on the modifier channel while the
    /// "to all" modifier key is held.
    /// </summary>
    public static Enum_TextChat_MessageType default_textMessageType = Enum_TextChat_MessageType.Chat_Team;
    public static Enum_TextChat_MessageType modifier_pressed_textMessageType = Enum_TextChat_MessageType.Chat_All;

    [Header("SET THESE IN EDITOR")]
    [SerializeField] private Canvas canvas_textChat;
    /// <summary>
    /// On the chat canvas root; it decides whether the chat takes clicks at all.
    /// </summary>
    [SerializeField] private CanvasGroup canvasGroup_textChat;
    [SerializeField] private RectTransform rt_textChatWindow;
    /// <summary>
    /// Background, scroll bar, channel label and input field: everything that shows only while the
    /// chat box is open. Received messages sit outside it and fade on their own.
    /// </summary>
    [SerializeField] private CanvasGroup canvasGroup_chatBox;
    [SerializeField] private TMP_InputField tmp_InputField_message;
    [SerializeField] private Localize I2_Localize_messagingChannel;
    /// <summary>
    /// The message lines are the children of its content.
    /// </summary>
    [SerializeField] private ScrollRect scrollRect_messages;
    [SerializeField] private GameObject prefab_TextChat_TextMessage;

    [Header("Window positions")]
    [SerializeField] private Vector2 textChatWindow_anchoredPosition_multiplayerLobby;
    [SerializeField] private Vector2 textChatWindow_anchoredPosition_inGame;

    private bool isReadyToUse = false;
    private bool isTyping = false;
    private bool isShowChatBox = false;
    private bool isFadingOutChatBox = false;
    private bool isCursorInsideChatBox = false;

    private Enum_TextChat_MessageType messagingChannel = Enum_TextChat_MessageType.Chat_All;

    /// <summary>
    /// Oldest first; trimmed to ClientSettings.TextChat_MaximumNumberOfChatMessageToKeep.
    /// </summary>
    private List<TextChat_TextMessage> list_TextChat_TextMessages = new List<TextChat_TextMessage>();

    /// <summary>
    /// Seconds of spam protection left. Each sent message adds to it and it counts down in real
    /// time; a message that would push it past the limit is not sent.
    /// </summary>
    private float spamProtectionTimer = 0f;

    private bool hasCreatedTimestamp = false;
    private float time_lastTimestampCreated = 0f;


    /// <summary>
    /// Only the first chat manager is kept, as with the other managers that outlive scene loads; a
    /// copy that comes with a reloaded lobby scene destroys itself.
    /// </summary>
    private void Awake()
    {
        if (GameMaster.GM.getNetworkMaster().getTextChatManager() != null && GameMaster.GM.getNetworkMaster().getTextChatManager() != this)
        {
            Destroy(this.gameObject);
            return;
        }

        GameMaster.GM.getNetworkMaster().setTextChatManager(this);
        DontDestroyOnLoad(this);

        setMessagingChannel(Enum_TextChat_MessageType.Chat_All);
        setIsShowChatBox(false, true);
    }

    private void Update()
    {
        for (int i = 0; i < list_TextChat_TextMessages.Count; i++)
        {
            list_TextChat_TextMessages[i].update();
        }

        if (spamProtectionTimer > 0f)
        {
            spamProtectionTimer = Mathf.Max(0f, spamProtectionTimer - Time.unscaledDeltaTime);
        }

        // Unscaled, so the box still fades while the game is paused at the end of a match.
        if (isFadingOutChatBox)
        {
            canvasGroup_chatBox.alpha -= Time.unscaledDeltaTime / ClientSettings.TextChat_ChatBox_fade_out_time;
            if (canvasGroup_chatBox.alpha <= 0f)
            {
                canvasGroup_chatBox.alpha = 0f;
                isFadingOutChatBox = false;
            }
        }
    }


    #region Show, hide and typing

    /// <summary>
    /// Shows or hides the whole chat, messages included, as the HUD toggle and the loading screen
    /// ask.
    /// </summary>
    public void setShow(bool isShow)
    {
        canvas_textChat.enabled = isShow;
    }

    /// <summary>
    /// Opening the box shows every kept message again. Closing it fades the box, or hides it at
    /// once when isInstant is set, and hides again the messages that had already faded out.
    /// </summary>
    public void setIsShowChatBox(bool isShowChatBox, bool isInstant)
    {
        this.isShowChatBox = isShowChatBox;

        canvasGroup_chatBox.interactable = isShowChatBox;
        canvasGroup_chatBox.blocksRaycasts = isShowChatBox;

        if (isShowChatBox)
        {
            isFadingOutChatBox = false;
            canvasGroup_chatBox.alpha = 1f;

            for (int i = 0; i < list_TextChat_TextMessages.Count; i++)
            {
                list_TextChat_TextMessages[i].showTextInstant();
            }
        }
        else
        {
            if (isInstant)
            {
                isFadingOutChatBox = false;
                canvasGroup_chatBox.alpha = 0f;
            }
            else
            {
                isFadingOutChatBox = true;
            }

            // Messages still counting down fade by themselves once their time is up.
            for (int i = 0; i < list_TextChat_TextMessages.Count; i++)
            {
                if (!list_TextChat_TextMessages[i].getIsUpdateTimeSinceCreated())
                {
                    if (isInstant) list_TextChat_TextMessages[i].hideTextInstant();
                    else list_TextChat_TextMessages[i].fadeOutText();
                }
            }
        }

        checkEnableCanvasRaycasting();
        GameMaster.GM.checkIfCursorShouldShowOrHide();
    }

    /// <summary>
    /// Starting to type focuses the input field; stopping leaves any typed text in it. When
    /// isShowOrHideChatBox is set the chat box follows the typing state, except in the lobby, where
    /// the box always stays open.
    /// </summary>
    public void setIsTyping(bool isTyping, bool isShowOrHideChatBox)
    {
        this.isTyping = isTyping;

        if (isTyping)
        {
            tmp_InputField_message.ActivateInputField();
        }
        else
        {
            tmp_InputField_message.DeactivateInputField();
        }

        if (isShowOrHideChatBox && SceneManager.GetActiveScene().name != FinalSettings.sceneName_multiplayerLobby)
        {
            setIsShowChatBox(isTyping, false);
        }
    }

    /// <summary>
    /// The chat takes clicks only while its box is open and no in-game window (esc menu,
    /// scoreboard, ship selector) is open over it.
    /// </summary>
    public void checkEnableCanvasRaycasting()
    {
        bool isEnableRaycasting = isShowChatBox;

        if (GameMaster.GM.getGameManager() != null && GameMaster.GM.getGameManager().inGameUIManager != null)
        {
            InGameUIManager inGameUIManager = GameMaster.GM.getGameManager().inGameUIManager;
            if (inGameUIManager.getEscMenu_UI() != null && inGameUIManager.getEscMenu_UI().getIsEscMenu_open()) isEnableRaycasting = false;
            if (inGameUIManager.getScoreboard() != null && inGameUIManager.getScoreboard().get_isScoreboardOpen()) isEnableRaycasting = false;
            if (inGameUIManager.getShipSelector() != null && inGameUIManager.getShipSelector().isShipSelectorMenuOpen) isEnableRaycasting = false;
        }

        canvasGroup_textChat.blocksRaycasts = isEnableRaycasting;
    }

    /// <summary>
    /// The lobby and the match place the window differently. After a match has ended the chat is
    /// drawn above the game-ended screen.
    /// </summary>
    public void setTextChatWindowPosition()
    {
        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_multiplayerLobby)
        {
            rt_textChatWindow.anchoredPosition = textChatWindow_anchoredPosition_multiplayerLobby;
        }
        else
        {
            rt_textChatWindow.anchoredPosition = textChatWindow_anchoredPosition_inGame;
        }

        if (GameMaster.GM.getGameManager() != null
            && GameMaster.GM.getGameManager().getGameSyncVars() != null
            && GameMaster.GM.getGameManager().getGameSyncVars().getSyncVar_isGameEnded())
        {
            canvas_textChat.sortingOrder = FinalSettings.Canvas_Sorting_Order_TextChat_On_Game_Ended;
        }
        else
        {
            canvas_textChat.sortingOrder = FinalSettings.Canvas_Sorting_Order_TextChat_Normal;
        }
    }

    /// <summary>
    /// Called when the local player object exists, in the lobby and in the match; from then on the
    /// chat keys work.
    /// </summary>
    public void setUpTextChat_After_Creating_PlayerObject()
    {
        isReadyToUse = true;
        set_Messaging_Channel_To_Default_If_Not_Typing_And_String_Is_Empty();
    }

    #endregion


    #region Messaging channel

    /// <summary>
    /// The label reads "team", "all", or "spectator" for the team channel of a spectator, whose
    /// team messages reach the other spectators.
    /// </summary>
    public void setMessagingChannel(Enum_TextChat_MessageType messagingChannel)
    {
        this.messagingChannel = messagingChannel;

        if (messagingChannel == Enum_TextChat_MessageType.Chat_Team)
        {
            if (get_local_player_teamNumber() == FinalSettings.teamNumber_spectator)
            {
                I2_Localize_messagingChannel.SetTerm(StringSettings.TEXT_CHAT_MESSAGING_CHANNEL_SPECTATOR);
            }
            else
            {
                I2_Localize_messagingChannel.SetTerm(StringSettings.TEXT_CHAT_MESSAGING_CHANNEL_TEAM);
            }
        }
        else
        {
            I2_Localize_messagingChannel.SetTerm(StringSettings.TEXT_CHAT_MESSAGING_CHANNEL_ALL);
        }
    }

    /// <summary>
    /// Switches between the all and the team channel.
    /// </summary>
    public void changeMessagingChannel()
    {
        if (messagingChannel == Enum_TextChat_MessageType.Chat_All)
        {
            setMessagingChannel(Enum_TextChat_MessageType.Chat_Team);
        }
        else
        {
            setMessagingChannel(Enum_TextChat_MessageType.Chat_All);
        }
    }

    /// <summary>
    /// Leaves a half-typed message on its channel. Otherwise a player with no team, or a
    /// spectator, goes to the all channel and a team player to the default channel.
    /// </summary>
    public void set_Messaging_Channel_To_Default_If_Not_Typing_And_String_Is_Empty()
    {
        if (isTyping) return;
        if (!string.IsNullOrEmpty(tmp_InputField_message.text)) return;

        int teamNumber = get_local_player_teamNumber();
        if (teamNumber == FinalSettings.teamNumber_noTeamSelected || teamNumber == FinalSettings.teamNumber_spectator)
        {
            setMessagingChannel(Enum_TextChat_MessageType.Chat_All);
        }
        else
        {
            setMessagingChannel(default_textMessageType);
        }
    }

    /// <summary>
    /// The local in-game player's team; "no team" in the lobby, where there is no in-game player.
    /// </summary>
    private int get_local_player_teamNumber()
    {
        if (GameMaster.GM.getGameManager() != null
            && GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer() != null
            && GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer() != null)
        {
            return GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getTeamNumber();
        }
        return FinalSettings.teamNumber_noTeamSelected;
    }

    #endregion


    #region Sending

    /// <summary>
    /// Sends the typed text on the current channel and stops typing. An empty message sends
    /// nothing. While spam protection is full the text stays in the field and a system message
    /// says how long to wait.
    /// </summary>
    public void sendMessage()
    {
        string message = tmp_InputField_message.text;

        if (string.IsNullOrWhiteSpace(message))
        {
            tmp_InputField_message.text = "";
            setIsTyping(false, true);
            return;
        }

        if (spamProtectionTimer + ClientSettings.TextChat_SpamProtectionTimer_TimeAddedPerMessageSent > ClientSettings.TextChat_SpamProtectionTimer_TimeLimit)
        {
            int secondsToWait = Mathf.CeilToInt(spamProtectionTimer + ClientSettings.TextChat_SpamProtectionTimer_TimeAddedPerMessageSent - ClientSettings.TextChat_SpamProtectionTimer_TimeLimit);
            createReceivedSystemMessage(Enum_TextChat_MessageType.System, 0, Enum_TextChat_SystemMessage.SpamProtection_MutedXSeconds, secondsToWait);
            return;
        }

        GameMaster.GM.getNetworkMaster().getTextChat_Networked().Cmd_SendTextMessage(messagingChannel, message);
        spamProtectionTimer += ClientSettings.TextChat_SpamProtectionTimer_TimeAddedPerMessageSent;

        tmp_InputField_message.text = "";
        setIsTyping(false, true);
    }

    /// <summary>
    /// Server only: sends a system message about playerID (0 for none) to every client.
    /// </summary>
    public void sendMessage_SystemMessage(Enum_TextChat_SystemMessage systemMessage, ulong playerID)
    {
        if (!NetworkServer.active) return;
        // The host's own join comes before the lobby has spawned the networked chat.
        if (GameMaster.GM.getNetworkMaster().getTextChat_Networked() == null) return;

        GameMaster.GM.getNetworkMaster().getTextChat_Networked().Rpc_SendSystemTextMessage(Enum_TextChat_MessageType.System, playerID, systemMessage, 0);
    }

    #endregion


    #region Receiving

    /// <summary>
    /// A received chat message. Messages from muted players, and from every other player while
    /// "mute all players" is on, are not shown; the local player's own messages always are.
    /// </summary>
    public void createTextMessagePrefabFromTextMessage(Enum_TextChat_MessageType messageType, ulong playerID, string playerName, string message)
    {
        if (playerID != SteamUser.GetSteamID().m_SteamID)
        {
            if (ClientSettings.IS_MUTE_ALL_PLAYERS) return;
            if (GameMaster.GM.getMutedBannedPlayersManager().isPlayerMuted(playerID)) return;
        }

        createTextMessage(messageType, playerID, playerName, message);
    }

    /// <summary>
    /// Builds the localized text of a system message. A message about a player shows that player's
    /// name in front; one with player ID 0 shows the text alone. optional_int carries the /roll
    /// result, the /flip side (0 heads, 1 tails) or the seconds left of spam protection.
    /// </summary>
    public void createReceivedSystemMessage(Enum_TextChat_MessageType messageType, ulong playerID, Enum_TextChat_SystemMessage systemMessage, int optional_int = 0)
    {
        string text = LocalizationManager.GetTranslation(get_SystemMessage_localization_term(systemMessage));

        if (systemMessage == Enum_TextChat_SystemMessage.Command_Roll || systemMessage == Enum_TextChat_SystemMessage.SpamProtection_MutedXSeconds)
        {
            text += " " + optional_int.ToString();
        }
        else if (systemMessage == Enum_TextChat_SystemMessage.Command_Flip)
        {
            text += " " + LocalizationManager.GetTranslation(optional_int == 0 ? StringSettings.TEXT_CHAT_SYSTEM_MESSAGE_COMMAND_FLIP_RESULT_HEADS : StringSettings.TEXT_CHAT_SYSTEM_MESSAGE_COMMAND_FLIP_RESULT_TAILS);
        }

        if (playerID == 0)
        {
            createTextMessage(Enum_TextChat_MessageType.System_TextOnly, 0, null, text);
        }
        else
        {
            createTextMessage(messageType, playerID, SteamLobbyManager_Heathen.Get_Player_Name_by_steamID(playerID), text);
        }
    }

    private string get_SystemMessage_localization_term(Enum_TextChat_SystemMessage systemMessage)
    {
        switch (systemMessage)
        {
            case Enum_TextChat_SystemMessage.PlayerJoinedTheGame: return StringSettings.TEXT_CHAT_SYSTEM_MESSAGE_PLAYER_JOINED_THE_GAME;
            case Enum_TextChat_SystemMessage.PlayerLeftTheGame: return StringSettings.TEXT_CHAT_SYSTEM_MESSAGE_PLAYER_LEFT_THE_GAME;
            case Enum_TextChat_SystemMessage.KickingPlayer: return StringSettings.TEXT_CHAT_SYSTEM_MESSAGE_PLAYER_WAS_KICKED_FROM_THE_GAME;
            case Enum_TextChat_SystemMessage.HasBeenUnmuted: return StringSettings.TEXT_CHAT_SYSTEM_MESSAGE_PLAYER_HAS_BEEN_UNMUTED;
            case Enum_TextChat_SystemMessage.HasBeenMuted_1day: return StringSettings.TEXT_CHAT_SYSTEM_MESSAGE_PLAYER_HAS_BEEN_MUTED_FOR_1DAY;
            case Enum_TextChat_SystemMessage.HasBeenMuted_1week: return StringSettings.TEXT_CHAT_SYSTEM_MESSAGE_PLAYER_HAS_BEEN_MUTED_FOR_1WEEK;
            case Enum_TextChat_SystemMessage.HasBeenMuted_permanently: return StringSettings.TEXT_CHAT_SYSTEM_MESSAGE_PLAYER_HAS_BEEN_MUTED_PERMANENTLY;
            case Enum_TextChat_SystemMessage.TextChat_You_have_muted_all_players: return StringSettings.TEXT_CHAT_SYSTEM_MESSAGE_YOU_HAVE_MUTED_ALL_PLAYERS;
            case Enum_TextChat_SystemMessage.HasBeenUnbanned: return StringSettings.TEXT_CHAT_SYSTEM_MESSAGE_PLAYER_HAS_BEEN_UNBANNED;
            case Enum_TextChat_SystemMessage.HasBeenBanned_1day: return StringSettings.TEXT_CHAT_SYSTEM_MESSAGE_PLAYER_HAS_BEEN_BANNED_FOR_1DAY;
            case Enum_TextChat_SystemMessage.HasBeenBanned_1week: return StringSettings.TEXT_CHAT_SYSTEM_MESSAGE_PLAYER_HAS_BEEN_BANNED_FOR_1WEEK;
            case Enum_TextChat_SystemMessage.HasBeenBanned_permanently: return StringSettings.TEXT_CHAT_SYSTEM_MESSAGE_PLAYER_HAS_BEEN_BANNED_PERMANENTLY;
            case Enum_TextChat_SystemMessage.Unable_to_ban_player_limit_exeeded: return StringSettings.TEXT_CHAT_SYSTEM_MESSAGE_UNABLE_TO_BAN_PLAYER_TOO_MANY_PLAYERS_BANNED;
            case Enum_TextChat_SystemMessage.SpamProtection_MutedXSeconds: return StringSettings.TEXT_CHAT_SYSTEM_MESSAGE_SPAM_PROTECTION_MUTED_FOR_X_SECONDS;
            case Enum_TextChat_SystemMessage.MultiplayerLobby_GameStartingIn3Seconds: return StringSettings.TEXT_CHAT_SYSTEM_MESSAGE_GAME_STARTING_IN_3_SECONDS;
            case Enum_TextChat_SystemMessage.MultiplayerLobby_GameStartingIn2Seconds: return StringSettings.TEXT_CHAT_SYSTEM_MESSAGE_GAME_STARTING_IN_2_SECONDS;
            case Enum_TextChat_SystemMessage.MultiplayerLobby_GameStartingIn1Seconds: return StringSettings.TEXT_CHAT_SYSTEM_MESSAGE_GAME_STARTING_IN_1_SECONDS;
            case Enum_TextChat_SystemMessage.MultiplayerLobby_GameStarting_Interrupted: return StringSettings.TEXT_CHAT_SYSTEM_MESSAGE_GAME_STARTING_INTERRUPTED;
            // The host changed the settings itself, so it reads the "you changed" wording.
            case Enum_TextChat_SystemMessage.HostChangedGameSettings_CancelReadyStatus: return NetworkServer.active ? StringSettings.TEXT_CHAT_SYSTEM_MESSAGE_YOU_CHANGED_GAME_SETTINGS_READY_STATUS_CANCELLED : StringSettings.TEXT_CHAT_SYSTEM_MESSAGE_HOST_CHANGED_GAME_SETTINGS_READY_STATUS_CANCELLED;
            case Enum_TextChat_SystemMessage.Command_Roll: return StringSettings.TEXT_CHAT_SYSTEM_MESSAGE_COMMAND_ROLL;
            case Enum_TextChat_SystemMessage.Command_Flip: return StringSettings.TEXT_CHAT_SYSTEM_MESSAGE_COMMAND_FLIP;
        }
        return null;
    }

    /// <summary>
    /// Adds one message line under the message list, with a timestamp line first when the last one
    /// is older than ClientSettings.time_betweenCreatingTimestamps, and drops the oldest lines past
    /// the kept maximum. A new line scrolls the list to the bottom.
    /// </summary>
    private void createTextMessage(Enum_TextChat_MessageType messageType, ulong playerID, string playerName, string message)
    {
        if (!hasCreatedTimestamp || Time.unscaledTime - time_lastTimestampCreated >= ClientSettings.time_betweenCreatingTimestamps)
        {
            hasCreatedTimestamp = true;
            time_lastTimestampCreated = Time.unscaledTime;
            instantiateTextMessage(Enum_TextChat_MessageType.Chat_Timestamp, 0, null, null);
        }

        instantiateTextMessage(messageType, playerID, playerName, message);

        while (list_TextChat_TextMessages.Count > ClientSettings.TextChat_MaximumNumberOfChatMessageToKeep)
        {
            Destroy(list_TextChat_TextMessages[0].gameObject);
            list_TextChat_TextMessages.RemoveAt(0);
        }

        scrollRect_messages.verticalNormalizedPosition = 0f;
    }

    private void instantiateTextMessage(Enum_TextChat_MessageType messageType, ulong playerID, string playerName, string message)
    {
        GameObject gameObject_newTextMessage = Instantiate(prefab_TextChat_TextMessage, scrollRect_messages.content);
        TextChat_TextMessage textChat_TextMessage = gameObject_newTextMessage.GetComponent<TextChat_TextMessage>();
        textChat_TextMessage.init(messageType, playerID, playerName, message);
        list_TextChat_TextMessages.Add(textChat_TextMessage);
    }

    #endregion


    #region Pointer

    /// <summary>
    /// A message line catches the scroll wheel, so it hands the wheel on here: the list moves as
    /// far as the scroll rect itself would move it. Nothing scrolls while the box is closed.
    /// </summary>
    public void OnScroll_when_pointer_is_over_message(float scrollDelta_y)
    {
        if (!isShowChatBox) return;

        float scrollableHeight = scrollRect_messages.content.rect.height - scrollRect_messages.viewport.rect.height;
        if (scrollableHeight <= 0f) return;

        scrollRect_messages.verticalNormalizedPosition = Mathf.Clamp01(scrollRect_messages.verticalNormalizedPosition + scrollDelta_y * scrollRect_messages.scrollSensitivity / scrollableHeight);
    }

    /// <summary>
    /// Pointer enter and exit of the chat box (event trigger set in the editor); the game keeps the
    /// cursor visible while it is over an open chat box.
    /// </summary>
    public void OnPointerEnter_ChatBox(BaseEventData data)
    {
        isCursorInsideChatBox = true;
        GameMaster.GM.checkIfCursorShouldShowOrHide();
    }
    public void OnPointerExit_ChatBox(BaseEventData data)
    {
        isCursorInsideChatBox = false;
        GameMaster.GM.checkIfCursorShouldShowOrHide();
    }

    #endregion


    #region Getters
    public bool getIsReadyToUse() { return isReadyToUse; }
    public bool getIsTyping() { return isTyping; }
    public bool getIsShowChatBox() { return isShowChatBox; }
    public bool getIsCursorInsideChatBox() { return isCursorInsideChatBox; }
    #endregion
}
