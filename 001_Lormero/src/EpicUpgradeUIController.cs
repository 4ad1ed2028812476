/*
 * Shows the epic upgrades of one workstation and buys them after confirmation. Enable stores the
 * workstation, rebuilds view models for it from the model's upgrades, attaches listeners and opens
 * the view. The view must have been passed through SetView before that. An upgrade click opens the
 * confirmation popup for that upgrade, and confirming closes the popup and asks the model to buy
 * by id. Upgrade changes rebuild the list, and the entries are interactable only once the shop
 * epic upgrade tutorial step is complete.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class EpicUpgradeUIController : IDisposable
{
    private readonly IEpicUpgradeManagerModel model;
    private readonly ITutorialStepStateProvider tutorialStepState;
    private readonly EpicUpgradesConfirmationUIController popupController;
    private readonly List<EpicUpgradeViewModel> viewModels = new();
    private EpicUpgradeUIView view;
    private WorkstationId workstationId;

    public bool IsUnlocked => tutorialStepState.IsStepComplete(TutorialStepId.ShopEpicUpgrade);

    public EpicUpgradeUIController(IEpicUpgradeManagerModel model, ISoundEffectsModel audioModel, Lazy<EpicUpgradeConfirmationUI> popupUI, ITutorialStepStateProvider tutorialStepState)
    {
        this.model = model;
        this.tutorialStepState = tutorialStepState;
        popupController = new EpicUpgradesConfirmationUIController(audioModel, popupUI);
    }

    public void SetView(EpicUpgradeUIView view)
    {
        this.view = view;
    }

    public void Enable(WorkstationId workstationId)
    {
        this.workstationId = workstationId;

        SyncView();

        AddViewListeners();
        AddListeners();

        view.Open();
    }

    public void Disable()
    {
        RemoveViewListeners();
        RemoveListeners();

        if (view != null)
        {
            view.Close();
        }
    }

    private void SyncView()
    {
        viewModels.Clear();
        // The list is rebuilt on every sync, so click lookups always search the current
        // workstation's upgrades.
        viewModels.AddRange(model.Upgrades.Where(x => x.WorkstationId == workstationId).Select(x => new EpicUpgradeViewModel(x)));

        view.Initialize(viewModels);
        EvaluateUpgradesInteractable();
    }

    private void AddListeners()
    {
        // Removing first keeps each handler attached once when Enable runs repeatedly.
        RemoveListeners();

        popupController.OnConfirmationClick += HandleConfirmationClick;
        model.OnUpgradeChange += SyncView;
    }

    private void RemoveListeners()
    {
        popupController.OnConfirmationClick -= HandleConfirmationClick;
        model.OnUpgradeChange -= SyncView;
    }

    private void AddViewListeners()
    {
        view.OnUpgradeClick += HandleUpgradeClick;
    }

    private void RemoveViewListeners()
    {
        if (view != null)
        {
            view.OnUpgradeClick -= HandleUpgradeClick;
        }
    }

    private void HandleUpgradeClick(int id)
    {
        // First throws if no view model has this id; the popup is opened before its content is
        // filled.
        popupController.Enable();
        popupController.Setup(viewModels.First(x => x.Id == id));
    }

    private void HandleConfirmationClick(int id)
    {
        popupController.Disable();
        model.BuyUpgrade(id);
    }

    private void EvaluateUpgradesInteractable()
    {
        foreach (var ui in view.UpgradeUIs)
        {
            // This is evaluated on every sync, so completing the tutorial step takes effect at the
            // next rebuild.
            ui.Interactable = IsUnlocked;
        }
    }

    public void Dispose()
    {
        popupController.Dispose();
        RemoveListeners();
        RemoveViewListeners();
    }
}
