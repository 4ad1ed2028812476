/*
 * Converts an IAP product's price into an equal amount of hard currency, using a reference hard
 * currency product's amount per unit of price.
 */
using System;
using UnityEngine;

public static class ProductToHardCurrencyCalculator
{
	public static int GetHardCurrencyValue(HardCurrencyIAPModel reference, IIAPProductModel target)
	{
		decimal localizedPrice = reference.LocalizedPrice;
		
		if (localizedPrice == decimal.Zero)
		{
			localizedPrice = decimal.One;
			Debug.LogException(new InvalidOperationException(
					$"Localized price is zero. StoreInitialized: {GameSession.Current.IAPManager.StoreListener.Initialized} " +
					$"Connection: {ApplicationSession.ConnectionVerifier.HasConnection}" +
					$"ReferencePrice: {reference.LocalizedPrice}" +
					$"TargetPrice: {target.LocalizedPrice}"));
		}
		
		// Example: a reference giving 100 for 0.99 and a target priced 4.99 gives 100 / 0.99 *
		// 4.99 = 504.04, truncated to 504; a zero reference price is replaced by 1 to avoid
		// dividing by zero.
		return (int) ( (decimal)reference.RewardValue.IntValue /  localizedPrice * target.LocalizedPrice);
	}
}
