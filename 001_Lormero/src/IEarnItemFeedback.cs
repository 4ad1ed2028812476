/// <summary>
/// Shows earn feedback for currency, a calendar event or a catalog item.
/// </summary>
public interface IEarnItemFeedback
{
    bool IsAnimating { get; }

    void Show(CurrencyInfo currency);
    void Show(ICalendarEventModel eventData);
    void Show(string itemId, ICatalogModel catalog);
}
