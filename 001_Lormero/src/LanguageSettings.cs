/*
 * Chooses and applies the localization language for the shared settings data, and keeps the
 * Japanese fallback font in the right place in the default text font's fallback list. The
 * constructor replaces a stored code that LocalizationManager does not list with the device
 * language's code. It applies that code and copies back the code the manager holds. ChangeLanguage
 * stores the new code and reorders the fonts. It then saves and flushes the settings on a worker
 * task, raises OnLanguageChange and reloads the session.
 */
using I2.Loc;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TMPro;
using UnityEngine;

public class LanguageSettings
{
    private const string JAPANESE_CODE = "ja";
    private const string JAPANESE_FONT = "JP-MPLUS1p-Bold SDF";

    public event Action OnLanguageChange;

    public string ActiveLanguage
    {
        get
        {
            // An empty stored code is filled from the manager's current language and written into
            // the data.
            if (string.IsNullOrEmpty(data.ActiveLanguage))
            {
                data.ActiveLanguage = LocalizationManager.CurrentLanguageCode;
            }
            return data.ActiveLanguage;
        }
    }

    readonly GameSettingsData data;

    public LanguageSettings(GameSettingsData data)
    {
        this.data = data;

        if (!LocalizationManager.GetAllLanguagesCode(true, true).Contains(data.ActiveLanguage))
        {
            var validLanguage = LocalizationManager.GetCurrentDeviceLanguage(false);
            data.ActiveLanguage = LocalizationManager.GetLanguageCode(validLanguage);
        }

        LocalizationManager.CurrentLanguageCode = data.ActiveLanguage;
        // Reading the code back keeps the data in line with the code the manager actually holds.
        data.ActiveLanguage = LocalizationManager.CurrentLanguageCode;

        ReorderFontFallbacks(data.ActiveLanguage);
        LocalizationManager.UpdateSources();
    }

    public async void ChangeLanguage(string languageCode)
    {
        data.ActiveLanguage = languageCode;
        ReorderFontFallbacks(data.ActiveLanguage);
        LocalizationManager.CurrentLanguageCode = data.ActiveLanguage;
        Persistence.UpdateSettings(data);
        await Task.Run(() => Persistence.Flush(false));
        OnLanguageChange?.Invoke();
        ApplicationSession.Reload();
    }

    public static void ReorderFontFallbacks()
    {
        ReorderFontFallbacks(LocalizationManager.CurrentLanguageCode);
    }

    public static void ReorderFontFallbacks(string activeLanguageCode)
    {
        var FallBackfonts = TMP_Settings.defaultFontAsset.fallbackFontAssetTable;
        var JapaneseFont = FallBackfonts.FirstOrDefault(x => x.name == JAPANESE_FONT);
        if (JapaneseFont == null)
        {
            return;
        }

        // For Japanese the font moves to the front so it is tried first. For other languages it
        // moves to the end, and the early return skips changing the list when it is already last.
        if (activeLanguageCode == JAPANESE_CODE)
        {
            FallBackfonts.Remove(JapaneseFont);
            FallBackfonts.Insert(0, JapaneseFont);
        }
        else
        {
            if (JapaneseFont == FallBackfonts.Last())
            {
                return;
			}

			FallBackfonts.Remove(JapaneseFont);
			FallBackfonts.Add(JapaneseFont);
		}
    }
}
