/*
 * Counts retry attempts and, once the budget is used up, refuses further retries until a fixed
 * cooldown has elapsed. Retry uses one attempt per call. Reset clears the count and stops any
 * pending timer. When the timer coroutine finishes, it clears the count itself and raises
 * OnCooldownExpired.
 */
using Lormero.Ads.Utils;
using System;
using System.Collections;
using UnityEngine;

namespace Lormero.Ads.Core
{
    public class AdCooldown
    {
        public Action OnCooldownExpired;

        public bool IsCooldownActive { get; private set; }


        private readonly WaitForSeconds wait;
        private readonly int maxRetries;
        private readonly UniqueCoroutine timerRoutine;

        private int retryCount;


        public AdCooldown(ICoroutineRunner runner, int maxRetries, int cooldown)
        {
            wait = new WaitForSeconds(cooldown);
            this.maxRetries = maxRetries;

            timerRoutine = new UniqueCoroutine(runner);
        }


        /// <summary>
        /// With maxRetries 3, the first three calls return true. The fourth returns false and
        /// starts the timer, and later calls return false without restarting it.
        /// </summary>
        public bool Retry()
        {
            if (retryCount >= maxRetries)
            {
                if (!timerRoutine.IsRunning)
                {
                    timerRoutine.Start(TimerRoutine());
                }
                return false;
            }
            retryCount++;
            return true;
        }


        public void Reset()
        {
            retryCount = 0;
            timerRoutine.Stop();
        }


        private IEnumerator TimerRoutine()
        {
            IsCooldownActive = true;
            yield return wait;
            IsCooldownActive = false;
            retryCount = 0;
            OnCooldownExpired?.Invoke();
        }
    }
}
