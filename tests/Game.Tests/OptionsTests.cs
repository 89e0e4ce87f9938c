using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The options job: changing an option's control runs the project's handler and saves its PlayerPrefs key,
/// and after a restart the option shows the saved value.
/// </summary>
public class OptionsTests : InOwnDirectory
{
    private readonly float previousMasterVolume = AudioSettings.MASTER_VOLUME;

    public override void Dispose()
    {
        base.Dispose();
        AudioSettings.MASTER_VOLUME = previousMasterVolume;
    }

    /// <summary>Starts the game; the main menu's Options → Sound holds the master volume.</summary>
    private static (Slider slider, TMP_Text label) StartGameAndFindMasterVolume()
    {
        Boot.StartAndRun(3);
        var volumeControl = Boot.Find<Options_Audio_VolumeControl>();
        return (Boot.Get<Slider>(volumeControl, "slider_masterVolume"), Boot.Get<TMP_Text>(volumeControl, "tmp_MasterVolumeValue"));
    }

    [Fact]
    public void MasterVolumeSliderIsSavedAndShownAgainAfterRestart()
    {
        var (slider, label) = StartGameAndFindMasterVolume();
        slider.value = 0.8f;
        Assert.Equal(0.8f, PlayerPrefs.GetFloat(FinalSettings.PlayerPrefKey_Audio_MasterVolume));
        Assert.Equal("80", label.text);

        AudioSettings.MASTER_VOLUME = previousMasterVolume;
        (slider, label) = StartGameAndFindMasterVolume();
        Assert.Equal(0.8f, slider.value);
        Assert.Equal(0.8f, AudioSettings.MASTER_VOLUME);
        Assert.Equal("80", label.text);
    }
}
