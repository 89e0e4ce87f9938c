/*
 * Shows a menu for one player that lets the local user mute, kick, ban, view the Steam profile of,
 * or send a friend request to that player. openPlayerActions stores the target's ID and name,
 * reads their current mute and ban state, relabels the mute and ban buttons to match, and enables
 * buttons based on who the target is and whether this instance is the server. Mute and ban each
 * open a shared row of duration buttons; the duration handlers check which of the two is selected
 * and call mutePlayer or banPlayer with a day count. Every click handler closes the menu on a
 * right click, and closePlayerActions hides it through the CanvasGroup and clears the selections.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;
using I2.Loc;
using Mirror;
using Steamworks;


public class ClickPlayerActions : MonoBehaviour
{
    [SerializeField] private RectTransform rt_canvas;
    [SerializeField] private CanvasGroup canvasGroup;

    [SerializeField] private RectTransform rt_menuArea;

    [SerializeField] private TMP_Text tmp_playerName;
    [SerializeField] private GameObject obj_DurationButtons;
    [SerializeField] private TMP_Text tmp_muteOrBanDuration;

    [SerializeField] private TMP_Text tmp_mutePlayer;
    [SerializeField] private UI_Button_ChangeColorOnPointerEnter UIButton_MutePlayer;

    [SerializeField] private UI_Button_ChangeColorOnPointerEnter UIButton_KickPlayer;

    [SerializeField] private TMP_Text tmp_banPlayer;
    [SerializeField] private UI_Button_ChangeColorOnPointerEnter UIButton_BanPlayer;

    [SerializeField] private UI_Button_ChangeColorOnPointerEnter UIButton_ViewSteamProfile;
    [SerializeField] private UI_Button_ChangeColorOnPointerEnter UIButton_AddAsFriend;


    /// <summary>
    /// Returned by getIsOpen; set by openPlayerActions and cleared by closePlayerActions.
    /// </summary>
    bool isOpen = false;


    /// <summary>
    /// Target of the open menu; every action method reads these fields instead of taking
    /// parameters, so they only hold the right player after openPlayerActions has run.
    /// </summary>
    ulong playerID;
    string playerName;


    /// <summary>
    /// Snapshot of the target's state taken when the menu opens; it decides whether the mute and
    /// ban clicks undo the state at once or open the duration row.
    /// </summary>
    bool isPlayerAlreadyMuted;
    bool isPlayerAlreadyBanned;


    /// <summary>
    /// Day counts added to the current time to get the expiry date. mutePlayer and banPlayer also
    /// compare against these to pick the chat message, so any other value sets an expiry but posts
    /// no message. Example: 9999 days from now is about 27 years ahead.
    /// </summary>
    int muteBanForNumberOfDays_1day = 1;
    int muteBanForNumberOfDays_1week = 7;
    int muteBanForNumberOfDays_permanently = 9999;



    void Awake()
    {
        // Registers with the network master, then starts hidden.
        GameMaster.GM.getNetworkMaster().setClickPlayerActions(this);
        closePlayerActions();
        // Draws this canvas at a fixed sorting order taken from settings.
        gameObject.GetComponent<Canvas>().sortingOrder = FinalSettings.Canvas_Sorting_Order_MuteKickBanWindow;
    }



    public void openPlayerActions(ulong playerID, string playerName, bool is_BOT)
    {
        Debug.Log("[ClickPlayerActions] openPlayerActions playerID: " + playerID + ", playerName: " + playerName);


        isOpen = true;

        // Visibility and input are switched through the CanvasGroup rather than by deactivating
        // the object, so the component stays active while hidden.
        canvasGroup.alpha = 1;
        canvasGroup.blocksRaycasts = true;
        canvasGroup.interactable = true;


        this.playerID = playerID;
        this.playerName = playerName;


        tmp_playerName.text = playerName;


        isPlayerAlreadyMuted = GameMaster.GM.getMutedBannedPlayersManager().isPlayerMuted(playerID);
        isPlayerAlreadyBanned = GameMaster.GM.getMutedBannedPlayersManager().isPlayerBanned(playerID);

        // The labels read unmute or unban when that state is already set, which matches what a
        // left click will do.
        if (isPlayerAlreadyMuted == true)
        {
            tmp_mutePlayer.GetComponent<Localize>().SetTerm(StringSettings.CLICK_PLAYER_ACTIONS_UNMUTE_PLAYER);
        }
        else
        {
            tmp_mutePlayer.GetComponent<Localize>().SetTerm(StringSettings.CLICK_PLAYER_ACTIONS_MUTE_PLAYER);
        }

        if (isPlayerAlreadyBanned == true)
        {
            tmp_banPlayer.GetComponent<Localize>().SetTerm(StringSettings.CLICK_PLAYER_ACTIONS_UNBAN_PLAYER);
        }
        else
        {
            tmp_banPlayer.GetComponent<Localize>().SetTerm(StringSettings.CLICK_PLAYER_ACTIONS_BAN_PLAYER);
        }


        // Places the menu at the current cursor position.
        rt_menuArea.position = GameMaster.GM.cursorScreenPosition;


        // All buttons start enabled and the rules below disable some of them; later rules override
        // earlier ones. Example: on a client, opening a bot enables kick in the bot branch and
        // then disables it again in the client branch.
        UIButton_MutePlayer.setDisableButton(false);
        UIButton_KickPlayer.setDisableButton(false);
        UIButton_BanPlayer.setDisableButton(false);
        UIButton_ViewSteamProfile.setDisableButton(false);
        UIButton_AddAsFriend.setDisableButton(false);


        // On the local user's own entry, only the Steam profile button stays enabled.
        if (playerID == SteamUser.GetSteamID().m_SteamID) //if local player is playerID
        {
            UIButton_MutePlayer.setDisableButton(true);
            UIButton_KickPlayer.setDisableButton(true);
            UIButton_BanPlayer.setDisableButton(true);
            UIButton_AddAsFriend.setDisableButton(true);
        }
        else if (is_BOT == true)
        {
            // For bots, only kick stays enabled at this step.
            UIButton_MutePlayer.setDisableButton(true);
            UIButton_KickPlayer.setDisableButton(false);
            UIButton_BanPlayer.setDisableButton(true);
            UIButton_ViewSteamProfile.setDisableButton(true);
            UIButton_AddAsFriend.setDisableButton(true);
        }


        // Kicking needs the server. On the server, kick is disabled only when the target is not
        // connected; on a client, kick is always disabled.
        if (NetworkServer.active == true) //If is SERVER
        {
            if (GameMaster.GM.getNetworkMaster().getNetworkRoomManagerExt().isPlayerID_connected_to_server_ServerOnly(playerID) == false)
            {
                UIButton_KickPlayer.setDisableButton(true);
            }
        }
        else //If is Client
        {
            UIButton_KickPlayer.setDisableButton(true);

            // A client can still unban an already banned player but cannot ban a new one.
            if (isPlayerAlreadyBanned == false)
            {
                UIButton_BanPlayer.setDisableButton(true);
            }
        }

    }


    public void closePlayerActions()
    {
        // Clears both selections and hides the duration row, so the next opening starts with
        // neither mute nor ban chosen.
        UIButton_MutePlayer.setIsSelected(false);
        UIButton_KickPlayer.setDisableButton(false);
        UIButton_BanPlayer.setIsSelected(false);

        setOpenDurationButtons(false, false, false);

        canvasGroup.alpha = 0;
        canvasGroup.blocksRaycasts = false;
        canvasGroup.interactable = false;
        // isOpen is cleared before the cursor update, so any read of getIsOpen made during that
        // update already sees the menu as closed.
        isOpen = false;

        GameMaster.GM.checkIfCursorShouldShowOrHide();
    }




    public void OnPointerEnter()
    {

    }


    public void OnPointerExit()
    {

    }


    /// <summary>
    /// On a left click: if the player is already muted, this unmutes them and closes the menu.
    /// Otherwise it toggles the mute selection and the duration row. Selecting mute first deselects
    /// ban, so at most one of the two is chosen when a duration is clicked.
    /// </summary>
    public void OnClickMutePlayer(BaseEventData data)
    {
        PointerEventData pointerEventData = (PointerEventData)data;


        // A right click on any entry closes the menu instead of acting on it; the same rule holds
        // in every click handler below.
        if (pointerEventData.button == PointerEventData.InputButton.Right)
        {
            closePlayerActions();
        }
        else
        {
            // A disabled button ignores left clicks and leaves the menu open.
            if (UIButton_MutePlayer.getIsDisableButton() == true)
            {
                return;
            }


            if (isPlayerAlreadyMuted == true)
            {
                unmutePlayer();
                closePlayerActions();
            }
            else
            {
                UIButton_BanPlayer.setIsSelected(false);


                if (UIButton_MutePlayer.getIsSelected() == false)
                {
                    UIButton_MutePlayer.setIsSelected(true);
                    setOpenDurationButtons(true, true, false);
                }
                else
                {
                    UIButton_MutePlayer.setIsSelected(false);
                    setOpenDurationButtons(false, false, false);
                }
            }
        }
    }


    /// <summary>
    /// Kicks and closes the menu right away, with no duration step.
    /// </summary>
    public void OnClicKickPlayer(BaseEventData data)
    {
        PointerEventData pointerEventData = (PointerEventData)data;


        if (pointerEventData.button == PointerEventData.InputButton.Right)
        {
            closePlayerActions();
        }
        else
        {
            if (UIButton_KickPlayer.getIsDisableButton() == true)
            {
                return;
            }


            kickPlayer();
            closePlayerActions();
        }
    }



    /// <summary>
    /// Same flow as OnClickMutePlayer but for bans: an already banned player is unbanned at once,
    /// otherwise the ban selection toggles the duration row and deselects mute.
    /// </summary>
    public void OnClickBanPlayer(BaseEventData data)
    {
        PointerEventData pointerEventData = (PointerEventData)data;


        if (pointerEventData.button == PointerEventData.InputButton.Right)
        {
            closePlayerActions();
        }
        else
        {
            if (UIButton_BanPlayer.getIsDisableButton() == true)
            {
                return;
            }


            if (isPlayerAlreadyBanned == true)
            {
                unbanPlayer();
                closePlayerActions();
            }
            else
            {
                UIButton_MutePlayer.setIsSelected(false);


                if (UIButton_BanPlayer.getIsSelected() == false)
                {
                    UIButton_BanPlayer.setIsSelected(true);
                    setOpenDurationButtons(true, false, true);
                }
                else
                {
                    UIButton_BanPlayer.setIsSelected(false);
                    setOpenDurationButtons(false, false, false);
                }
            }
        }
    }


    /// <summary>
    /// Applies the one-day count to whichever action is selected, checking mute first. If neither
    /// is selected, the click only closes the menu.
    /// </summary>
    public void OnClickDuration_Session(BaseEventData data)
    {
        PointerEventData pointerEventData = (PointerEventData)data;


        if (pointerEventData.button == PointerEventData.InputButton.Right)
        {
            closePlayerActions();
        }
        else
        {
            if (UIButton_MutePlayer.getIsSelected() == true)
            {
                mutePlayer(muteBanForNumberOfDays_1day);
            }
            else if (UIButton_BanPlayer.getIsSelected() == true)
            {
                banPlayer(muteBanForNumberOfDays_1day);
            }


            closePlayerActions();
        }
    }



    /// <summary>
    /// Applies the seven-day count to the selected action, then closes the menu.
    /// </summary>
    public void OnClickDuration_1Week(BaseEventData data)
    {
        PointerEventData pointerEventData = (PointerEventData)data;


        if (pointerEventData.button == PointerEventData.InputButton.Right)
        {
            closePlayerActions();
        }
        else
        {
            if (UIButton_MutePlayer.getIsSelected() == true)
            {
                mutePlayer(muteBanForNumberOfDays_1week);
            }
            else if (UIButton_BanPlayer.getIsSelected() == true)
            {
                banPlayer(muteBanForNumberOfDays_1week);
            }


            closePlayerActions();
        }
    }


    /// <summary>
    /// Applies the permanent day count to the selected action, then closes the menu.
    /// </summary>
    public void OnClickDuration_Permanently(BaseEventData data)
    {
        PointerEventData pointerEventData = (PointerEventData)data;


        if (pointerEventData.button == PointerEventData.InputButton.Right)
        {
            closePlayerActions();
        }
        else
        {
            if (UIButton_MutePlayer.getIsSelected() == true)
            {
                mutePlayer(muteBanForNumberOfDays_permanently);
            }
            else if (UIButton_BanPlayer.getIsSelected() == true)
            {
                banPlayer(muteBanForNumberOfDays_permanently);
            }


            closePlayerActions();
        }
    }



    /// <summary>
    /// Opens the target's profile through the Steam overlay manager, using the stored Steam ID.
    /// </summary>
    public void OnClick_ViewSteamProfile(BaseEventData data)
    {
        PointerEventData pointerEventData = (PointerEventData)data;


        if (pointerEventData.button == PointerEventData.InputButton.Right)
        {
            closePlayerActions();
        }
        else
        {
            if (UIButton_ViewSteamProfile.getIsDisableButton() == true)
            {
                return;
            }


            GameMaster.GM.getSteamManager().getSteamEventCalls_OverlayManager().OpenUserProfile(playerID);
            closePlayerActions();
        }
    }





    /// <summary>
    /// Sends a friend request through the overlay manager. This button is disabled for the local
    /// user and for bots.
    /// </summary>
    public void OnClick_AddFriend(BaseEventData data)
    {
        PointerEventData pointerEventData = (PointerEventData)data;


        if (pointerEventData.button == PointerEventData.InputButton.Right)
        {
            closePlayerActions();
        }
        else
        {
            if (UIButton_AddAsFriend.getIsDisableButton() == true)
            {
                return;
            }


            GameMaster.GM.getSteamManager().getSteamEventCalls_OverlayManager().AddUserAsFriend(playerID);
            closePlayerActions();
        }
    }





    /// <summary>
    /// A click anywhere outside the menu closes it.
    /// </summary>
    public void OnClickScreenOutsideMenu()
    {
        closePlayerActions();
    }



    /// <summary>
    /// Shows or hides the duration row; when it is shown, the prompt label is set to the
    /// select-duration term.
    /// </summary>
    public void setOpenDurationButtons(bool isOpen, bool isMute, bool isBan)
    {
        if (isOpen == true)
        {
            obj_DurationButtons.SetActive(true);
            tmp_muteOrBanDuration.GetComponent<Localize>().SetTerm(StringSettings.CLICK_PLAYER_ACTIONS_SELECT_DURATION);
        }
        else
        {
            obj_DurationButtons.SetActive(false);
        }
    }
  


    public void mutePlayer(int muteForNumberOfDays)
    {
        Debug.Log("[ClickPlayerActions] muting player: " + playerID + ", for " + muteForNumberOfDays + " days.");


        // Expiry is local time now plus the day count. Example: a one-week mute made now ends 7
        // days from now.
        System.DateTime date_mutedUntil = System.DateTime.Now.AddDays(muteForNumberOfDays);


        // Posts a local system chat message naming the player and the chosen length, then stores
        // the mute.
        if (muteForNumberOfDays == muteBanForNumberOfDays_1day) GameMaster.GM.getNetworkMaster().getTextChatManager().createReceivedSystemMessage(Enum_TextChat_MessageType.System, playerID, Enum_TextChat_SystemMessage.HasBeenMuted_1day);
        if (muteForNumberOfDays == muteBanForNumberOfDays_1week) GameMaster.GM.getNetworkMaster().getTextChatManager().createReceivedSystemMessage(Enum_TextChat_MessageType.System, playerID, Enum_TextChat_SystemMessage.HasBeenMuted_1week);
        if (muteForNumberOfDays == muteBanForNumberOfDays_permanently) GameMaster.GM.getNetworkMaster().getTextChatManager().createReceivedSystemMessage(Enum_TextChat_MessageType.System, playerID, Enum_TextChat_SystemMessage.HasBeenMuted_permanently);


        GameMaster.GM.getMutedBannedPlayersManager().mutePlayer(playerID, playerName, date_mutedUntil);
    }


    public void unmutePlayer()
    {
        Debug.Log("[ClickPlayerActions] unmuting player: " + playerID);


        GameMaster.GM.getNetworkMaster().getTextChatManager().createReceivedSystemMessage(Enum_TextChat_MessageType.System, playerID, Enum_TextChat_SystemMessage.HasBeenUnmuted);
        // Posts the unmute message first, then removes the mute through the manager.
        GameMaster.GM.getMutedBannedPlayersManager().unMutePlayer(playerID, true);
    }



    /// <summary>
    /// Acts only when the server reports the player as connected: it announces the kick in chat and
    /// then disconnects the player. Otherwise it does nothing, so banPlayer can call it for players
    /// who are not connected.
    /// </summary>
    public void kickPlayer()
    {
        Debug.Log("[ClickPlayerActions] kicking player: " + playerID);


        if (GameMaster.GM.getNetworkMaster().getNetworkRoomManagerExt().isPlayerID_connected_to_server_ServerOnly(playerID) == true)
        {
            GameMaster.GM.getNetworkMaster().getTextChatManager().sendMessage_SystemMessage(Enum_TextChat_SystemMessage.KickingPlayer, playerID);
            GameMaster.GM.getNetworkMaster().getNetworkRoomManagerExt().kickPlayer_by_playerID(playerID);
        }
    }


    public void banPlayer(int muteForNumberOfDays)
    {
        Debug.Log("[ClickPlayerActions] Trying to ban player: " + playerID);


        // The stored list has a size cap taken from settings. When the count reaches or passes
        // that cap, the ban stops before any kick, and a system message with player ID 0 reports
        // the failure.
        if (GameMaster.GM.getMutedBannedPlayersManager().getMutedBannedPlayersStorage().getDictionary_MutedBannedPlayers().Count >= FinalSettings.BanList_Max_number_of_banned_players)
        {
            Debug.Log("[ClickPlayerActions] Number of banned players limit exeeded. Unable to ban player.");
            GameMaster.GM.getNetworkMaster().getTextChatManager().createReceivedSystemMessage(Enum_TextChat_MessageType.System, 0, Enum_TextChat_SystemMessage.Unable_to_ban_player_limit_exeeded);

            return;
        }


        // The player is kicked before the ban is recorded.
        kickPlayer();


        Debug.Log("[ClickPlayerActions] banning player: " + playerID + ", for " + muteForNumberOfDays + " days.");


        // Expiry is local time now plus the day count, as for mutes.
        System.DateTime date_bannedUntil = System.DateTime.Now.AddDays(muteForNumberOfDays);


        if (muteForNumberOfDays == muteBanForNumberOfDays_1day) GameMaster.GM.getNetworkMaster().getTextChatManager().createReceivedSystemMessage(Enum_TextChat_MessageType.System, playerID, Enum_TextChat_SystemMessage.HasBeenBanned_1day);
        if (muteForNumberOfDays == muteBanForNumberOfDays_1week) GameMaster.GM.getNetworkMaster().getTextChatManager().createReceivedSystemMessage(Enum_TextChat_MessageType.System, playerID, Enum_TextChat_SystemMessage.HasBeenBanned_1week);
        if (muteForNumberOfDays == muteBanForNumberOfDays_permanently) GameMaster.GM.getNetworkMaster().getTextChatManager().createReceivedSystemMessage(Enum_TextChat_MessageType.System, playerID, Enum_TextChat_SystemMessage.HasBeenBanned_permanently);


        // Stores the ban with its expiry after the chat message has been posted.
        GameMaster.GM.getMutedBannedPlayersManager().banPlayer(playerID, playerName, date_bannedUntil);
    }


    public void unbanPlayer()
    {
        Debug.Log("[ClickPlayerActions] unbanning player: " + playerID);


        GameMaster.GM.getNetworkMaster().getTextChatManager().createReceivedSystemMessage(Enum_TextChat_MessageType.System, playerID, Enum_TextChat_SystemMessage.HasBeenUnbanned);
        // Posts the unban message first, then clears the ban through the manager.
        GameMaster.GM.getMutedBannedPlayersManager().unBanPlayer(playerID, true);
    }



    public bool getIsOpen()
    {
        return isOpen;
    }



}
