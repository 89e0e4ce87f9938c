/*
 * Receives the in-game Input System actions as On-prefixed handlers that take an InputValue,
 * checks each one against the current UI state, and forwards those that pass to the
 * controls_InGame component of the local network player, reached through GameMaster.GM and the
 * game manager. The shared checks are small queries over the in-game UI manager, the text chat
 * manager and the local player, and most of them treat a missing manager or UI element as closed
 * or absent. Most handlers pass isPressed straight through, so the player-side method receives
 * both press and release. Text chat typing, the channel modifier, the screen UI toggle and the bot
 * debug toggle are handled here instead of being forwarded.
 */
using Cinemachine;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Rendering;
using Mirror;
using System;

namespace pelverio
{
    /// <summary>
    /// Holds no instance state; the only field is static, so every instance and every handler share
    /// the chat channel modifier.
    /// </summary>
    public class Controls_InGame : MonoBehaviour
    {
        /// <summary>
        /// Mirrors whether the chat channel modifier input is held.
        /// OnInGame_TextChat_ToggleTyping_Modifier_ToAll writes it on press and release, and
        /// OnInGame_TextChat_ToggleTyping reads it when typing is opened, so the modifier must
        /// already be down when the typing toggle is pressed to pick the non-default channel.
        /// </summary>
        public static bool isChangeMessageChannel_Modifier_To_Not_Default_pressed = false;

        /// <summary>
        /// Forwards the forward thrust state; the five other movement handlers below repeat the
        /// same guard pattern.
        /// </summary>
        public void OnInGame_MoveForward(InputValue inputValue)
        {
            // Only presses are blocked while typing, so a release that arrives after the chat was
            // opened still reaches the ship and a held movement input is not left on.
            if (inputValue.isPressed)
            {
                if (isPlayerTypingInTextChat()) // in in-game textChat typing mode ?
                {
                    return;
                }
            }

            // The esc menu check has no isPressed condition, so while the menu is open both press
            // and release are dropped.
            if (isEscMenuOpen()) // is esc-Menu open?
            {
                return;
            }

            if (!isLocalNetworkInGamePlayerActive())
            {
                return;
            }

            // Reaches the player through the same chain that isLocalNetworkInGamePlayerActive has
            // just checked for null, so this call relies on that check running first.
            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().controls_InGame.OnMoveForward(inputValue.isPressed);
        }

        public void OnInGame_MoveReverse(InputValue inputValue)
        {
            if (inputValue.isPressed)
            {
                if (isPlayerTypingInTextChat()) // in in-game textChat typing mode ?
                {
                    return;
                }
            }

            if (isEscMenuOpen()) // is esc-Menu open?
            {
                return;
            }

            if (!isLocalNetworkInGamePlayerActive())
            {
                return;
            }

            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().controls_InGame.OnMoveReverse(inputValue.isPressed);
        }

        /// <summary>
        /// The strafe and rotate handlers follow the forward handler's order: typing drops presses,
        /// then the esc menu and local player checks drop both states.
        /// </summary>
        public void OnInGame_MoveStrafeRight(InputValue inputValue)
        {
            if (inputValue.isPressed)
            {
                if (isPlayerTypingInTextChat()) // in in-game textChat typing mode ?
                {
                    return;
                }
            }

            if (isEscMenuOpen()) // is esc-Menu open?
            {
                return;
            }

            if (!isLocalNetworkInGamePlayerActive())
            {
                return;
            }

            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().controls_InGame.OnMoveStrafeRight(inputValue.isPressed);
        }

        public void OnInGame_MoveStrafeLeft(InputValue inputValue)
        {
            if (inputValue.isPressed)
            {
                if (isPlayerTypingInTextChat()) // in in-game textChat typing mode ?
                {
                    return;
                }
            }

            if (isEscMenuOpen()) // is esc-Menu open?
            {
                return;
            }

            if (!isLocalNetworkInGamePlayerActive())
            {
                return;
            }

            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().controls_InGame.OnMoveStrafeLeft(inputValue.isPressed);
        }

