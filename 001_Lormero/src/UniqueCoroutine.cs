using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Script is useful for routines that can be triggered multiple times, but should fire only once at the same time.
/// Script also has a callback to know when routine was fully executed.
/// </summary>
public class UniqueCoroutine : IDisposable
{
    private bool isStartingNewCoroutine = false;

    private bool activeRoutineId;

    /// <summary>
    /// Callback is only fired when instance of coroutine was fully executed for specific instance of UniqueCoroutine.
    /// </summary>
    public event Action OnCoroutineFullyExecuted;

    /// <summary>
    /// Gets a value indicating whether this <see cref="UniqueCoroutine"/> is running.
    /// </summary>
    /// <value><c>true</c> if is running; otherwise, <c>false</c>.</value>
    public bool IsRunning => CoroutineInstance != null || isStartingNewCoroutine;

    public bool IsMonoBehaviourSet => CoroutineRunner != null;

    /// <summary>
    /// Active coroutine instance
    /// </summary>
    /// <value>The coroutine instance.</value>
    public Coroutine CoroutineInstance { get; private set; }

    /// <summary>
    /// Executed coroutine's runner script.
    /// </summary>
    /// <value>The coroutine runner.</value>
    public ICoroutineRunner CoroutineRunner { get; private set; }

    public UniqueCoroutine()
    {
    }

    public UniqueCoroutine(ICoroutineRunner runner)
    {
        CoroutineRunner = runner;
    }

    /// <summary>
    /// Static coroutine start
    /// </summary>
    /// <param name="enumerator">Enumerator.</param>
    public static UniqueCoroutine StartNew(ICoroutineRunner runner, IEnumerator enumerator)
    {
        var coroutine = new UniqueCoroutine(runner);
        coroutine.Start(enumerator);
        return coroutine;
    }

    public void Setup(ICoroutineRunner runner)
    {
        // Stops using the old runner before switching, since a Coroutine handle is only valid on
        // the runner that started it.
        Stop();
        CoroutineRunner = runner;
    }

    /// <summary>
    /// Starts the coroutine execution or stops previous and start a new one if such coroutine is already running.
    /// </summary>
    /// <param name="enumerator">Enumerator.</param>
    public void Start(IEnumerator enumerator)
    {
        if (CoroutineRunner == null)
        {
            throw new InvalidOperationException("Runner instance is not set.");
        }

        // The previous run is stopped before the id flips, so at most one run per instance reaches
        // its completion code.
        Stop();
        // IsRunning must read true while StartCoroutine executes, because the routine may advance
        // to its first yield before CoroutineInstance is assigned.
        isStartingNewCoroutine = true;
        try
        {
            // The id only needs to differ from the previous run's value, so a toggled bool is
            // enough; a run started earlier finishes with the wrong id.
            activeRoutineId = !activeRoutineId;
            CoroutineInstance = CoroutineRunner.StartCoroutine(Routine(enumerator, activeRoutineId));
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }

        isStartingNewCoroutine = false;
    }

    /// <summary>
    /// Stops the coroutine execution if it is running.
    /// </summary>
    public void Stop()
    {
        // With no runner there is nothing to stop, so this is a no-op rather than an error.
        if (CoroutineRunner == null)
            return;
            
        if (CoroutineInstance != null)
        {
            CoroutineRunner.StopCoroutine(CoroutineInstance);
            CoroutineInstance = null;
        }
    }

    IEnumerator Routine(IEnumerator enumerator, bool coroutineId)
    {
        while (enumerator.MoveNext())
        {
            yield return enumerator.Current;
        }

        // Finished during StartCoroutine: wait so Start stores the handle before it is cleared.
        if (isStartingNewCoroutine)
            yield return null;

        // A superseded run that still completes must not clear the newer run's handle or raise the
        // completion event.
        if (activeRoutineId != coroutineId)
        {
            // We've got another active instance that should wait for it's own execution.
            yield break;
        }

        CoroutineInstance = null;
        OnCoroutineFullyExecuted?.Invoke();
    }

    /// <summary>
    /// After disposal, Start throws until Setup supplies a runner again.
    /// </summary>
    public void Dispose()
    {
        Stop();
        CoroutineRunner = null;
        CoroutineInstance = null;
    }
}
