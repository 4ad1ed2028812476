/*
 * Settings exposing IAP data with an update event.
 */
using System;
using System.Collections.Generic;

public interface IIAPSettings
{
    event Action OnUpdate;
    IReadOnlyList<IAPData> IAPs { get; }
}
