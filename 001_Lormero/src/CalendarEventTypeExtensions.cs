/*
 * Maps each calendar event type to the localized description shown for it. The three texts are
 * created once and shared by every call.
 */
using System;

public static class CalendarEventTypeExtensions
{
    private static readonly StaticLocalizedText IncomeText = new StaticLocalizedText("Main/schedule_event_description_earnings");
    private static readonly StaticLocalizedText RoundTimeText = new StaticLocalizedText("Main/schedule_event_description_faster_matches");
    private static readonly StaticLocalizedText GuestRateText = new StaticLocalizedText("Main/schedule_event_description_guest_rate");

    public static StaticLocalizedText ToDescription(this CalendarEventType calendarEventType)
    {
        switch (calendarEventType)
        {
            case CalendarEventType.Income:
                return IncomeText;
            case CalendarEventType.RoundTime:
                return RoundTimeText;
            case CalendarEventType.GuestRate:
                return GuestRateText;
            // Any other CalendarEventType value, including one added later, throws here, so a new
            // type needs its own case and text.
            default:
                throw new NotImplementedException();
        }
    }
}
