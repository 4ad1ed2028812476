/*
 * Serves the achievement list from the base settings' Value through IAchievementSettings, using
 * the shared Instance.
 */
using System.Collections.Generic;
using Lormero.RemoteConfig;

public class RemoteAchievementSettings : RemoteConfigSettings<AchievementSettings>, IAchievementSettings
{
    public static RemoteAchievementSettings Instance { get; } = new RemoteAchievementSettings();

    public IReadOnlyList<AchievementData> Achievements => Value.Achievements;
}
