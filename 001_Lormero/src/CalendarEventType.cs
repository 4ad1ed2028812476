/// <summary>
/// Three calendar event kinds, named for income, round time and guest rate.
/// </summary>
public enum CalendarEventType
{
    Income,
    RoundTime,
    GuestRate,
}
