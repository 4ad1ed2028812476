/// <summary>
/// Base for the cyclic ad placements: the popup's ad button shows as free while free uses remain.
/// </summary>
public abstract class BaseAdPlacementsController : BaseCyclicOfferController
{
    private readonly ILazy<AdPlacementCyclicOfferPopupUIView> adPopupView;
    private readonly BaseAdPlacementModel adModel;

    protected BaseAdPlacementsController(ILazy<AdPlacementBadgeUIView> badgeView, ILazy<AdPlacementCyclicOfferPopupUIView> popupView,
        BaseAdPlacementModel model, ISoundEffectsModel audioModel) : base(badgeView, popupView, model, audioModel)
    {
        this.adPopupView = popupView;
        this.adModel = model;
    }

    protected override void SetupPopup()
    {
        if (adModel.HasFreeAds)
        {
            adPopupView.Value.SetAsFreeReward();
        }
        else
        {
            adPopupView.Value.SetAsDefaultReward();
        }
    }
}
