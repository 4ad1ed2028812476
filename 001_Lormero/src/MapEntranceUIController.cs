/*
 * Runs the entrance upgrade panel, a lazy view that opens when the entrance model reports an
 * interaction. Opening focuses the camera on the entrance and enables the common upgrades tab, the
 * epic upgrades list and the production multiplier element. The view is set up at most once, in
 * the constructor if it already exists or otherwise on the first Enable; only then do the child
 * controllers receive their view parts. Closing the view raises OnClose, which runs Disable to
 * turn off the child controllers and restore the camera.
 */
using System;

public class MapEntranceUIController : INonStackableUI, IDisposable
{
    public event Action<INonStackableUI> OnOpen;

    /// <summary>
    /// The tab currently enabled. HandleTabChanged switches it, and it is disabled first on every
    /// switch and on Disable.
    /// </summary>
    private IEntranceTabUIController activeController;

    private readonly MapEntranceCommonUpgradesUIController commonUpgradesTab;
    private readonly EpicUpgradeUIController epicUpgradesController;
    private readonly ProductionMultiplierElementUIController productionMultiplierController;
    private readonly Lazy<MapEntranceUIView> view;
    private readonly ISoundEffectsModel audioModel;
    private readonly IMapEntranceModel model;
    private readonly UICameraMovement camera;

    public MapEntranceUIController(IEpicUpgradeManagerModel epicUpgradeModel, IMapEntranceModel model, IGuestGeneratorModel guestGenerator, IWalletsProvider wallet,
        Lazy<MapEntranceUIView> view, ISoundEffectsModel audioModel, ButtonClickFeedback buttonClickFeedback, CameraDrag camera, IAdPlacementsWrapper adPlacementsWrapper, ITutorialStepStateProvider tutorialStepProvider)
    {
        this.model = model;
        this.view = view;
        this.audioModel = audioModel;
        this.camera = new UICameraMovement(camera);

        commonUpgradesTab = new MapEntranceCommonUpgradesUIController(model, epicUpgradeModel, guestGenerator, wallet.GetActiveSoftCurrencyWallet(), audioModel, buttonClickFeedback);
        epicUpgradesController = EpicUpgradeControllerFactory.CreateUI(epicUpgradeModel, audioModel);
        productionMultiplierController = new ProductionMultiplierElementUIController(adPlacementsWrapper, tutorialStepProvider);

        if (view.IsValueCreated)
        {
            SetupView();
        }

        model.OnInteraction += HandleInteraction;
    }

    public void Enable()
    {
        InitializeView();

        view.Value.Open();
        
        productionMultiplierController.Enable();
        audioModel.PlayEntityUI();
        camera.FocusCamera(InterestPoint.EntranceUI);
        HandleTabChanged(EntranceTabId.CommonUpgrades);
        // Raised last, once the panel and its first tab are already enabled.
        OnOpen?.Invoke(this);
    }

    public void Disable()
    {
        activeController?.Disable();
        epicUpgradesController.Disable();
        productionMultiplierController.Disable();
        audioModel.PlayEntityUI();
        camera.RestoreLastPosition();
    }

    /// <summary>
    /// This closes only the view; Disable runs through HandleViewClose when the view raises
    /// OnClose.
    /// </summary>
    void INonStackableUI.Close() => CloseView();

    private void CloseView()
    {
        if (view.IsValueCreated)
        {
            view.Value.Close();
        }
    }

    private void HandleTabChanged(EntranceTabId selectedTab)
    {
        activeController?.Disable();
        // Only CommonUpgrades is mapped. Any other id keeps the previously active controller,
        // which is then enabled again.
        switch (selectedTab)
        {
            case EntranceTabId.CommonUpgrades:
                activeController = commonUpgradesTab;
                break;
        }

        activeController.Enable(WorkstationId.Entrance);
        // The epic upgrades list is enabled for the entrance on every tab change, alongside the
        // active tab.
        epicUpgradesController.Enable(WorkstationId.Entrance);

        view.Value.Open(selectedTab);
    }

    private void InitializeView()
    {
        if (view.IsValueCreated)
        {
            return;
        }

        // Reading view.Value inside SetupView is what creates the lazy view.
        SetupView();
    }

    private void SetupView()
    {
        // The view is initialized before its parts are handed to the child controllers.
        view.Value.Initialize();
        commonUpgradesTab.SetView(view.Value.CommonUpgradesTabContents);
        epicUpgradesController.SetView(view.Value.EpicUpgrades);
        productionMultiplierController.SetView(view.Value.ProductionMultiplier);
        AddViewListeners();
    }

    private void AddViewListeners()
    {
        view.Value.OnTabChanged += HandleTabChanged;
        view.Value.OnClose += HandleViewClose;
    }
    
    private void RemoveViewListeners()
    {
        if (view.IsValueCreated)
        {
            view.Value.OnTabChanged -= HandleTabChanged;
            view.Value.OnClose -= HandleViewClose;
        }
    }

    private void HandleViewClose()
    {
        Disable();
    }

    private void HandleInteraction(WorkstationId id)
    {
        Enable();
        view.Value.Open();
    }

    public void Dispose()
    {
        model.OnInteraction -= HandleInteraction;

        if (view.IsValueCreated)
        {
            view.Value.OnClose -= HandleViewClose;
        }

        commonUpgradesTab.Dispose();
        productionMultiplierController.Dispose();
        epicUpgradesController.Dispose();
        RemoveViewListeners();
    }
}
