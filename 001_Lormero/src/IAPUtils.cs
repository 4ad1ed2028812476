/*
 * Works out a value-tag multiplier that compares how much currency an offer gives per unit of
 * price with a reference product, capped at 999.
 */
using UnityEngine;

public static class IAPUtils
{
	public static int GetValueTagMultiplier(HardCurrencyIAPModel reference, float currencyAmount, float price)
	{
		float referencePrice = (float)reference.LocalizedPrice;
		if (price == 0f || referencePrice == 0f)
		{
			return 1;
		}
		float referenceAmount = reference.RewardValue.IntValue;
		// Example: reference 100 for 1.00 gives 100 per unit; an offer of 550 for 5.00 gives 110;
		// 110/100 = 1.1, which CeilToInt turns into 2.
		return Mathf.Min(Mathf.CeilToInt(currencyAmount / price / (referenceAmount / referencePrice)), 999);
	}
}
