/*
 * Rolls what an investor reward pays. The prize is either a hard currency amount, or a soft
 * currency amount that grows with the number of built attractions, and it is wrapped as an
 * absolute currency.
 */
using System.Linq;
using UnityEngine;

public class InvestorRewardsPrize
{
    public readonly AbsoluteCurrency Currency;
    
    public InvestorRewardsPrize(AbsoluteCurrency currency)
    {
        Currency = currency;
    }
}

public static class InvestorRewardsPrizeFactory
{
    public static InvestorRewardsPrize Create(IInvestorRewardsSettings settings, ICurrencyGenerationInfo info, MapEntities mapEntities, IRandomProvider randomProvider)
    {
        // Example: with HardCurrencyChance 0.1, a roll of 0.05 picks hard currency and a roll of
        // 0.3 falls through to soft.
        if (randomProvider.Value <= settings.HardCurrencyChance)
        {
            var amount = randomProvider.Range(settings.HardCurrencyAmountMin, settings.HardCurrencyAmountMax);
            return new InvestorRewardsPrize(new Currency(amount, CurrencyType.Hard, MapId.Invalid).AsAbsolute(info));
        }
        
        // Example: 3 built attractions give exponent 2, so SoftCurrencyAmountMin 100 with
        // ExtraMinPerStadium 1.5 yields 225. With none built, the exponent is -1.
        int attractionsCount = mapEntities.Attractions.Count(x => x.IsEntityBuilt) - 1;
        var amountMin = settings.SoftCurrencyAmountMin * Mathf.Pow(settings.ExtraMinPerStadium, attractionsCount);
        var amountMax = settings.SoftCurrencyAmountMax * Mathf.Pow(settings.ExtraMaxPerStadium, attractionsCount);
        var result = randomProvider.Range(amountMin, amountMax);
        
        // The cast drops the fraction. Soft currency is tied to the current map, while hard
        // currency uses MapId.Invalid.
        return new InvestorRewardsPrize(new Currency((int) result, CurrencyType.Soft, info.MapId).AsAbsolute(info));
    }
}
