/*
 * Disposable daily reward offer with time left, reward amount, free-reward and ad-button flags.
 */
using System;

public interface IDailyRewardModel : IProductOffer, IDisposable
{
    TimeSpan TimeLeft { get; }
    int Reward { get; }
    bool IsFreeReward { get; }
    public bool AdButtonEnabled { get; }

    void Initialize();
    void AcceptBonusOffer();
}
