/*
 * Polls Unity's internet reachability once per second on a coroutine and raises
 * OnConnectionStatusChanged only when the value differs from the last one seen. Initialize seeds
 * HasConnection from the current reachability before polling, so the first poll raises nothing.
 * HasConnection stays false until Initialize is called.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Lormero.Ads.Utils
{
    public class ConnectionVerifier : IConnectionVerifier
    {
        public event Action<bool> OnConnectionStatusChanged;

        private readonly UniqueCoroutine connectionVerifierRoutine = new UniqueCoroutine();
        private readonly WaitForSeconds waitOneSecond = new WaitForSeconds(1f);


        public bool HasConnection { get; private set; }
        private bool UnityHasConnection => Application.internetReachability != NetworkReachability.NotReachable;


        public ConnectionVerifier(ICoroutineRunner coroutineRunner)
        {
            connectionVerifierRoutine.Setup(coroutineRunner);
        }


        public void Initialize ()
        {
            HasConnection = UnityHasConnection;

            connectionVerifierRoutine.Start(ConnectionVerifierRoutine());
        }

  

        private IEnumerator ConnectionVerifierRoutine()
        {
            // Loops for as long as the coroutine lives. Calling Initialize again restarts it,
            // because UniqueCoroutine.Start stops the previous run.
            while (!false)
            {
                var hasConnection = UnityHasConnection;

                if (HasConnection != hasConnection)
                {
                    HasConnection = hasConnection;
                    OnConnectionStatusChanged?.Invoke(hasConnection);
                }

                yield return waitOneSecond;
            }
        }
    }
}
