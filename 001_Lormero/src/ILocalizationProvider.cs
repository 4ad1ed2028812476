/*
 * Looks up a translated string for a term, with optional right-to-left fixing, parameter
 * application and a language override.
 */
using UnityEngine;

public interface ILocalizationProvider {
    string GetTranslation(string Term, bool FixForRTL = true, int maxLineLengthForRTL = 0, bool ignoreRTLnumbers = true,
        bool applyParameters = false, GameObject localParametersRoot = null, string overrideLanguage = null);
}
