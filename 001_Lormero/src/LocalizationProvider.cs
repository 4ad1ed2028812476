/*
 * Forwards every argument unchanged to I2's static LocalizationManager.GetTranslation, exposing it
 * through ILocalizationProvider with one shared instance.
 */
using I2.Loc;
using UnityEngine;

/// <summary>
/// ILocalizationProvider over I2's LocalizationManager.
/// </summary>
public class LocalizationProvider : ILocalizationProvider
{
    private static LocalizationProvider _instance;

    /// <summary>
    /// Created on first read, then reused for every later read.
    /// </summary>
    public static ILocalizationProvider Instance => _instance ?? (_instance = new LocalizationProvider());

    public string GetTranslation(string Term, bool FixForRTL = true, int maxLineLengthForRTL = 0, bool ignoreRTLnumbers = true,
        bool applyParameters = false, GameObject localParametersRoot = null, string overrideLanguage = null)
    {
        return LocalizationManager.GetTranslation(Term, FixForRTL, maxLineLengthForRTL, ignoreRTLnumbers, applyParameters,
            localParametersRoot, overrideLanguage);
    }
}
