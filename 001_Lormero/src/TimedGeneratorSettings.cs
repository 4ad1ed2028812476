/*
 * Holds the tuning values for timed generators: the chance a reward is ready on start, the
 * cooldown range in seconds and the reward amount range. With opt-in serialization only the
 * JsonProperty members are read. Because they are get-only, Json.NET fills them through the
 * constructor.
 */
using System;

using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class TimedGeneratorSettings : ITimedGeneratorSettings, IRemoteConfigurable<TimedGeneratorSettings>, IEquatable<TimedGeneratorSettings>
{
	[JsonProperty] public float ChanceToReloadInteractable { get; }

	[JsonProperty] public float CooldownMin { get; }

	[JsonProperty] public float CooldownMax { get; }

	[JsonProperty] public int AmountToRewardMin { get; }

	[JsonProperty] public int AmountToRewardMax { get; }

	/// <summary>
	/// Adding or removing a handler does nothing, so no update is ever raised.
	/// </summary>
	public event Action OnUpdate
	{
		add { }
		remove { }
	}

	public TimedGeneratorSettings(float chanceToReloadInteractable, float cooldownMin, float cooldownMax, int amountToRewardMin, int amountToRewardMax)
	{
		ChanceToReloadInteractable = chanceToReloadInteractable;
		CooldownMin = cooldownMin;
		CooldownMax = cooldownMax;
		AmountToRewardMin = amountToRewardMin;
		AmountToRewardMax = amountToRewardMax;
	}

	public bool Equals(TimedGeneratorSettings other)
	{
		// A null argument gives false, and the floats are compared exactly.
		return other != null
			&& ChanceToReloadInteractable == other.ChanceToReloadInteractable
			&& CooldownMin == other.CooldownMin
			&& CooldownMax == other.CooldownMax
			&& AmountToRewardMin == other.AmountToRewardMin
			&& AmountToRewardMax == other.AmountToRewardMax;
	}
}
