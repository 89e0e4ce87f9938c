using System;
using System.IO;
using System.Linq;
using System.Reflection;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>
/// Issue 10's language job: the main menu's language picker opens by itself on the first start,
/// choosing a row changes the language and saves the choice, and on the next start it stays shut and the language is kept.
/// </summary>
public class LanguageSelectionTests : IDisposable
{
    private readonly string previousDirectory = Directory.GetCurrentDirectory();
    private readonly string workDirectory = Directory.CreateTempSubdirectory("language-").FullName;
    private readonly string previousLanguage = LocalizationManager.CurrentLanguage;

    public LanguageSelectionTests()
    {
        Directory.SetCurrentDirectory(workDirectory);
        EngineLoop.Reset();
    }

    public void Dispose()
    {
        EngineLoop.Reset();
        LocalizationManager.CurrentLanguage = previousLanguage;
        Directory.SetCurrentDirectory(previousDirectory);
        Directory.Delete(workDirectory, true);
    }

    private static void SetField(object target, string fieldName, object value) =>
        target.GetType().GetField(fieldName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);

    /// <summary>The picker as the main menu holds it: its open/close panel, the row list and the row prefab.</summary>
    private static (LanguageSelection picker, CanvasGroup panel, Transform rows) OpenMainMenu()
    {
        var pickerObject = new GameObject("LanguageSelection");
        pickerObject.SetActive(false);
        LanguageSelection picker = pickerObject.AddComponent<LanguageSelection>();

        OpenClose_TransformAndFadeUI openClose = pickerObject.AddComponent<OpenClose_TransformAndFadeUI>();
        CanvasGroup panel = new GameObject("Panel").AddComponent<CanvasGroup>();
        panel.transform.SetParent(pickerObject.transform);
        // The scene keeps the picker closed.
        panel.alpha = 0f;
        panel.interactable = false;
        panel.blocksRaycasts = false;
        SetField(openClose, "canvasGroup_to_fadeInOut", panel);
        SetField(openClose, "transform_MAIN_to_scaleInOut", panel.transform);
        SetField(openClose, "t_scaleFromPosition", pickerObject.transform);

        Transform rows = new GameObject("Rows").transform;
        rows.SetParent(panel.transform);
        GameObject rowPrefab = EngineLoop.CreatePrefab("LanguageRow", typeof(EventTrigger));
        new GameObject("Name", typeof(TextMeshProUGUI)).transform.SetParent(rowPrefab.transform);

        SetField(picker, "languageSelection_OpenClose_TransformAndFadeUI", openClose);
        SetField(picker, "t_languageRows_parent", rows);
        SetField(picker, "prefab_languageRow", rowPrefab);
        pickerObject.SetActive(true);
        EngineLoop.RunFrames(1);
        return (picker, panel, rows);
    }

    [Fact]
    public void FirstStartOpensPicker_ChoosingGermanChangesAndSavesLanguage_NextStartStaysShut()
    {
        LocalizationMaster.setLanguage(LocalizationMaster.LANGUAGE_NAME_ENGLISH);
        var (picker, panel, rows) = OpenMainMenu();

        Assert.True(panel.interactable);
        Transform germanRow = rows.Cast<Transform>().Single(row => row.GetComponentInChildren<TMP_Text>().text == LocalizationMaster.LANGUAGE_NAME_GERMAN);
        germanRow.GetComponent<EventTrigger>().OnPointerClick(new PointerEventData(EventSystem.current));

        Assert.Equal("German", LocalizationManager.CurrentLanguage);
        Assert.Equal("German", PlayerPrefs.GetString(FinalSettings.PlayerPrefKey_localization_selectedLanguageName));
        Assert.False(panel.interactable);

        EngineLoop.Reset();
        (picker, panel, rows) = OpenMainMenu();

        Assert.False(panel.interactable);
        Assert.Equal("German", LocalizationManager.CurrentLanguage);
    }
}
