/*
 * Gives how many collected idle rewards come before the offer shows, read from Value.
 */
using Lormero.RemoteConfig;

public class RemoteIncreasedOfflineTimeOfferSettings : RemoteConfigSettings<IncreasedOfflineTimeOfferSettings>, IIncreasedOfflineTimeOfferSettings
{
    public static RemoteIncreasedOfflineTimeOfferSettings Instance { get; } = new RemoteIncreasedOfflineTimeOfferSettings();

    public int IdleRewardsCollectedToShow => Value.IdleRewardsCollectedToShow;
}
