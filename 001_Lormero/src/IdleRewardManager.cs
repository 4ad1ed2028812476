/*
 * Drives one map's idle-reward flow. On resume, or on an offline-time purchase, it computes the
 * pending reward. It then shows the popup, pays silently, or just resets. Later it pays the stored
 * amount through the plain, ad or hard-currency path. Persistence and payout are handed to
 * IMapIdleRewardManager; this class only holds the amount between computing and paying it. Dispose
 * detaches both event handlers.
 */
using Lormero;
using Lormero.Ads.Core;
using System;
using UnityEngine;

public class IdleRewardManager : IDisposable
{
	public event IdleRewardAppliedHandler OnIdleRewardApplied;
	public event IdleRewardReadyHandler OnIdleRewardReady;
	public event Action OnDisposed;

	public readonly IIdleRewardSettings Settings;
	public readonly MapId MapId;

	private readonly IIncreasedOfflineTimeModel increasedOfflineTime;
	private readonly INoAdsModel noAds;
	private readonly IAdManager adManager;
	private readonly IDateTimeProvider dateTimeProvider;
	private readonly IAnalyticsManager remoteAnalytics;
	private readonly ICurrencyGenerationInfo currencyGenerationInfo;
	private readonly ITutorialStepStateProvider tutorialStepState;
	private readonly IAnalytics localAnalytics;
	private readonly IMapIdleRewardManager mapIdleRewardManager;

	/// <summary>
	/// Set by Show or ForceShow and paid later by an Apply path. Idle time that passes in between
	/// is not added. The value is zeroed after payment, so a second apply pays nothing until it is
	/// recomputed.
	/// </summary>
	private Number lastStoredValue;

	public IdleRewardManager(MapId mapId, IIncreasedOfflineTimeModel increasedOfflineTime, INoAdsModel noAds, IIdleRewardSettings config, IDateTimeProvider dateTimeProvider, IAdManager adManager, ICurrencyGenerationInfo currencyGenerationInfo, ITutorialStepStateProvider tutorialStepState, IAnalytics localAnalytics, IAnalyticsManager remoteAnalytics, IMapIdleRewardManager mapIdleRewardManager)
	{
		this.increasedOfflineTime = increasedOfflineTime;
		this.noAds = noAds;

		MapId = mapId;
		Settings = config;

		this.adManager = adManager;
		this.currencyGenerationInfo = currencyGenerationInfo;
		this.dateTimeProvider = dateTimeProvider;
		this.remoteAnalytics = remoteAnalytics;
		this.mapIdleRewardManager = mapIdleRewardManager;
		this.tutorialStepState = tutorialStepState;
		this.localAnalytics = localAnalytics;

		// Show takes an optional string so it can be subscribed directly; the argument is ignored.
		increasedOfflineTime.OnPurchased += Show;

		ApplicationSession.OnPause += HandleApplicationPause;
	}

	/// <summary>
	/// Order matters: reward is computed and marked unclaimed first, then a zero reward or an
	/// unfinished tutorial marks it claimed (resetting the clock), a long enough absence shows the
	/// popup, and a short one pays silently.
	/// </summary>
	public void Show(string _ = null)
	{
		lastStoredValue = GetReward();

		mapIdleRewardManager.SetIdleRewardClaimed(false);

		if (lastStoredValue.IsApproximatelyZero())
		{
			mapIdleRewardManager.SetIdleRewardClaimed(true);
			return;
		}

		if (!tutorialStepState .IsStepComplete(TutorialStepId.FinalExplanation))
		{
			mapIdleRewardManager.SetIdleRewardClaimed(true);
			return;
		}

		if (mapIdleRewardManager.HasIdleIntervalPassed)
		{
			OnIdleRewardReady?.Invoke(lastStoredValue, TimeSpan.FromSeconds(mapIdleRewardManager.IdleTime));
			return;
		}

		ApplyIdleReward(IdleRewardSource.None, true);
	}

	public float MaxOfflineTime => mapIdleRewardManager.MaxOfflineTime;
	public bool HasFreeAds => noAds.IsActive();

