/*
 * Catalog settings whose Items array is filled from the JSON key "catalog".
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

[JsonObject(MemberSerialization.OptIn)]
public class CatalogSettings : ICatalogSettings, IRemoteConfigurable<CatalogSettings>, IEquatable<CatalogSettings>
{
	/// <summary>
	/// Both accessors are empty, so subscribed handlers are dropped and never raised.
	/// </summary>
	public event Action OnUpdate { add { } remove { } }

	[JsonProperty("catalog")]
	public readonly CatalogItemData[] Items = null;
	IReadOnlyList<CatalogItemData> ICatalogSettings.Items => Items;

	public CatalogSettings(CatalogItemData[] items)
	{
		Items = items;
	}

	public bool Equals(CatalogSettings other)
	{
		// SequenceEqual compares each pair with CatalogItemData's IEquatable, so order and count
		// must match.
		return other != null &&
			Items.SequenceEqual(other.Items);
	}
}
