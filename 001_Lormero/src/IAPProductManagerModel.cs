/*
 * Builds one product model for each configured IAP once the store listener reports that it is
 * initialized. Each settings entry is paired with the store product of the same id, and entries
 * the factory does not recognise are left out. The constructor subscribes to
 * OnInitializationFinished and also checks at once, so models are built whether the store
 * initialized before or after construction.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Purchasing;

public class IAPProductManagerModel : IIAPProductManagerModel
{
    public IReadOnlyList<IIAPProductModel> IAPModels => models;
    /// <summary>
    /// Throws if no model has the package1 id, or if that model is not a HardCurrencyIAPModel.
    /// </summary>
    public HardCurrencyIAPModel LeastValueProduct => (HardCurrencyIAPModel) GetById($"{HardCurrencyIAPModel.ITEM_PREFIX}.package1");

    private readonly List<IIAPProductModel> models = new(10);
    private readonly IIAPModelFactory modelFactory;
    private readonly IInitializableStoreListener storeListener;
    private readonly IIAPSettings settings;
    private IStoreController storeController;

    public IAPProductManagerModel(IIAPModelFactory modelFactory, IInitializableStoreListener storeListener, IIAPSettings settings)
    {
        this.modelFactory = modelFactory;
        this.storeListener = storeListener;
        this.settings = settings;
        this.storeListener.OnInitializationFinished += HandleInitialization;
        HandleInitialization();
    }

    private void HandleInitialization()
    {
        // Until the store is initialized there is no controller to read products from, so the list
        // stays empty.
        if (!storeListener.Initialized)
        {
            return;
        }

        storeController = storeListener.StoreController;
        GenerateModels();
    }

    private void GenerateModels()
    {
        IReadOnlyList<IAPData> IAPs = settings.IAPs;
        ProductCollection products = storeController.products;

        foreach (var productData in IAPs)
        {
            var model = modelFactory.Create(productData, products.WithID(productData.Id));
            
            if (model != null)
            {
                models.Add(model);
            }
        }
    }

    /// <summary>
    /// First throws when no model matches, including any call made before initialization.
    /// </summary>
    public IIAPProductModel GetById(string id) => models.First(x => x.Id == id);
    
}
