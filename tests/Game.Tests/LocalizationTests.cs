using I2.Loc;
using TMPro;
using Xunit;

/// <summary>The localization job: LocalizationMaster switches the language and a Localize shows its term in it.</summary>
public class LocalizationTests : InOwnDirectory
{
    private readonly string previousLanguage = LocalizationManager.CurrentLanguage;

    public override void Dispose()
    {
        base.Dispose();
        LocalizationManager.CurrentLanguage = previousLanguage;
    }

    [Fact]
    public void SetLanguageShowsTheLoadingScreensTermInTheNewLanguage()
    {
        // The main menu's hangar button gives the loading screen's info line its term (the code then blanks the line).
        Boot.StartAndRun();
        GameMaster.GM.getMainMenuManager().OnClick_Hangar();
        TMP_Text loadingInfo = Boot.Get<TMP_Text>(GameMaster.GM.getLoadingScreenUI(), "tmp_Loading_info");

        LocalizationMaster.setLanguage(LocalizationMaster.LANGUAGE_NAME_GERMAN);
        Assert.Equal("German", LocalizationManager.CurrentLanguage);
        Assert.Equal("Lade Hangar...", loadingInfo.text);

        LocalizationMaster.setLanguage(LocalizationMaster.LANGUAGE_NAME_ENGLISH);
        Assert.Equal("Loading hangar...", loadingInfo.text);
    }
}
