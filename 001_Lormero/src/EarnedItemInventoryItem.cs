/*
 * Describes an inventory item reward by its id. The name and sprite are looked up in the catalog
 * and the item database each time they are read, and the name goes through I2 translation.
 */
using I2.Loc;
using UnityEngine;

public class EarnedItemInventoryItem : IEarnableItem
{
	public static StaticLocalizedText titleText = new StaticLocalizedText("Generic/generic_you_got");
	private readonly ICatalogModel catalog;
	private readonly string itemId;

	public EarnableItemType Type => EarnableItemType.InventoryItem;
	public string Title => titleText;
	public string Description => LocalizationManager.GetTranslation(catalog.GetItem(itemId).Name);
	public Sprite Sprite => ResourcesDatabase<InventoryItemDatabase>.Instance.GetById(itemId).Sprite;

	public EarnedItemInventoryItem(ICatalogModel catalog, string itemId)
	{
		this.catalog = catalog;
		this.itemId = itemId;
	}
}
