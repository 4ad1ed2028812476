/*
 * Builds a shop bundle model wired to the current game session's store listener, inventory and
 * product manager, so GameSession.Current must be set.
 */
using UnityEngine.Purchasing;

public static class ShopProductBundleModelFactory
{
    public static IProductBundleIAPModel Create(Product product, IAPData data)
    {
	    return new ShopProductBundleModel(
		    product, 
			data, 
		    GameSession.Current.IAPManager.StoreListener, 
		    GameSession.Current.Player.Inventory, 
		    GameSession.Current.IAPManager.ProductManager);
    }
    
}
