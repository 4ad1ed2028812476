/*
 * Runs the daily hard-currency reward. The reward becomes claimable once the calendar day after
 * the last claim begins, and it can be taken plainly or doubled after a rewarded video; the video
 * is skipped when no-ads is owned. Initialize must be called to start a once-per-second timer that
 * raises OnBadgeShow while the reward is claimable. Claiming updates the streak and time in the
 * shared DailyRewardData, pays into the hard-currency wallet, and raises the hide and purchased
 * events. Dispose stops the timer.
 */
using System;
using System.Collections;
using Lormero.Ads.Core;
using UnityEngine;

public class DailyRewardModel : IDailyRewardModel, IProductOffer, IDisposable
{
    public event Action<string> OnPurchased;
    public event Action<string> OnPurchaseStarted;
    public event Action OnBadgeShow;
    public event Action OnBadgeHide;
    public event Action OnPopupShow;
    public event Action OnPopupHide;

    /// <summary>
    /// This counts to midnight after the last claim, not 24 hours: a claim at 22:00 makes the
    /// reward ready two hours later. With MinValue the result is negative, so the reward is active.
    /// </summary>
    public TimeSpan TimeLeft => data.LastRewardTime.Date.AddDays(1) - timeProvider.Now;
    public int Reward => settings.DailyRewardHardCurrencyAmount;
    public OfferBadgeId Id => OfferBadgeId.DailyReward;
    public int Priority => 1;
    public bool IsFreeReward => noAdsModel.IsActive();
    public bool AdButtonEnabled => settings.EnableBonusAd;
    public bool AllActive => IsActive();

    public const float AD_REWARD_MULTIPLIER = 2f;

    private readonly IDailyRewardSettings settings;
    private readonly DailyRewardData data;
    private readonly AdPlacementsData adData;
    private readonly IDateTimeProvider timeProvider;
    private readonly IWalletsProvider wallets;
    private readonly INoAdsModel noAdsModel;
    private readonly UniqueCoroutine coroutineRunner;
    private readonly IAnalytics localAnalytics;
    private readonly IAnalyticsManager remoteAnalytics;
    private readonly Lormero.Ads.Core.IAdManager adManager;
    
    public DailyRewardModel(IDailyRewardSettings settings, DailyRewardData data, AdPlacementsData adData,
        INoAdsModel noAdsModel, Lormero.Ads.Core.IAdManager adManager, IDateTimeProvider timeProvider,
        IWalletsProvider wallets, ICoroutineRunner coroutineRunner, IAnalytics localAnalytics,
        IAnalyticsManager remoteAnalytics)
    {
        this.settings = settings;
        this.data = data;
        this.adData = adData;
        this.timeProvider = timeProvider;
        this.wallets = wallets;
        this.noAdsModel = noAdsModel;
        this.adManager = adManager;
        this.coroutineRunner = new UniqueCoroutine(coroutineRunner);
        this.localAnalytics = localAnalytics;
        this.remoteAnalytics = remoteAnalytics;
    }

    public void Initialize()
    {
        coroutineRunner.Start(TimerRoutine());
    }

    private IEnumerator TimerRoutine()
    {
        while (true)
        {
            EvaluateBadgeState();

            yield return Yielder.WaitOneSecond;
        }
    }

    public void AcceptOffer(string a = null)
    {
        GrantReward();
    }

    public void DismissOffer()
    {
        OnPopupHide?.Invoke();
        OnBadgeHide?.Invoke();
    }

    public void AcceptBonusOffer()
    {
        // When no-ads is owned, the doubled reward is granted without showing a video.
        if (noAdsModel.IsActive())
        {
            GrantBonusReward();
            return;
        }
        Debug.Log("hyx-----3----展示广告----3--ID-" + AdSource.DailyReward.ToString());
        // GrantBonusReward is passed as the callback to run for the video.
        ApplicationSession.ShowVideoAd("double_coin", GrantBonusReward);
        Debug.Log("hyx---------double_coin-------");
    }

    public bool IsActive(string a = null)
    {
        return TimeLeft <= TimeSpan.Zero;
    }

    public void Reset()
    {
        data.Streak = 0;
        data.LastRewardTime = DateTime.MinValue;

        EvaluateBadgeState();
    }

    private void GrantBonusReward()
    {
        adData.IncreaseRewardedCount(AdSource.DailyReward, 1);
        GrantReward(AD_REWARD_MULTIPLIER);
    }

    private void GrantReward(float multiplier = 1f)
    {
        // Returns without paying when the reward is not yet due, so repeated calls within the same
        // day pay only once.
        if (!IsActive())
        {
            return;
        }

        OnPurchaseStarted?.Invoke("");
        
        // Example: a Reward of 50 with the ad multiplier 2 pays 100; RoundToInt turns non-integer
        // products into a whole amount.
        int amount = Mathf.RoundToInt(Reward * multiplier);
        // The streak is computed before LastRewardTime is overwritten, because GetNextStreak
        // measures the gap from the previous claim.
        data.Streak = GetNextStreak();
        data.LastRewardTime = timeProvider.Now;

        // This is logged before Earn, so the reported balance is the one before this payout.
        remoteAnalytics.DailyRewardCollected(amount, wallets.HardCurrencyWallet.Current, 0);
        wallets.HardCurrencyWallet.Earn(amount, CurrencyEarnSource.DailyReward);

        OnPopupHide?.Invoke();
        OnBadgeHide?.Invoke();

        OnPurchased?.Invoke("");
    }

    private int GetNextStreak()
    {
        int streak = data.Streak;

        // Example: with the previous claim yesterday at 10:00, a claim now at 09:00 is 23 hours
        // later and gives streak+1; a claim at 11:00 is 25 hours later and resets the streak to 0.
        if (timeProvider.Now - data.LastRewardTime > TimeSpan.FromDays(1))
        {
            return 0;
        }

        return streak + 1;
    }

    public void EvaluateBadgeState()
    {
        // This only shows the badge; hiding happens in GrantReward or DismissOffer. It also waits
        // for at least one idle reward interaction.
        if (!IsActive() || localAnalytics.IdleRewardInteractionCount < 1)
        {
            return;
        }

        OnBadgeShow?.Invoke();
    }

    public void Interact()
    {
        OnPopupShow?.Invoke();
    }

    public void Dispose()
    {
        coroutineRunner.Stop();
    }
}
