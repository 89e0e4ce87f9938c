/*
 * Keeps one persistent LocalizationMaster and wraps language switching in the I2 Localization
 * library. Awake keeps the first instance in the static LM field and marks it to survive scene
 * loads, and any later instance destroys its own GameObject. The class exposes the serialized
 * global-parameters component and a set of language name strings for use with setLanguage.
 */
using UnityEngine;

using I2.Loc;

public class LocalizationMaster : MonoBehaviour
{
    #region Singleton
    public static LocalizationMaster LM;

    [SerializeField] private LocalizationRegisterGlobalParameters localizationRegisterGlobalParameters;

    void Awake()
    {
        if (LM == null)
        {
            LM = this;
            // Although the component is passed, its whole GameObject survives scene loads.
            DontDestroyOnLoad(this);
        }
        else if (LM != this)
        {
            // Destroys the whole duplicate GameObject, not just this component, so any other
            // components on it go too.
            Destroy(this.gameObject);
        }
    }

    public LocalizationRegisterGlobalParameters getLocalizationRegisterGlobalParameters()
    {
        return localizationRegisterGlobalParameters;
    }

    /// <summary>
    /// Static, so it works without the singleton; a name the library does not know leaves the
    /// current language unchanged with no error or log.
    /// </summary>
    public static void setLanguage(string languageName)
    {
        // Make sure the language exists
        if (I2.Loc.LocalizationManager.HasLanguage(languageName))
        {
            // change the language
            I2.Loc.LocalizationManager.CurrentLanguage = languageName;
        }
    }

    #endregion




    #region variables

    /// <summary>
    /// These fields are static but not readonly, so any code can reassign them; setLanguage needs
    /// them to match language names defined in I2.
    /// </summary>
    public static string LANGUAGE_NAME_ENGLISH = "English";
    public static string LANGUAGE_NAME_GERMAN = "German";
    public static string LANGUAGE_NAME_FRENCH = "French";
    public static string LANGUAGE_NAME_ITALIAN = "Italian";
    public static string LANGUAGE_NAME_SPANISH = "Spanish";
    public static string LANGUAGE_NAME_RUSSIAN = "Russian";
    public static string LANGUAGE_NAME_POLISH = "Polish";
    public static string LANGUAGE_NAME_PORTUGESE_BRAZIL = "Portuguese (Brazil)";
    public static string LANGUAGE_NAME_PORTUGESE_PORTUGAL = "Portuguese (Portugal)";
    public static string LANGUAGE_NAME_TURKISH = "Turkish";
    public static string LANGUAGE_NAME_CHINESE_SIMPLIFIED = "Chinese (Simplified)";
    public static string LANGUAGE_NAME_JAPANESE = "Japanese";
    public static string LANGUAGE_NAME_KOREAN = "Korean";
    public static string LANGUAGE_NAME_THAI = "Thai";
    public static string LANGUAGE_NAME_INDONESIAN = "Indonesian";
    public static string LANGUAGE_NAME_UKRAINIAN = "Ukrainian";
    public static string LANGUAGE_NAME_DUTCH_NETHERLANDS = "Dutch (Netherlands)";
    public static string LANGUAGE_NAME_CZECH = "Czech";
    public static string LANGUAGE_NAME_SWEDISH = "Swedish (Sweden)";
    public static string LANGUAGE_NAME_DANISH = "Danish";
    public static string LANGUAGE_NAME_FINNISH = "Finnish";
    public static string LANGUAGE_NAME_NORWEGIAN = "Norwegian";
    public static string LANGUAGE_NAME_ROMANIAN = "Romanian";
    public static string LANGUAGE_NAME_HUNGARIAN = "Hungarian";
    public static string LANGUAGE_NAME_GREEK = "Greek";
    public static string LANGUAGE_NAME_BULGARIAN = "Bulgarian";

    #endregion
}
