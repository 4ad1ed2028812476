/*
 * Gathers every shop bundle model from the product manager into one badge offer keyed by product
 * id. The bundles are collected once the store is initialized: at once if it already is, otherwise
 * on its initialization event. The badge shows while at least one bundle is still visible and the
 * player has at least one idle reward interaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lormero.Ads.Utils;

public class ShopProductBundleOfferModel : BaseOfferModel, IBundleOfferModel
{
	/// <summary>
	/// This offer covers several product ids, so callers must use IAPIds instead.
	/// </summary>
	public override string IAPId => throw new InvalidOperationException("Offer ShopProductBundleOfferModel has multiple Ids.");
	/// <summary>
	/// True when no bundle is visible, including before any are collected.
	/// </summary>
	public override bool AllActive => offers.All(x => !x.Value.Visible);

	public override OfferBadgeId Id => OfferBadgeId.ShopProductBundle;
	public override int Priority => 5;

	public IReadOnlyCollection<string> IAPIds => offers.Keys;
	private readonly Dictionary<string, IShopProductBundleModel> offers = new Dictionary<string, IShopProductBundleModel>();

	private readonly IInventoryModel inventory;
	private readonly IAnalytics analytics;
	private readonly IIAPProductManagerModel productManager;
	private readonly IInitializableStoreListener storeListener;

	public ShopProductBundleOfferModel(IConnectionVerifier connectionVerifier, IInventoryModel inventory,
		IInitializableStoreListener storeListener, IAnalytics analytics, IIAPProductManagerModel productManager)
		: base(connectionVerifier, storeListener)
	{
		this.inventory = inventory;
		this.analytics = analytics;
		this.productManager = productManager;
		this.storeListener = storeListener;

		if (storeListener.Initialized)
		{
			OnStoreInitialized();
		}
		else
		{
			storeListener.OnInitializationFinished += OnStoreInitialized;
		}
	}

	public override void EvaluateBadgeState()
	{
		if (AllActive)
		{
			return;
		}

		if (analytics.IdleRewardInteractionCount < 1)
		{
			return;
		}

		ShowBadge();
	}

	public override bool IsActive(string id)
	{
		// The dictionary indexer throws for an id that was never collected, so check ContainsId
		// first.
		return !offers[id].Visible;
	}

	protected override void InternalHandlePurchase()
	{
	}

	protected override void InternalHandleShowPopup()
	{
	}

	protected override void InternalHandleShowBadge()
	{
	}

	public override bool ContainsId(string id)
	{
		return offers.ContainsKey(id);
	}

	private void OnStoreInitialized()
	{
		// Unsubscribing first makes collection run once; Add throws on a duplicate Id.
		storeListener.OnInitializationFinished -= OnStoreInitialized;

		foreach (var x in productManager.IAPModels.OfType<IShopProductBundleModel>())
		{
			offers.Add(x.Id, x);
		}

		EvaluateBadgeState();
	}

	public override void Dispose()
	{
		base.Dispose();
		// Also covers the case where the store never finished initializing.
		storeListener.OnInitializationFinished -= OnStoreInitialized;
	}
}
