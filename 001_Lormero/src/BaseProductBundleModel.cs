/*
 * Models a purchasable bundle as a list of rewards built from the IAP data payouts. At
 * construction, and whenever a purchase completes for some other product, rewards for products the
 * inventory already holds are folded into one hard currency entry at their converted value, and
 * OnContentUpdated fires if anything changed. The bundle stays visible only while it holds more
 * than one reward and the bundle itself is not in the inventory. TotalHardCurrencyValue sums the
 * whole bundle's worth in hard currency.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lormero;
using UnityEngine.Purchasing;

public abstract class BaseProductBundleModel : IAPProductModel, IDisposable, IProductBundleIAPModel
{
	public event Action<IProductBundleIAPModel> OnContentUpdated;

	public string ProductId => product.definition.id;
	public IReadOnlyList<BundledProductModel> Products => products;

	public const string ITEM_PREFIX = "com.lormero.idlesports.bundle";

	public override bool Visible => products.Count > 1 && !inventory.HasItem(ProductId) && base.Visible;
	public int TotalHardCurrencyValue => GetTotalHardCurrencyValue();

	private readonly List<BundledProductModel> products;

	private readonly IInventoryModel inventory;
	private readonly IInitializableStoreListener storeListener;
	private readonly IIAPProductManagerModel productManagerModel;

	protected BaseProductBundleModel(Product product, IAPData data, IInitializableStoreListener storeListener,
		IInventoryModel inventory, IIAPProductManagerModel productManagerModel) : base(product, data)
	{
		this.storeListener = storeListener;
		this.inventory = inventory;
		this.productManagerModel = productManagerModel;
		
		products = new List<BundledProductModel>(data.Payouts.Length);
		products.AddRange(data.Payouts.Select(x => new BundledProductModel(x.Reward)));
		storeListener.OnPurchaseComplete += OnPurchaseCompleted;
		EvaluateBundleContents();
	}

	private void OnPurchaseCompleted(string productId)
	{
		if (ProductId == productId)
		{
			OnContentUpdated?.Invoke(this);
			return;
		}
		
		EvaluateBundleContents();
	}


	private void EvaluateBundleContents()
	{
		bool modelsAdded = false;
		
		// Runs backwards so RemoveAt does not shift unvisited entries; a hard currency entry
		// appended by GetOrCreateHardCurrencyProduct lands past the cursor and is not revisited.
		for (int i = products.Count - 1; i >= 0; i--)
		{
			if (products[i].Reward.ProductReward != null)
			{
				var reward = products[i].Reward.ProductReward;
				if (inventory.HasItem(reward.Id))
				{
					var hardCurrencyReward = GetOrCreateHardCurrencyProduct();
					var productHardCurrencyValue =
						ProductToHardCurrencyCalculator.GetHardCurrencyValue(
							productManagerModel.LeastValueProduct, productManagerModel.GetById(reward.Id));
					// Example: an owned product worth 30 hard currency with Amount 2 adds 60 to
					// the hard currency entry; if that leaves a single reward, Visible turns
					// false.
					hardCurrencyReward.CurrencyAmount += (Number) (double) (productHardCurrencyValue * reward.Amount);
					products.RemoveAt(i);
					modelsAdded = true;
				}
			}
		}


		if (modelsAdded)
		{
			OnContentUpdated?.Invoke(this);
		}
	}

	private CurrencyReward GetOrCreateHardCurrencyProduct()
	{
		// SingleOrDefault throws if two hard currency entries exist, so the list must hold at most
		// one.
		var hardCurrencyModel =
			products.SingleOrDefault(x =>
				x.Type == BundledProductType.Currency && x.Reward.CurrencyReward.CurrencyType == CurrencyType.Hard);

		if (hardCurrencyModel == null)
		{
			hardCurrencyModel =
				new BundledProductModel(new GenericRewardData(new CurrencyReward(CurrencyType.Hard, default(Number), MapId.Invalid), null));
			products.Add(hardCurrencyModel);
		}

		return hardCurrencyModel.Reward.CurrencyReward;
	}

	private int GetTotalHardCurrencyValue()
	{
		int hardCurrencyValue = 0;

		for (int i = products.Count - 1; i >= 0; i--)
		{
			var product = products[i].Reward;
			if (product.CurrencyReward != null)
			{
				// Every currency entry counts at its amount cast to int, whatever its
				// CurrencyType.
				hardCurrencyValue += (int) product.CurrencyReward.CurrencyAmount;
			}
			else
			{
				hardCurrencyValue +=
					ProductToHardCurrencyCalculator.GetHardCurrencyValue(
						productManagerModel.LeastValueProduct,
						productManagerModel.GetById(product.ProductReward.Id)) * product.ProductReward.Amount;
			}
		}

		return hardCurrencyValue;
	}

	public void Dispose()
	{
		storeListener.OnPurchaseComplete -= OnPurchaseCompleted;
	}
}
