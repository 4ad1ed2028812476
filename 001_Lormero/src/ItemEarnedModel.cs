/*
 * A FIFO queue of earned items. Each Show enqueues an item, marks the model as animating and
 * raises OnShow after enqueuing, so handlers can dequeue the new item. IsAnimating stays true
 * until OnAnimationEnd, which is called once the queue runs dry.
 */
using System;
using System.Collections.Generic;

public class ItemEarnedModel
{
	private readonly Queue<IEarnableItem> queue = new Queue<IEarnableItem>();
	public bool IsAnimating { get; private set; }

	public event Action OnShow;

	public void Show(CurrencyInfo currency)
	{
		IsAnimating = true;
		queue.Enqueue(new EarnedItemCurrency(currency));
		OnShow?.Invoke();
	}

	public void Show(ICalendarEventModel calendarEvent, IMapSettings mapSettings)
	{
		IsAnimating = true;
		queue.Enqueue(new EarnedItemCalendar(calendarEvent, mapSettings));
		OnShow?.Invoke();
	}

	public void Show(string itemId, ICatalogModel catalog)
	{
		IsAnimating = true;
		queue.Enqueue(new EarnedItemInventoryItem(catalog, itemId));
		OnShow?.Invoke();
	}

	public void OnAnimationEnd()
	{
		IsAnimating = false;
	}

	public bool TryGetNextItem(out IEarnableItem item)
	{
		if (queue.Count > 0)
		{
			item = queue.Dequeue();
			return true;
		}
        
		// An empty queue yields false and a null item.
		item = null;
		return false;
	}
}
