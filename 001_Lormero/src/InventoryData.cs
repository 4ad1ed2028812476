/*
 * Persisted item counts keyed by string id.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

[JsonObject(MemberSerialization.OptIn)]
public class InventoryData
{
	[JsonProperty]
	public readonly Dictionary<string, int>Items;

	public InventoryData()
	{
		Items = new Dictionary<string, int>();
	}

	[JsonConstructor]
	public InventoryData(Dictionary<string, int> items)
	{
		// A missing or null items value in the JSON still gives an empty dictionary, so Items is
		// never null.
		Items = items ?? new Dictionary<string, int>();
	}
}
