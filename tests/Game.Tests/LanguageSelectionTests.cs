using System.Linq;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>
/// The language job: the main menu's language picker opens by itself on the first start,
/// choosing a row changes the language and saves the choice, and on the next start it stays shut and the language is kept.
/// </summary>
public class LanguageSelectionTests : InOwnDirectory
{
    private readonly string previousLanguage = LocalizationManager.CurrentLanguage;

    public override void Dispose()
    {
        base.Dispose();
        LocalizationManager.CurrentLanguage = previousLanguage;
    }

    private static bool IsPickerOpen() =>
        Boot.Get<bool>(Boot.Get<OpenClose_TransformAndFadeUI>(Boot.Find<LanguageSelection>(), "languageSelection_OpenClose_TransformAndFadeUI"), "isOpen");

    [Fact]
    public void FirstStartOpensPicker_ChoosingGermanChangesAndSavesLanguage_NextStartStaysShut()
    {
        Boot.StartAndRun();
        Assert.True(IsPickerOpen());
        Transform rows = Boot.Get<Transform>(Boot.Find<LanguageSelection>(), "t_languageRows_parent");
        Assert.Equal(26, rows.childCount);

        Transform germanRow = rows.Cast<Transform>().Single(row => row.GetComponentInChildren<TMP_Text>().text == LocalizationMaster.LANGUAGE_NAME_GERMAN);
        germanRow.GetComponent<EventTrigger>().OnPointerClick(new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left });

        Assert.Equal("German", LocalizationManager.CurrentLanguage);
        Assert.Equal("German", PlayerPrefs.GetString(FinalSettings.PlayerPrefKey_localization_selectedLanguageName));
        Assert.False(IsPickerOpen());

        Boot.StartAndRun(seed: 1);

        Assert.False(IsPickerOpen());
        Assert.Equal("German", LocalizationManager.CurrentLanguage);
    }
}
