/*
 * Catalog settings exposing the item list and an update event.
 */
using System;
using System.Collections.Generic;

public interface ICatalogSettings
{
    event Action OnUpdate;
    IReadOnlyList<CatalogItemData> Items { get; }
}
