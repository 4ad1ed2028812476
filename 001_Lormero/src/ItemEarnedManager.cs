/*
 * Entry point for reward popups: it builds the model, plus the controller with three view
 * controllers under container. The controller is kept alive by its subscription to the model's
 * OnShow. Currency and inventory items use separate default view instances.
 */
using UnityEngine;

public class ItemEarnedManager : IEarnItemFeedback
{
	private readonly ItemEarnedModel model;
	public bool IsAnimating => model.IsAnimating;

	public ItemEarnedManager(Transform container)
	{
		model = new ItemEarnedModel();
		new ItemEarnedController(model,
			new EarnedItemController(EarnedItemViewFactory.CreateDefaultViewLazy(container)),
			new EarnedItemController(EarnedItemViewFactory.CreateCalendarViewLazy(container)),
			new EarnedItemController(EarnedItemViewFactory.CreateDefaultViewLazy(container)));
	}

	public void Show(CurrencyInfo currency)
	{
		model.Show(currency);
	}

	public void Show(ICalendarEventModel eventData)
	{
		model.Show(eventData, MapSettings.Load(GameContext.Current.Id));
	}

	public void Show(string itemId, ICatalogModel catalog)
	{
		model.Show(itemId, catalog);
	}
}
