/*
 * Base for quest trackers that report progress and completion through events. StartTracking
 * subscribes and then evaluates once, so the UI gets its initial progress and a quest that is
 * already finished completes at once. Every evaluation raises OnQuestProgress, followed by
 * OnQuestCompleted when the quest is complete.
 */
using System;
using Lormero;
using UnityEngine;

namespace IdleSports.Quests.Trackers
{
    public abstract class BaseQuestTracker : IQuestTracker, IDisposable
    {
        public event Action OnQuestCompleted;
        public event Action OnQuestProgress;
        public abstract Number CurrentProgress { get; }
        public abstract Number Goal { get; }
        public abstract bool IsComplete { get; }
        public abstract Sprite Icon { get; }
        public abstract Color IconBackgroundColor { get; }
        protected abstract void AddListeners();
        protected abstract void RemoveListeners();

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
        /// Public, so subclasses can hook it straight to model events and outside code can force a
        /// refresh.
        /// </summary>
        public void EvaluateProgress()
        {
            // Progress is raised before the completion check, so listeners see the final value
            // before they handle completion.
            OnQuestProgress?.Invoke();

            if (IsComplete)
            {
                OnQuestCompleted?.Invoke();
            }
        }

        public void Dispose()
        {
            RemoveListeners();
        }
    }
}
