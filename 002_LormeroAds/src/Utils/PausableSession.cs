/*
 * Pause relays the given flag to every OnPause subscriber, and nothing is stored.
 */
using System;

namespace Lormero.Ads.Utils
{
    public class PausableSession : IPausableSession, IApplicationPauseNotifier
    {
        public event Action<bool> OnPause;

        public void Pause(bool paused) => OnPause?.Invoke(paused);        
    }
}
