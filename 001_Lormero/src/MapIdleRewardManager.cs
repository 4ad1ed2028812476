/*
 * Holds one map's idle-reward state and pays it out. It measures time since LastActiveTime, values
 * that time through IdleRewardCalculator against the active income boosts, and credits the wallet
 * with a multiplier that depends on the source. Claiming or paying stamps LastActiveTime to now,
 * which resets IdleTime to zero. Both persisted values live in the shared IdleRewardData.
 */
using UnityEngine;
using System;
using Lormero;

public class MapIdleRewardManager : IMapIdleRewardManager, IDisposable
{
	/// <summary>
	/// Seconds since last activity, clamped to [0, MaxOfflineTime]. For example, a 5 h absence with
	/// a 7200 s limit plus a 3600 s increase gives 10800, and a clock set backwards gives 0.
	/// </summary>
	public double IdleTime => Mathp.Clamp((dateTimeProvider.UtcNow - LastActiveTime).TotalSeconds, 0, MaxOfflineTime);
	/// <summary>
	/// The comparison is strict: an absence exactly equal to MinOfflineTime does not count.
	/// </summary>
	public bool HasIdleIntervalPassed => IdleTime > config.MinOfflineTime;
	public bool HasResumeIntervalPassed => IdleTime > config.MinResumeTime;
	public float MaxOfflineTime => config.MaxOfflineTime + increasedOfflineTime.ActiveMaxOfflineTimeIncrease;

	private readonly IDateTimeProvider dateTimeProvider;
	private readonly MapId mapId;
	private readonly IdleRewardData data;
	private readonly IIncreasedOfflineTimeModel increasedOfflineTime;
	private readonly ISoftCurrencyWalletModel wallet;
	private readonly ITimedBoostProvider incomeBoostProvider;
	private readonly IIdleRewardSettings config;
	private readonly ICurrencyGenerationInfo currencyGenerationInfo;

	public DateTime LastActiveTime { get => data.LastActiveTime; set => data.LastActiveTime = value; }
	/// <summary>
	/// Only SetIdleRewardClaimed changes this.
	/// </summary>
	public bool IdleRewardClaimed { get => data.IdleRewardClaimed; private set => data.IdleRewardClaimed = value; }

	public MapIdleRewardManager(MapId mapId, IdleRewardData data, IIncreasedOfflineTimeModel increasedOfflineTime, IIdleRewardSettings config, IDateTimeProvider dateTimeProvider, ISoftCurrencyWalletModel wallet, ITimedBoostProvider incomeBoostProvider, ICurrencyGenerationInfo currencyGenerationInfo)
	{
		this.mapId = mapId;
		this.data = data;
		this.increasedOfflineTime = increasedOfflineTime;
		this.config = config;
		this.dateTimeProvider = dateTimeProvider;
		this.wallet = wallet;
		this.incomeBoostProvider = incomeBoostProvider;
		this.currencyGenerationInfo = currencyGenerationInfo;
	}

	public void SetIdleRewardClaimed(bool claimed)
	{
		IdleRewardClaimed = claimed;

		// Clearing the flag leaves LastActiveTime alone, so idle time keeps accumulating while a
		// reward is pending.
		if (claimed)
		{
			LastActiveTime = dateTimeProvider.UtcNow;
		}
	}

	public Number GetIdleProductionPerSecond(Number production)
	{
		return production * config.RewardRatio;
	}

	public Number GetIdleReward()
	{
		Number production = currencyGenerationInfo.GetTotalProductionPerSecondNoBoost();

		var rewardPerSecond = GetIdleProductionPerSecond(production);

		if (rewardPerSecond.IsApproximatelyZero())
		{
			return Number.Zero;
		}

		// Boost intervals are measured against DateTimeProvider.Instance, while IdleTime uses the
		// injected provider.
		Number reward = IdleRewardCalculator.GetIdleReward(rewardPerSecond, IdleTime, incomeBoostProvider.ActiveBoosts, DateTimeProvider.Instance);

		if (reward < Number.Zero)
		{
			reward = HandleNegativeReward(reward);
		}

		return reward;
	}

	private Number HandleNegativeReward(Number reward)
	{
		// A negative result is logged with its parts, the clock and the boost state, then paid as
		// its absolute value.
		Debug.LogException(new InvalidOperationException(
			$"Negative IdleReward. " +
			$"RewardDecimal: {reward.DecimalValue}" +
			$"RewardPowerValue: {reward.PowerValue}" +
			$"IdleTime: {IdleTime} " +
			$"Boost: {incomeBoostProvider.GetTotalMultiplier(mapId)} " +
			$"UtcNow: {dateTimeProvider.UtcNow} "
		));

		return Mathn.Abs(reward);
	}

	public void ApplyIdleReward(Number reward, IdleRewardSource source, bool silent)
	{
		// Example: a reward of 500 paid from an ad with AdMultiplier 2 credits 1000.
		// IdleRewardSource.None pays 1x.
		var multiplier = source switch
		{
			IdleRewardSource.Ad => config.AdMultiplier,
			IdleRewardSource.HardCurrency => config.CurrencyMultiplier,
			_ => 1f
		};

		ApplyIdleReward(reward, multiplier, silent);
	}

	private void ApplyIdleReward(Number reward, float multiplier, bool silent)
	{
		reward *= multiplier;

		if (silent)
		{
			wallet.EarnSilent(reward, CurrencyEarnSource.IdleReward);
		}
		else
		{
			wallet.Earn(reward, CurrencyEarnSource.IdleReward);
		}

		SetIdleRewardClaimed(true);
	}

	public void Dispose()
	{
		if (IdleRewardClaimed)
		{
			LastActiveTime = dateTimeProvider.UtcNow;
		}
	}
}
