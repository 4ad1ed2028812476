/*
 * Immutable JSON record for one exchange: spend PriceAmount of PriceType to receive PayoutAmount
 * of PayoutType, with amounts given as relative values that the offer models turn into absolute
 * currency.
 */
using System;
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class CurrencyExchangeData: IEquatable<CurrencyExchangeData>
{
	[JsonProperty]
	public readonly int Id;
	[JsonProperty]
	public readonly CurrencyType PriceType;
	[JsonProperty]
	public readonly int PriceAmount;
	[JsonProperty]
	public readonly CurrencyType PayoutType;
	[JsonProperty]
	public readonly int PayoutAmount;

	/// <summary>
	/// With no parameterless constructor, Json.NET builds instances through this one, matching
	/// parameters to JSON property names.
	/// </summary>
	public CurrencyExchangeData(int id, CurrencyType priceType, int priceAmount, CurrencyType payoutType, int payoutAmount)
	{
		Id = id;
		PriceType = priceType;
		PriceAmount = priceAmount;
		PayoutType = payoutType;
		PayoutAmount = payoutAmount;
	}

	public bool Equals(CurrencyExchangeData other)
	{
		// Value equality over all five fields.
		return other != null && Id == other.Id && PriceType == other.PriceType && PriceAmount == other.PriceAmount &&
		       PayoutType == other.PayoutType && PayoutAmount == other.PayoutAmount;
	}
}
