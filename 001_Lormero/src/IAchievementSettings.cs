/*
 * Settings exposing the achievement list and an event raised on update.
 */
using System;
using System.Collections.Generic;

public interface IAchievementSettings
{
    event Action OnUpdate;
    IReadOnlyList<AchievementData> Achievements { get; }
}
