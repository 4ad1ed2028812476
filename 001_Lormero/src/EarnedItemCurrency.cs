/*
 * Describes a currency reward for the earned-item popup; the description is rebuilt from the
 * localized template on every read.
 */
using System;
using UnityEngine;

public class EarnedItemCurrency : IEarnableItem
{
	public EarnableItemType Type => EarnableItemType.Currency;
	public string Title => congratulations;
	public Sprite Sprite => currency.HighQualityIcon;

	public string Description
	{
		get
		{
			// Soft currency passes the formatted amount and its emoji name to the template, while
			// hard currency passes only the amount; any other type throws NotSupportedException.
			switch (currency.Type)
			{
				case CurrencyType.Soft:
					return softCurrencyDescription.Format(currency.ToFormattedString(), currency.EmojiName);
				case CurrencyType.Hard:
					return hardCurrencyDescription.Format(currency.ToFormattedString());
				default:
					throw new NotSupportedException();
			}
		}
	}

	private readonly CurrencyInfo currency;
	private readonly LocalizedText hardCurrencyDescription = new LocalizedText("Main/item_earned_hard_currency");
	private readonly LocalizedText softCurrencyDescription = new LocalizedText("Main/item_earned_soft_currency");
	private readonly LocalizedText congratulations = new LocalizedText("Generic/generic_congratulations");

	public EarnedItemCurrency(CurrencyInfo currency)
	{
		this.currency = currency;
	}
}
