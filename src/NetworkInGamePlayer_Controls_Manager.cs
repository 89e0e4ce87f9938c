/*
 * Turns the local player's in-game input actions into ship input state, server commands, camera
 * changes and UI changes. The constructor builds a Controls_Player_Ingame_ShipInputPacketSender
 * for the same player, and the movement and shooting handlers store their pressed flags in it.
 * update() must be called once per frame because it adds Time.deltaTime to the self-destruct hold
 * timer; it runs that timer before telling the sender to process movement and shooting. The
 * self-destruct flag, elapsed time and percentage are shared by OnActivateSelfDestruct,
 * setActivateSelfDestructPressed, update_isActivateSelfDestructPressed and
 * activateShipSelfDestruct. Most On... handlers take a pressed or released flag and check that a
 * player exists and no blocking menu is open before acting.
 */
using UnityEngine;
using Mirror;
using UnityEngine.EventSystems;
using TMPro;
using UnityEngine.UI;


/// <summary>
/// A plain C# class, not a MonoBehaviour, so it gets no Unity callbacks of its own and its owner
/// must call update() and updateCursorPositions().
/// </summary>
public class NetworkInGamePlayer_Controls_Manager
{
    /// <summary>
    /// The player that owns this manager. Handlers use it to find the player and active ship, and
    /// to reach network_commands for the server commands.
    /// </summary>
    private NetworkInGamePlayer networkInGamePlayer;

    // Controls
    public Controls_Player_Ingame_ShipInputPacketSender controls_Player_Ingame_ShipInputPacketSender;
   
    /// <summary>
    /// True while the resize modifier is held. It makes OnCamera_zoom scale the aim cursor instead
    /// of zooming the camera, but only while a player and an aim cursor exist.
    /// </summary>
    public bool isAimCursorReSizeModifierPressed;
    /// <summary>
    /// Marks a self-destruct hold in progress. The shown code changes it only through
    /// setActivateSelfDestructPressed, which also resets the timer.
    /// </summary>
    public bool isActivateSelfDestructPressed;

    /// <summary>
    /// Seconds the self-destruct action has been held while every precondition held. Each call to
    /// setActivateSelfDestructPressed sets it back to 0, whether the value passed is true or false.
    /// </summary>
    private float elapsedTime_activateSelfDestructPressed = 0.0f;
    /// <summary>
    /// Progress of the self-destruct hold from 0 to 100, clamped at 100. It is read through
    /// getActivateSelfDestructSequence_loadingPercentage.
    /// </summary>
    private float activateSelfDestructSequence_loadingPercentage;
    /// <summary>
    /// Seconds the key must be held. It is worked out again on every frame of the hold from the
    /// active scene name, so a scene change mid-hold takes effect on the next frame.
    /// </summary>
    private float activate_selfDestruct_key_hold_time;

    private bool isAdjustControls = true;
    /// <summary>
    /// Static, so every instance shares these two values. Only updateCursorPositions writes them in
    /// this class.
    /// </summary>
    public static Vector3 cursorScreenPosition;
    public static Vector3 cursorWorldPosition;


    /// <summary>
    /// Keeps the owner and creates the packet sender with that same player, so movement and
    /// shooting flags set here go to that player's sender.
    /// </summary>
    public NetworkInGamePlayer_Controls_Manager(NetworkInGamePlayer networkInGamePlayer)
    {
        this.networkInGamePlayer = networkInGamePlayer;

        controls_Player_Ingame_ShipInputPacketSender = new Controls_Player_Ingame_ShipInputPacketSender(networkInGamePlayer);
    }

   
    /// <summary>
    /// Does nothing until both the owner and the sender exist. That guard comes first, because
    /// update_isActivateSelfDestructPressed dereferences networkInGamePlayer.
    /// </summary>
    public void update()
    {
        if (networkInGamePlayer == null) return;
        if (controls_Player_Ingame_ShipInputPacketSender == null) return;

        // The self-destruct timer runs before movement and shooting are sent. A hold that finishes
        // this frame sends its command before this frame's input packet.
        update_isActivateSelfDestructPressed();

        controls_Player_Ingame_ShipInputPacketSender.updateMovementAndShooting();
    }

    /// <summary>
    /// Reads the screen position from GameMaster and converts it through the in-game camera. This
    /// needs CameraManager_InGame and its camera to exist when called.
    /// </summary>
    public void updateCursorPositions()
    {
        // Get cursor position - This is needed because some time InputSystem position value can get stuck after reloading a scene and then the value reset back to (0,0)
        cursorScreenPosition = GameMaster.GM.cursorScreenPosition;

        // Get World Position
        cursorWorldPosition = CameraManager_InGame.cameraManager_InGame.getCamera().ScreenToWorldPoint(cursorScreenPosition);
    }


