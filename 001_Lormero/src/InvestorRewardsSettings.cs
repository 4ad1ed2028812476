/*
 * Immutable remote settings for the investor reward placement, read by Json.NET. They cover the
 * placement timings, the chance and range for a hard currency prize, and the soft currency range
 * with its per-attraction growth factors. They also set the hard currency price of taking the
 * reward without an ad. Equals compares every value so loaded configurations can be told apart.
 */
using System;
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class InvestorRewardsSettings : IInvestorRewardsSettings, IRemoteConfigurable<InvestorRewardsSettings>, IEquatable<InvestorRewardsSettings>
{
    /// <summary>
    /// Handlers are discarded, so nothing is ever notified through this event.
    /// </summary>
    public event Action OnUpdate
    {
        add { }
        remove { }
    } 
    
    [JsonProperty]
    public float StartingCooldown { get; }
    
    [JsonProperty]
    public float AutoDismiss { get; }
    
    [JsonProperty]
    public float DismissCooldown { get; }
    
    [JsonProperty]
    public float AcceptCooldown { get; }
    
    /// <summary>
    /// InvestorRewardsPrizeFactory compares this with &lt;= against randomProvider.Value, so higher
    /// values make hard currency prizes more likely.
    /// </summary>
    [JsonProperty]
    public float HardCurrencyChance { get; }

    [JsonProperty]
    public int HardCurrencyAmountMin { get; }
    
    [JsonProperty]
    public int HardCurrencyAmountMax { get; }
    
    [JsonProperty]
    public int SoftCurrencyAmountMin { get; }
    
    [JsonProperty]
    public int SoftCurrencyAmountMax { get; }
    
    /// <summary>
    /// This factor is raised to the power of built attractions minus one and multiplied into
    /// SoftCurrencyAmountMin. ExtraMaxPerStadium does the same for the maximum.
    /// </summary>
    [JsonProperty]
    public float ExtraMinPerStadium { get; }
    
    [JsonProperty]
    public float ExtraMaxPerStadium { get; }

    [JsonProperty]
    public int FreeAmount { get; }

    /// <summary>
    /// Read from the JSON key "hardPrice"; the other properties use their own names as keys.
    /// </summary>
    [JsonProperty("hardPrice")]
    public int HardCurrencyPrice { get; }

    /// <summary>
    /// There is no [JsonConstructor] attribute, but Json.NET still uses this constructor, the only
    /// one, and matches its parameters to properties by name.
    /// </summary>
    public InvestorRewardsSettings(float startingCooldown, float autoDismiss, float dismissCooldown,
        float acceptCooldown, float hardCurrencyChance, int hardCurrencyAmountMin, int hardCurrencyAmountMax,
        int softCurrencyAmountMin, int softCurrencyAmountMax, float extraMinPerStadium, float extraMaxPerStadium, int freeAmount, int hardCurrencyPrice)
    {
        StartingCooldown = startingCooldown;
        AutoDismiss = autoDismiss;
        DismissCooldown = dismissCooldown;
        AcceptCooldown = acceptCooldown;
        HardCurrencyChance = hardCurrencyChance;
        HardCurrencyAmountMin = hardCurrencyAmountMin;
        HardCurrencyAmountMax = hardCurrencyAmountMax;
        SoftCurrencyAmountMin = softCurrencyAmountMin;
        SoftCurrencyAmountMax = softCurrencyAmountMax;
        ExtraMinPerStadium = extraMinPerStadium;
        ExtraMaxPerStadium = extraMaxPerStadium;
        FreeAmount = freeAmount;
        HardCurrencyPrice = hardCurrencyPrice;
    }

    public bool Equals(InvestorRewardsSettings other)
    {
        return other != null && StartingCooldown == other.StartingCooldown && AutoDismiss == other.AutoDismiss && DismissCooldown == other.DismissCooldown &&
            AcceptCooldown == other.AcceptCooldown && HardCurrencyChance == other.HardCurrencyChance && HardCurrencyAmountMin == other.HardCurrencyAmountMin 
            && HardCurrencyAmountMax == other.HardCurrencyAmountMax && SoftCurrencyAmountMin == other.SoftCurrencyAmountMin && SoftCurrencyAmountMax == other.SoftCurrencyAmountMax
            && ExtraMinPerStadium == other.ExtraMinPerStadium && ExtraMaxPerStadium == other.ExtraMaxPerStadium
            && FreeAmount == other.FreeAmount && HardCurrencyPrice == other.HardCurrencyPrice;
    }
}
