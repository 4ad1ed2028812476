/*
 * Works out when the current calendar event stops accepting. By default that is its start time
 * plus TimeToAccept. It can also be a custom end, computed when the app starts or resumes from
 * pause. The constructor subscribes to the pause notifier, and Dispose unsubscribes. The custom
 * end is set at most once and then stays for the object's lifetime.
 */
using System;

public class AcceptEndTimeCalculator : IDisposable
{
    #region Exposed Fields

    public DateTime AcceptEndTime => customEndTime ?? currentData.StartTime.AddSeconds(settings.TimeToAccept);

    #endregion

    #region Fields

    private readonly ICalendarEventData nextData;
    private readonly ICalendarEventData currentData;
    private readonly ICalendarGeneralSettings settings;
    private readonly IApplicationPauseNotifier pauseNotifier;
    private readonly IDateTimeProvider dateTime;

    private DateTime? customEndTime;

    #endregion

    #region Constructor

    public AcceptEndTimeCalculator(ICalendarEventData currentdata, ICalendarEventData nextData, ICalendarGeneralSettings settings, IApplicationPauseNotifier pauseNotifier, IDateTimeProvider dateTime, bool appStarting)
    {
        currentData = currentdata;
        this.nextData = nextData;
        this.settings = settings;
        this.pauseNotifier = pauseNotifier;
        this.dateTime = dateTime;

        pauseNotifier.OnPause += OnApplicationPause;

        if (appStarting)
        {
            TriggerOfflineTimer();
        }
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Only resuming (paused false) runs the offline check again; pausing does nothing.
    /// </summary>
    private void OnApplicationPause(bool paused)
    {
        if (paused) return;

        TriggerOfflineTimer();
    }

    private void TriggerOfflineTimer()
    {
        if (customEndTime != null)
        {
            //custom end time has already been calculated. Don't do anything else.
            return;
        }

        if (currentData.BoostData.TriggerTime.HasValue || dateTime.UtcNow < currentData.StartTime)
        {
            //currentData has already been triggered or is not available. Don't need to do anything here.
            return;
        }

        if (nextData != null)
        {
            // Example: the next event starts at 12:10:00 and OfflineRemainingEventTimeMax is 120,
            // so the cutoff is 12:08:00. Resuming at 12:05:00 with OfflineTimeToAccept 60 sets the
            // end to 12:06:00; resuming after 12:08:00 keeps the default end.
            if (dateTime.UtcNow < nextData.StartTime.AddSeconds(-settings.OfflineRemainingEventTimeMax))
            {
                // The new end counts from now, so it can be earlier or later than StartTime plus
                // TimeToAccept.
                customEndTime = dateTime.UtcNow.AddSeconds(settings.OfflineTimeToAccept);
            }
        }
        else
        {
            // With no next event, the cutoff counts from this event's start: TimeToAccept 300 plus
            // 120 lets a resume up to 7 minutes after start still grant OfflineTimeToAccept.
            var maxEnd = settings.TimeToAccept + settings.OfflineRemainingEventTimeMax;

            if (dateTime.UtcNow < currentData.StartTime.AddSeconds(maxEnd))
            {
                customEndTime = dateTime.UtcNow.AddSeconds(settings.OfflineTimeToAccept);
            }
        }
    }

    #endregion

    public void Dispose()
    {
        pauseNotifier.OnPause -= OnApplicationPause;
    }
}
