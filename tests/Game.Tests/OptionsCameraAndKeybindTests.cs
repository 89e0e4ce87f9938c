/*
 * Drives the options UI the way a player would: it changes a camera toggle, a slider and a key
 * binding. It then checks the PlayerPrefs and ClientSettings statics, starts the game again and
 * checks that the controls show the saved values. The fields capture the camera statics before
 * each test so that Dispose can put them back. After the base cleanup, Dispose also clears the
 * static keybind manager reference.
 */
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The options job, camera and controls: the camera settings and a key rebinding are saved to
/// PlayerPrefs and shown again after a restart.
/// </summary>
public class OptionsCameraAndKeybindTests : InOwnDirectory
{
    /// <summary>
    /// xUnit constructs the class anew for each test, so these initializers hold the values from
    /// before that test.
    /// </summary>
    private readonly bool previousRotateCameraWithShip = ClientSettings.IS_ROTATE_CAMERA_WITH_SHIP;
    private readonly bool previousReverseCameraGrip = ClientSettings.IS_REVERSE_CAMERA_GRIP;
    private readonly bool previousEnableEdgePan = ClientSettings.IS_ENABLE_EDGE_PAN;
    private readonly float previousEdgePanCameraSpeed = ClientSettings.EDGE_PAN_CAMERA_SPEED;

    public override void Dispose()
    {
        base.Dispose();
        // Cleared so the static reference to this test's manager does not outlive the test.
        Options_Controls_KeyBindsChangedManager.current_Options_Controls_KeyBindsChangedManager = null;
        ClientSettings.IS_ROTATE_CAMERA_WITH_SHIP = previousRotateCameraWithShip;
        ClientSettings.IS_REVERSE_CAMERA_GRIP = previousReverseCameraGrip;
        ClientSettings.IS_ENABLE_EDGE_PAN = previousEnableEdgePan;
        ClientSettings.EDGE_PAN_CAMERA_SPEED = previousEdgePanCameraSpeed;
    }

    /// <summary>Starts the game; the main menu's Options → Gameplay holds the camera settings.</summary>
    private static (Toggle rotateCameraWithShip, Slider edgePanSpeed, TMP_Text edgePanLabel) StartGameAndFindCameraOptions()
    {
        Boot.StartAndRun(3);
        var cameraSettings = Boot.Find<Options_Gameplay_CameraSettings>();
        // All three controls are looked up by name on the camera settings component found above.
        return (Boot.Get<Toggle>(cameraSettings, "toggle_rotateCameraWithShip"), Boot.Get<Slider>(cameraSettings, "slider_edgePanCameraSpeed"),
            Boot.Get<TMP_Text>(cameraSettings, "text_slider_edgePanCameraSpeed"));
    }

    [Fact]
    public void CameraSettingsAreSavedAndShownAgainAfterRestart()
    {
        // The defaults are asserted first (toggle off, slider at 20), so the later 35 is a real
        // change.
        var (rotateCameraWithShip, edgePanSpeed, edgePanLabel) = StartGameAndFindCameraOptions();
        Assert.False(rotateCameraWithShip.isOn);
        Assert.Equal(20f, edgePanSpeed.value);

        // The values are set on the UI controls, not the statics, so the controls' change handlers
        // do the saving checked next.
        rotateCameraWithShip.isOn = true;
        edgePanSpeed.value = 35;

        Assert.Equal(1, PlayerPrefs.GetInt(FinalSettings.PlayerPrefKey_isRotateCameraWithShip));
        Assert.Equal(35f, PlayerPrefs.GetFloat(FinalSettings.PlayerPrefKey_EdgePanCameraSpeed));
        // Worked example: the slider at 35 gives a speed of 3.5, so the runtime value is the
        // slider value divided by ten, while PlayerPrefs keeps the raw 35.
        Assert.Equal(3.5f, ClientSettings.EDGE_PAN_CAMERA_SPEED);

        // The statics are reset before the second start, so the asserts below can pass only if the
        // start reads the values back from PlayerPrefs.
        ClientSettings.IS_ROTATE_CAMERA_WITH_SHIP = false;
        ClientSettings.EDGE_PAN_CAMERA_SPEED = previousEdgePanCameraSpeed;
        (rotateCameraWithShip, edgePanSpeed, edgePanLabel) = StartGameAndFindCameraOptions();

        Assert.True(rotateCameraWithShip.isOn);
        Assert.True(ClientSettings.IS_ROTATE_CAMERA_WITH_SHIP);
        Assert.Equal(35f, edgePanSpeed.value);
        Assert.Equal(3.5f, ClientSettings.EDGE_PAN_CAMERA_SPEED);
        // The label shows the slider value as the whole number 35.
        Assert.Equal("35", edgePanLabel.text);
    }

    /// <summary>Starts the game; Options → Controls holds the scoreboard's key field, its action on Tab by default.</summary>
    private static KeyRebindingField StartGameWithScoreboardKeyField()
    {
        Boot.StartAndRun(3);
        return Options_Controls_KeyBindsChangedManager.current_Options_Controls_KeyBindsChangedManager.krf_ShowScoreboard;
    }

    [Fact]
    public void KeyRebindingIsSavedUnderItsActionNameAndReloadedAfterRestart()
    {
        KeyRebindingField field = StartGameWithScoreboardKeyField();
        // Tab is the default binding before any rebind.
        Assert.Equal("Tab", field.getKeyBindingDisplayString_DisplayUI());

        field.OnClick_RebindKey();
        // A mouse press comes first and then K; the field ends up showing K, so the mouse press
        // does not become the binding.
        InputActionRebindingExtensions.RebindingOperation.PressControl("<Mouse>/leftButton");
        InputActionRebindingExtensions.RebindingOperation.PressControl("<Keyboard>/k");

        Assert.Equal("K", field.getKeyBindingDisplayString_DisplayUI());
        // The PlayerPrefs key is the keybind prefix plus the action name; Contains only requires
        // the path to appear somewhere in the saved string.
        Assert.Contains("<Keyboard>/k", PlayerPrefs.GetString(FinalSettings.PlayerPrefKey_keybindSetting + "InGame_ShowScoreboard"));

        field = StartGameWithScoreboardKeyField();

        // After the restart the action's first binding resolves to K, which proves the saved
        // override reaches the input action itself and not just the label.
        InputAction scoreboard = Boot.Action(pelverio.Player_Input_Manager.STATIC_Action_Map_name_In_Game_Controls, "InGame_ShowScoreboard");
        Assert.Equal("<Keyboard>/k", scoreboard.bindings[0].effectivePath);
        Assert.Equal("K", field.getKeyBindingDisplayString_DisplayUI());
    }
}
