/*
 * Decides when to request tracking authorization from the platform and reports the outcome.
 * AskForPermission either raises OnPopupShow so a popup can explain the request first, or goes
 * straight to the system request. ForceAskForPermission subscribes to the static completion event
 * and then issues the request. The callback unsubscribes itself, records the result in analytics
 * and raises OnPermissionStatusChanged with true or false.
 */
using System;
using Balaso;
using Lormero.Ads.Core;

public class AppTrackingTransparencyModel : IAppTrackingTransparencyModel, IDisposable
{
    private readonly IAppTrackingTransparencySettings settings;
    private readonly IAnalyticsManager remoteAnalytics;
    
    public event Action OnPopupShow;
    public event Action<bool> OnPermissionStatusChanged;
    public AppTrackingTransparencyTime PermissionAskTime => settings.Time;
    public bool IsConsentDefined => true;
    public bool HasPermission => true;

    public AppTrackingTransparencyModel(IAppTrackingTransparencySettings settings, IAnalyticsManager remoteAnalytics)
    {
        this.settings = settings;
        this.remoteAnalytics = remoteAnalytics;
    }

    public void Initialize()
    {
        // IsConsentDefined is a constant true here, so Initialize returns before the game-start
        // check is reached.
        if (IsConsentDefined)
        {
            return;
        }

        if (settings.Time == AppTrackingTransparencyTime.GameStart)
        {
            AskForPermission();
        }
    }

    public void AskForPermission()
    {
        if (settings.ShowPopup)
        {
            OnPopupShow?.Invoke();
            return;
        }
        
        ForceAskForPermission();
    }

    public void ForceAskForPermission()
    {
        // Subscribing before the request keeps the handler in place even if completion is raised
        // during the call. The handler removes itself, so each request leaves no subscription
        // behind.
        AppTrackingTransparency.OnAuthorizationRequestDone += OnAuthorizationRequestDone;
        AppTrackingTransparency.RequestTrackingAuthorization();
    }

    private void OnAuthorizationRequestDone(AppTrackingTransparency.AuthorizationStatus status)
    {
        AppTrackingTransparency.OnAuthorizationRequestDone -= OnAuthorizationRequestDone;

        // RESTRICTED is treated as a denial. Any status other than the three listed raises no
        // event and records nothing.
        switch (status)
        {
            case AppTrackingTransparency.AuthorizationStatus.RESTRICTED:
            case AppTrackingTransparency.AuthorizationStatus.DENIED:
                HandlePermissionDenied();
                break;
            case AppTrackingTransparency.AuthorizationStatus.AUTHORIZED:
                HandlePermissionGranted();
                break;
        }
    }

    private void HandlePermissionGranted()
    {
        remoteAnalytics.AppTrackingTransparencyEnabled();
        OnPermissionStatusChanged?.Invoke(true);
    }

    private void HandlePermissionDenied()
    {
        remoteAnalytics.AppTrackingTransparencyDisabled();
        OnPermissionStatusChanged?.Invoke(false);
    }
    
    public void Dispose()
    {
        // Drops the static subscription in case a request is still pending, since a static event
        // would otherwise keep this instance reachable.
        AppTrackingTransparency.OnAuthorizationRequestDone -= OnAuthorizationRequestDone;
    }
}
