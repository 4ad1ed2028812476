/*
 * Owns the tracking-permission model and, once InitializeView is called, the lazy popup and its
 * controller. The constructor builds the model from the global remote settings and analytics
 * instances. Initialize starts the model's permission flow.
 */
using System;

public class AppTrackingTransparencyManager : IDisposable
{
    private AppTrackingTransparencyController controller;
    
    private Lazy<AppTrackingTransparencyView> view;
    
    public AppTrackingTransparencyModel Model { get; private set; }

    public AppTrackingTransparencyManager()
    {
        Model = new AppTrackingTransparencyModel(
            RemoteAppTrackingTransparencySettings.Instance,
            AnalyticsManager.Instance
            );
    }

    public void InitializeView()
    {
        view = AppTrackingTransparencyViewFactory.LazyCreatePopup(GameSession.Current.UIManager.PersistentUI.FullScreenUIContainer);
        controller = new AppTrackingTransparencyController(Model, view, GameSession.Current.AudioModel.SFX);
    }

    public void Initialize()
    {
        Model.Initialize();
    }

    public void Dispose()
    {
        Model.Dispose();
        // The controller exists only after InitializeView has run, hence the null-conditional.
        controller?.Dispose();
    }
}
