// Stands in for the Balaso App Tracking Transparency plugin (iOS). No one is asked: a request answers at once with
// TrackingAuthorizationStatus, which becomes DENIED when still undetermined (a test may set it first).
using System;

namespace Balaso
{
    public static class AppTrackingTransparency
    {
        public enum AuthorizationStatus { NOT_DETERMINED, RESTRICTED, DENIED, AUTHORIZED }

        public static event Action<AuthorizationStatus> OnAuthorizationRequestDone;

        public static AuthorizationStatus TrackingAuthorizationStatus { get; set; } = AuthorizationStatus.NOT_DETERMINED;

        public static void RequestTrackingAuthorization()
        {
            if (TrackingAuthorizationStatus == AuthorizationStatus.NOT_DETERMINED)
            {
                TrackingAuthorizationStatus = AuthorizationStatus.DENIED;
            }
            OnAuthorizationRequestDone?.Invoke(TrackingAuthorizationStatus);
        }
    }
}
