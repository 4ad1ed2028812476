/// <summary>
/// Wraps a currency amount and credits it, tagged as a timed-generator earning, when collected.
/// </summary>
public class TimedGeneratorReward
{
	public readonly AbsoluteCurrency Currency;

	public TimedGeneratorReward(AbsoluteCurrency currency)
	{
		Currency = currency;
	}

	public void CollectReward()
	{
		Currency.Earn(CurrencyEarnSource.TimedGenerator);
	}
}
