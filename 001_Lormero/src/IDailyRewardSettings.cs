/*
 * Settings for the daily hard currency reward and the bonus ad.
 */
using System;

public interface IDailyRewardSettings
{
    event Action OnUpdate;
    int DailyRewardHardCurrencyAmount { get; }
    bool EnableBonusAd { get; }
}
