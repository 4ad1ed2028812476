/*
 * Gives the production multiplier held in Value through IIncomeGenerationSettings, using Instance.
 */
using Lormero.RemoteConfig;

public class RemoteIncomeGenerationSettings : RemoteConfigSettings<IncomeGenerationSettings>, IIncomeGenerationSettings
{
    public static RemoteIncomeGenerationSettings Instance { get; } = new RemoteIncomeGenerationSettings();

    public float ProductionMultiplier => Value.ProductionMultiplier;
}
