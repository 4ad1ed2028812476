/*
 * Immutable, JSON-filled idle-reward tuning: offline time bounds, the extended maximum, the ad and
 * hard-currency multipliers, and the hard price.
 */
using Newtonsoft.Json;
using System;

[JsonObject(MemberSerialization.OptIn)]
public class IdleRewardSettings : IRemoteConfigurable<IdleRewardSettings>, IEquatable<IdleRewardSettings>
{
	[JsonProperty]
	public readonly float MinOfflineTime;
	[JsonProperty]
	public readonly float MaxOfflineTime;
	[JsonProperty]
	public readonly float MaxOfflineTimeIncreased;
	[JsonProperty]
	public readonly float AdMultiplier;
	[JsonProperty]
	public readonly int HardPrice;
	[JsonProperty]
	public readonly float HardMultiplier;

	public IdleRewardSettings(float minOfflineTime, float maxOfflineTime, float maxOfflineTimeIncreased, float adMultiplier, int hardPrice, float hardMultiplier)
	{
		this.MinOfflineTime = minOfflineTime;
		this.MaxOfflineTime = maxOfflineTime;
		this.MaxOfflineTimeIncreased = maxOfflineTimeIncreased;
		this.AdMultiplier = adMultiplier;
		this.HardPrice = hardPrice;
		this.HardMultiplier = hardMultiplier;
	}

	public bool Equals(IdleRewardSettings other)
	{
		if (other == null)
		{
			return false;
		}

		// Floats are compared with exact ==. Values that differ only by rounding count as
		// different, and a NaN field makes an instance unequal even to itself.
		bool equals = MinOfflineTime == other.MinOfflineTime &&
				MaxOfflineTime == other.MaxOfflineTime &&
				MaxOfflineTimeIncreased == other.MaxOfflineTimeIncreased &&
				AdMultiplier == other.AdMultiplier &&
				HardPrice == other.HardPrice &&
				HardMultiplier == other.HardMultiplier;

		return equals;
	}
}
