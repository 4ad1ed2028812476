/*
 * Runs the management center screen as a non-stackable UI. The screen opens on the model's
 * OnManagementCenterInteraction, or on an attraction's OnInteraction while that entity is unbuilt.
 * Opening creates and sets up the view lazily, enables the screen (notification listener, camera
 * focus, sound, OnOpen) and selects the Build tab. The view's OnClose calls Disable, which drops
 * the listener, restores the camera and disables the active tab. When an entity is built the view
 * is closed without restoring the camera.
 */
using System;
using System.Linq;

public class ManagementCenterUIController : INonStackableUI, IDisposable
{
    /// <summary>
    /// Raised at the end of Enable, passing this controller.
    /// </summary>
    public event Action<INonStackableUI> OnOpen;

    private readonly ManagementCenterBuildTabController buildTabController;
    private readonly Lazy<ManagementCenterUIView> view;
    private readonly ISoundEffectsModel audioModel;
    private readonly ManagementCenterModel model;
    private readonly UICameraMovement camera;

    /// <summary>
    /// Null until the first tab change.
    /// </summary>
    private IManagementCenterTabController activeController;
    /// <summary>
    /// False only while HandleEntityBuilt is closing the view.
    /// </summary>
    private bool restoreCamera = true;

    public ManagementCenterUIController(ManagementCenterModel model, IWalletsProvider wallet, Lazy<ManagementCenterUIView> view, ISoundEffectsModel audioModel,
        CameraDrag camera)
    {
        this.model = model;
        this.view = view;
        this.audioModel = audioModel;
        this.camera = new UICameraMovement(camera);

        // The build tab is bound to the soft currency wallet that is active at construction time.
        buildTabController = new ManagementCenterBuildTabController(model, wallet.GetActiveSoftCurrencyWallet(), audioModel);

        this.model.OnManagementCenterInteraction += HandleManagementCenterInteraction;
        this.model.OnEntityBuilt += HandleEntityBuilt;
        foreach (var attraction in model.UnlockableEntities)
        {
            attraction.OnInteraction += HandleAttractionInteraction;
        }

        // A view that already exists will be skipped by InitializeView, so its listeners and build
        // tab must be set up here instead.
        if (this.view.IsValueCreated)
        {
            SetupView();
        }
    }

    #region INonStackableUI

    public void Enable()
    {
        AddModelListeners();

        // Syncs the badge from current state, since availability events are only listened to while
        // enabled.
        SetBuildNotificationActive(model.IsNextEntityAvailable);

        camera.FocusCamera(InterestPoint.ManagementCenterUI);
        audioModel.PlayEntityUI();
        OnOpen?.Invoke(this);
    }

    public void Disable()
    {
        RemoveModelListeners();

        if (restoreCamera) camera.RestoreLastPosition();

        activeController?.Disable();
        
        audioModel.PlayEntityUI();
    }

    void INonStackableUI.Close()
    {
        if (view.IsValueCreated)
        {
            view.Value.Close();
        }
    }

    #endregion

    private void HandleEntityBuilt(WorkstationId id)
    {
        // Because the flag is false only during Close, any Disable reached from that Close skips
        // RestoreLastPosition; the flag is then set back for normal closes.
        restoreCamera = false;
        
        view.Value.Close();
        
        restoreCamera = true;
    }

    private void SetBuildNotificationActive(bool available)
    {
        view.Value.SetBuildNotificationActive(available);
    }

    #region View

    private void InitializeView()
    {
        if (view.IsValueCreated) return;

        // Initialize runs only when the view is first created here; a view found already created
        // in the constructor goes straight to SetupView.
        view.Value.Initialize();

        SetupView();
    }

    private void SetupView()
    {
        AddViewListeners();
        
        // Hands the build tab its part of the view.
        buildTabController.SetView(view.Value.BuildTab);
    }

    #endregion

    #region Listeners

    private void AddModelListeners()
    {
        model.OnUnlockableEntityAvailable += SetBuildNotificationActive;
    }

    private void RemoveModelListeners()
    {
        model.OnUnlockableEntityAvailable -= SetBuildNotificationActive;
    }

    private void AddViewListeners()
    {
        view.Value.OnClose += Disable;
        view.Value.OnTabChanged += HandleTabChanged;
    }

    private void RemoveViewListeners()
    {
        if (view.IsValueCreated)
        {
            view.Value.OnClose -= Disable;
            view.Value.OnTabChanged -= HandleTabChanged;
        }
    }

    private void HandleAttractionInteraction(WorkstationId id)
    {
        // ignore if attraction is built
        if (model.UnlockableEntities.First(x => x.Id == id).IsEntityBuilt) return;

        HandleManagementCenterInteraction();
    }

    private void HandleManagementCenterInteraction()
    {
        InitializeView();
        
        Enable();

        // Interactions always open on the Build tab.
        HandleTabChanged(ManagementCenterTabId.Build);
    }

    private void HandleTabChanged(ManagementCenterTabId selectedTab)
    {
        // The previous tab is disabled before a tab is enabled; for any id other than Build,
        // activeController stays the same and is disabled and enabled again.
        activeController?.Disable();

        if (selectedTab == ManagementCenterTabId.Build)
        {
            activeController = buildTabController;
        }

        activeController.Enable();

        view.Value.Open(selectedTab);
    }

    #endregion

    public void Dispose()
    {
        model.OnManagementCenterInteraction -= HandleManagementCenterInteraction;
        model.OnEntityBuilt -= HandleEntityBuilt;
        foreach (var attraction in model.UnlockableEntities)
        {
            attraction.OnInteraction -= HandleAttractionInteraction;
        }

        // Also removes the notification listener in case Dispose runs while the screen is enabled.
        RemoveModelListeners();
        RemoveViewListeners();
        
        buildTabController.Dispose();
    }
}
