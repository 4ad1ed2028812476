/*
 * Badge offer for special offer bundles: once the store is initialized it collects the shop bundle
 * models whose id contains "specialoffer", then evaluates the badge and raises OnOfferUpdated. The
 * badge shows while at least one of them is still visible and the player has at least one idle
 * reward interaction. Purchases of the collected ids go through the base purchase flow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lormero.Ads.Utils;

public class SpecialOfferBundleOfferModel : BaseOfferModel, IBundleOfferModel
{
	public event Action OnOfferUpdated;
	/// <summary>
	/// This offer covers several product ids, so callers must use IAPIds instead.
	/// </summary>
	public override string IAPId => throw new InvalidOperationException("Offer SpecialOfferBundleOfferModel has multiple Ids.");
	/// <summary>
	/// True when no collected bundle is visible, including while none are collected.
	/// </summary>
	public override bool AllActive => offers.All(x => !x.Value.Visible);

	public override OfferBadgeId Id => OfferBadgeId.SpecialOfferBundle;
	public override int Priority => 6;

	public IReadOnlyCollection<string> IAPIds => offers.Keys;
	private readonly Dictionary<string, IShopProductBundleModel> offers = new Dictionary<string, IShopProductBundleModel>();

	private readonly IInventoryModel inventory;
	private readonly IAnalytics analytics;
	private readonly IIAPProductManagerModel productManager;
	private readonly IInitializableStoreListener storeListener;

	public SpecialOfferBundleOfferModel(IConnectionVerifier connectionVerifier, IInventoryModel inventory,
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

		// These ids are also collected by ShopProductBundleOfferModel, so a purchase of one is
		// handled by both offers.
		foreach (var x in productManager.IAPModels.OfType<IShopProductBundleModel>()
			.Where(x => x.Id.Contains(ShopProductBundleModel.SPECIAL_OFFER)))
		{
			offers.Add(x.Id, x);
		}

		EvaluateBadgeState();
		// This is the only place OnOfferUpdated fires, after the bundles are collected and the
		// badge evaluated.
		OnOfferUpdated?.Invoke();
	}

	public override void Dispose()
	{
		base.Dispose();
		// Also covers the case where the store never finished initializing.
		storeListener.OnInitializationFinished -= OnStoreInitialized;
	}
}