    /// <summary>
    /// Advances the self-destruct hold while isActivateSelfDestructPressed is set; when the flag is
    /// false it returns without changing anything.
    /// </summary>
    public void update_isActivateSelfDestructPressed()
    {
        // Each frame the long condition is checked again: a live active ship, no ship selector or
        // scoreboard open, a local player whose ship has not already started self-destruct, and a
        // game that has not ended. If any part fails, setActivateSelfDestructPressed(false)
        // cancels the hold and resets the timer, bar and warning sound. A release without an
        // active ship is ignored by OnActivateSelfDestruct, but this check still ends the hold on
        // the next frame.
        if (isActivateSelfDestructPressed)
        {
            // ----------------------------------
            // ---  Activate SelfDestruct -------
            // ----------------------------------

            if (networkInGamePlayer.getPlayer() != null &&
                networkInGamePlayer.getPlayer().getActiveShip() != null &&
                !networkInGamePlayer.getPlayer().getActiveShip().mainShipBody.isDestroyed &&
                GameMaster.GM.getGameManager().inGameUIManager != null &&
                !GameMaster.GM.getGameManager().inGameUIManager.getShipSelector().isShipSelectorMenuOpen &&
                !GameMaster.GM.getGameManager().inGameUIManager.getScoreboard().get_isScoreboardOpen() &&
                GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer() != null &&
                GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer() != null &&
                GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip() != null &&
                !GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().syncVar_hasActivatedSelfDestructSequence &&
                !GameMaster.GM.getGameManager().getGameSyncVars().getSyncVar_isGameEnded())
            {
                // Time builds up only on frames where every condition held. A cancelled hold then
                // starts again from 0 through setActivateSelfDestructPressed.
                elapsedTime_activateSelfDestructPressed += Time.deltaTime;

                // Calculate HoldTime for each scene
                if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == FinalSettings.sceneName_testShipScene)
                {
                    // The test ship scene has its own hold time; every other scene uses the
                    // general value.
                    activate_selfDestruct_key_hold_time = ClientSettings.ACTIVATE_SELFDESTRUCT_HOLD_TIME_TEST_SHIP_SCENE;
                }
                else
                {
                    // If the hold time were 2 seconds, after 0.5 seconds the percentage below
                    // would be 0.5 / 2 * 100 = 25.
                    activate_selfDestruct_key_hold_time = ClientSettings.ACTIVATE_SELFDESTRUCT_HOLD_TIME;
                }

                // Calc percentage + set UI loading bar
                activateSelfDestructSequence_loadingPercentage = (elapsedTime_activateSelfDestructPressed / activate_selfDestruct_key_hold_time) * 100.0f;
                // The last frame can pass the hold time. For example, 2.03 seconds against 2 gives
                // 101.5, which is clamped to 100 before the bar reads it.
                if (activateSelfDestructSequence_loadingPercentage > 100.00f)
                {
                    activateSelfDestructSequence_loadingPercentage = 100.00f;
                }
                // The bar is shown and the warning sound is started on every frame of the hold.
                // When the elapsed time reaches the hold time, activateShipSelfDestruct runs on
                // that same frame.
                GameMaster.GM.getGameManager().inGameUIManager.getSelfDestructLoadingBar().setShowSelfDestructLoadingBar(true);

                // Warning sound
                GameMaster.GM.getGameManager().getGlobalAudioManager().playWarningSound();

                // End
                if (elapsedTime_activateSelfDestructPressed >= activate_selfDestruct_key_hold_time)
                {
                    // Activate selfdestruct
                    activateShipSelfDestruct();
                }
            }
            else
            {
                // Stop self destruct sequence
                setActivateSelfDestructPressed(false);
            }
        }
    }

    /// <summary>
    /// Sends the self-destruct command to the server once the hold completes and ends the local
    /// hold sequence.
    /// </summary>
    public void activateShipSelfDestruct()
    {
        // Stop Player Input
        activateSelfDestructSequence_loadingPercentage = 100.0f;
        // Clears the pressed flag first, so the next update will not start another hold or send
        // the command again. This call also sets the percentage back to 0, hides the bar and stops
        // the warning sound, so the 100 set just above is overwritten before this method returns.
        setActivateSelfDestructPressed(false);

        // Activate selfdestruct
        networkInGamePlayer.network_commands.Cmd_ShipInput_ActivateSelfDestruct();

        // disable UI Loadingbar
        GameMaster.GM.getGameManager().inGameUIManager.getSelfDestructLoadingBar().setShowSelfDestructLoadingBar(false);
    }

    /// <summary>
    /// Sends a release for every held action. Movement and shooting are cleared only when
    /// getPlayer() is non-null, self-destruct only when an active ship exists, while the aim cursor
    /// modifier and the camera grip are always cleared.
    /// </summary>
    public void releaseAllPlayerInput()
    {
        OnMoveForward(false);
        OnMoveReverse(false);
        OnMoveStrafeRight(false);
        OnMoveStrafeLeft(false);
        OnMoveRotateRight(false);
        OnMoveRotateLeft(false);
        OnShooting(false);
        OnModifier_resize_aimCursor(false);
        // With no active ship this release does nothing, but update_isActivateSelfDestructPressed
        // then cancels the hold itself because its ship check fails.
        OnActivateSelfDestruct(false);
        OnDragCameraGrip(false);
    }


    // ---------------------------------------------------
    // ---------  New ControlsMenu methods  -------------
    // ---------------------------------------------------
    public void OnMoveForward(bool isPressed)
    {
        // Without a player the input is dropped and the sender keeps its previous flag, so a
        // release that arrives while getPlayer() is null leaves forward held.
        if (networkInGamePlayer.getPlayer() != null)
        {
            // Forward passes press and release straight to the sender; the other movement handlers
            // below do the same through explicit true and false branches.
            controls_Player_Ingame_ShipInputPacketSender.setMoveForwardPressed(isPressed);
        }
    }
    /// <summary>
    /// The reverse, strafe and rotate handlers that follow all follow the forward pattern: they
    /// need a player and copy the pressed state into the sender.
    /// </summary>
    public void OnMoveReverse(bool isPressed)
    {
        if (networkInGamePlayer.getPlayer() != null)
        {
            if (isPressed) controls_Player_Ingame_ShipInputPacketSender.setMoveReversePressed(true);
            else if (!isPressed) controls_Player_Ingame_ShipInputPacketSender.setMoveReversePressed(false);
        }
    }
    public void OnMoveStrafeRight(bool isPressed)
    {
        if (networkInGamePlayer.getPlayer() != null)
        {
            if (isPressed) controls_Player_Ingame_ShipInputPacketSender.setStrafeRightPressed(true);
            else if (!isPressed) controls_Player_Ingame_ShipInputPacketSender.setStrafeRightPressed(false);
        }
    }
    public void OnMoveStrafeLeft(bool isPressed)
    {
        if (networkInGamePlayer.getPlayer() != null)
        {
            if (isPressed) controls_Player_Ingame_ShipInputPacketSender.setStrafeLeftPressed(true);
            else if (!isPressed) controls_Player_Ingame_ShipInputPacketSender.setStrafeLeftPressed(false);
        }
    }
    public void OnMoveRotateRight(bool isPressed)
    {
        if (networkInGamePlayer.getPlayer() != null)
        {
            if (isPressed) controls_Player_Ingame_ShipInputPacketSender.setRotateRightPressed(true);
            else if (!isPressed) controls_Player_Ingame_ShipInputPacketSender.setRotateRightPressed(false);
        }
    }
    public void OnMoveRotateLeft(bool isPressed)
    {
        if (networkInGamePlayer.getPlayer() != null)
        {
            if (isPressed) controls_Player_Ingame_ShipInputPacketSender.setRotateLeftPressed(true);
            else if (!isPressed) controls_Player_Ingame_ShipInputPacketSender.setRotateLeftPressed(false);
        }
    }
    /// <summary>
    /// Pressing starts firing only when the UI manager, ship selector and scoreboard exist and none
    /// of the ship selector, Esc menu or scoreboard is open. Releasing is sent whenever a player
    /// exists, so firing can always be stopped, even with a menu open.
    /// </summary>
    public void OnShooting(bool isPressed)
    {
        if (networkInGamePlayer.getPlayer() != null)
        {
            if (isPressed)
            {
                // If any of these UI objects is missing, the press is ignored entirely and no
                // warning is shown.
                if (GameMaster.GM.getGameManager().inGameUIManager != null && GameMaster.GM.getGameManager().inGameUIManager.getShipSelector() != null && GameMaster.GM.getGameManager().inGameUIManager.getScoreboard() != null)
                {
                    if (!GameMaster.GM.getGameManager().inGameUIManager.getShipSelector().isShipSelectorMenuOpen && 
                        !GameMaster.GM.getGameManager().inGameUIManager.getEscMenu_UI().getIsEscMenu_open() && 
                        !GameMaster.GM.getGameManager().inGameUIManager.getScoreboard().get_isScoreboardOpen())
                    {
                        // The shooting flag is set before the warnings below are checked, so the
                        // press still goes to the sender when a warning is shown.
                        controls_Player_Ingame_ShipInputPacketSender.setShootingPressed(true);

                        // Show UI error message if firing a weapon within cursor that ship spawnpoint
                        if (networkInGamePlayer.getPlayer().getActiveShip() != null)
                        {
                            // The weapon manager marks this when a weapon in range of the aim
                            // cursor belongs to a disabled weapon group; the warning appears on
                            // the active weapons bar.
                            if (networkInGamePlayer.getPlayer().getActiveShip().weaponManager.isGotWeaponWithinRangeOfAimCursor_that_got_weapon_group_disabled)
                            {
                                if (GameMaster.GM.getGameManager().inGameUIManager.getActiveWeaponsBar() != null)
                                {
                                    GameMaster.GM.getGameManager().inGameUIManager.getActiveWeaponsBar().setShowWarning_TryingToFireDisabledWeaponGroup(true);
                                }
                            }
                            // The second warning is separate, so both warnings can show on the
                            // same press.
                            if (networkInGamePlayer.getPlayer().getActiveShip().weaponManager.isGotWeaponWithinRangeOfAimCursor_that_is_too_close_to_shipSpawnPoint)
                            {
                                if (GameMaster.GM.getGameManager().inGameUIManager.getSystemScreenMessage() != null)
                                {
                                    GameMaster.GM.getGameManager().inGameUIManager.getSystemScreenMessage().setShowText_weaponsWarning(true, FinalSettings.SystemScreenMessage_WeaponWarning_TryingToFireWeaponCloseToShipSpawnPoint);
                                }
                            }
                        }
                    }
                }                
            }
            else if (!isPressed)
            {
                controls_Player_Ingame_ShipInputPacketSender.setShootingPressed(false);
            }
        }
    }
    /// <summary>
    /// Only a press sends the grapple release command to the server; a release of the key does
    /// nothing. The same menu checks as shooting block the command.
    /// </summary>
    public void OnReleaseGrapplingHook(bool isPressed)
    {
        if (networkInGamePlayer.getPlayer() == null) return;

        if (isPressed)
        {
            if (GameMaster.GM.getGameManager().inGameUIManager != null && GameMaster.GM.getGameManager().inGameUIManager.getShipSelector() != null && GameMaster.GM.getGameManager().inGameUIManager.getScoreboard() != null)
            {
                if (!GameMaster.GM.getGameManager().inGameUIManager.getShipSelector().isShipSelectorMenuOpen &&
                    !GameMaster.GM.getGameManager().inGameUIManager.getEscMenu_UI().getIsEscMenu_open() &&
                    !GameMaster.GM.getGameManager().inGameUIManager.getScoreboard().get_isScoreboardOpen())
                {
                    networkInGamePlayer.network_commands.Cmd_ReleaseGrapplingHookPressed();
                }
            }
        }
    }
    /// <summary>
    /// Scrolling forward shrinks the aim cursor while the modifier is held, otherwise it zooms the
    /// camera with true. Scrolling backward grows the cursor or zooms with false, and a value of 0
    /// does nothing.
    /// </summary>
    public void OnCamera_zoom(int scrollValue)
    {
        if (scrollValue > 0) // Scroll forward
        {
            // If the player or aim cursor is missing, the scroll zooms the camera even while the
            // modifier is held.
            if (networkInGamePlayer.getPlayer() != null && networkInGamePlayer.player_aimCursor != null && isAimCursorReSizeModifierPressed)
            {
                // Scale cursor - Make smaller
                networkInGamePlayer.player_aimCursor.scaleAimCursor(false);
            }
            else
            {
                // Camera zoom
                CameraManager_InGame.cameraManager_InGame.getCameraController_InGame().OnCameraZoom(true);
            }
        }
        else if (scrollValue < 0)  // Scroll backwards
        {
            // Same fallback as the forward branch, with the opposite direction passed to
            // scaleAimCursor and OnCameraZoom.
            if (networkInGamePlayer.getPlayer() != null && networkInGamePlayer.player_aimCursor != null && isAimCursorReSizeModifierPressed)
            {
                // Scale cursor - Make bigger
                networkInGamePlayer.player_aimCursor.scaleAimCursor(true);
            }
            else
            {
                // Camera zoom
                CameraManager_InGame.cameraManager_InGame.getCameraController_InGame().OnCameraZoom(false);
            }
        }
    }
    /// <summary>
    /// Sets the modifier flag that OnCamera_zoom reads. No player or menu checks apply here.
    /// </summary>
    public void OnModifier_resize_aimCursor(bool isPressed)
    {
        if (isPressed)
        {
            isAimCursorReSizeModifierPressed = true;
        }
        else if (!isPressed)
        {
            isAimCursorReSizeModifierPressed = false;
        }
    }
    /// <summary>
    /// Acts only on a press. The Esc menu must be closed, the player must already have chosen a
    /// ship after choosing a team, and the game must not have ended. getPlayer() is used here
    /// without a null check.
    /// </summary>
    public void OnToggleSelectShipMenu(bool isPressed)
    {
        if (isPressed)
        {
            if (!GameMaster.GM.getGameManager().inGameUIManager.getEscMenu_UI().getIsEscMenu_open() &&  // Is not other menus open
                networkInGamePlayer.getPlayer().getSyncVar_hasPlayerSelectedShipAfterSelectingTeam() && // Has select team + ship
                !GameMaster.GM.getGameManager().getGameSyncVars().getSyncVar_isGameEnded())             // Game has not ended
            {

                // Check if local player have been forced to select new ship after destroyed ship removal
                if (networkInGamePlayer.getPlayer().getSyncVar_isPlayerForcedToSelectNewShipAfterShipStorageRemoval() && networkInGamePlayer.getPlayer().getActiveShip() == null)
                {
                    // A player who was forced to pick a new ship and has none gets no toggle at
                    // all, so the key can neither open nor close the selector.
                    return;
                }

                // Check if client is "Waiting to respawn" + has to select a new ship + is already open
                if (networkInGamePlayer.getPlayer().Get_syncVar_ENUM_ShipSelecter_Select_What_To_Do_When_Respawning() == pelverio.ENUM_ShipSelecter_Select_What_To_Do_When_Respawning.Open_Spacecraft_Selecter &&
                    networkInGamePlayer.getPlayer().getActiveShip() == null && 
                    !networkInGamePlayer.getPlayer().Get_has_Server_Confirmed_New_Ship_Selection_Waiting_To_Respawn_LocalOnly() && 
                    GameMaster.GM.getGameManager().inGameUIManager.getShipSelector().isShipSelectorMenuOpen)
                {
                    // While waiting to respawn with the selector set to open, no ship, and no
                    // server-confirmed choice yet, the open selector stays open. The same state
                    // with the selector closed still falls through and opens it.
                    return; // Dont allow player to close the ship selector menu
                }

                // Allow toggle
                GameMaster.GM.getGameManager().inGameUIManager.getShipSelector().toggleShipSelectorMenu();
            }
        }
    }

    // -----------------------------

    public void OnToggleWeaponGroup1(bool isPressed)
    {
        // Weapon group hotkeys 1 to 10 each pass their own number to the active weapons bar. They
        // act only on a press and only when the player has an active ship; releases are ignored.
        if (networkInGamePlayer.getPlayer() != null &&
            networkInGamePlayer.getPlayer().getActiveShip() != null)
        {
            if (isPressed)
            {
                GameMaster.GM.getGameManager().inGameUIManager.getActiveWeaponsBar().toggleWeaponGroupHotKeyPressed(1);
            }
        }
    }
    public void OnToggleWeaponGroup2(bool isPressed)
    {
        if (networkInGamePlayer.getPlayer() != null &&
            networkInGamePlayer.getPlayer().getActiveShip() != null)
        {
            if (isPressed)
            {
                GameMaster.GM.getGameManager().inGameUIManager.getActiveWeaponsBar().toggleWeaponGroupHotKeyPressed(2);
            }
        }
    }
    public void OnToggleWeaponGroup3(bool isPressed)
    {
        if (networkInGamePlayer.getPlayer() != null &&
            networkInGamePlayer.getPlayer().getActiveShip() != null)
        {
            if (isPressed)
            {
                GameMaster.GM.getGameManager().inGameUIManager.getActiveWeaponsBar().toggleWeaponGroupHotKeyPressed(3);
            }
        }
    }
    public void OnToggleWeaponGroup4(bool isPressed)
    {
        if (networkInGamePlayer.getPlayer() != null &&
            networkInGamePlayer.getPlayer().getActiveShip() != null)
        {
            if (isPressed)
            {
                GameMaster.GM.getGameManager().inGameUIManager.getActiveWeaponsBar().toggleWeaponGroupHotKeyPressed(4);
            }
        }
    }
    public void OnToggleWeaponGroup5(bool isPressed)
    {
        if (networkInGamePlayer.getPlayer() != null &&
            networkInGamePlayer.getPlayer().getActiveShip() != null)
        {
            if (isPressed)
            {
                GameMaster.GM.getGameManager().inGameUIManager.getActiveWeaponsBar().toggleWeaponGroupHotKeyPressed(5);
            }
        }
    }
    public void OnToggleWeaponGroup6(bool isPressed)
    {
        if (networkInGamePlayer.getPlayer() != null &&
            networkInGamePlayer.getPlayer().getActiveShip() != null)
        {
            if (isPressed)
            {
                GameMaster.GM.getGameManager().inGameUIManager.getActiveWeaponsBar().toggleWeaponGroupHotKeyPressed(6);
            }
        }
    }
    public void OnToggleWeaponGroup7(bool isPressed)
    {
        if (networkInGamePlayer.getPlayer() != null &&
            networkInGamePlayer.getPlayer().getActiveShip() != null)
        {
            if (isPressed)
            {
                GameMaster.GM.getGameManager().inGameUIManager.getActiveWeaponsBar().toggleWeaponGroupHotKeyPressed(7);
            }
        }
    }
    public void OnToggleWeaponGroup8(bool isPressed)
    {
        if (networkInGamePlayer.getPlayer() != null &&
            networkInGamePlayer.getPlayer().getActiveShip() != null)
        {
            if (isPressed)
            {
                GameMaster.GM.getGameManager().inGameUIManager.getActiveWeaponsBar().toggleWeaponGroupHotKeyPressed(8);

            }
        }
    }
    public void OnToggleWeaponGroup9(bool isPressed)
    {
        if (networkInGamePlayer.getPlayer() != null &&
            networkInGamePlayer.getPlayer().getActiveShip() != null)
        {
            if (isPressed)
            {
                GameMaster.GM.getGameManager().inGameUIManager.getActiveWeaponsBar().toggleWeaponGroupHotKeyPressed(9);
            }
        }
    }
    public void OnToggleWeaponGroup10(bool isPressed)
    {
        if (networkInGamePlayer.getPlayer() != null &&
            networkInGamePlayer.getPlayer().getActiveShip() != null)
        {
            if (isPressed)
            {
                GameMaster.GM.getGameManager().inGameUIManager.getActiveWeaponsBar().toggleWeaponGroupHotKeyPressed(10);
            }
        }
    }

    /// <summary>
    /// Starts the self-destruct hold on press and cancels it on release. Both go through
    /// setActivateSelfDestructPressed, and the player must have an active ship.
    /// </summary>
    public void OnActivateSelfDestruct(bool isPressed)
    {
        if (networkInGamePlayer.getPlayer() != null &&
            networkInGamePlayer.getPlayer().getActiveShip() != null)
        {
            if (isPressed)
            {
                setActivateSelfDestructPressed(true);
            }
            else if (!isPressed)
            {
                setActivateSelfDestructPressed(false);
            }
            
        }
    }

    /// <summary>
    /// The timer resets on every call, so a second press during a hold, such as a key repeat,
    /// restarts the count from 0.
    /// </summary>
    public void setActivateSelfDestructPressed(bool isPressed)
    {
        isActivateSelfDestructPressed = isPressed;
        elapsedTime_activateSelfDestructPressed = 0.0f;
        if (!isPressed)
        {
            activateSelfDestructSequence_loadingPercentage = 0.0f;
            // A release hides the bar and stops the warning sound right away. Without this, both
            // would stay until the next hold ended.
            GameMaster.GM.getGameManager().inGameUIManager.getSelfDestructLoadingBar().setShowSelfDestructLoadingBar(false);
            GameMaster.GM.getGameManager().getGlobalAudioManager().stopWarningSound();
        }
    }

    /// <summary>
    /// One Escape press handles one layer: an open ship selector first, otherwise the topmost Esc
    /// menu window. Any open chat box is closed after either branch.
    /// </summary>
    public void OnEscapeButton_InGame(bool isPressed)
    {
        // This method will handle Releasing shipSelector menu and EscMenu
        if (isPressed)
        {
            // Without the UI manager the whole press is ignored, and the chat box is not touched
            // either.
            if (GameMaster.GM.getGameManager().inGameUIManager != null)
            {
                // When ship selector window is open
                if (GameMaster.GM.getGameManager().inGameUIManager.getShipSelector() != null && GameMaster.GM.getGameManager().inGameUIManager.getShipSelector().isShipSelectorMenuOpen)
                {
                    // When in game + select new ship
                    if (networkInGamePlayer.getPlayer().getSyncVar_hasPlayerSelectedShipAfterSelectingTeam() &&
                        (networkInGamePlayer.getPlayer().Get_syncVar_ENUM_ShipSelecter_Select_What_To_Do_When_Respawning() != pelverio.ENUM_ShipSelecter_Select_What_To_Do_When_Respawning.Open_Spacecraft_Selecter || networkInGamePlayer.getPlayer().getActiveShip() != null ||
                        networkInGamePlayer.getPlayer().Get_has_Server_Confirmed_New_Ship_Selection_Waiting_To_Respawn_LocalOnly()))
                    {
                        // Check if local player have been forced to select new ship after destroyed ship removal
                        if (networkInGamePlayer.getPlayer().getSyncVar_isPlayerForcedToSelectNewShipAfterShipStorageRemoval() && networkInGamePlayer.getPlayer().getActiveShip() == null)
                        {
                            // A forced reselect with no active ship keeps the selector open, so
                            // the key does nothing here.
                            return;
                        }

                        // Close shipSelector menu
                        GameMaster.GM.getGameManager().inGameUIManager.getShipSelector().toggleShipSelectorMenu();                        
                    }

                    // Forcing player to select new ship
                    else
                    {
                        // Close ship selector
                        GameMaster.GM.getGameManager().inGameUIManager.getShipSelector().toggleShipSelectorMenu();

                        // Open EscMenu
                        GameMaster.GM.getGameManager().inGameUIManager.getEscMenu_UI().setOpen_EscMenu(true);
                    }
                }
                // ----------------------------------

                // EscMenu
                else
                {
                    // EscMenu UI sub windows
                    if (GameMaster.GM.getGameManager().inGameUIManager.getEscMenu_UI() != null)
                    {
                        // Close "Disconnect confirmation window
                        if (GameMaster.GM.getGameManager().inGameUIManager.getEscMenu_UI().getIsDisconnect_ConfirmationWindow_open())
                        {
                            // Checks run from innermost to outermost: disconnect, return to lobby,
                            // change team, options, then the Esc menu. Each press closes only the
                            // first open one it finds, and opens the Esc menu when nothing is
                            // open.
                            GameMaster.GM.getGameManager().inGameUIManager.getEscMenu_UI().setOpen_Disconnect_ConfirmationWindow(false);
                        }

                        // Close "ReturnToLobby confirmation window
                        else if (GameMaster.GM.getGameManager().inGameUIManager.getEscMenu_UI().getIsReturnToLobby_ConfirmationWindow_open())
                        {
                            GameMaster.GM.getGameManager().inGameUIManager.getEscMenu_UI().setOpen_ReturnToLobby_ConfirmationWindow(false);
                        }

                        // Close "ChangeTeam" confirmation window
                        else if (GameMaster.GM.getGameManager().inGameUIManager.getEscMenu_UI().getIsChangeTeam_ConfirmationWindow_open())
                        {
                            GameMaster.GM.getGameManager().inGameUIManager.getEscMenu_UI().setOpen_ChangeTeam_ConfirmationWindow(false);
                        }

                        // Close EscMenu
                        else if (GameMaster.GM.getGameManager().inGameUIManager.getEscMenu_UI().getIsEscMenu_open())
                        {
                            // Close options first if open
                            if (GameMaster.GM.getGameManager().inGameUIManager.getOptionsUI().getIsOptionsOpen())
                            {
                                // With options open inside the Esc menu, the first press closes
                                // only the options and a second press closes the menu.
                                GameMaster.GM.getGameManager().inGameUIManager.getOptionsUI().setOpenOptions(false);
                            }
                            else
                            {
                                GameMaster.GM.getGameManager().inGameUIManager.getEscMenu_UI().setOpen_EscMenu(false);
                            }
                        }

                        // Open EscMenu
                        else if (!GameMaster.GM.getGameManager().inGameUIManager.getEscMenu_UI().getIsEscMenu_open())
                        {
                            // If nothing is open, Escape opens the Esc menu.
                            GameMaster.GM.getGameManager().inGameUIManager.getEscMenu_UI().setOpen_EscMenu(true);
                        }
                    }
                }


                // ----------------------------------

                // TextChat 
                if (GameMaster.GM.getNetworkMaster().getTextChatManager() != null && GameMaster.GM.getNetworkMaster().getTextChatManager().getIsShowChatBox())
                {
                    // This runs after the selector or Esc menu handling, so one Escape press can
                    // close a menu and stop chat typing at the same time.
                    GameMaster.GM.getNetworkMaster().getTextChatManager().setIsTyping(false, true);
                }
            }
        }
    }
    /// <summary>
    /// During play the scoreboard shows only while the key is held. After the game ends, a press
    /// toggles it, and only when isCanToggleScoreboardAfterGameEnd allows it.
    /// </summary>
    public void OnShowScoreboard(bool isPressed)
    {
        if (GameMaster.GM.getGameManager().inGameUIManager != null && GameMaster.GM.getGameManager().inGameUIManager.getScoreboard() != null)
        {
            if (!GameMaster.GM.getGameManager().getGameSyncVars().getSyncVar_isGameEnded()) // Check if "game" have ended
            {
                if (isPressed)
                {
                    GameMaster.GM.getGameManager().inGameUIManager.getScoreboard().setScoreboardOpen(true);
                }
                else if (!isPressed)
                {
                    GameMaster.GM.getGameManager().inGameUIManager.getScoreboard().setScoreboardOpen(false);
                }
            }
            else // Game have ended
            {
                if (GameMaster.GM.getGameManager().inGameUIManager.getScoreboard().isCanToggleScoreboardAfterGameEnd)
                {
                    if (isPressed)
                    {
                        // After the game ends, releases are ignored, so the scoreboard stays in
                        // whatever state the last press left it.
                        GameMaster.GM.getGameManager().inGameUIManager.getScoreboard().toogleScoreboardOpen();
                    }
                }
            }
        }
    }
    /// <summary>
    /// The action is accepted but nothing happens.
    /// </summary>
    public void OnToggleControlsInfoBlock(bool isPressed)
    {
    }
    /// <summary>
    /// Passes the grip state to the camera controller on both press and release, with no player or
    /// menu checks.
    /// </summary>
    public void OnDragCameraGrip(bool isPressed)
    {
        CameraManager_InGame.cameraManager_InGame.getCameraController_InGame().setCameraGripPressed(isPressed);
    }
    /// <summary>
    /// Toggles the nameplate mode on press only.
    /// </summary>
    public void OnToggleNameplates(bool isPressed)
    {
        if (isPressed)
        {
            GameMaster.GM.getGameManager().inGameUIManager.getShipPlayerNameTagsManager().toggleNameplatesMode();
        }
    }
    /// <summary>
    /// All three minimap handlers return early unless the UI manager and minimap manager exist and
    /// the minimap is active. Expand passes both press and release, so the minimap can react to the
    /// key being held.
    /// </summary>
    public void OnMinimapToggleExpandMap(bool isPressed)
    {
        if (GameMaster.GM.getGameManager().inGameUIManager == null) return;
        if (GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager() == null) return;
        if (GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager().getIsMinimapActive() == false) return;

        GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager().Toggle_Minimap_Expand_Key_Pressed(isPressed);
    }
    /// <summary>
    /// Zooms the minimap in on press only.
    /// </summary>
    public void OnMinimapToogleZoomIn(bool isPressed)
    {
        if (GameMaster.GM.getGameManager().inGameUIManager == null) return;
        if (GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager() == null) return;
        if (GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager().getIsMinimapActive() == false) return;

        if (isPressed)
        {
            GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager().Toggle_minimap_zoom_in();
        }
    }
    /// <summary>
    /// Zooms the minimap out on press only, behind the same three minimap checks.
    /// </summary>
    public void OnMinimapToogleZoomOut(bool isPressed)
    {
        if (GameMaster.GM.getGameManager().inGameUIManager == null) return;
        if (GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager() == null) return;
        if (GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager().getIsMinimapActive() == false) return;

        if (isPressed)
        {
            GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager().Toggle_minimap_zoom_out();
        }
    }



    ///    
    /// Getters / Setters
    ///
    public float getActivateSelfDestructSequence_loadingPercentage()
    {
        // Returns a value from 0 to 100; it is set back to 0 whenever the hold ends, cancels or
        // completes.
        return activateSelfDestructSequence_loadingPercentage;
    }
}
