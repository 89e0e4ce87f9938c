/*
 * Handles lobby input for text chat and Escape. The chat handlers first check that the network
 * master and its text chat manager exist and report ready. Escape closes the options if open, then
 * the advanced weapon settings, the map selector and the player actions popup, with no null
 * checks, so it needs the lobby manager and network master to exist.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class Controls_MultiplayerLobby : MonoBehaviour
{
    public void OnMultiplayerLobby_TextChat_ToggleTyping(InputValue inputValue)
    {
        if (inputValue.isPressed)
        {
            // The first press starts typing and a later press while typing sends the message, so
            // one key both opens the chat and submits.
            if (GameMaster.GM.getNetworkMaster() != null && GameMaster.GM.getNetworkMaster().getTextChatManager() != null && GameMaster.GM.getNetworkMaster().getTextChatManager().getIsReadyToUse())
            {
                // Skipped while a lobby settings field has focus, so the key neither opens nor
                // sends chat then.
                if (GameMaster.GM.getMultiplayerLobbyManager() != null && GameMaster.GM.getMultiplayerLobbyManager().getIsAnyInputFieldSettingsSelected())
                {
                    // Do nothing
                }
                else
                {
                    if (!GameMaster.GM.getNetworkMaster().getTextChatManager().getIsTyping())
                    {
                        GameMaster.GM.getNetworkMaster().getTextChatManager().setIsTyping(true, true);
                    }
                    else
                    {
                        GameMaster.GM.getNetworkMaster().getTextChatManager().sendMessage();
                    }
                }
            }
        }
    }

    public void OnMultiplayerLobby_TextChat_ChangeMessageChannel(InputValue inputValue)
    {
        if (inputValue.isPressed)
        {
            if (GameMaster.GM.getNetworkMaster() != null && GameMaster.GM.getNetworkMaster().getTextChatManager() != null && GameMaster.GM.getNetworkMaster().getTextChatManager().getIsReadyToUse())
            {
                // The channel changes only while a message is being typed.
                if (GameMaster.GM.getNetworkMaster().getTextChatManager().getIsTyping())
                {
                    GameMaster.GM.getNetworkMaster().getTextChatManager().changeMessagingChannel();
                }
            }
        }
    }

    public void OnMultiplayerLobby_EscapeButton(InputValue inputValue)
    {
        if (inputValue.isPressed)
        {
            if(GameMaster.GM.getMultiplayerLobbyManager().getOptions_Main().getIsOptionsOpen())
            {
                GameMaster.GM.getMultiplayerLobbyManager().getOptions_Main().setOpenOptions(false);
            }

            GameMaster.GM.getMultiplayerLobbyManager().getMultiplayerLobbyUI().getMultiplayerLobbyUI_AdvancedWeaponSettings().setCloseAdvancedWeaponSettingsWindow();
            GameMaster.GM.getMultiplayerLobbyManager().getMapStorageManager().OnClick_CloseMapSelector(null);

            GameMaster.GM.getNetworkMaster().getClickPlayerActions().closePlayerActions();
        }
        else
        {
            // stop
        }
    }
}
