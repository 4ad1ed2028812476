/*
 * Base for quest requirements that are driven by events. StartTracking subscribes and then checks
 * at once, so a requirement that is already met reports completion right away. Subclasses call
 * EvaluateProgress from their handlers, and it raises the completion event on every check made
 * while the requirement is complete.
 */
using System;

namespace IdleSports.Quests.Requirements
{
    public abstract class BaseRequirementTracker : IRequirementTracker, IDisposable
    {
        public abstract RequirementId Id { get; }
        public abstract bool IsComplete { get; }
        protected abstract void AddListeners();
        protected abstract void RemoveListeners();
        public virtual event Action OnRequirementCompleted;

        public void StartTracking()
        {
            AddListeners();
            EvaluateProgress();
        }

        public void StopTracking()
        {
            RemoveListeners();
        }

        protected void EvaluateProgress()
        {
            if (IsComplete)
            {
                OnRequirementCompleted?.Invoke();
            }
        }

        public void Dispose()
        {
            RemoveListeners();
        }
    }
}
