/*
 * Notifies listeners of application pause changes with a bool flag.
 */
using System;

public interface IApplicationPauseNotifier
{
    event Action<bool> OnPause;
}
