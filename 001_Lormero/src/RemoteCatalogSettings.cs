/*
 * Exposes the catalog items held in Value through ICatalogSettings, using the shared Instance.
 */
using System.Collections.Generic;
using Lormero.RemoteConfig;

public class RemoteCatalogSettings : RemoteConfigSettings<CatalogSettings>, ICatalogSettings
{
    public static RemoteCatalogSettings Instance { get; } = new RemoteCatalogSettings();

    public IReadOnlyList<CatalogItemData> Items => Value.Items;
}
