/*
 * JSON wrapper that holds the catalog item array given at construction.
 */
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class CatalogData
{
	[JsonProperty]
	public CatalogItemData[] Items;

	public CatalogData(CatalogItemData[] items)
	{
		Items = items;
	}
}
