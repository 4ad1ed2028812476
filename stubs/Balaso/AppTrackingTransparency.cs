// Stands in for the Balaso App Tracking Transparency plugin (iOS). No one is asked: a request answers at once with
// DENIED.
using System;

namespace Balaso
{
    public static class AppTrackingTransparency
    {
        public enum AuthorizationStatus { NOT_DETERMINED, RESTRICTED, DENIED, AUTHORIZED }

        public static event Action<AuthorizationStatus> OnAuthorizationRequestDone;

        public static void RequestTrackingAuthorization() => OnAuthorizationRequestDone?.Invoke(AuthorizationStatus.DENIED);
    }
}