        public void OnInGame_MoveRotateRight(InputValue inputValue)
        {
            if (inputValue.isPressed)
            {
                if (isPlayerTypingInTextChat()) // in in-game textChat typing mode ?
                {
                    return;
                }
            }

            if (isEscMenuOpen()) // is esc-Menu open?
            {
                return;
            }

            if (!isLocalNetworkInGamePlayerActive())
            {
                return;
            }

            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().controls_InGame.OnMoveRotateRight(inputValue.isPressed);
        }

        public void OnInGame_MoveRotateLeft(InputValue inputValue)
        {
            if (inputValue.isPressed)
            {
                if (isPlayerTypingInTextChat()) // in in-game textChat typing mode ?
                {
                    return;
                }
            }

            if (isEscMenuOpen()) // is esc-Menu open?
            {
                return;
            }

            if (!isLocalNetworkInGamePlayerActive())
            {
                return;
            }

            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().controls_InGame.OnMoveRotateLeft(inputValue.isPressed);
        }

        public void OnInGame_Shooting(InputValue inputValue)
        {
            // Unlike the movement handlers, this gate asks whether the chat box is shown rather
            // than whether the player is typing, and it blocks only presses, so a release is still
            // forwarded.
            if (GameMaster.GM.getNetworkMaster().getTextChatManager() != null
                && GameMaster.GM.getNetworkMaster().getTextChatManager().getIsShowChatBox()
                && inputValue.isPressed)
            {
                return;
            }

            if (isEscMenuOpen()) // is esc-Menu open?
            {
                return;
            }
            if (!isLocalNetworkInGamePlayerActive())
            {
                return;
            }

            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().controls_InGame.OnShooting(inputValue.isPressed);
        }

        public void OnInGame_ReleaseGrapplingHook(InputValue inputValue)
        {
            // Same chat box gate as shooting: presses are dropped while the box is shown, and
            // releases pass.
            if (GameMaster.GM.getNetworkMaster().getTextChatManager() != null
                && GameMaster.GM.getNetworkMaster().getTextChatManager().getIsShowChatBox()
                && inputValue.isPressed)
            {
                return;
            }

            if (isEscMenuOpen()) // is esc-Menu open?
            {
                return;
            }
            if (!isLocalNetworkInGamePlayerActive())
            {
                return;
            }

            // Forwards both press and release, so the player side sees when the grappling hook
            // input is let go.
            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().controls_InGame.OnReleaseGrapplingHook(inputValue.isPressed);
        }

        /// <summary>
        /// Handles a continuous zoom axis and acts only in the multiplayer and test ship scenes;
        /// anywhere else the input is ignored without touching any manager.
        /// </summary>
        public void OnInGame_Camera_zoom(InputValue inputValue)
        {
            if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_multiplayerInGame
                || SceneManager.GetActiveScene().name == FinalSettings.sceneName_testShipScene)
            {
                if (isPlayerTypingInTextChat()) // in in-game textChat typing mode ?
                {
                    return;
                }

                if (isEscMenuOpen()) // is esc-Menu open?
                {
                    return;
                }

                // Unlike isLocalNetworkInGamePlayerActive, this check does not require
                // isLocalPlayer, but it does require the ship selector and scoreboard to be
                // closed.
                if (GameMaster.GM.getGameManager() != null
                    && GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer() != null
                    && !isShipSelectorMenuOpen()
                    && !isScoreboardOpen())
                {
                    // Zoom is also dropped while the cursor position kept on GameMaster.GM lies
                    // outside the screen, as judged by StaticMethods.isCursorInsideScreen.
                    if (StaticMethods.isCursorInsideScreen(GameMaster.GM.cursorScreenPosition))
                    {
                        // For a float value, Convert.ToInt32 rounds to the nearest integer with
                        // ties to even, so 2.5 gives 2, 3.5 gives 4 and -1.0 gives -1.
                        GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().controls_InGame.OnCamera_zoom(Convert.ToInt32(inputValue.Get()));
                    }
                }
            }
        }

