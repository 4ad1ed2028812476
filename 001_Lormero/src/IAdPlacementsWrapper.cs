/*
 * Holds the current ad placements manager and signals when the placements change.
 */
using System;

public interface IAdPlacementsWrapper
{
    event Action OnAdPlacementsChange;
    IAdPlacementsManager Current { get; }
}
