// Stand-in for I2 Localization's LocalizationManager: the current language, term lookups with parameters, and re-localizing on a change.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        /// <summary>The language source shipped with the game: beside the program, in its data folder, or in the working directory.</summary>
        public const string LanguageSourceFileName = "I2Languages.csv";

        public delegate void OnLocalizeCallback();

        public static event OnLocalizeCallback OnLocalizeEvent;

        public static List<LanguageSourceData> Sources = new List<LanguageSourceData>();
        public static List<RegisterGlobalParameters> ParamManagers = new List<RegisterGlobalParameters>();

        private static bool initialized;
        /// <summary>Where I2 keeps the chosen language, so it is the current one again at the next start.</summary>
        private const string LanguagePlayerPrefsKey = "I2 Language";
        private static readonly HashSet<string> reportedMissingTerms = new HashSet<string>();
        private static readonly Regex parameterPattern = new Regex(@"\{\[([^\]]+)\]\}");

        internal static readonly List<Localize> enabledLocalizeComponents = new List<Localize>();

        private static void InitializeIfNeeded()
        {
            if (initialized) return;
            initialized = true;
            string path = Array.Find(new[]
            {
                Path.Combine(AppContext.BaseDirectory, LanguageSourceFileName),
                Path.Combine(AppContext.BaseDirectory, "data", LanguageSourceFileName),
                Path.Combine(Directory.GetCurrentDirectory(), LanguageSourceFileName),
            }, File.Exists);
            if (path == null)
            {
                Debug.LogError("[I2] No language source: " + LanguageSourceFileName + " was not found");
                return;
            }
            var source = new LanguageSourceData();
            string error = source.Import_CSV(string.Empty, File.ReadAllText(path));
            if (!string.IsNullOrEmpty(error)) Debug.LogError("[I2] " + LanguageSourceFileName + ": " + error);
            Sources.Add(source);
        }

        /// <summary>The language kept in PlayerPrefs, else the first language of the first source; setting an unknown language changes nothing.</summary>
        public static string CurrentLanguage
        {
            get
            {
                InitializeIfNeeded();
                string kept = GetSupportedLanguage(PlayerPrefs.GetString(LanguagePlayerPrefsKey), false);
                return kept ?? (Sources.Count > 0 && Sources[0].mLanguages.Count > 0 ? Sources[0].mLanguages[0].Name : null);
            }
            set
            {
                string supported = GetSupportedLanguage(value);
                if (string.IsNullOrEmpty(supported) || supported == CurrentLanguage) return;
                PlayerPrefs.SetString(LanguagePlayerPrefsKey, supported);
                LocalizeAll();
            }
        }

        private static string WithoutRegion(string language)
        {
            int cut = language.IndexOfAny(new[] { '(', '[', '-' });
            return (cut > 0 ? language.Substring(0, cut) : language).Trim();
        }

        /// <summary>The source's name for a language: the same name (case ignored) or, if allowed, the same name without its region.</summary>
        private static string GetSupportedLanguage(string language, bool allowDiscardingRegion = true)
        {
            if (string.IsNullOrEmpty(language)) return null;
            InitializeIfNeeded();
            foreach (LanguageSourceData source in Sources)
            {
                int index = source.GetLanguageIndex(language);
                if (index >= 0) return source.mLanguages[index].Name;
            }
            if (!allowDiscardingRegion) return null;
            foreach (LanguageSourceData source in Sources)
                foreach (LanguageData data in source.mLanguages)
                    if (string.Equals(WithoutRegion(data.Name), WithoutRegion(language), StringComparison.OrdinalIgnoreCase)) return data.Name;
            return null;
        }

        public static bool HasLanguage(string Language, bool AllowDiscartingRegion = true, bool Initialize = true, bool SkipDisabled = true) =>
            GetSupportedLanguage(Language, AllowDiscartingRegion) != null;

        /// <summary>
        /// The term in the current (or given) language; an empty translation falls back to the source's first
        /// language. A term no source has is logged and answered with null.
        /// </summary>
        public static string GetTranslation(string Term, bool FixForRTL = true, int maxLineLengthForRTL = 0, bool ignoreRTLnumbers = true, bool applyParameters = false, GameObject localParametersRoot = null, string overrideLanguage = null, bool allowLocalizedParameters = true)
        {
            string language = overrideLanguage ?? CurrentLanguage;
            foreach (LanguageSourceData source in Sources)
            {
                if (!source.TryGetTranslation(Term, out string translation, language)) continue;
                if (string.IsNullOrEmpty(translation) && source.mLanguages.Count > 0)
                    source.TryGetTranslation(Term, out translation, source.mLanguages[0].Name);
                if (applyParameters) ApplyLocalizationParams(ref translation, localParametersRoot);
                return translation;
            }
            if (reportedMissingTerms.Add(Term ?? string.Empty)) Debug.LogWarning("[I2] Missing term: " + Term);
            return null;
        }

        public static string GetTermTranslation(string Term, bool FixForRTL = true, int maxLineLengthForRTL = 0, bool ignoreRTLnumbers = true, bool applyParameters = false, GameObject localParametersRoot = null, string overrideLanguage = null, bool allowLocalizedParameters = true) =>
            GetTranslation(Term, FixForRTL, maxLineLengthForRTL, ignoreRTLnumbers, applyParameters, localParametersRoot, overrideLanguage, allowLocalizedParameters);

        /// <summary>Replaces each {[NAME]} with the value from the object's own parameter managers, else from the global ones.</summary>
        public static void ApplyLocalizationParams(ref string translation, GameObject root)
        {
            if (string.IsNullOrEmpty(translation)) return;
            translation = parameterPattern.Replace(translation, match =>
            {
                string name = match.Groups[1].Value;
                if (root != null)
                    foreach (LocalizationParamsManager manager in root.GetComponents<LocalizationParamsManager>())
                    {
                        string value = manager.GetParameterValue(name);
                        if (value != null) return value;
                    }
                foreach (RegisterGlobalParameters manager in ParamManagers)
                {
                    string value = manager.GetParameterValue(name);
                    if (value != null) return value;
                }
                return match.Value;
            });
        }

        /// <summary>Re-localizes every enabled Localize and raises OnLocalizeEvent.</summary>
        public static void LocalizeAll(bool Force = false)
        {
            foreach (Localize localize in enabledLocalizeComponents.ToArray()) localize.OnLocalize(Force);
            OnLocalizeEvent?.Invoke();
        }
    }
}
