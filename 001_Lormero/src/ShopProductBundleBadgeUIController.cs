/// <summary>
/// Badge controller for a bundle offer that adds one thing to the base badge: it forwards the
/// model's popup-show event to the store listener's Interact, and unsubscribes it on Dispose.
/// </summary>
public class ShopProductBundleBadgeUIController : BaseOfferBadgeUIController
{
    private readonly IBundleOfferModel model;
    private readonly DefaultStoreListener store;

    public ShopProductBundleBadgeUIController(IBundleOfferModel model, ILazy<BaseOfferBadge> view, DefaultStoreListener store) : base(model, view)
    {
        this.model = model;
        this.store = store;

        model.OnPopupShow += OnPopupShow;
    }

    private void OnPopupShow() => store.Interact();

    public override void Dispose()
    {
        base.Dispose();
        model.OnPopupShow -= OnPopupShow;
    }
}
