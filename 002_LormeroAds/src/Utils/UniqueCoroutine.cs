using System;
using System.Collections;
using UnityEngine;

namespace Lormero.Ads.Utils
{

    /// <summary>
    /// The coroutines with routines that invoke other methods during execution will not stop if Stop() is called.
    /// * Example:
    /// 
    /// private IEnumerator WaitRoutine()
    /// {
    ///     yield return Task();
    /// }
    /// 
    /// private IEnumerator Task()
    /// {
    ///     yield return new WaitForSeconds(5f);
    ///     Collect();
    /// }
    /// 
    /// In the example above the coroutine returned by Task() will continue even if you call Stop() on the coroutine returned by WaitRoutine()
    /// </summary>
    public class UniqueCoroutine : IDisposable
    {
        public event Action OnCoroutineFullyExecuted;
        /// <summary>
        /// Also true while Start is mid-call, before the handle is stored.
        /// </summary>
        public bool IsRunning => CoroutineInstance != null || isStartingNewCoroutine;
        public bool IsMonoBehaviourSet => CoroutineRunner != null;

        public Coroutine CoroutineInstance { get; private set; }
        public ICoroutineRunner CoroutineRunner { get; private set; }


        bool isStartingNewCoroutine = false; // Avoid wrong coroutine handle during coroutine start
        /// <summary>
        /// Flips on every Start; two ids suffice because only the latest routine must be told
        /// apart.
        /// </summary>
        bool activeRoutineId;                // Used to stop running coroutines that did not stop in time       


        public UniqueCoroutine()
        {
        }

        public UniqueCoroutine(ICoroutineRunner runner)
        {
            CoroutineRunner = runner;
        }


        public static UniqueCoroutine StartNew(ICoroutineRunner runner, IEnumerator enumerator)
        {
            UniqueCoroutine coroutine = new UniqueCoroutine(runner);
            coroutine.Start(enumerator);
            return coroutine;
        }


        public void Setup(ICoroutineRunner runner)
        {
            Stop();
            CoroutineRunner = runner;
        }


        public void Start(IEnumerator enumerator)
        {
            if (CoroutineRunner == null)
                throw new InvalidOperationException("Runner instance is not set.");

            // The previous coroutine is stopped first, so at most one runs per instance.
            Stop();

            isStartingNewCoroutine = true;

            try
            {
                // Flipped before starting so the new routine captures the new id.
                activeRoutineId = !activeRoutineId;
                CoroutineInstance = CoroutineRunner.StartCoroutine(Routine(enumerator, activeRoutineId));
            }
            catch (Exception e)
            {
                // A failed start is logged, not rethrown; CoroutineInstance keeps its old value
                // then.
                Debug.LogException(e);
            }

            isStartingNewCoroutine = false;
        }


        public void Stop()
        {
            if (CoroutineRunner == null)
                return;

            if (CoroutineInstance != null)
            {
                CoroutineRunner.StopCoroutine(CoroutineInstance);
                CoroutineInstance = null;
            }
        }


        /// <summary>
        /// Wraps the routine so the handle is cleared and the completion event raised only at the
        /// end.
        /// </summary>
        private IEnumerator Routine(IEnumerator enumerator, bool coroutineId)
        {
            // A runner may advance this synchronously inside StartCoroutine, which is why
            // isStartingNewCoroutine exists.
            while (enumerator.MoveNext())
                yield return enumerator.Current;

            // Finished during StartCoroutine: wait so Start stores the handle before it is cleared.
            if (isStartingNewCoroutine)
                yield return null;

            // If there is a newer routine running, that means we want to stop this one.            
            if (activeRoutineId != coroutineId)
                yield break;

            // Cleared before the event so handlers see IsRunning false and may restart.
            CoroutineInstance = null;

            OnCoroutineFullyExecuted?.Invoke();
        }


        public void Dispose()
        {
            Stop();
            CoroutineRunner = null;
            CoroutineInstance = null;
        }
    }
}
