/*
 * Player settings for sound, music, notifications, performance mode, platform auto login and
 * language. Each toggle takes the new bool state, and each bool setting has a matching change
 * event carrying a bool, while language has a parameterless change event. SendFeedback and
 * ShowPrivacyPolicy are actions rather than settings.
 */
using System;

public interface IGameSettingsModel
{
    bool IsNotificationActive { get; }
    bool IsSoundActive { get; }
    bool IsMusicActive { get; }
    bool IsHighPerformanceActive { get; }
    string ActiveLanguage { get; }
    bool PlatformAutoLogin { get; }
    event Action<bool> OnSoundChange;
    event Action<bool> OnMusicChange;
    event Action<bool> OnNotificationChange;
    event Action<bool> OnHighPerformanceChange;
    event Action<bool> OnPlatformAutoLoginChange;
    event Action OnLanguageChange;
    void ChangeLanguage(string lang);
    void SendFeedback();
    void ShowPrivacyPolicy();
    void ToggleMusic(bool active);
    void ToggleNotification(bool active);
    void TogglePlatformAutoLogin(bool active);
    void ToggleHighPerformance(bool active);
    void ToggleSound(bool active);
}
