/// <summary>
/// Three kinds of earnable item: currency, calendar reward and inventory item.
/// </summary>
public enum EarnableItemType
{
    Currency,
    CalendarReward,
    InventoryItem
}
