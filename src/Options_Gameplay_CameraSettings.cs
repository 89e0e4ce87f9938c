/*
 * Binds four camera controls to ClientSettings and PlayerPrefs: three toggles stored as 1 or 0,
 * and an edge pan speed slider. Listeners are added in Awake, so when Start loads saved values
 * into the controls, any value change also runs the setters and writes the same value back.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using TMPro;

public class Options_Gameplay_CameraSettings : MonoBehaviour
{
    [SerializeField]
    private Toggle toggle_rotateCameraWithShip;

    [SerializeField]
    private Toggle toggle_reverseCameraGrip;

    [SerializeField]
    private Toggle toggle_enableEdgePan;

    [SerializeField]
    private Slider slider_edgePanCameraSpeed;

    [SerializeField]
    private TMP_Text text_slider_edgePanCameraSpeed;

    // Defaults


    private int defaultSetting_rotateCameraWithShip = 0;
    /// <summary>
    /// These defaults apply when PlayerPrefs has no entry; any stored int above zero reads as on.
    /// </summary>
    private int defaultSetting_reverseCameraGrip = 0;
    private int defaultSetting_enableEdgePan = 1;
    private float defaultSetting_slider_edgePanCameraSpeed = 20f;

    private void Awake()
    {
        // Setup on click event for toggle.
        toggle_rotateCameraWithShip.onValueChanged.AddListener(SetRotateCameraWithShip);
        toggle_reverseCameraGrip.onValueChanged.AddListener(SetReverseCameraGrip);
        toggle_enableEdgePan.onValueChanged.AddListener(SetEnableEdgePan);
        slider_edgePanCameraSpeed.onValueChanged.AddListener(OnValueChanged_Slider_EdgePan_CameraSpeed);
    }

    private void Start()
    {
        LoadSettings();
    }

    void LoadSettings()
    {
        toggle_rotateCameraWithShip.isOn = PlayerPrefs.GetInt(FinalSettings.PlayerPrefKey_isRotateCameraWithShip, defaultSetting_rotateCameraWithShip) > 0;
        // ClientSettings is also assigned directly, because setting isOn to the value it already
        // has raises no event, and the setter would not run.
        ClientSettings.IS_ROTATE_CAMERA_WITH_SHIP = toggle_rotateCameraWithShip.isOn;

        toggle_reverseCameraGrip.isOn = PlayerPrefs.GetInt(FinalSettings.PlayerPrefKey_isReverseCameraGrip, defaultSetting_reverseCameraGrip) > 0;
        ClientSettings.IS_REVERSE_CAMERA_GRIP = toggle_reverseCameraGrip.isOn;

        toggle_enableEdgePan.isOn = PlayerPrefs.GetInt(FinalSettings.PlayerPrefKey_isEnableEdgePan, defaultSetting_enableEdgePan) > 0;
        ClientSettings.IS_ENABLE_EDGE_PAN = toggle_enableEdgePan.isOn;


        slider_edgePanCameraSpeed.value = PlayerPrefs.GetFloat(FinalSettings.PlayerPrefKey_EdgePanCameraSpeed, defaultSetting_slider_edgePanCameraSpeed);
        // Called explicitly for the same reason: if the loaded value equals the slider's current
        // value, no event fires and the label and ClientSettings would stay unset.
        OnValueChanged_Slider_EdgePan_CameraSpeed(slider_edgePanCameraSpeed.value);
    }


    public void SetRotateCameraWithShip(bool isOn){
        ClientSettings.IS_ROTATE_CAMERA_WITH_SHIP = isOn;
        PlayerPrefs.SetInt(FinalSettings.PlayerPrefKey_isRotateCameraWithShip, System.Convert.ToInt32(isOn));
    }

    public void SetReverseCameraGrip(bool isOn)
    {
        ClientSettings.IS_REVERSE_CAMERA_GRIP = isOn;
        PlayerPrefs.SetInt(FinalSettings.PlayerPrefKey_isReverseCameraGrip, System.Convert.ToInt32(isOn));

    }

    public void SetEnableEdgePan(bool isOn)
    {
        ClientSettings.IS_ENABLE_EDGE_PAN = isOn;
        PlayerPrefs.SetInt(FinalSettings.PlayerPrefKey_isEnableEdgePan, System.Convert.ToInt32(isOn));

    }

    public void OnValueChanged_Slider_EdgePan_CameraSpeed(float value)
    {
        // ClientSettings gets a tenth of the slider value while PlayerPrefs keeps the raw value;
        // the default 20 gives a speed of 2, and the label shows 20.
        float scale_for_ClientSettings = (value / 10f);

        ClientSettings.EDGE_PAN_CAMERA_SPEED = scale_for_ClientSettings;
        PlayerPrefs.SetFloat(FinalSettings.PlayerPrefKey_EdgePanCameraSpeed, value);

        text_slider_edgePanCameraSpeed.text = slider_cameraSpeed_to_string(value);

    }

    string slider_cameraSpeed_to_string(float value)
    {
        return value.ToString();
    }
}
