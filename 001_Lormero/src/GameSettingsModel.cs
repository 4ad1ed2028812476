/*
 * Holds the player's settings in one GameSettingsData object and exposes them through read-only
 * properties. Each toggle method writes the new value into that object, saves the whole object
 * with Persistence, then raises its change event with the stored value. Language handling goes to
 * a LanguageSettings built on the same data object, and its change event is re-raised here.
 * Construction keeps the screen awake and applies the frame-rate policy, which
 * ToggleHighPerformance reapplies before saving.
 */
using UnityEngine;
using Lormero.Utils;
using System;

public class GameSettingsModel : IGameSettingsModel
{

    public const string PRIVACY_POLICY_URL = "https://studio.example/games_privacy_policy/";
    public const string TERMS_AND_CONDITIONS = "http://www.studio.example/terms-and-conditions/";

    /// <summary>
    /// Frame-rate targets that ApplyHighPerformanceSettings picks between.
    /// </summary>
    private const int LOW_PERFORMANCE_FPS = 30;
    private const int TARGET_FPS = 120;

    public event Action<bool> OnSoundChange;
    public event Action<bool> OnMusicChange;
    public event Action<bool> OnNotificationChange;
    public event Action<bool> OnHighPerformanceChange;
    public event Action<bool> OnPlatformAutoLoginChange;
    public event Action OnLanguageChange;

    public bool IsNotificationActive => settingsModel.IsNotificationActive;
    public bool IsSoundActive => settingsModel.IsSoundActive;
    public bool IsMusicActive => settingsModel.IsMusicActive;
    public bool IsHighPerformanceActive => settingsModel.IsHighPerformanceActive;
    public string ActiveLanguage => languageSettings.ActiveLanguage;
    public bool PlatformAutoLogin => settingsModel.PlatformAutoLogin;

    /// <summary>
    /// Shared with languageSettings, so language changes made there are saved in the same object as
    /// the toggles here.
    /// </summary>
    readonly GameSettingsData settingsModel;
    readonly LanguageSettings languageSettings;


    /// <summary>
    /// Loads the stored settings through Persistence and hands them to the main constructor.
    /// </summary>
    public GameSettingsModel() : this(Persistence.LoadSettings()) { }

    public GameSettingsModel(GameSettingsData model)
    {
        this.settingsModel = model;
        this.languageSettings = new LanguageSettings(settingsModel);
        // The lambda reads OnLanguageChange when it runs, so handlers attached to this class after
        // construction still receive language changes.
        languageSettings.OnLanguageChange += () => OnLanguageChange?.Invoke();
        Setup();
    }

    void Setup()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        ApplyHighPerformanceSettings();
    }

    public void ToggleSound(bool active)
    {
        // Every toggle follows the same order: update the data, save it, then notify listeners.
        settingsModel.IsSoundActive = active;
        Persistence.UpdateSettings(settingsModel);
        OnSoundChange?.Invoke(settingsModel.IsSoundActive);
    }

    public void ToggleMusic(bool active)
    {
        settingsModel.IsMusicActive = active;
        Persistence.UpdateSettings(settingsModel);
        OnMusicChange?.Invoke(settingsModel.IsMusicActive);
    }

    public void ToggleNotification(bool active)
    {
        settingsModel.IsNotificationActive = active;
        Persistence.UpdateSettings(settingsModel);
        OnNotificationChange?.Invoke(settingsModel.IsNotificationActive);
    }

    public void ToggleHighPerformance(bool active)
    {
        settingsModel.IsHighPerformanceActive = active;
        // Reapplies vsync and frame rate at once, reading the value just set.
        ApplyHighPerformanceSettings();
        Persistence.UpdateSettings(settingsModel);
        OnHighPerformanceChange?.Invoke(settingsModel.IsHighPerformanceActive);
    }

    public void TogglePlatformAutoLogin(bool active)
    {
        settingsModel.PlatformAutoLogin = active;
        Persistence.UpdateSettings(settingsModel);
        OnPlatformAutoLoginChange?.Invoke(settingsModel.PlatformAutoLogin);
    }

    public void ShowPrivacyPolicy()
    {
        Application.OpenURL(PRIVACY_POLICY_URL);
    }

    public void ShowTermsAndConditions()
    {
        Application.OpenURL(TERMS_AND_CONDITIONS);
    }

    public void SendFeedback()
    {
        // The body starts with two newlines, then version, device, OS and language lines. It goes
        // with the recipient and subject to Email.GetEmailString, and the result is opened as a
        // URL.
        var body = "\n\nVersion: " + Application.version +
            "\nDevice: " + SystemInfo.deviceModel +
            "\nOS: " + SystemInfo.operatingSystem +
            "\nLanguage: " + ApplicationSession.Settings.ActiveLanguage +
            "\nGameId: ";
        body += "\n";
        Application.OpenURL(Email.GetEmailString(developerEmail: "support@studio.example", subject: "[SportsCity] Feedback", body: body));
    }

    public void ChangeLanguage(string lang)
    {
        languageSettings.ChangeLanguage(lang);
    }

    void ApplyHighPerformanceSettings()
    {
        // With high performance on, vSyncCount is 1 and the target is 120 fps. With it off,
        // vSyncCount is 0 and the target is 30 fps.
        QualitySettings.vSyncCount = IsHighPerformanceActive ? 1 : 0;
        Application.targetFrameRate = IsHighPerformanceActive ? TARGET_FPS : LOW_PERFORMANCE_FPS;
    }

}
