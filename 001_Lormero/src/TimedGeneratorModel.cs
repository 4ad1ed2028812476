/*
 * Runs a timed currency generator. On Start, a reward becomes collectable either at once by chance
 * or after a random cooldown. Collecting it credits a reward built by the factory and starts the
 * next cooldown. Dispose stops the timer coroutine and raises OnDisposed.
 * TimedGeneratorModelFactory wires in the remote settings, the reward factory, the current
 * context's coroutine runner and the shared random provider.
 */
using System;
using System.Collections;
using UnityEngine;

public class TimedGeneratorModel : IMapEntity, IDisposable
{
	public readonly Guid Id;
	public readonly ICurrencyGenerationInfo CurrencyInfo;

	private readonly ITimedGeneratorRewardFactory rewardFactory;
	private readonly UniqueCoroutine coroutine;
	private readonly ITimedGeneratorSettings settings;
	private readonly IRandomProvider randomProvider;

	public bool IsRewardAvailable { get; private set; }

	public event Action OnDisposed;
	public event Action OnRewardAvailable;
	public event Action<AbsoluteCurrency> OnRewardCollected;

	public TimedGeneratorModel(Guid id, ITimedGeneratorSettings settings, ITimedGeneratorRewardFactory rewardFactory, ICoroutineRunner runner, ICurrencyGenerationInfo info, IRandomProvider randomProvider)
	{
		Id = id;
		this.rewardFactory = rewardFactory;
		this.settings = settings;
		CurrencyInfo = info;
		this.randomProvider = randomProvider;
		coroutine = new UniqueCoroutine(runner);
	}

	public void Start(bool forceCooldown = false)
	{
		// Example: with ChanceToReloadInteractable at 0.3, a roll of 0.2 makes the reward
		// available at once, while a roll of 0.5 starts a cooldown. Passing forceCooldown skips
		// the roll.
		if (!forceCooldown && randomProvider.Value <= settings.ChanceToReloadInteractable)
		{
			EnableReward();
			return;
		}
		StartTimer();
	}

	public void EnableReward()
	{
		IsRewardAvailable = true;
		OnRewardAvailable?.Invoke();
	}

	public void CollectReward()
	{
		if (!IsRewardAvailable)
		{
			throw new InvalidOperationException("Reward is not available!");
		}

		var reward = rewardFactory.Create(settings, CurrencyInfo);
		reward.CollectReward();
		// The flag is cleared before OnRewardCollected fires, so handlers already see no reward
		// pending.
		IsRewardAvailable = false;
		OnRewardCollected?.Invoke(reward.Currency);
		StartTimer();
	}

	private void StartTimer()
	{
		// The cooldown is picked between CooldownMin and CooldownMax seconds, and WaitForSeconds
		// counts scaled game time.
		coroutine.Start(TimerRoutine(randomProvider.Range(settings.CooldownMin, settings.CooldownMax)));
	}

	private IEnumerator TimerRoutine(float cooldown)
	{
		yield return new WaitForSeconds(cooldown);
		EnableReward();
	}

	public void Dispose()
	{
		coroutine.Stop();
		OnDisposed?.Invoke();
	}
}

public static class TimedGeneratorModelFactory
{
    public static TimedGeneratorModel Create(Guid id, ICurrencyGenerationInfo currencyInfo)
    {
		return new TimedGeneratorModel(id, RemoteTimedGeneratorSettings.Instance, TimedGeneratorRewardFactory.Instance, GameContext.Current.CoroutineRunner, currencyInfo, RandomProvider.Instance);
    }
}
