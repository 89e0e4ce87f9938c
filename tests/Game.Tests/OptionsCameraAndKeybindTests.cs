using System;
using System.IO;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The options job, camera and controls: the camera settings and a key rebinding are saved to
/// PlayerPrefs and shown again after a restart.
/// </summary>
public class OptionsCameraAndKeybindTests : IDisposable
{
    private readonly string previousDirectory = Directory.GetCurrentDirectory();
    private readonly string workDirectory = Directory.CreateTempSubdirectory("options-camera-").FullName;
    private readonly bool previousRotateCameraWithShip = ClientSettings.IS_ROTATE_CAMERA_WITH_SHIP;
    private readonly bool previousReverseCameraGrip = ClientSettings.IS_REVERSE_CAMERA_GRIP;
    private readonly bool previousEnableEdgePan = ClientSettings.IS_ENABLE_EDGE_PAN;
    private readonly float previousEdgePanCameraSpeed = ClientSettings.EDGE_PAN_CAMERA_SPEED;

    public OptionsCameraAndKeybindTests()
    {
        Directory.SetCurrentDirectory(workDirectory);
        EngineLoop.Reset();
    }

    public void Dispose()
    {
        Boot.Stop();
        Options_Controls_KeyBindsChangedManager.current_Options_Controls_KeyBindsChangedManager = null;
        ClientSettings.IS_ROTATE_CAMERA_WITH_SHIP = previousRotateCameraWithShip;
        ClientSettings.IS_REVERSE_CAMERA_GRIP = previousReverseCameraGrip;
        ClientSettings.IS_ENABLE_EDGE_PAN = previousEnableEdgePan;
        ClientSettings.EDGE_PAN_CAMERA_SPEED = previousEdgePanCameraSpeed;
        Directory.SetCurrentDirectory(previousDirectory);
        Directory.Delete(workDirectory, true);
    }

    /// <summary>Sets an inspector field, as the scene file would before Awake.</summary>
    private static void SetField(object target, string fieldName, object value) =>
        target.GetType().GetField(fieldName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);

    /// <summary>The camera part of Options → Gameplay as the scene holds it: two toggles' worth of settings and the edge-pan slider.</summary>
    private static (Toggle rotateCameraWithShip, Slider edgePanSpeed, TMP_Text edgePanLabel) OpenCameraOptions()
    {
        var panel = new GameObject("Options_Gameplay_Camera");
        panel.SetActive(false);
        var cameraSettings = panel.AddComponent<Options_Gameplay_CameraSettings>();
        var rotateCameraWithShip = new GameObject("Toggle_RotateCameraWithShip").AddComponent<Toggle>();
        var edgePanSpeed = new GameObject("Slider_EdgePanSpeed").AddComponent<Slider>();
        edgePanSpeed.maxValue = 50;
        edgePanSpeed.minValue = 1;
        var edgePanLabel = new GameObject("Text_EdgePanSpeed").AddComponent<TextMeshProUGUI>();
        SetField(cameraSettings, "toggle_rotateCameraWithShip", rotateCameraWithShip);
        SetField(cameraSettings, "toggle_reverseCameraGrip", new GameObject("Toggle_ReverseCameraGrip").AddComponent<Toggle>());
        SetField(cameraSettings, "toggle_enableEdgePan", new GameObject("Toggle_EnableEdgePan").AddComponent<Toggle>());
        SetField(cameraSettings, "slider_edgePanCameraSpeed", edgePanSpeed);
        SetField(cameraSettings, "text_slider_edgePanCameraSpeed", edgePanLabel);
        panel.SetActive(true);
        EngineLoop.RunFrames(1);
        return (rotateCameraWithShip, edgePanSpeed, edgePanLabel);
    }

