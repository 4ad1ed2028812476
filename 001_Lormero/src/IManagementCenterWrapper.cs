/*
 * Holds the current management center model and raises an event when it changes.
 */
using System;

public interface IManagementCenterWrapper {
    event Action OnManagementCenterChange;

    IManagementCenterModel Current { get; }
}
