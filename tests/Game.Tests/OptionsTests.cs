using System;
using System.IO;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The options job: changing an option's control runs the project's handler and saves its PlayerPrefs key,
/// and after a restart the option shows the saved value.
/// </summary>
public class OptionsTests : IDisposable
{
    private readonly string previousDirectory = Directory.GetCurrentDirectory();
    private readonly string workDirectory = Directory.CreateTempSubdirectory("options-").FullName;
    private readonly float previousMasterVolume = AudioSettings.MASTER_VOLUME;

    public OptionsTests()
    {
        Directory.SetCurrentDirectory(workDirectory);
        EngineLoop.Reset();
    }

    public void Dispose()
    {
        EngineLoop.Reset();
        AudioSettings.MASTER_VOLUME = previousMasterVolume;
        Directory.SetCurrentDirectory(previousDirectory);
        Directory.Delete(workDirectory, true);
    }

    /// <summary>Sets an inspector field, as the scene file would before Awake.</summary>
    private static void SetField(object target, string fieldName, object value) =>
        target.GetType().GetField(fieldName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);

    /// <summary>The audio panel as the options scene holds it: the slider's event calls the panel's handler.</summary>
    private static (Slider slider, TMP_Text label) OpenAudioOptions()
    {
        var panel = new GameObject("Options_Audio");
        panel.SetActive(false);
        var slider = new GameObject("Slider_MasterVolume").AddComponent<Slider>();
        var label = new GameObject("Text_MasterVolume").AddComponent<TextMeshProUGUI>();
        var volumeControl = panel.AddComponent<Options_Audio_VolumeControl>();
        SetField(volumeControl, "slider_masterVolume", slider);
        SetField(volumeControl, "tmp_MasterVolumeValue", label);
        slider.onValueChanged.AddListener(volumeControl.OnValueChanged_MasterVolume);
        panel.SetActive(true);
        EngineLoop.RunFrames(1);
        return (slider, label);
    }

    [Fact]
    public void MasterVolumeSliderIsSavedAndShownAgainAfterRestart()
    {
        var (slider, label) = OpenAudioOptions();
        slider.value = 0.8f;

        Assert.Equal(0.8f, PlayerPrefs.GetFloat(FinalSettings.PlayerPrefKey_Audio_MasterVolume));
        Assert.Equal("80", label.text);

        EngineLoop.Reset();
        AudioSettings.MASTER_VOLUME = previousMasterVolume;
        (slider, label) = OpenAudioOptions();

        Assert.Equal(0.8f, slider.value);
        Assert.Equal(0.8f, AudioSettings.MASTER_VOLUME);
        Assert.Equal("80", label.text);
    }
}
