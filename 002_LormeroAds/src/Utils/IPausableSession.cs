/*
 * Declares a session that can be paused or resumed and announces each change.
 */
using System;
using UnityEngine;

namespace Lormero.Ads.Utils
{
    public interface IPausableSession
    {
        event Action<bool> OnPause;
        void Pause(bool paused);
    }
}
