/*
 * Exposes the production multiplier settings as IProductionMultiplierSettings: the base and
 * maximum reward times, the multiplier, the hard currency cost and the entrance UI flag, all read
 * from Value.
 */
using Lormero.RemoteConfig;

public class RemoteProductionMultiplierSettings : RemoteConfigSettings<ProductionMultiplierSettings>, IProductionMultiplierSettings
{
    public static RemoteProductionMultiplierSettings Instance { get; } = new RemoteProductionMultiplierSettings();

    public float BaseTimeReward => Value.BaseTimeReward;
    public float MaxTimeReward => Value.MaxTimeReward;
    public float MultiplierReward => Value.MultiplierReward;
    public int HardCurrencyCost => Value.HardCurrencyCost;
    public bool ShowInEntranceUI => Value.ShowInEntranceUI;
}
