/*
 * Wraps a mutable AnalyticsData record: properties read its counters and times, and each method
 * increments or accumulates one of them. Some of these methods also raise a matching event after
 * updating the count, so listeners react to the change.
 */
using System;
using UnityEngine;

public class Analytics : IAnalytics, Lormero.Ads.Core.ILocalAdsAnalytics
{
    readonly AnalyticsData data;

    public event Action OnAdWatchedReceived, 
        OnAdDismissedReceived, 
        OnIAPPurchasedReceived,
        OnIdleRewardInteractionReceived,
        OnSoftCurrencyOfferDismissedReceived;

    public long FirstPlayTimeUtcBinary => data.FirstPlayTimeUtcBinary;
    public long TotalTimePlayed => data.TotalTimePlayed;
    /// <summary>
    /// Copied from the data once, in the constructor. UpdateTotalPlayTime writes only to the data,
    /// so this property keeps the value that was loaded at construction.
    /// </summary>
    public DateTime LastTimePlayedUtc { get; private set; }
    public int ItemsBought => data.ItemsBought;
    public int IAPBought => data.IAPBought;
    public long SessionTimePlayed => data.SessionTimePlayed;
    public int TotalAdsWatched => data.TotalAdsWatched;
    public int TotalAdsDismissed => data.TotalAdsDismissed;
    public int IdleRewardInteractionCount => data.IdleRewardInteractionCount;
    public int SoftCurrencyOffersDismissed => data.SoftCurrencyOffersDismissed;
    /// <summary>
    /// Decodes the stored binary form with DateTime.FromBinary, which also restores the
    /// DateTimeKind.
    /// </summary>
    public DateTime FirstPlayTimeUtc => DateTime.FromBinary(FirstPlayTimeUtcBinary);
    public int TimesRequestedReview => data.TimesRequestedReview;

    public Analytics(AnalyticsData analytics)
    {
        data = analytics;
        LastTimePlayedUtc = analytics.LastTimePlayedUtc;
    }

    public void UpdateSessionTime(long value)
    {
        // Adds to the running session total until ResetSessionTime sets it back to zero.
        data.SessionTimePlayed += value;
    }

    public void UpdateTotalPlayTime(long value)
    {
        data.TotalTimePlayed += value;
        // Total play time and the last-played stamp in the data change together on each call.
        data.LastTimePlayedUtc = DateTime.UtcNow;
    }

    public void OnItemBought()
    {
        data.ItemsBought++;
    }

    public void OnIAPPurchased()
    {
        data.IAPBought++;
        // The event fires after the increment, so handlers that read IAPBought see the new count.
        OnIAPPurchasedReceived?.Invoke();
    }

    public void ResetSessionTime()
    {
        data.SessionTimePlayed = 0;
    }

    public void OnAdWatched()
    {
        data.TotalAdsWatched++;
        OnAdWatchedReceived?.Invoke();
    }

    public void OnAdDismissed()
    {
        data.TotalAdsDismissed++;
        OnAdDismissedReceived?.Invoke();
    }
    
    public void OnReviewRequested()
    {
        data.TimesRequestedReview++;
    }

    public void OnIdleRewardInteraction()
    {
        data.IdleRewardInteractionCount++;
        OnIdleRewardInteractionReceived?.Invoke();
    }

    public void OnSoftCurrencyOfferDismissed()
    {
        data.SoftCurrencyOffersDismissed++;
        OnSoftCurrencyOfferDismissedReceived?.Invoke();
    }
}
