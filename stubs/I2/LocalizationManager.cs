// Stands in for I2 Localization's LocalizationManager: translations come from the term table in the game's
// Resources ("I2Languages", see LanguageSourceData); a term with no translation reads as the term itself.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        public static readonly List<LanguageSourceData> Sources = new List<LanguageSourceData>();
        private static bool sourcesLoaded;
        private static string currentLanguageCode;

        public static string CurrentLanguageCode
        {
            get
            {
                if (currentLanguageCode == null)
                {
                    currentLanguageCode = GetLanguageCode(GetCurrentDeviceLanguage());
                }
                return currentLanguageCode;
            }
            // Here the setter only stores the code, so nothing already on screen is localized
            // again; I2's setter changes the language and re-localizes every Localize component.
            set
            {
                if (!string.IsNullOrEmpty(GetLanguageFromCode(value)))
                {
                    currentLanguageCode = value;
                }
            }
        }

        public static void UpdateSources()
        {
            Sources.Clear();
            var table = Resources.Load<TextAsset>("I2Languages");
            if (table != null)
            {
                Sources.Add(LanguageSourceData.FromJson(table.text));
            }
            sourcesLoaded = true;
        }

        private static void EnsureSources()
        {
            if (!sourcesLoaded)
            {
                UpdateSources();
            }
        }

        private static IEnumerable<KeyValuePair<string, string>> Languages()
        {
            EnsureSources();
            return Sources.SelectMany(s => s.Languages);
        }

        /// <summary>
        /// FixForRTL, the RTL numbers and line length, applyParameters, localParametersRoot and
        /// allowLocalizedParameters are ignored here; I2 uses them for RTL fixing and parameter
        /// substitution.
        /// </summary>
        public static string GetTranslation(string Term, bool FixForRTL = true, int maxLineLengthForRTL = 0, bool ignoreRTLnumbers = true,
            bool applyParameters = false, GameObject localParametersRoot = null, string overrideLanguage = null, bool allowLocalizedParameters = true)
        {
            string code = overrideLanguage != null ? GetLanguageCode(overrideLanguage) : CurrentLanguageCode;
            EnsureSources();
            foreach (var source in Sources)
            {
                if (Term != null && source.Terms.TryGetValue(Term, out var texts) && texts.TryGetValue(code ?? "", out string text) && !string.IsNullOrEmpty(text))
                {
                    return text;
                }
            }
            return Term;
        }

        /// <summary>
        /// SkipDisabled is ignored here, so every listed language's code is returned; I2 leaves out
        /// disabled languages.
        /// </summary>
        public static List<string> GetAllLanguagesCode(bool allowRegions = true, bool SkipDisabled = true) =>
            Languages().Select(l => allowRegions ? l.Value : l.Value.Split('-')[0]).Distinct().ToList();

        public static string GetLanguageFromCode(string Code, bool exactMatch = true)
        {
            if (string.IsNullOrEmpty(Code))
            {
                return null;
            }
            var languages = Languages().ToList();
            var match = languages.FirstOrDefault(l => l.Value == Code);
            if (match.Key == null && !exactMatch)
            {
                match = languages.FirstOrDefault(l => l.Value.Split('-')[0] == Code.Split('-')[0]);
            }
            return match.Key;
        }

        public static string GetLanguageCode(string Language) =>
            Languages().FirstOrDefault(l => l.Key == Language).Value ?? string.Empty;

        /// <summary>
        /// force is ignored here, and the device language comes from CultureInfo.CurrentUICulture
        /// rather than Unity's Application.systemLanguage.
        /// </summary>
        public static string GetCurrentDeviceLanguage(bool force = false)
        {
            var languages = Languages().ToList();
            CultureInfo culture = CultureInfo.CurrentUICulture;
            var match = languages.FirstOrDefault(l => l.Value == culture.Name);
            if (match.Key == null)
            {
                match = languages.FirstOrDefault(l => l.Value.Split('-')[0] == culture.TwoLetterISOLanguageName);
            }
            if (match.Key == null && languages.Count > 0)
            {
                match = languages[0];
            }
            return match.Key ?? string.Empty;
        }
    }
}
