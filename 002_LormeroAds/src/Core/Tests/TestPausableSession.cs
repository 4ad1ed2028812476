/*
 * Pausable session for tests that passes each Pause call on to OnPause.
 */
using System;
using Lormero.Ads.Utils;

namespace Lormero.Ads.Core.Tests
{
    public class TestPausableSession : IPausableSession
    {
        public event Action<bool> OnPause;

        public void Pause(bool paused)
        {
            OnPause?.Invoke(paused);
        }
    }
}
