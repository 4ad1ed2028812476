/*
 * Keeps a live tracker for every configured achievement that is not yet completed, and records
 * completions. Initialize and every settings update rebuild the tracked list. Each tracked model
 * raises a completion event, which reports to the platform, stores the id in the shared progress
 * data and stops that tracker. Dispose detaches from settings and disposes the current trackers.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class AchievementManagerModel : IDisposable
{
    public IReadOnlyList<IActiveAchievementModel> TrackedAchievements => trackedAchievements;

    private readonly List<IActiveAchievementModel> trackedAchievements = new List<IActiveAchievementModel>(20);
    private readonly AchievementProgressData data;
    private readonly IAchievementSettings settings;
    private readonly IActiveAchievementFactory achievementFactory;
    private readonly IAchievementReporter reporter;


    public AchievementManagerModel(AchievementProgressData data, IAchievementSettings settings, IActiveAchievementFactory achievementFactory, IAchievementReporter reporter)
    {
        this.data = data;
        this.settings = settings;
        this.achievementFactory = achievementFactory;
        this.reporter = reporter;

        // This subscription makes any later settings update rebuild the tracked list; Dispose
        // removes it.
        settings.OnUpdate += EvaluateTrackedAchievements;
    }

    public void Initialize()
    {
        EvaluateTrackedAchievements();
    }

    public bool IsAchievementComplete(int id)
    {
        return data.CompletedAchievementIds.Contains(id);
    }

    /// <summary>
    /// Throws if the id is already stored, so a second completion event for the same achievement
    /// fails instead of reporting twice. The stopped model stays in trackedAchievements until the
    /// next rebuild.
    /// </summary>
    private void CompleteAchievement(IActiveAchievementModel achievement)
    {
        if (IsAchievementComplete(achievement.Id))
        {
            throw new InvalidOperationException("Achievement already complete. Id: " + achievement.Id);
        }
        
        reporter.ReportAchievementComplete(achievement.PlatformAchievementId, null);
        data.CompletedAchievementIds.Add(achievement.Id);
        StopAchievementTracking(achievement);
    }

    /// <summary>
    /// Old models are detached and stopped before the list is cleared, so their trackers cannot
    /// keep calling into this manager.
    /// </summary>
    private void EvaluateTrackedAchievements()
    {
        foreach (IActiveAchievementModel achievement in trackedAchievements)
        {
            achievement.OnAchievementCompleted -= CompleteAchievement;
            achievement.StopTracking();
        }
        
        trackedAchievements.Clear();

        // This query is lazy; AddRange enumerates it once and creates one new model per incomplete
        // achievement.
        IEnumerable<IActiveAchievementModel> availableAchievements = settings.Achievements
            .Where(x => !IsAchievementComplete(x.Id))
            .Select(achievementFactory.Create);

        trackedAchievements.AddRange(availableAchievements);

        foreach (IActiveAchievementModel achievement in trackedAchievements)
        {
            achievement.OnAchievementCompleted += CompleteAchievement;
            achievement.StartTracking();
        }
    }

    private void StopAchievementTracking(IActiveAchievementModel achievement)
    {
        achievement.OnAchievementCompleted -= CompleteAchievement;
        achievement.StopTracking();
    }

    public void Dispose()
    {
        settings.OnUpdate -= EvaluateTrackedAchievements;
        foreach (IActiveAchievementModel achievement in trackedAchievements)
        {
            achievement.Dispose();
        }
        
        trackedAchievements.Clear();
    }
}
