/// <summary>
/// Rolls each reward between the settings' bounds, in seconds of the map's current production.
/// </summary>
public class TimedGeneratorRewardFactory : ITimedGeneratorRewardFactory
{
    public static ITimedGeneratorRewardFactory Instance { get; } = new TimedGeneratorRewardFactory(RandomProvider.Instance);

    private readonly IRandomProvider random;

    public TimedGeneratorRewardFactory(IRandomProvider random)
    {
        this.random = random;
    }

    public TimedGeneratorReward Create(ITimedGeneratorSettings settings, ICurrencyGenerationInfo info)
    {
        int amount = random.Range(settings.AmountToRewardMin, settings.AmountToRewardMax);
        return new TimedGeneratorReward(new Currency(amount, CurrencyType.Soft, info.MapId).AsAbsolute(info));
    }
}
