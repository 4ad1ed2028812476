/*
 * Read-only queries over the item list that the injected catalog settings supply.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class CatalogModel : ICatalogModel
{
	private readonly ICatalogSettings settings;

	public CatalogModel(ICatalogSettings settings)
	{
		this.settings = settings;
	}

	public IEnumerable<CatalogItemData> GetByPrefix(string prefix)
	{
		return settings.Items.Where(x => x.Id.StartsWith(prefix));
	}

	public CatalogItemData GetItem(string id)
	{
		// First throws InvalidOperationException when no item has this id.
		return settings.Items.First(x => x.Id == id);
	}
}
