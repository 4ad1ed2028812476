using System;

/// <summary>
/// Kept as JSON in PlayerPrefs "Settings"; a new player starts with every toggle on except high
/// performance.
/// </summary>
[Serializable]
public class GameSettingsData
{
    public bool IsSoundActive { get; set; } = true;
    public bool IsMusicActive { get; set; } = true;
    public bool IsNotificationActive { get; set; } = true;
    public bool IsHighPerformanceActive { get; set; }
    public bool PlatformAutoLogin { get; set; } = true;
    public string ActiveLanguage { get; set; }
}
