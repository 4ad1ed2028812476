/*
 * Describes a season event, either parsed from a dictionary reply or built with fixed fallback
 * values. Only the active flag is required. The season id, name, start and end times and minimum
 * app version are read when present and otherwise keep default values.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using System;

public class SeasonEventInfo
{
    private const string ACTIVE = "active";
    private const string SEASON_ID = "seasonId";
    private const string SEASON_NAME = "seasonName";
    private const string START_TIME = "startTimeUtc";
    private const string END_TIME = "endTimeUtc";
    private const string MIN_VERSION = "minAppVersion";
    public readonly string SeasonId;
    public readonly string SeasonName;
    public readonly bool Active;
    public readonly DateTime StartTimeUtc;
    public readonly DateTime EndTimeUtc;
    public readonly SemanticVersion MinVersion;

    public SeasonEventInfo(object response)
    {
        var dict = (Dictionary<object, object>)response;

        // A missing active key throws, and so does a value that isn't a boxed bool.
        Active = (bool)dict[ACTIVE];

        if (dict.TryGetValue(SEASON_ID, out object seasonIdObj))
        {
            SeasonId = (string)seasonIdObj;
        }

        if (dict.TryGetValue(SEASON_NAME, out object seasonNameObj))
        {
            SeasonName = (string)seasonNameObj;
        }

        if (dict.TryGetValue(START_TIME, out object startTimeObj))
        {
            // Times arrive as boxed long Unix timestamps and go through FromUnixTimestamp. An
            // absent time stays DateTime.MinValue.
            StartTimeUtc = ((long)startTimeObj).FromUnixTimestamp();
        }

        if (dict.TryGetValue(END_TIME, out object endTimeObj))
        {
            EndTimeUtc = ((long)endTimeObj).FromUnixTimestamp();
        }

        if (dict.TryGetValue(MIN_VERSION, out object minVersionObj))
        {
            MinVersion = new SemanticVersion((string)minVersionObj);
        }
    }

    /// <summary>
    /// Fallback event: active from now with no end date and no minimum version set.
    /// </summary>
    public SeasonEventInfo()
    {
        SeasonName = "candy";
        SeasonId = "1";
        StartTimeUtc = DateTime.Now;
        EndTimeUtc = DateTime.MaxValue;
        Active = true;
    }

    public override string ToString() =>
        $"Active={Active}, EventName={SeasonName}, SeasonId={SeasonId}, " +
        $"StartTimeUtc={StartTimeUtc}, EndTimeUtc={EndTimeUtc}, MinVersion={MinVersion}";
}
