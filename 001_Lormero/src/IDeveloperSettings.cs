/*
 * Settings holding developer ids with an update event.
 */
using System;

public interface IDeveloperSettings
{
    event Action OnUpdate;
    string[] DeveloperIds { get; }
}
