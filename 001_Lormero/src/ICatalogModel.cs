/*
 * Catalog lookup of items by id or by id prefix.
 */
using System.Collections.Generic;

public interface ICatalogModel
{
    IEnumerable<CatalogItemData> GetByPrefix(string prefix);
    CatalogItemData GetItem(string id);
}
