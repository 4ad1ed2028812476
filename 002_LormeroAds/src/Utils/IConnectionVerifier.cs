/*
 * Declares a connection monitor that reports whether a connection exists and raises an event when
 * that changes.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;

namespace Lormero.Ads.Utils
{
    public interface IConnectionVerifier
    {
        event Action<bool> OnConnectionStatusChanged;
        bool HasConnection { get; }

        void Initialize();
    }
}
