/*
 * Holds the remote-configured interval, counted in idle reward interactions, between offline-time
 * offer popups; a value of 0 stops both popups and badges on that path.
 */
using System;
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class IncreasedOfflineTimeOfferSettings : IIncreasedOfflineTimeOfferSettings,
    IEquatable<IncreasedOfflineTimeOfferSettings>
{
    public event Action OnUpdate
    {
        // The empty accessors keep no handlers, so OnUpdate is never raised from here.
        add { }
        remove { }
    }

    [JsonProperty("idleRewardsCollectedToShow")]
    public int IdleRewardsCollectedToShow { get; }

    [JsonConstructor]
    public IncreasedOfflineTimeOfferSettings(int idleRewardsCollectedToShow)
    {
        IdleRewardsCollectedToShow = idleRewardsCollectedToShow;
    }

    public bool Equals(IncreasedOfflineTimeOfferSettings other)
    {
        return other != null && IdleRewardsCollectedToShow == other.IdleRewardsCollectedToShow;
    }
}
