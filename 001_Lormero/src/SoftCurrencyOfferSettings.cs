/*
 * JSON-loaded settings for the soft currency exchange offer, serving both the timed and the cyclic
 * offer models through their settings interfaces. Only members marked JsonProperty are read, and
 * the marked constructor receives them.
 */
using System;
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class SoftCurrencyOfferSettings : ICurrencyExchangeOfferSettings, ICyclicOfferSettings, IEquatable<SoftCurrencyOfferSettings>
{
	/// <summary>
	/// Any nonzero value selects the cyclic variant through UseVariant.
	/// </summary>
	[JsonProperty]
	private int variant;

	public event Action OnUpdate
	{
		add
		{
		}
		remove
		{
		}
	}

	/// <summary>
	/// Read from the "lastUpgradeTimer" key; CurrencyExchangeOfferModel uses it as the span without
	/// spending before it offers an exchange.
	/// </summary>
	[JsonProperty("lastUpgradeTimer")]
	public float MaxTimeWithoutSpend { get; }

	[JsonProperty]
	public float Cooldown { get; }

	/// <summary>
	/// Read from "dynamicCurrencyExchanges"; both offer models pick one entry at random each time
	/// they start an offer.
	/// </summary>
	[JsonProperty("dynamicCurrencyExchanges")]
	public CurrencyExchangeData[] ExchangeSettings { get; }

	[JsonProperty]
	public float StartingCooldown { get; }

	[JsonProperty]
	public float AutoDismiss { get; }

	[JsonProperty]
	public float DismissCooldown { get; }

	[JsonProperty]
	public float AcceptCooldown { get; }

	public bool UseVariant => variant != 0;

	[JsonConstructor]
	public SoftCurrencyOfferSettings(float maxTimeWithoutSpend, float cooldown, CurrencyExchangeData[] exchangeSettings,
		float startingCooldown, float autoDismiss, float dismissCooldown, float acceptCooldown, int variant)
	{
		MaxTimeWithoutSpend = maxTimeWithoutSpend;
		Cooldown = cooldown;
		ExchangeSettings = exchangeSettings;
		StartingCooldown = startingCooldown;
		AutoDismiss = autoDismiss;
		DismissCooldown = dismissCooldown;
		AcceptCooldown = acceptCooldown;
		this.variant = variant;
	}

	public bool Equals(SoftCurrencyOfferSettings other)
	{
		// Compares every serialized value, variant included.
		return other != null && MaxTimeWithoutSpend == other.MaxTimeWithoutSpend && Cooldown == other.Cooldown &&
		       ExchangeSettings == other.ExchangeSettings && StartingCooldown == other.StartingCooldown &&
		       AutoDismiss == other.AutoDismiss && DismissCooldown == other.DismissCooldown &&
		       AcceptCooldown == other.AcceptCooldown && variant == other.variant;
	}
}
