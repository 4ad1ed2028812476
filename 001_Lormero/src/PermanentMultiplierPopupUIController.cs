/*
 * Fills the permanent multiplier popup with one slot per production multiplier offer, ordered from
 * smallest to largest multiplier. Each slot shows the localized name, store price, bonus
 * percentage and whether the offer is already active. Slot accept clicks pass the offer id to the
 * model. Model purchase events update the matching slot's completion icon once the view exists.
 */
using System.Linq;
using I2.Loc;
using Lormero.Formatters;

public class PermanentMultiplierPopupUIController : BaseOfferPopupUIController
{
    private readonly ILazy<PermanentMultiplierPopupUIView> permanentMultiplierView;
    private readonly IIAPProductManagerModel productManager;
    private readonly LocalizedText descriptionText = new LocalizedText("Main/iap_earnings_ad_campaign_description");
    private readonly IPermanentMultiplierModel permanentMultiplierModel;

    public PermanentMultiplierPopupUIController(
        IIAPProductManagerModel productManager,
        IPermanentMultiplierModel model,
        ILazy<PermanentMultiplierPopupUIView> view,
        ISoundEffectsModel audioModel,
        System.Lazy<IAPWaitingFeedbackUI> waitingFeedbackUI) : base(model, view, audioModel, waitingFeedbackUI)
    {
        permanentMultiplierView = view;
        this.productManager = productManager;
        permanentMultiplierModel = model;
    }

    protected override void SyncView()
    {
        permanentMultiplierView.Value.Setup(descriptionText.Value, FullscreenUIColors.PinkRed);

        // The offers are re-sorted on each pass and the i-th is taken, so slot i shows the i-th
        // smallest multiplier; the view must have at least as many slots as offers.
        for (int i = 0; i < permanentMultiplierModel.Offers.Count; i++)
        {
            var currentOffer = permanentMultiplierModel.Offers
                .OrderBy(x => x.Value.ProductionMultiplier)
                .ElementAt(i);

            var iap = productManager.GetById(currentOffer.Key);
            var uiElement = permanentMultiplierView.Value.Offers[i];
            // Detaching before attaching keeps a single handler per slot across repeated syncs.
            uiElement.OnAcceptClick -= HandleAcceptClick;
            uiElement.OnAcceptClick += HandleAcceptClick;
            // Only the bonus above the base rate is shown: a multiplier of 1.5 passes 0.5 to the
            // formatter, prefixed with a plus sign.
            uiElement.Setup(
                currentOffer.Key, 
                currentOffer.Value.CatalogItemData.Name.Localize(),
                iap.PriceText,
                "+" + NumberFormatter.ToPercentString(currentOffer.Value.ProductionMultiplier - 1, true, 0), 
                currentOffer.Value.Icon);
            uiElement.SetCompleteIconActive(permanentMultiplierModel.IsActive(currentOffer.Key));
        }
    }

    private void HandleAcceptClick(string id) => model.AcceptOffer(id);

    protected override void AddListeners()
    {
        base.AddListeners();
        permanentMultiplierModel.OnPurchased += HandlePurchaseSuccess;
    }

    protected override void RemoveListeners()
    {
        base.RemoveListeners();
        permanentMultiplierModel.OnPurchased -= HandlePurchaseSuccess;
    }

    private void HandlePurchaseSuccess(string id)
    {
        if (!permanentMultiplierView.IsValueCreated)
            return;
        
        // First throws when no slot has the purchased id.
        permanentMultiplierView.Value.Offers.First(x => x.Id == id).SetCompleteIconActive(permanentMultiplierModel.IsActive(id));
    }
}