        public void OnInGame_Camera_zoomIn(InputValue inputValue)
        {
            if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_multiplayerInGame
                || SceneManager.GetActiveScene().name == FinalSettings.sceneName_testShipScene)
            {
                if (isPlayerTypingInTextChat()) // in in-game textChat typing mode ?
                {
                    return;
                }

                if (isEscMenuOpen()) // is esc-Menu open?
                {
                    return;
                }

                // Same player and overlay conditions as the axis zoom, but without the cursor
                // inside screen test.
                if (GameMaster.GM.getGameManager() != null
                    && GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer() != null
                    && !isShipSelectorMenuOpen()
                    && !isScoreboardOpen())
                {
                    // Button form of zoom: each press sends a fixed step of +1 to the same
                    // OnCamera_zoom used by the axis handler, and releases are ignored.
                    if (inputValue.isPressed)
                    {
                        GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().controls_InGame.OnCamera_zoom(1);
                    }
                }
            }
        }

        public void OnInGame_Camera_zoomOut(InputValue inputValue)
        {
            if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_multiplayerInGame
                || SceneManager.GetActiveScene().name == FinalSettings.sceneName_testShipScene)
            {
                if (isPlayerTypingInTextChat()) // in in-game textChat typing mode ?
                {
                    return;
                }

                if (isEscMenuOpen()) // is esc-Menu open?
                {
                    return;
                }

                if (GameMaster.GM.getGameManager() != null
                    && GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer() != null
                    && !isShipSelectorMenuOpen()
                    && !isScoreboardOpen())
                {
                    if (inputValue.isPressed)
                    {
                        // Mirror of zoom in, with a step of -1.
                        GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().controls_InGame.OnCamera_zoom(-1);
                    }
                }
            }
        }

        public void OnInGame_Modifier_resize_aimCursor(InputValue inputValue)
        {
            // Here the typing check drops only presses, so a release still reaches the player
            // while the chat is open.
            if (isPlayerTypingInTextChat() && inputValue.isPressed) // in in-game textChat typing mode ?
            {
                return;
            }

            if (isEscMenuOpen()) // is esc-Menu open?
            {
                return;
            }

            if (!isLocalNetworkInGamePlayerActive())
            {
                return;
            }

            // Forwards the held state of the aim cursor resize modifier, with a press as true and
            // a release as false.
            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().controls_InGame.OnModifier_resize_aimCursor(inputValue.isPressed);
        }

        public void OnInGame_ToggleSelectShipMenu(InputValue inputValue)
        {
            if (isPlayerTypingInTextChat() && inputValue.isPressed) // in in-game textChat typing mode ?
            {
                return;
            }

            // The esc menu blocks only presses here, unlike the movement handlers where it blocks
            // both, so the release half of the ship menu toggle is still delivered.
            if (isEscMenuOpen()  // osc.menu must be closed
                && inputValue.isPressed)
            {
                return;
            }

            if (!isLocalNetworkInGamePlayerActive())
            {
                return;
            }

            // Passes isPressed through so the player side can tell the press of the ship menu
            // input from its release.
            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().controls_InGame.OnToggleSelectShipMenu(inputValue.isPressed);
        }

        /// <summary>
        /// The weapon group handlers share one combined guard, which drops both press and release
        /// whenever the esc menu, chat typing, ship selector or scoreboard is open or the local
        /// player is not active.
        /// </summary>
        public void OnInGame_ToggleWeaponGroup1(InputValue inputValue)
        {
            if (!is_EscMenu_TextChat_ShipSelecter_ScoreBoard_closed_and_LocalNetworkPlayer_active())
            {
                return;
            }

            // Each of the ten group handlers differs only in which OnToggleWeaponGroupN method it
            // calls, and all of them receive isPressed.
            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().controls_InGame.OnToggleWeaponGroup1(inputValue.isPressed);
        }

        public void OnInGame_ToggleWeaponGroup2(InputValue inputValue)
        {
            if (!is_EscMenu_TextChat_ShipSelecter_ScoreBoard_closed_and_LocalNetworkPlayer_active())
            {
                return;
            }

            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().controls_InGame.OnToggleWeaponGroup2(inputValue.isPressed);
        }

        public void OnInGame_ToggleWeaponGroup3(InputValue inputValue)
        {
            if (!is_EscMenu_TextChat_ShipSelecter_ScoreBoard_closed_and_LocalNetworkPlayer_active())
            {
                return;
            }

            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().controls_InGame.OnToggleWeaponGroup3(inputValue.isPressed);
        }

        public void OnInGame_ToggleWeaponGroup4(InputValue inputValue)
        {
            if (!is_EscMenu_TextChat_ShipSelecter_ScoreBoard_closed_and_LocalNetworkPlayer_active())
            {
                return;
            }

            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().controls_InGame.OnToggleWeaponGroup4(inputValue.isPressed);
        }

        public void OnInGame_ToggleWeaponGroup5(InputValue inputValue)
        {
            if (!is_EscMenu_TextChat_ShipSelecter_ScoreBoard_closed_and_LocalNetworkPlayer_active())
            {
                return;
            }

            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().controls_InGame.OnToggleWeaponGroup5(inputValue.isPressed);
        }

        public void OnInGame_ToggleWeaponGroup6(InputValue inputValue)
        {
            if (!is_EscMenu_TextChat_ShipSelecter_ScoreBoard_closed_and_LocalNetworkPlayer_active())
            {
                return;
            }

            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().controls_InGame.OnToggleWeaponGroup6(inputValue.isPressed);
        }

        public void OnInGame_ToggleWeaponGroup7(InputValue inputValue)
        {
            if (!is_EscMenu_TextChat_ShipSelecter_ScoreBoard_closed_and_LocalNetworkPlayer_active())
            {
                return;
            }

            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().controls_InGame.OnToggleWeaponGroup7(inputValue.isPressed);
        }

        public void OnInGame_ToggleWeaponGroup8(InputValue inputValue)
        {
            if (!is_EscMenu_TextChat_ShipSelecter_ScoreBoard_closed_and_LocalNetworkPlayer_active())
            {
                return;
            }

            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().controls_InGame.OnToggleWeaponGroup8(inputValue.isPressed);
        }

        public void OnInGame_ToggleWeaponGroup9(InputValue inputValue)
        {
            if (!is_EscMenu_TextChat_ShipSelecter_ScoreBoard_closed_and_LocalNetworkPlayer_active())
            {
                return;
            }

            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().controls_InGame.OnToggleWeaponGroup9(inputValue.isPressed);
        }

        /// <summary>
        /// Tenth and last group; each group number maps to its own method on the player controls.
        /// </summary>
        public void OnInGame_ToggleWeaponGroup10(InputValue inputValue)
        {
            if (!is_EscMenu_TextChat_ShipSelecter_ScoreBoard_closed_and_LocalNetworkPlayer_active())
            {
                return;
            }

            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().controls_InGame.OnToggleWeaponGroup10(inputValue.isPressed);
        }

        public void OnInGame_ActivateSelfDestruct(InputValue inputValue)
        {
            if (isPlayerTypingInTextChat() && inputValue.isPressed)// in in-game textChat typing mode ?
            {
                return;
            }

            if (isEscMenuOpen()) // is esc-Menu open?
            {
                return;
            }

            if (!isLocalNetworkInGamePlayerActive())
            {
                return;
            }

            // Self destruct is also refused while the ship selector or scoreboard is open, for
            // both press and release.
            if (isShipSelectorMenuOpen())
            {
                return;
            }

            if (isScoreboardOpen())
            {
                return;
            }

            if (isSelfDestructSequenceActivated()) // if already activated, then ignore, because if selfDestruct is pressed a second time, causes bugs
            {
                return;
            }

            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().controls_InGame.OnActivateSelfDestruct(inputValue.isPressed);
        }

        public void OnInGame_EscapeButton(InputValue inputValue)
        {
            // Escape has no chat or esc menu gate, so both press and release reach
            // OnEscapeButton_InGame even while the esc menu is open; only the scene and the local
            // player are checked.
            if (
                SceneManager.GetActiveScene().name == FinalSettings.sceneName_multiplayerInGame
                || SceneManager.GetActiveScene().name == FinalSettings.sceneName_testShipScene)
            {

                if (!isLocalNetworkInGamePlayerActive())
                {
                    return;
                }

                // Both press and release are forwarded, and the player side decides what each one
                // does.
                GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().controls_InGame.OnEscapeButton_InGame(inputValue.isPressed);
            }
        }

        public void OnInGame_ShowScoreboard(InputValue inputValue)
        {
            // The scoreboard is available only in the multiplayer scene, not in the test ship
            // scene accepted by the zoom and escape handlers.
            if (SceneManager.GetActiveScene().name != FinalSettings.sceneName_multiplayerInGame)
            {
                return;
            }

            // Typing and the esc menu drop only presses, so the release matching an earlier press
            // is still forwarded.
            if (isPlayerTypingInTextChat() && inputValue.isPressed) // in in-game textChat typing mode ?
            {
                return;
            }

            if (isEscMenuOpen()  // osc.menu must be closed
                && inputValue.isPressed)
            {
                return;
            }

            if (!isLocalNetworkInGamePlayerActive())
            {
                return;
            }

            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().controls_InGame.OnShowScoreboard(inputValue.isPressed);
        }

        /// <summary>
        /// The nameplate and minimap toggles add the scoreboard and ship selector to the press-only
        /// gates; any of the four open states drops a press but lets a release through.
        /// </summary>
        public void OnInGame_ToggleNameplates(InputValue inputValue)
        {
            if (isPlayerTypingInTextChat() && inputValue.isPressed) // in in-game textChat typing mode ?
            {
                return;
            }

            if (isEscMenuOpen()  // osc.menu must be closed
                && inputValue.isPressed)
            {
                return;
            }

            if (isScoreboardOpen()  // scoreboard must be closed
                && inputValue.isPressed)
            {
                return;
            }

            if (isShipSelectorMenuOpen()  // ship selector must be closed
                && inputValue.isPressed)
            {
                return;
            }

            if (!isLocalNetworkInGamePlayerActive())
            {
                return;
            }

            // A release reaches this call even with overlays open, as long as the local player is
            // active.
            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().controls_InGame.OnToggleNameplates(inputValue.isPressed);
        }

        public void OnInGame_MinimapToggleExpandMap(InputValue inputValue)
        {
            if (isPlayerTypingInTextChat() && inputValue.isPressed) // in in-game textChat typing mode ?
            {
                return;
            }

            if (isEscMenuOpen()  // osc.menu must be closed
                && inputValue.isPressed)
            {
                return;
            }

            if (isScoreboardOpen()  // scoreboard must be closed
                && inputValue.isPressed)
            {
                return;
            }

            if (isShipSelectorMenuOpen()  // ship selector must be closed
                && inputValue.isPressed)
            {
                return;
            }

            if (!isLocalNetworkInGamePlayerActive())
            {
                return;
            }

            // The expand map toggle is forwarded with isPressed after the same four gates.
            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().controls_InGame.OnMinimapToggleExpandMap(inputValue.isPressed);
        }

        /// <summary>
        /// Same four press-only gates as the nameplate toggle.
        /// </summary>
        public void OnInGame_MinimapToggleZoomIn(InputValue inputValue)
        {
            if (isPlayerTypingInTextChat() && inputValue.isPressed) // in in-game textChat typing mode ?
            {
                return;
            }

            if (isEscMenuOpen()  // osc.menu must be closed
                && inputValue.isPressed)
            {
                return;
            }

            if (isScoreboardOpen()  // scoreboard must be closed
                && inputValue.isPressed)
            {
                return;
            }

            if (isShipSelectorMenuOpen()  // ship selector must be closed
                && inputValue.isPressed)
            {
                return;
            }

            if (!isLocalNetworkInGamePlayerActive())
            {
                return;
            }

            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().controls_InGame.OnMinimapToogleZoomIn(inputValue.isPressed);
        }

        /// <summary>
        /// Zoom out twin of the handler above, calling OnMinimapToogleZoomOut.
        /// </summary>
        public void OnInGame_MinimapToggleZoomOut(InputValue inputValue)
        {
            if (isPlayerTypingInTextChat() && inputValue.isPressed) // in in-game textChat typing mode ?
            {
                return;
            }

            if (isEscMenuOpen()  // osc.menu must be closed
                && inputValue.isPressed)
            {
                return;
            }

            if (isScoreboardOpen()  // scoreboard must be closed
                && inputValue.isPressed)
            {
                return;
            }

            if (isShipSelectorMenuOpen()  // ship selector must be closed
                && inputValue.isPressed)
            {
                return;
            }

            if (!isLocalNetworkInGamePlayerActive())
            {
                return;
            }

            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().controls_InGame.OnMinimapToogleZoomOut(inputValue.isPressed);
        }

        public void OnInGame_ToggleControlsInfoBlock(InputValue inputValue)
        {
            // Typing and the esc menu block both press and release here, unlike the press-only
            // gates of the toggles above.
            if (isPlayerTypingInTextChat()) // in in-game textChat typing mode ?
            {
                return;
            }

            if (isEscMenuOpen()) // is esc-Menu open?
            {
                return;
            }

            if (!isLocalNetworkInGamePlayerActive())
            {
                return;
            }

            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().controls_InGame.OnToggleControlsInfoBlock(inputValue.isPressed);
        }

        /// <summary>
        /// Flips screen UI visibility directly on the in-game UI manager instead of forwarding to
        /// the player, so it needs no local player.
        /// </summary>
        public void OnInGame_ToggleShowUI(InputValue inputValue)
        {
            if (isPlayerTypingInTextChat()) // in in-game textChat typing mode ?
            {
                return;
            }

            if (isEscMenuOpen()) // is esc-Menu open?
            {
                return;
            }

            // Only a press flips it; if releases were delivered and also flipped it, each press
            // and release pair would undo itself.
            if (inputValue.isPressed)
            {
                if (GameMaster.GM.getGameManager() != null)
                {
                    if (GameMaster.GM.getGameManager().inGameUIManager != null)
                    {
                        if (GameMaster.GM.getGameManager().inGameUIManager.isShowScreenUI)
                        {
                            GameMaster.GM.getGameManager().inGameUIManager.setShowScreenUI(false);
                        }
                        else
                        {
                            GameMaster.GM.getGameManager().inGameUIManager.setShowScreenUI(true);
                        }
                    }
                }
            }

        }

        public void OnInGame_DragCameraGrip(InputValue inputValue)
        {
            // Both press and release are forwarded, and typing or the esc menu blocks both.
            if (isPlayerTypingInTextChat()) // in in-game textChat typing mode ?
            {
                return;
            }

            if (isEscMenuOpen())// is esc-Menu open?
            {
                return;
            }

            if (!isLocalNetworkInGamePlayerActive())
            {
                return;
            }

            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().controls_InGame.OnDragCameraGrip(inputValue.isPressed);
        }

        /// <summary>
        /// One input both opens typing and sends. When not typing, a press picks a channel and
        /// starts typing; when already typing, a press sends the message.
        /// </summary>
        public void OnInGame_TextChat_ToggleTyping(InputValue inputValue)
        {
            if (isEscMenuOpen()) // is esc-Menu open?
            {
                return;
            }

            if (inputValue.isPressed)
            {
                // Nothing happens until the chat manager exists and reports ready to use, and
                // releases are ignored entirely.
                if (GameMaster.GM.getNetworkMaster() != null
                    && GameMaster.GM.getNetworkMaster().getTextChatManager() != null
                    && GameMaster.GM.getNetworkMaster().getTextChatManager().getIsReadyToUse())
                {
                    if (!GameMaster.GM.getNetworkMaster().getTextChatManager().getIsTyping())
                    {
                        // Players with no team selected or on the spectator team are always put on
                        // Chat_All, so the modifier cannot move them to another channel.
                        if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getTeamNumber() == FinalSettings.teamNumber_noTeamSelected
                            || GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getTeamNumber() == FinalSettings.teamNumber_spectator)
                        {
                            GameMaster.GM.getNetworkMaster().getTextChatManager().setMessagingChannel(Enum_TextChat_MessageType.Chat_All);
                        }
                        else
                        {
                            // Team players get the modifier channel when the static modifier flag
                            // is set at the moment of the press, and the default channel
                            // otherwise; both values come from static members of TextChatManager.
                            if (Controls_InGame.isChangeMessageChannel_Modifier_To_Not_Default_pressed)
                            {
                                GameMaster.GM.getNetworkMaster().getTextChatManager().setMessagingChannel(TextChatManager.modifier_pressed_textMessageType);
                            }
                            else
                            {
                                GameMaster.GM.getNetworkMaster().getTextChatManager().setMessagingChannel(TextChatManager.default_textMessageType);
                            }
                        }
                        // The channel is set before setIsTyping, so typing starts on the channel
                        // chosen above.
                        GameMaster.GM.getNetworkMaster().getTextChatManager().setIsTyping(true, true);
                    }
                    else
                    {
                        // A press while already typing calls sendMessage, and no channel is chosen
                        // on this path.
                        GameMaster.GM.getNetworkMaster().getTextChatManager().sendMessage();
                    }
                }
            }
        }

        public void OnInGame_TextChat_ToggleTyping_Modifier_ToAll(InputValue inputValue)
        {
            // Tracks whether the modifier is held: true on press and false on release. There are
            // no other checks, so the flag keeps updating even while menus are open or the player
            // is typing.
            if (inputValue.isPressed)
            {
                isChangeMessageChannel_Modifier_To_Not_Default_pressed = true;
            }
            else
            {
                isChangeMessageChannel_Modifier_To_Not_Default_pressed = false;
            }
        }

        public void OnInGame_TextChat_ChangeMessageChannel(InputValue inputValue)
        {
            if (inputValue.isPressed)
            {
                if (GameMaster.GM.getNetworkMaster() != null
                    && GameMaster.GM.getNetworkMaster().getTextChatManager() != null
                    && GameMaster.GM.getNetworkMaster().getTextChatManager().getIsReadyToUse())
                {
                    // Channel cycling acts only on a press while typing, and this handler has no
                    // esc menu check of its own.
                    if (GameMaster.GM.getNetworkMaster().getTextChatManager().getIsTyping())
                    {
                        GameMaster.GM.getNetworkMaster().getTextChatManager().changeMessagingChannel();
                    }
                }
            }
        }

        /// <summary>
        /// Bot debug drawing is a global static switch that only a host with an active
        /// NetworkServer can flip.
        /// </summary>
        public void OnInGame_Toggle_Display_Bot_Debug(InputValue inputValue)
        {
            if (!NetworkServer.active)// only possible for server
            {
                Static_Bot_Settings.STATIC_IS_ENABLE_BOT_DEBUG_DRAWING = false; // reset, when not server, before entering server, because it does not make sense to display it
                return;
            }

            if (inputValue.isPressed)
            {
                // Logs each toggle to the Unity console.
                Debug.Log("[Controls_InGame] OnInGame_Toggle_Display_Bot_Debug()");
                // Each press inverts the flag, so two presses return it to its starting value.
                Static_Bot_Settings.STATIC_IS_ENABLE_BOT_DEBUG_DRAWING = !Static_Bot_Settings.STATIC_IS_ENABLE_BOT_DEBUG_DRAWING;

            }
        }

        /// <summary>
        /// Combined guard used by the weapon group handlers. It checks the esc menu, chat typing,
        /// ship selector, scoreboard and then the local player, returns false on the first failed
        /// check, and returns true only when all pass.
        /// </summary>
        private bool is_EscMenu_TextChat_ShipSelecter_ScoreBoard_closed_and_LocalNetworkPlayer_active()
        {
            if (isEscMenuOpen())// is esc-Menu open?
            {
                return false;
            }

            if (isPlayerTypingInTextChat()) // is in in-game textChat typing mode ?
            {
                return false;
            }

            if (isShipSelectorMenuOpen())
            {
                return false;
            }

            if (isScoreboardOpen())
            {
                return false;
            }

            if (!isLocalNetworkInGamePlayerActive())
            {
                return false;
            }

            // Every gate has passed, so the caller may dereference the local player chain.
            return true;
        }

        /// <summary>
        /// Reports false, meaning closed, when the game manager, UI manager or ship selector is
        /// missing, so this state never blocks input before the UI exists.
        /// </summary>
        public bool isShipSelectorMenuOpen()
        {
            if (GameMaster.GM.getGameManager() != null
                && GameMaster.GM.getGameManager().inGameUIManager != null
                && GameMaster.GM.getGameManager().inGameUIManager.getShipSelector() != null
                && GameMaster.GM.getGameManager().inGameUIManager.getShipSelector().isShipSelectorMenuOpen == true)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same null-tolerant lookup as the ship selector check, reading get_isScoreboardOpen from
        /// the scoreboard.
        /// </summary>
        public bool isScoreboardOpen()
        {
            if (GameMaster.GM.getGameManager() != null
                && GameMaster.GM.getGameManager().inGameUIManager != null
                && GameMaster.GM.getGameManager().inGameUIManager.getScoreboard() != null
                && GameMaster.GM.getGameManager().inGameUIManager.getScoreboard().get_isScoreboardOpen() == true)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Unlike the other queries, this one also checks GameMaster.GM itself for null, and it
        /// reports closed whenever any link in the chain is missing.
        /// </summary>
        public bool isEscMenuOpen()
        {
            if (GameMaster.GM != null
                && GameMaster.GM.getGameManager() != null
                && GameMaster.GM.getGameManager().inGameUIManager != null
                && GameMaster.GM.getGameManager().inGameUIManager.getEscMenu_UI() != null
                && GameMaster.GM.getGameManager().inGameUIManager.getEscMenu_UI().getIsEscMenu_open() == true)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True only when the local player, its player object and its active ship all exist and the
        /// ship's syncVar_hasActivatedSelfDestructSequence is set; a missing ship reads as not
        /// activated.
        /// </summary>
        public bool isSelfDestructSequenceActivated()
        {
            if (GameMaster.GM.getGameManager() != null
                && GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer() != null
                && GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer() != null
                && GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip() != null
                && GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().syncVar_hasActivatedSelfDestructSequence == true)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Reads the typing state from the text chat manager, and a missing manager counts as not
        /// typing.
        /// </summary>
        private bool isPlayerTypingInTextChat()
        {
            if (GameMaster.GM.getNetworkMaster().getTextChatManager() != null
                && GameMaster.GM.getNetworkMaster().getTextChatManager().getIsTyping())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Besides the game manager and player existing, this requires the player's isLocalPlayer
        /// flag; the forwarding handlers rely on this check before dereferencing the same chain.
        /// </summary>
        private bool isLocalNetworkInGamePlayerActive()
        {
            if (GameMaster.GM.getGameManager() != null
                && GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer() != null
                && GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().isLocalPlayer)
            {
                return true;
            }

            return false;
        }
    }
}
