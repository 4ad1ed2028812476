/// <summary>
/// Creates a timed generator reward from its settings and currency generation info.
/// </summary>
public interface ITimedGeneratorRewardFactory {
    TimedGeneratorReward Create(ITimedGeneratorSettings settings, ICurrencyGenerationInfo info);
}
