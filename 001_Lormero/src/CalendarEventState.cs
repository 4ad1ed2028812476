/// <summary>
/// Three calendar event states: unavailable (0), available (1) and in progress (2).
/// </summary>
public enum CalendarEventState
{
    Unavailable,
    Available,
    InProgress,
}
