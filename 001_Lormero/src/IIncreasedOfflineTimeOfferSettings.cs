/*
 * Settings for how many idle rewards are collected before showing, with an update event.
 */
using System;

public interface IIncreasedOfflineTimeOfferSettings
{
    event Action OnUpdate;
    int IdleRewardsCollectedToShow { get; }
}