    [Fact]
    public void CameraSettingsAreSavedAndShownAgainAfterRestart()
    {
        var (rotateCameraWithShip, edgePanSpeed, edgePanLabel) = OpenCameraOptions();
        Assert.False(rotateCameraWithShip.isOn);
        Assert.Equal(20f, edgePanSpeed.value);

        rotateCameraWithShip.isOn = true;
        edgePanSpeed.value = 35;

        Assert.Equal(1, PlayerPrefs.GetInt(FinalSettings.PlayerPrefKey_isRotateCameraWithShip));
        Assert.Equal(35f, PlayerPrefs.GetFloat(FinalSettings.PlayerPrefKey_EdgePanCameraSpeed));
        Assert.Equal(3.5f, ClientSettings.EDGE_PAN_CAMERA_SPEED);

        EngineLoop.Reset();
        ClientSettings.IS_ROTATE_CAMERA_WITH_SHIP = false;
        ClientSettings.EDGE_PAN_CAMERA_SPEED = previousEdgePanCameraSpeed;
        (rotateCameraWithShip, edgePanSpeed, edgePanLabel) = OpenCameraOptions();

        Assert.True(rotateCameraWithShip.isOn);
        Assert.True(ClientSettings.IS_ROTATE_CAMERA_WITH_SHIP);
        Assert.Equal(35f, edgePanSpeed.value);
        Assert.Equal(3.5f, ClientSettings.EDGE_PAN_CAMERA_SPEED);
        Assert.Equal("35", edgePanLabel.text);
    }

    /// <summary>
    /// Starts the game; the main menu's options get the key field of the scoreboard key. The scene has
    /// such fields and the key-change manager under Options → Controls, and the input asset gives the
    /// action its default key (Tab, on press); the scene builder has neither, so they are added here.
    /// </summary>
    private static KeyRebindingField StartGameWithScoreboardKeyField()
    {
        Boot.Start();
        KeyRebindingField field = null;
        Action buildMainMenu = SceneManager.SceneBuilders[FinalSettings.sceneName_mainMenu];
        SceneManager.SceneBuilders[FinalSettings.sceneName_mainMenu] = () =>
        {
            buildMainMenu();
            InputAction scoreboard = Boot.Action(pelverio.Player_Input_Manager.STATIC_Action_Map_name_In_Game_Controls, "InGame_ShowScoreboard");
            scoreboard.AddBinding("<Keyboard>/tab", "press");
            var scene = new SceneLoader();
            scene.Add<Options_Controls_KeyBindsChangedManager>();
            field = scene.Add<KeyRebindingField>();
            SetField(field, "options_Main", Boot.Find<Options_Main>());
            SetField(field, "options_Controls", Boot.Find<Options_Controls>());
            SetField(field, "action", InputActionReference.Create(scoreboard));
            SetField(field, "enum_InputAction_Check_For_Duplicate_Category", Enum_InputAction_Check_For_Duplicate_Category.In_Game);
            scene.Activate();
        };
        EngineLoop.RunFrames(3);
        return field;
    }

    [Fact]
    public void KeyRebindingIsSavedUnderItsActionNameAndReloadedAfterRestart()
    {
        KeyRebindingField field = StartGameWithScoreboardKeyField();
        Assert.Equal("Tab", field.getKeyBindingDisplayString_DisplayUI());

        field.OnClick_RebindKey();
        InputActionRebindingExtensions.RebindingOperation.PressControl("<Mouse>/leftButton");
        InputActionRebindingExtensions.RebindingOperation.PressControl("<Keyboard>/k");

        Assert.Equal("K", field.getKeyBindingDisplayString_DisplayUI());
        Assert.Contains("<Keyboard>/k", PlayerPrefs.GetString(FinalSettings.PlayerPrefKey_keybindSetting + "InGame_ShowScoreboard"));

        field = StartGameWithScoreboardKeyField();

        InputAction scoreboard = Boot.Action(pelverio.Player_Input_Manager.STATIC_Action_Map_name_In_Game_Controls, "InGame_ShowScoreboard");
        Assert.Equal("<Keyboard>/k", scoreboard.bindings[0].effectivePath);
        Assert.Equal("K", field.getKeyBindingDisplayString_DisplayUI());
    }
}