	/// <summary>
	/// Skips the zero, tutorial and minimum-absence checks and always raises OnIdleRewardReady.
	/// </summary>
	public void ForceShow()
	{
		lastStoredValue = GetReward();

		mapIdleRewardManager.SetIdleRewardClaimed(false);

		OnIdleRewardReady?.Invoke(lastStoredValue, TimeSpan.FromSeconds(mapIdleRewardManager.IdleTime));
	}

	public void ApplyIdleReward(IdleRewardSource source, bool silent)
	{
		switch (source)
		{
			case IdleRewardSource.None:
				ApplyNoBoost(silent);
				break;
			case IdleRewardSource.Ad:
				Debug.Log("qmv-----2----展示广告----2--ID-" + AdSource.IdleReward.ToString());
				// Payment happens only inside this callback, using lastStoredValue as it stands
				// when the callback runs.
				ApplicationSession.ShowVideoAd("offline_rewarded", () => ApplyAdBoost(silent));
				Debug.Log("qmv---------offline_rewarded-------");
				break;
			case IdleRewardSource.HardCurrency:
				ApplyHardCurrencyBoost(silent);
				break;
		}
	}

	private void HandleApplicationPause(bool paused)
	{
		if (paused)
		{
			// If the reward is claimed, the clock restarts at pause time. If it is still
			// unclaimed, the older LastActiveTime is kept, so pending idle time keeps growing up
			// to MaxOfflineTime.
			if (mapIdleRewardManager.IdleRewardClaimed)
			{
				mapIdleRewardManager.LastActiveTime = dateTimeProvider.UtcNow;
			}
		}
		else
		{
			Show();
		}
	}

	private void ApplyNoBoost(bool silent)
	{
		mapIdleRewardManager.ApplyIdleReward(lastStoredValue, IdleRewardSource.None, silent);
		lastStoredValue = Number.Zero;

		// Only non-silent plain collections are counted; the silent payout from Show is not
		// counted.
		if (!silent)
		{
			// The count is read before this call records the interaction.
			if (localAnalytics.IdleRewardInteractionCount == 0)
			{
				remoteAnalytics.FirstIdleRewardCollected();
			}

			localAnalytics.OnIdleRewardInteraction();
		}

		OnIdleRewardApplied?.Invoke(silent);
	}

	private void ApplyAdBoost(bool silent)
	{
		mapIdleRewardManager.ApplyIdleReward(lastStoredValue, IdleRewardSource.Ad, silent);
		lastStoredValue = Number.Zero;

		// Unlike the plain path, ad collections are counted even when silent.
		if (localAnalytics.IdleRewardInteractionCount == 0)
		{
			remoteAnalytics.FirstIdleRewardCollected();
		}

		localAnalytics.OnIdleRewardInteraction();

		OnIdleRewardApplied?.Invoke(silent);
	}

	private void ApplyHardCurrencyBoost(bool silent)
	{
		var absoluteCurrency = new Currency(Settings.CurrencyCost, CurrencyType.Hard, MapId.Invalid).AsAbsolute(currencyGenerationInfo);

		// If spending fails, nothing is paid, no event is raised and lastStoredValue is kept, so
		// another option can still pay it.
		if (absoluteCurrency.Spend())
		{
			mapIdleRewardManager.ApplyIdleReward(lastStoredValue, IdleRewardSource.HardCurrency, silent);
			lastStoredValue = Number.Zero;

			if (localAnalytics.IdleRewardInteractionCount == 0)
			{
				remoteAnalytics.FirstIdleRewardCollected();
			}

			localAnalytics.OnIdleRewardInteraction();

			OnIdleRewardApplied?.Invoke(silent);
		}
	}

	private Number GetReward()
	{
		return mapIdleRewardManager.GetIdleReward();
	}

	public void Dispose()
	{
		increasedOfflineTime.OnPurchased -= Show;
		ApplicationSession.OnPause -= HandleApplicationPause;
		// The map manager's Dispose stamps LastActiveTime if the reward was claimed.
		mapIdleRewardManager.Dispose();
		OnDisposed?.Invoke();
	}
}
