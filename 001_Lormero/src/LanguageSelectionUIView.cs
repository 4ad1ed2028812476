/*
 * Lists one button per language code and reports each click with the code of the pressed entry.
 * Setup must run before SetActiveLanguage, because SetActiveLanguage walks the list that Setup
 * builds.
 */
using System.Collections.Generic;
using Pixelplacement;
using UnityEngine;
using UnityEngine.UI;

public class LanguageSelectionUIView : OverlayedCloseableUI
{
    [SerializeField] private LanguageSelectionEntryUI entryPrefab = default;
    [SerializeField] private Transform container = default;

    private List<LanguageSelectionEntryUI> entries = default;
    public event System.Action<string> OnLanguageButtonClick;

    public void Setup(ICollection<string> languageCodes)
    {
        this.entries = new List<LanguageSelectionEntryUI>(languageCodes.Count);

        foreach (var code in languageCodes)
        {
            var entry = Instantiate(this.entryPrefab, this.container);
            // The foreach variable is fresh on each pass, so every entry's handler raises the
            // event with its own code.
            entry.OnClick += () => this.OnLanguageButtonClick(code);
            entry.Setup(code, I2.Loc.LocalizationManager.GetLanguageFromCode(code, true));
            this.entries.Add(entry);
        }
    }

    public void SetActiveLanguage(string languageCode)
    {
        foreach (var entry in this.entries)
        {
            entry.SetActiveLanguage(languageCode);
        }
    }
}
