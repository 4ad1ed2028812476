/*
 * Immutable remote settings for the production multiplier, read by Json.NET. They set the seconds
 * granted per use, the cap on boost time, the multiplier, the hard currency price read from
 * "hardPrice", and whether the offer shows in the entrance UI.
 */
using System;
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class ProductionMultiplierSettings : IProductionMultiplierSettings, IRemoteConfigurable<ProductionMultiplierSettings>, IEquatable<ProductionMultiplierSettings>
{
    /// <summary>
    /// Handlers are discarded, so subscribers are never notified.
    /// </summary>
    public event Action OnUpdate
    {
        add { }
        remove { }
    }
    
    [JsonProperty]
    public float BaseTimeReward { get; }
    
    [JsonProperty]
    public float MaxTimeReward { get; }

    [JsonProperty]
    public float MultiplierReward { get; }

    [JsonProperty("hardPrice")]
    public int HardCurrencyCost { get; }
    
    [JsonProperty]
    public bool ShowInEntranceUI { get; }

    public ProductionMultiplierSettings(float baseTimeReward, float maxTimeReward, float multiplierReward, int hardCurrencyCost, bool showInEntranceUI)
    {
        BaseTimeReward = baseTimeReward;
        MaxTimeReward = maxTimeReward;
        MultiplierReward = multiplierReward;
        HardCurrencyCost = hardCurrencyCost;
        ShowInEntranceUI = showInEntranceUI;
    }
    
    /// <summary>
    /// Every value is compared, floats with exact ==; a null argument returns false.
    /// </summary>
    public bool Equals(ProductionMultiplierSettings other)
    {
        return other != null && BaseTimeReward == other.BaseTimeReward && MaxTimeReward == other.MaxTimeReward &&
                MultiplierReward == other.MultiplierReward && HardCurrencyCost == other.HardCurrencyCost &&
                ShowInEntranceUI == other.ShowInEntranceUI;
    }
}
