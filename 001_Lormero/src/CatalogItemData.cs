/*
 * An immutable catalog entry that is serialized to JSON. It has an id, a name and free-form custom
 * data, and two entries can be compared as values.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

[JsonObject(MemberSerialization.OptIn)]
public class CatalogItemData : System.IEquatable<CatalogItemData>
{
	[JsonProperty]
	public readonly string Id;

	[JsonProperty]
	public readonly string Name;

	[JsonProperty]
	public readonly Dictionary<string, object> CustomData;

	public CatalogItemData(string id, string name, Dictionary<string, object> customData)
	{
		Id = id;
		Name = name;
		CustomData = customData;
	}

	public bool Equals(CatalogItemData other)
	{
		// CustomData is compared by reference, so two items whose equal dictionaries were built
		// separately are not equal.
		return other != null
			&& Id == other.Id
			&& Name == other.Name
			&& CustomData == other.CustomData;
	}
}
