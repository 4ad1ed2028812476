/*
 * Converts between DateTime and Unix seconds. A DateTime of unspecified kind is read as local
 * time, and FromUnixTimestamp returns UTC.
 */
using System;

public static class DateTimeExtensions
{
    public static long ToUnixTimestamp(this DateTime dateTime) => new DateTimeOffset(dateTime).ToUnixTimeSeconds();

    public static DateTime FromUnixTimestamp(this long timestamp) => DateTimeOffset.FromUnixTimeSeconds(timestamp).UtcDateTime;
}
