using System;
using System.IO;
using I2.Loc;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>The localization job: LocalizationMaster switches the language and a Localize shows its term in it.</summary>
public class LocalizationTests : IDisposable
{
    private readonly string previousDirectory = Directory.GetCurrentDirectory();
    private readonly string workDirectory = Directory.CreateTempSubdirectory("localization-").FullName;
    private readonly string previousLanguage = LocalizationManager.CurrentLanguage;

    public LocalizationTests()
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

    [Fact]
    public void SetLanguageShowsTheLocalizedTermInTheNewLanguage()
    {
        LocalizationMaster.setLanguage(LocalizationMaster.LANGUAGE_NAME_ENGLISH);
        var victoryText = new GameObject("Text_Victory").AddComponent<TextMeshProUGUI>();
        victoryText.gameObject.AddComponent<Localize>().SetTerm("GAME_ENDED_VICTORY");
        Assert.Equal("Victory", victoryText.text);

        LocalizationMaster.setLanguage(LocalizationMaster.LANGUAGE_NAME_GERMAN);

        Assert.Equal("German", LocalizationManager.CurrentLanguage);
        Assert.Equal("Sieg", victoryText.text);
    }
}
