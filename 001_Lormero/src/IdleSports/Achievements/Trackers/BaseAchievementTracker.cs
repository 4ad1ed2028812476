/*
 * Base for achievement trackers: StartTracking subscribes the subclass's listeners, then checks
 * progress once, so an objective that is already met fires straight away. StopTracking and Dispose
 * both unsubscribe.
 */
using System;
using IdleSports.Api;
using Lormero;
using UnityEngine;

namespace IdleSports.Achievements.Trackers
{
  public abstract class BaseAchievementTracker : IAchievementTracker, IDisposable
  {
    #region IAchievementTracker

    public abstract bool IsComplete { get; }

    #endregion

    #region Ctor

    protected BaseAchievementTracker()
    {
    }

    #endregion

    #region Listeners

    protected abstract void AddListeners();

    protected abstract void RemoveListeners();

    #endregion

    public event Action OnAchievementCompleted;

    public void StartTracking()
    {
      AddListeners();
      EvaluateProgress();
    }

    public void StopTracking()
    {
      RemoveListeners();
    }

    /// <summary>
    /// Raises OnAchievementCompleted on every call while IsComplete is true, so any later event
    /// after completion fires it again. The subclass handlers all route here.
    /// </summary>
    public void EvaluateProgress()
    {
      if (!IsComplete)
      {
        return;
      }

      OnAchievementCompleted?.Invoke();
    }

    public void Dispose()
    {
      RemoveListeners();
    }
  }
}
