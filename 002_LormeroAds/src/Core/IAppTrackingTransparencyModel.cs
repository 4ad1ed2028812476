/*
 * Declares a tracking-permission model that can ask or force-ask for permission and raises popup
 * and permission-status events.
 */
using System;
using UnityEngine;

namespace Lormero.Ads.Core
{
    public interface IAppTrackingTransparencyModel : IDisposable
    {
        event Action OnPopupShow;
        event Action<bool> OnPermissionStatusChanged;

        bool IsConsentDefined { get; }
        bool HasPermission { get; }

        void Initialize();
        void AskForPermission();
        void ForceAskForPermission();
    }
}
