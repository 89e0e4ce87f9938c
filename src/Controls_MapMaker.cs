/*
 * Routes map editor input actions to the map maker manager and the in-game camera controller. Zoom
 * actions are dropped while the cursor is off screen, the escape menu is open or the pointer is
 * over the inventory or the selected-objects list. A private flag tracks whether the duplicate
 * modifier is held: duplication acts only while it is set, and the camera-move handlers ignore
 * presses while it is set. Escape resolves in priority order: close options, then stop a running
 * simulation, then toggle the escape menu.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class Controls_MapMaker : MonoBehaviour
{
    /// <summary>
    /// True between a press and a release of the duplicate modifier action; it starts false, so
    /// duplication needs the modifier pressed after this component exists.
    /// </summary>
    bool isOnDuplicateSelectedMapObjects_Modifier_Pressed;





    #region FUNCTIONS

    public void OnMapEditor_Camera_zoom(InputValue inputValue)
    {
        if(!StaticMethods.isCursorInsideScreen(GameMaster.GM.cursorScreenPosition)) return;

        if (GameMaster.GM.getMapMakerManager().getEscMenuUI().getIsEscMenu_open()) return;
        if (GameMaster.GM.getMapMakerManager().getMapMakerUIManager().getIsPointerInsideInventoryArea()) return;  // pause menu etc.
        if (GameMaster.GM.getMapMakerManager().getMapMakerUIManager().getIsPointerInsideSelectedMapObjectsList()) return;

        // Only the sign matters: a scroll of 120 zooms in, -120 zooms out and 0 does nothing.
        // Convert.ToInt32 rounds, so a fractional value such as 0.3 becomes 0 and is ignored.
        int val = System.Convert.ToInt32(inputValue.Get());

        if (val > 0)
        {
            CameraManager_InGame.cameraManager_InGame.getCameraController_InGame().OnCameraZoom(true);
        }
        else if (val < 0)
        {
            CameraManager_InGame.cameraManager_InGame.getCameraController_InGame().OnCameraZoom(false);
        }
    }
    /// <summary>
    /// Does not check isPressed or a value, so every callback that passes the guards zooms in.
    /// </summary>
    public void OnMapEditor_Camera_zoomIn(InputValue inputValue)
    {
        if (!StaticMethods.isCursorInsideScreen(GameMaster.GM.cursorScreenPosition)) return;

        if (GameMaster.GM.getMapMakerManager().getEscMenuUI().getIsEscMenu_open()) return;
        if (GameMaster.GM.getMapMakerManager().getMapMakerUIManager().getIsPointerInsideInventoryArea()) return;  // pause menu etc.
        if (GameMaster.GM.getMapMakerManager().getMapMakerUIManager().getIsPointerInsideSelectedMapObjectsList()) return;

        CameraManager_InGame.cameraManager_InGame.getCameraController_InGame().OnCameraZoom(true);
    }
    public void OnMapEditor_Camera_zoomOut(InputValue inputValue)
    {
        if (!StaticMethods.isCursorInsideScreen(GameMaster.GM.cursorScreenPosition)) return;

        if (GameMaster.GM.getMapMakerManager().getEscMenuUI().getIsEscMenu_open()) return;
        if (GameMaster.GM.getMapMakerManager().getMapMakerUIManager().getIsPointerInsideInventoryArea()) return;  // pause menu etc.
        if (GameMaster.GM.getMapMakerManager().getMapMakerUIManager().getIsPointerInsideSelectedMapObjectsList()) return;

        CameraManager_InGame.cameraManager_InGame.getCameraController_InGame().OnCameraZoom(false);
    }

    /// <summary>
    /// Passes the pressed state straight through, so the manager's flag mirrors whether the key is
    /// held.
    /// </summary>
    public void OnMapEditor_Modifier_Select_MultipleMapObjects(InputValue inputValue)
    {
        if (inputValue.isPressed)
        {
            GameMaster.GM.getMapMakerManager().setIsSelectMultipleMapObjects_modifier_pressed(true);
        }
        else
        {
            GameMaster.GM.getMapMakerManager().setIsSelectMultipleMapObjects_modifier_pressed(false);
        }
    }

    public void OnMapEditor_DeleteSelectedMapObjects(InputValue inputValue)
    {
        if (inputValue.isPressed)
        {
            GameMaster.GM.getMapMakerManager().destroyAllSelectedMapObjects();
        }
    }

    public void OnMapEditor_EscapeButton(InputValue inputValue)
    {
        if (inputValue.isPressed)
        {
            // While options wait for a key rebind this branch is skipped, so Escape falls through
            // to stopping a running simulation or toggling the escape menu.
            if (GameMaster.GM.getMapMakerManager().getEscMenuUI().getOptions_Main().getIsOptionsOpen() && !GameMaster.GM.getMapMakerManager().getEscMenuUI().getOptions_Main().get_isWaitingForKeyRebindInput())
            {
                GameMaster.GM.getMapMakerManager().getEscMenuUI().getOptions_Main().setOpenOptions(false);
            }
            else if (GameMaster.GM.getMapMakerManager().getIsPlayingMapSimulation())
            {
                GameMaster.GM.getMapMakerManager().stopMapSimulation();
            }
            else
            {
                // Toggles, so Escape both opens and closes the escape menu when neither case above
                // applies.
                GameMaster.GM.getMapMakerManager().getEscMenuUI().setOpen_EscMenu(!GameMaster.GM.getMapMakerManager().getEscMenuUI().getIsEscMenu_open());
            }
        }
    }

    public void OnMapEditor_TabToNextInputField(InputValue inputValue)
    {
        if (inputValue.isPressed)
        {
            // Each press moves focus to the next setting input field of the selected-objects list.
            GameMaster.GM.getMapMakerManager().getMapMakerUIManager().getMapMakerUI_SelectedMapObjectsList().tabToNextSettingInputField();
        }
    }


    public void OnMapEditor_DuplicateSelectedMapObjects(InputValue inputValue)
    {
        if (inputValue.isPressed)
        {
            if(isOnDuplicateSelectedMapObjects_Modifier_Pressed)
            {
                // Runs once per press of the duplicate key, and only while the modifier flag is
                // set.
                GameMaster.GM.getMapMakerManager().duplicateAllSelectedMapObjects_v4();
            }
        }
    }

    public void OnMapEditor_DuplicateSelectedMapObjects_Modifier(InputValue inputValue)
    {
        if (inputValue.isPressed)
        {
            isOnDuplicateSelectedMapObjects_Modifier_Pressed = true;
        }
        else
        {
            isOnDuplicateSelectedMapObjects_Modifier_Pressed = false;
        }
    }
    #endregion




    #region MOVE_CAMERA
    public void OnMapEditor_MoveCamera_Up(InputValue inputValue)
    {
        // temporarily disable for duplicating objects functionality
        if (inputValue.isPressed && isOnDuplicateSelectedMapObjects_Modifier_Pressed)
        {
            return;
        }

        // While the map-name window is open, both presses and releases are dropped here.
        if (GameMaster.GM.getMapMakerManager().getMapMakerUIManager().Get_is_enter_map_name_window_open()) return;

        // The flag follows isPressed, so the camera keeps moving from the press until the release
        // arrives.
        CameraManager_InGame.cameraManager_InGame.getCameraController_InGame().set_is_moveCamera_Up_MapEditor(inputValue.isPressed);
    }

    public void OnMapEditor_MoveCamera_Down(InputValue inputValue)
    {
        // temporarily disable for duplicating objects functionality
        if (inputValue.isPressed && isOnDuplicateSelectedMapObjects_Modifier_Pressed)
        {
            return;
        }

        if (GameMaster.GM.getMapMakerManager().getMapMakerUIManager().Get_is_enter_map_name_window_open()) return;

        CameraManager_InGame.cameraManager_InGame.getCameraController_InGame().set_is_moveCamera_Down_MapEditor(inputValue.isPressed);
    }

    public void OnMapEditor_MoveCamera_Left(InputValue inputValue)
    {
        // temporarily disable for duplicating objects functionality
        if (inputValue.isPressed && isOnDuplicateSelectedMapObjects_Modifier_Pressed)
        {
            return;
        }

        if (GameMaster.GM.getMapMakerManager().getMapMakerUIManager().Get_is_enter_map_name_window_open()) return;

        CameraManager_InGame.cameraManager_InGame.getCameraController_InGame().set_is_moveCamera_Left_MapEditor(inputValue.isPressed);
    }

    public void OnMapEditor_MoveCamera_Right(InputValue inputValue)
    {
        // temporarily disable for duplicating objects functionality
        if (inputValue.isPressed && isOnDuplicateSelectedMapObjects_Modifier_Pressed)
        {
            return;
        }

        if (GameMaster.GM.getMapMakerManager().getMapMakerUIManager().Get_is_enter_map_name_window_open()) return;

        CameraManager_InGame.cameraManager_InGame.getCameraController_InGame().set_is_moveCamera_Right_MapEditor(inputValue.isPressed);
    }
    #endregion
}
