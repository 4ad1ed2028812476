/*
 * Sets up the no-ads purchase popup from a single fixed product id. SyncView shows localized texts
 * with that product's price and icon. Accepting asks the model to buy the same id, and closing the
 * view makes the model re-evaluate its badge state.
 */
using System;
using I2.Loc;

public class NoAdsPopupUIController : BaseOfferPopupUIController
{
    private readonly ILazy<NoAdsPopupUIView> noAdsView;
    private readonly IIAPProductManagerModel productManager;
    private readonly LocalizedText titleText = new LocalizedText("Main/iap_no_ads_title");
    private readonly LocalizedText descriptionText = new LocalizedText("Main/iap_no_ads_description");
    private readonly LocalizedText shortDescriptionText = new LocalizedText("Main/iap_no_ads_short_description");

    public NoAdsPopupUIController(
        IIAPProductManagerModel productManager,
        INoAdsModel model,
        ILazy<NoAdsPopupUIView> view,
        ISoundEffectsModel audioModel,
        Lazy<IAPWaitingFeedbackUI> waitingFeedbackUI) : base(model, view, audioModel, waitingFeedbackUI)
    {
        noAdsView = view;
        this.productManager = productManager;
    }

    protected override void SyncView()
    {
        // The same id is passed to AcceptOffer below, so both must change together.
        var product = productManager.GetById("com.lormero.idlesports.noads");
        noAdsView.Value.Setup(
            titleText.Value,
            descriptionText.Value,
            shortDescriptionText.Value, 
            product.PriceText, 
            product.Icon,
            FullscreenUIColors.Orange);
    }

    protected override void AddViewListeners()
    {
        // Base handlers are attached first, and RemoveViewListeners detaches them in the same
        // order.
        base.AddViewListeners();
        noAdsView.Value.OnClose += HandleViewClose;
        noAdsView.Value.OnAcceptClick += HandleOfferAccepted;
    }

    protected override void RemoveViewListeners()
    {
        base.RemoveViewListeners();
        noAdsView.Value.OnClose -= HandleViewClose;
        noAdsView.Value.OnAcceptClick -= HandleOfferAccepted;
    }

    private void HandleOfferAccepted() => model.AcceptOffer("com.lormero.idlesports.noads");

    /// <summary>
    /// Closing buys nothing; it only lets the model decide again whether its badge should show.
    /// </summary>
    private void HandleViewClose() => model.EvaluateBadgeState();
}
