using System;
using System.Reflection;
using pelverio;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The main menu job: patch notes once per version, the Discord pop-up's "don't show again", the link
/// buttons and credits, the countdown to the next scheduled match, and where the main buttons lead.
/// </summary>
public class MainMenuTests : InOwnDirectory
{
    public override void Dispose()
    {
        base.Dispose();
        DiscordPopup.hasShownDiscordPopupThisSession = false;
    }

    /// <summary>A start of the game, as a player would launch it again (statics of the last run are gone).</summary>
    private static MainMenu StartGame()
    {
        DiscordPopup.hasShownDiscordPopupThisSession = false;
        Boot.StartAndRun();
        return GameMaster.GM.getMainMenuManager();
    }

    private static bool IsPatchNotesOpen(MainMenu mainMenu) =>
        Boot.Get<bool>(Boot.Get<OpenClose_TransformAndFadeUI>(mainMenu, "patchNotes_OpenClose_TransformAndFadeUI"), "isOpen");

    [Fact]
    public void PatchNotesOpenOncePerVersion_AndDiscordPopUpNotShownAgainAfterRestart()
    {
        // First start: the language is chosen first, so the patch notes wait; the Discord pop-up shows.
        MainMenu mainMenu = StartGame();
        Assert.False(IsPatchNotesOpen(mainMenu));
        mainMenu.getLanguageSelection().OnClick_SelectLanguage(LocalizationMaster.LANGUAGE_NAME_ENGLISH);
        DiscordPopup popup = Boot.Find<DiscordPopup>();
        Assert.Equal(1f, Boot.Get<CanvasGroup>(popup, "canvasGroup").alpha);
        Boot.Get<Toggle>(popup, "toggle_doNotShowAgain").isOn = true;
        popup.OnClick_Close();

        // Second start: the notes of this version open once and are marked read; the pop-up stays closed.
        mainMenu = StartGame();
        Assert.True(IsPatchNotesOpen(mainMenu));
        Assert.Equal(GameMaster.gameVersionNumber, PlayerPrefs.GetInt(FinalSettings.PlayerPrefKey_lastReadPatchnoteVersion));
        popup = Boot.Find<DiscordPopup>();
        Assert.True(Boot.Get<Toggle>(popup, "toggle_doNotShowAgain").isOn);
        Assert.Equal(0f, Boot.Get<CanvasGroup>(popup, "canvasGroup").alpha);

        // Third start: already read.
        mainMenu = StartGame();
        Assert.False(IsPatchNotesOpen(mainMenu));
    }

    [Fact]
    public void LinkButtonsAndCreditsOpenTheirAddresses_ALinkIsLockedForThreeSeconds()
    {
        MainMenu mainMenu = StartGame();

        mainMenu.OnClick_Discord();
        Assert.Equal("https://chat.example/invite", Application.LastOpenedURL);
        mainMenu.OnClick_Reddit();
        Assert.Equal("https://forum.example/community/", Application.LastOpenedURL);
        mainMenu.OnClick_Twitter();
        Assert.Equal("https://social.example/profile", Application.LastOpenedURL);
        mainMenu.OnClick_Discord();
        Assert.Equal("https://social.example/profile", Application.LastOpenedURL);
        EngineLoop.RunFrames(3 * 60 + 2);
        mainMenu.OnClick_Discord();
        Assert.Equal("https://chat.example/invite", Application.LastOpenedURL);

        CreditsUI credits = mainMenu.getCreditsUI();
        credits.OnClick_OpenCredits(null);
        credits.OnClick_CreditsLink_RJB_devianart(null);
        Assert.Equal("https://www.deviantart.com/example-artist", Application.LastOpenedURL);
        credits.OnClick_CreditsLink_jalvonor_twittter(null);
        Assert.Equal("https://twitter.com/example_contributor", Application.LastOpenedURL);
    }

    [Fact]
    public void CountdownShowsTimeLeftToNextScheduledMatch_AndNowWhileItRuns()
    {
        StartGame();
        Countdown_to_next_scheduled_match countdown = Boot.Find<Countdown_to_next_scheduled_match>();
        GameObject countdownObject = countdown.gameObject;
        TMP_Text label = Boot.Get<TMP_Text>(countdown, "tmp_MainMenu_countdown");
        FieldInfo target = typeof(Countdown_to_next_scheduled_match).GetField("target_time_of_day_unix_time", BindingFlags.Instance | BindingFlags.NonPublic);

        // The given clock: the daily match time is 1 h 2 min 5 s from now, set two days back. The
        // target is kept in Danish summer time, so in standard time the match is an hour after it.
        long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        long standardTimeHour = TimeZoneInfo.FindSystemTimeZoneById("Europe/Copenhagen")
            .IsDaylightSavingTime(DateTimeOffset.FromUnixTimeSeconds(now)) ? 0 : 60 * 60;
        countdownObject.SetActive(false);
        target.SetValue(countdown, now + 3725 - 2 * 24 * 60 * 60 - standardTimeHour);
        countdownObject.SetActive(true);
        Assert.Contains(label.text, new[] { "Next scheduled match: 01:02:05", "Next scheduled match: 01:02:04" });

        // Ten minutes after the match time it shows "Now!".
        countdownObject.SetActive(false);
        target.SetValue(countdown, DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 600 - standardTimeHour);
        countdownObject.SetActive(true);
        Assert.Equal("Next scheduled match: Now!", label.text);
        Assert.Equal("Now!", Countdown_to_next_scheduled_match.STATIC_countdown_string_to_display);
    }

    [Fact]
    public void MainButtonsGoWhereTheMenuSendsThem()
    {
        foreach (var (click, scene) in new (Action<MainMenu>, string)[]
        {
            (m => m.OnClick_Play(), FinalSettings.sceneName_serverList),
            (m => m.OnClick_Hangar(), FinalSettings.sceneName_shipBuilder),
            (m => m.OnClick_Tutorial(), FinalSettings.sceneName_tutorial),
        })
        {
            MainMenu mainMenu = StartGame();
            click(mainMenu);
            EngineLoop.RunFrames(2);
            Assert.Equal(scene, SceneManager.GetActiveScene().name);
        }

        MainMenu menu = StartGame();
        CanvasGroup mapSelecter = Boot.Get<CanvasGroup>(Boot.Get<MapStorageManager>(menu, "mapStorageManager"), "canvasGroup");
        Assert.Equal(0f, mapSelecter.alpha);
        menu.OnClick_Maps();
        Assert.Equal(1f, mapSelecter.alpha);
        menu.OnClick_Quit();
        Assert.True(EngineLoop.QuitRequested);
    }
}
