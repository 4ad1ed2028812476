/*
 * Supplies the current time in UTC and local form.
 */
using System;

public interface IDateTimeProvider
{
    DateTime UtcNow { get;  }
    DateTime Now { get; }
}
