/*
 * Plays queued rewards one at a time. Each model OnShow and each controller ShowComplete calls
 * ShowNext. ShowNext dequeues an item and hands it to the controller for its type, or ends the
 * model's animation when the queue is empty.
 */
using System;

public class ItemEarnedController
{
    private readonly ItemEarnedModel model;
    private readonly EarnedItemController currencyController;
    private readonly EarnedItemController calendarController;
    private readonly EarnedItemController inventoryItemController;
    private IEarnedItemController activeController;

    private bool IsAnimating => activeController?.IsAnimating ?? false;

    public ItemEarnedController(ItemEarnedModel model, 
        EarnedItemController currencyController,
        EarnedItemController calendarController,
        EarnedItemController inventoryItemController)
    {
        this.model = model;
        this.currencyController = currencyController;
        this.calendarController = calendarController;
        this.inventoryItemController = inventoryItemController;
        // Starting from a controller lets IsAnimating answer before any item has been shown.
        activeController = currencyController;
        
        currencyController.ShowComplete += ShowNext;
        calendarController.ShowComplete += ShowNext;
        inventoryItemController.ShowComplete += ShowNext;
        this.model.OnShow += OnShow;
    }

    private void OnShow()
    {
        // IsAnimating clears when the open animation ends, not on close, so an item added while
        // another sits on screen starts at once.
        if (!IsAnimating)
            ShowNext();
    }

    private void ShowNext()
    {
        if (!model.TryGetNextItem(out var item))
        {
            model.OnAnimationEnd();
            return;
        }

        switch (item.Type)
        {
            case EarnableItemType.Currency:
                activeController = currencyController;
                break;
            case EarnableItemType.CalendarReward:
                activeController = calendarController;
                break;
            case EarnableItemType.InventoryItem:
                activeController = inventoryItemController;
                break;
        }
        activeController.Show(item);
    }
}
