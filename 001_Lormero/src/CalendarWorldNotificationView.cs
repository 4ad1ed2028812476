/// <summary>
/// Tappable marker over an attraction's queue while a calendar event for it can be hosted; the tap
/// comes through the inherited OnClick.
/// </summary>
public class CalendarWorldNotificationView : WorldClickable
{
}
