/*
 * No-op tracking-permission model for tests. Consent counts as defined from the start, and tests
 * set permission directly. The status event fires only when a test calls
 * RaiseOnPermissionStatusChanged, and the ask calls do nothing.
 */
using System;

namespace Lormero.Ads.Core.Tests
{
    public class TestAppTrackingTransparencyModel : IAppTrackingTransparencyModel
    {
        public bool IsConsentDefined { get; set; } = true;
        
        /// <summary>
        /// Handlers are dropped, so the popup event never fires.
        /// </summary>
        public event Action OnPopupShow
        {
            add {}
            remove {}
        }

        public event Action<bool> OnPermissionStatusChanged;
        
        public bool HasPermission { get; set; }

        public void AskForPermission()
        {
        }

        public void ForceAskForPermission()
        {
        }

        public void Initialize()
        {
        }

        public void RaiseOnPermissionStatusChanged(bool status)
        {
            OnPermissionStatusChanged?.Invoke(status);
        }

        public void Dispose()
        {
        }
    }
}
