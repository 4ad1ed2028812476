/*
 * Base for tutorial steps. Setup supplies the persisted step data, session and companion manager,
 * and must run before anything reads StepId or completes the step. Complete marks the data
 * completed, resets Substep to 0 and raises OnComplete; End completes first if needed, then raises
 * OnEnd. Calling either a second time logs an error and does nothing. Skip runs once, hides an
 * owned companion, and completes and ends whatever is still pending.
 */
using System;
using Zaldetro.MonoBehaviour;
using UnityEngine;

public abstract class TutorialStep : UnityEngine.MonoBehaviour
{
    TutorialStepData data;

    /// <summary>
    /// These flags live only on this instance, while completion is stored in the step data.
    /// </summary>
    bool skipped;
    bool ended;

    public event Action<TutorialStep> OnComplete;
    public event Action<TutorialStep> OnEnd;

    protected GameSession GameSession { get; private set; }
    protected TutorialCompanionManager CompanionManager { get; private set; }

    public TutorialStepId StepId => data.StepId;

    public int Substep
    {
        get { return data.Substep; }
        set { data.Substep = value; }
    }

    public bool StepStarted { get; protected set; }

    public void Setup(TutorialStepData data, GameSession gameSession, TutorialCompanionManager companionManager)
    {
        this.data = data;
        GameSession = gameSession;
        CompanionManager = companionManager;
    }

    public virtual void OnStart()
    {
        // The step's object is kept across scene loads once started.
        DontDestroyOnLoad(gameObject);

        StepStarted = true;
    }

    public void Skip()
    {
        if (skipped)
        {
            return;
        }

        skipped = true;

        OnSkip();
    }

    protected virtual void OnSkip()
    {
        if (CompanionManager.TryGetOwnedInstance(this, out TutorialCompanion companion))
        {
            companion.Hide(this, true);
        }

        if (!data.Completed)
        {
            Complete();
        }

        if (!ended)
        {
            End();
        }
    }

    /// <summary>
    /// Leaving releases this step's companion instance.
    /// </summary>
    public virtual void OnLeave()
    {
        CompanionManager.FreeInstance(this);
    }

    protected void Complete()
    {
        if (data.Completed)
        {
            Debug.LogError($"{GetType()}: multiple complete attempts denied");
            return;
        }

        data.Substep = 0;
        data.Completed = true;

        OnComplete?.Invoke(this);
    }

    public virtual void End()
    {
        if (ended)
        {
            Debug.LogError($"{GetType()}: multiple end attempts denied");
            return;
        }

        if (!data.Completed)
        {
            Complete();
        }

        ended = true;
        
        OnEnd?.Invoke(this);
    }

    public abstract void EndStepAnalytics();
}
