/*
 * Passes the system clock through IDateTimeProvider, with one shared instance.
 */
using System;

public class DateTimeProvider : IDateTimeProvider
{
    public static IDateTimeProvider Instance { get; } = new DateTimeProvider();

    public DateTime UtcNow => DateTime.UtcNow;
    public DateTime Now => DateTime.Now;
}
