/*
 * Fills the increased offline time popup with one slot per offer, ordered by hours added. Each
 * slot shows the product's localized name, store price, added time and whether it is already
 * active. Slot accept clicks pass the offer id to the model. Purchase events from the model
 * refresh the matching slot's completion icon while listeners are attached.
 */
using System.Linq;
using I2.Loc;
using Lormero.Formatters;

public class IncreasedOfflineTimePopupUIController : BaseOfferPopupUIController
{
    private readonly ILazy<IncreasedOfflineTimePopupUIView> increasedOfflineTimeView;
    private readonly IIAPProductManagerModel productManager;
    private readonly LocalizedText descriptionText = new LocalizedText("Main/iap_offline_time_description");
    private readonly IIncreasedOfflineTimeModel increasedOfflineTimeModel;

    public IncreasedOfflineTimePopupUIController(
        IIAPProductManagerModel productManager,
        IIncreasedOfflineTimeModel model,
        ILazy<IncreasedOfflineTimePopupUIView> view,
        ISoundEffectsModel audioModel,
        System.Lazy<IAPWaitingFeedbackUI> waitingFeedbackUI) : base(model, view, audioModel, waitingFeedbackUI)
    {
        increasedOfflineTimeView = view;
        this.productManager = productManager;
        increasedOfflineTimeModel = model;
    }

    protected override void SyncView()
    {
        increasedOfflineTimeView.Value.Setup(descriptionText.Value, FullscreenUIColors.Green);

        // Slot i gets the offer with the i-th smallest OfflineTimeIncrease, so the view needs at
        // least as many slots as the model has offers; offers of 4h, 1h and 2h fill slots 0, 1 and
        // 2 with 1h, 2h and 4h.
        for (int i = 0; i < increasedOfflineTimeModel.Offers.Count; i++)
        {
            var currentOffer = increasedOfflineTimeModel.Offers
                .OrderBy(x => x.Value.OfflineTimeIncrease)
                .ElementAt(i);
            
            var iap = productManager.GetById(currentOffer.Key);
            var uiElement = increasedOfflineTimeView.Value.Offers[i];
            // Removing before adding keeps one handler per slot when SyncView runs again.
            uiElement.OnAcceptClick -= HandleAcceptClick;
            uiElement.OnAcceptClick += HandleAcceptClick;
            uiElement.Setup(
                currentOffer.Key, 
                currentOffer.Value.CatalogItemData.Name.Localize(),
                iap.PriceText,
                "+" + TimeFormatter.FormatSingleUnit(currentOffer.Value.OfflineTimeIncrease, TimeFormatterUnit.Hours), 
                currentOffer.Value.Icon);
            uiElement.SetCompleteIconActive(increasedOfflineTimeModel.IsActive(currentOffer.Key));
        }
    }

    private void HandleAcceptClick(string id) => model.AcceptOffer(id);

    protected override void AddListeners()
    {
        base.AddListeners();
        increasedOfflineTimeModel.OnPurchased += HandlePurchaseSuccess;
    }

    protected override void RemoveListeners()
    {
        base.RemoveListeners();
        increasedOfflineTimeModel.OnPurchased -= HandlePurchaseSuccess;
    }

    private void HandlePurchaseSuccess(string id)
    {
        // A purchase before the popup was ever built has no slots to update.
        if (!increasedOfflineTimeView.IsValueCreated)
            return;
        
        // First throws if no slot carries the purchased id.
        increasedOfflineTimeView.Value.Offers.First(x => x.Id == id).SetCompleteIconActive(increasedOfflineTimeModel.IsActive(id));
    }
}
