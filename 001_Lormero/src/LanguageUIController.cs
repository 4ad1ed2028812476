/*
 * Drives the language picker. On Enable it builds the panel if needed, subscribes to its clicks,
 * marks the active language and opens it, and it forwards each click to the settings model. The
 * panel is a Lazy, so creation, list setup and listener wiring happen on first use.
 */
using System;

public class LanguageUIController
{
    private readonly GameSettingsModel model;
    private readonly Lazy<LanguageSelectionUIView> view;
    private readonly ISoundEffectsModel audioModel;

    public LanguageUIController(GameSettingsModel model, Lazy<LanguageSelectionUIView> view, ISoundEffectsModel audioModel)
    {
        this.model = model;
        this.view = view;
        this.audioModel = audioModel;

        if (this.view.IsValueCreated)
        {
            this.SetupView();
        }
    }

    public void Enable()
    {
        this.InitializeView();
        this.SyncView();

        this.audioModel.PlayEntityUI();
        
        this.view.Value.Open();
    }

    /// <summary>
    /// Removes the click listener; Enable adds it back on the next open. Reading Value here also
    /// creates the view if it was never opened.
    /// </summary>
    public void Disable()
    {
        this.RemoveViewListeners();

        this.view.Value.Close();
    }

    private void InitializeView()
    {
        // IsValueCreated must be checked before Value is read, because reading Value creates the
        // panel. Only a new panel gets its language list, so the entries are built once.
        if (this.view.IsValueCreated)
        {
            this.SetupView();
            return;
        }

        this.view.Value.Setup(I2.Loc.LocalizationManager.GetAllLanguagesCode(true, true));
        this.SetupView();
    }

    private void SetupView()
    {
        this.AddViewListeners();
    }

    private void SyncView()
    {
        this.view.Value.SetActiveLanguage(this.model.ActiveLanguage);
    }

    private void AddViewListeners()
    {
        // Removing the handler first keeps a single subscription, since SetupView can run from the
        // constructor and from every Enable.
        this.view.Value.OnLanguageButtonClick -= OnLanguageButtonClick;
        this.view.Value.OnLanguageButtonClick += OnLanguageButtonClick;
    }

    private void RemoveViewListeners()
    {
        this.view.Value.OnLanguageButtonClick -= OnLanguageButtonClick;
    }

    private void OnLanguageButtonClick(string languageCode)
    {
        this.model.ChangeLanguage(languageCode);
    }
}
