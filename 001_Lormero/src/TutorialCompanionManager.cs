/*
 * Shares the one TutorialCompanion between the tutorial steps through a single owner. A caller
 * that gets the instance may run its action at once. Otherwise the action is queued until the
 * owner calls FreeInstance. Releasing raises OnInstanceAvailable, which the constructor wires to
 * ExecuteFromQueue. That method runs the oldest queued action and releases again, so the queue
 * empties through a chain of releases.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TutorialCompanionManager
{
    private readonly TutorialCompanion companion;
    private object owner;
    public event System.Action OnInstanceAvailable;
    /// <summary>
    /// Ownership is held by object reference. A null owner means the companion is free.
    /// </summary>
    public bool InUse => owner != null;
    
    private readonly List<TutorialCompanionAction> executionQueue = new List<TutorialCompanionAction>();

    public TutorialCompanionManager(TutorialCompanion companion)
    {
        this.companion = companion;
        OnInstanceAvailable += ExecuteFromQueue;
    }

    public void Initialize()
    {
        companion.Initialize();
    }

    public bool TryGetInstance(object caller, out TutorialCompanion companion)
    {
        // The current owner may claim again, so a step that held the instance can schedule further
        // actions without being queued.
        if (InUse && caller != owner)
        {
            Debug.LogWarning("Failed to get instance. Currently in use by: " + owner);
            companion = null;
            return false;
        }

        owner = caller;
        companion = this.companion;
        companion.SetOwner(caller);
        return true;
    }

    public bool TryGetOwnedInstance(object caller, out TutorialCompanion companion)
    {
        if (caller == owner)
        {
            companion = this.companion;
            return true;
        }

        companion = null;
        return false;
    }

    /// <summary>
    /// With holdInstance true the caller stays owner after the action and must call FreeInstance
    /// later. Until then, actions from other callers wait in the queue.
    /// </summary>
    public void ScheduleExecution(object caller, Action<TutorialCompanion> action, bool holdInstance = false)
    {
        Debug.Log("ralvetec----ScheduleExecution-----");
        
        if (TryGetInstance(caller, out var companion))
        {
            action.Invoke(companion);

            if (holdInstance == false)
            {
                FreeInstance(caller);
            }

            return;
        }

        executionQueue.Add(new TutorialCompanionAction(caller, action, holdInstance));
    }

    public void UnscheduleExecution(object caller, Action<TutorialCompanion> action)
    {
        // Matches on the same caller reference and an equal delegate, so callers must pass the
        // delegate instance they scheduled.
        var execution = executionQueue.FirstOrDefault(x => x.Caller == caller && x.Action == action);
        if (execution != null)
        {
            executionQueue.RemoveAll(x => x == execution);
        }
    }

    private void ExecuteFromQueue()
    {
        if (executionQueue.Count == 0)
        {
            return;
        }

        // Strictly first-in first-out. If the head entry cannot claim the instance, later entries
        // wait as well.
        var execution = executionQueue.First();
        if (TryGetInstance(execution.Caller, out var companion))
        {
            executionQueue.Remove(execution);
            execution.Action.Invoke(companion);
            // Queued actions always release afterwards. That release raises OnInstanceAvailable
            // again and runs the next entry.
            FreeInstance(execution.Caller);
        }
    }
    
    public void FreeInstance(object caller)
    {
        // Only the owner can release. Calls from others are ignored, so a stray FreeInstance
        // cannot drain the queue.
        if (caller != owner)
        {
            return;
        }
        owner = null;
        OnInstanceAvailable?.Invoke();
    }

    public void Dispose()
    {
        companion.Dispose();
    }

    private class TutorialCompanionAction
    {
        public readonly object Caller;
        public readonly Action<TutorialCompanion> Action;
        public readonly bool HoldInstance;
        
        public TutorialCompanionAction(object caller, Action<TutorialCompanion> action, bool holdInstance)
        {
            Caller = caller;
            Action = action;
            HoldInstance = holdInstance;
        }
    }
}
