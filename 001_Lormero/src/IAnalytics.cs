/*
 * Local ads analytics extended with play-time, purchase, review, idle reward and dismissal
 * tallies. Each On... method reports one occurrence, and several of them have a matching
 * ...Received event. Session and total play time are set through the Update methods, and the
 * session value also has ResetSessionTime. The first play time is exposed both as a UTC DateTime
 * and as a long binary form.
 */
using Lormero.Ads.Core;
using System;

public interface IAnalytics : ILocalAdsAnalytics
{
    event Action OnAdWatchedReceived;
    event Action OnAdDismissedReceived;
    event Action OnIAPPurchasedReceived;
    event Action OnIdleRewardInteractionReceived;
    event Action OnSoftCurrencyOfferDismissedReceived;

    long FirstPlayTimeUtcBinary { get; }
    long TotalTimePlayed { get; }
    DateTime LastTimePlayedUtc { get; }
    int ItemsBought { get; }
    int IAPBought { get; }
    long SessionTimePlayed { get; }
    int TotalAdsDismissed { get; }
    DateTime FirstPlayTimeUtc { get; }
    int TimesRequestedReview { get; }
    int IdleRewardInteractionCount { get; }
    int SoftCurrencyOffersDismissed { get; }

    void OnAdDismissed();
    void OnIAPPurchased();
    void OnItemBought();
    void OnReviewRequested();
    void ResetSessionTime();
    void UpdateSessionTime(long value);
    void UpdateTotalPlayTime(long value);
    void OnIdleRewardInteraction();
    void OnSoftCurrencyOfferDismissed();
}
