using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The main menu's language picker: one row per language name of LocalizationMaster. Choosing a
/// row changes the language and remembers the choice. On the very first game start the picker
/// opens by itself, and it keeps doing so until a language has been chosen.
/// </summary>
public class LanguageSelection : MonoBehaviour
{
    [SerializeField] private OpenClose_TransformAndFadeUI languageSelection_OpenClose_TransformAndFadeUI = null;
    [SerializeField] private Transform t_languageRows_parent = null;
    /// <summary>
    /// A row: an EventTrigger on its root and a TMP_Text child for the language name.
    /// </summary>
    [SerializeField] private GameObject prefab_languageRow = null;

    /// <summary>
    /// Row order as LocalizationMaster declares the names.
    /// </summary>
    private static string[] array_languageNames = new string[]
    {
        LocalizationMaster.LANGUAGE_NAME_ENGLISH,
        LocalizationMaster.LANGUAGE_NAME_GERMAN,
        LocalizationMaster.LANGUAGE_NAME_FRENCH,
        LocalizationMaster.LANGUAGE_NAME_ITALIAN,
        LocalizationMaster.LANGUAGE_NAME_SPANISH,
        LocalizationMaster.LANGUAGE_NAME_RUSSIAN,
        LocalizationMaster.LANGUAGE_NAME_POLISH,
        LocalizationMaster.LANGUAGE_NAME_PORTUGESE_BRAZIL,
        LocalizationMaster.LANGUAGE_NAME_PORTUGESE_PORTUGAL,
        LocalizationMaster.LANGUAGE_NAME_TURKISH,
        LocalizationMaster.LANGUAGE_NAME_CHINESE_SIMPLIFIED,
        LocalizationMaster.LANGUAGE_NAME_JAPANESE,
        LocalizationMaster.LANGUAGE_NAME_KOREAN,
        LocalizationMaster.LANGUAGE_NAME_THAI,
        LocalizationMaster.LANGUAGE_NAME_INDONESIAN,
        LocalizationMaster.LANGUAGE_NAME_UKRAINIAN,
        LocalizationMaster.LANGUAGE_NAME_DUTCH_NETHERLANDS,
        LocalizationMaster.LANGUAGE_NAME_CZECH,
        LocalizationMaster.LANGUAGE_NAME_SWEDISH,
        LocalizationMaster.LANGUAGE_NAME_DANISH,
        LocalizationMaster.LANGUAGE_NAME_FINNISH,
        LocalizationMaster.LANGUAGE_NAME_NORWEGIAN,
        LocalizationMaster.LANGUAGE_NAME_ROMANIAN,
        LocalizationMaster.LANGUAGE_NAME_HUNGARIAN,
        LocalizationMaster.LANGUAGE_NAME_GREEK,
        LocalizationMaster.LANGUAGE_NAME_BULGARIAN,
    };

    void Start()
    {
        for (int i = 0; i < array_languageNames.Length; i++)
        {
            create_languageRow(array_languageNames[i]);
        }

        // A dedicated server has no one to ask.
        if (!GameMaster.isRunningInBatchMode && PlayerPrefs.GetInt(FinalSettings.PlayerPrefKey_localization_hasSetLanguageOnFirstGameStart, 0) == 0)
        {
            OnClick_OpenLanguageSelection(null);
        }
    }

    private void create_languageRow(string languageName)
    {
        GameObject obj_languageRow = Instantiate(prefab_languageRow, t_languageRows_parent);
        obj_languageRow.GetComponentInChildren<TMP_Text>().text = languageName;

        EventTrigger.Entry entry_click = new EventTrigger.Entry();
        entry_click.eventID = EventTriggerType.PointerClick;
        entry_click.callback.AddListener((eventData) => { OnClick_SelectLanguage(languageName); });
        obj_languageRow.GetComponent<EventTrigger>().triggers.Add(entry_click);
    }

    public void OnClick_OpenLanguageSelection(BaseEventData data)
    {
        languageSelection_OpenClose_TransformAndFadeUI.open();
    }

    public void OnClick_CloseLanguageSelection_Background_Clicked(BaseEventData data)
    {
        languageSelection_OpenClose_TransformAndFadeUI.close();
    }

    /// <summary>
    /// Changes the language through LocalizationMaster, which ignores a name the localization
    /// source does not have, then stores the choice and closes the picker.
    /// </summary>
    public void OnClick_SelectLanguage(string languageName)
    {
        LocalizationMaster.setLanguage(languageName);

        PlayerPrefs.SetString(FinalSettings.PlayerPrefKey_localization_selectedLanguageName, languageName);
        PlayerPrefs.SetInt(FinalSettings.PlayerPrefKey_localization_hasSetLanguageOnFirstGameStart, 1);

        languageSelection_OpenClose_TransformAndFadeUI.close();
    }
}
