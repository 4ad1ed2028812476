/*
 * Chooses which purchase offer a popup shows. The choice depends on what the player already owns,
 * on store initialization, and on a saved repetition counter for each popup. Until the store
 * listener reports that it is initialized, GetOfferType returns only default offers and the bundle
 * getters throw. Initialization captures the popup bundles from the product manager. GetOfferType
 * cycles through a popup's configured options, falling back to hard currency or a random bundle
 * once the relevant purchases are done. Interaction counts are saved as well, and ShouldShowOffer
 * requires at least one interaction.
 */
using Lormero.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Purchasing;

using static EnumerableExtensions;

using Random = System.Random;
using Exception = System.Exception;

public class PopupOfferManagerModel : IDisposable
{
    /// <summary>
    /// This text inside a product id marks hard-currency products that are meant for popups.
    /// </summary>
    public const string POPUP_SUFFIX = ".popup";

    /// <summary>
    /// Product ids starting with this prefix are the bundles captured at initialization.
    /// </summary>
    private const string POPUP_BUNDLES = "com.lormero.idlesports.bundle.popup";

    private readonly OfferRepetitionProgressData data;
    private readonly INoAdsModel noAds;
    private readonly IIncreasedOfflineTimeModel increasedOfflineTime;
    private readonly IPermanentMultiplierModel permanentMultiplier;
    private readonly IOfferRepetitionSettings settings;
    private readonly IIAPProductManagerModel productManagerModel;
    private readonly IInitializableStoreListener storeListener;
    private readonly IRandomProvider randomProvider;
    /// <summary>
    /// This is set only in HandleShopInitialization. Every use of it is reached only after
    /// Initialized is true, either through the early return in GetOfferType or through the getters
    /// that throw.
    /// </summary>
    private IProductBundleIAPModel[] bundles;

    public bool Initialized { get; private set; }

    private bool AllDefaultPurchased =>
        noAds.AllActive && permanentMultiplier.AllActive && increasedOfflineTime.AllActive;

    /// <summary>
    /// A bundle counts as purchased once it is no longer visible. With no bundles at all, this is
    /// true.
    /// </summary>
    private bool AllBundlesPurchased =>
        bundles.All(x => !x.Visible);

    private bool AllIAPsPurchased =>
        AllDefaultPurchased && AllBundlesPurchased;

    public PopupOfferManagerModel(
        OfferRepetitionProgressData data,
        INoAdsModel noAds,
        IIncreasedOfflineTimeModel increasedOfflineTime,
        IPermanentMultiplierModel permanentMultiplier,
        IOfferRepetitionSettings settings,
        IIAPProductManagerModel productManagerModel,
        IInitializableStoreListener storeListener,
        IRandomProvider randomProvider
    )
    {
        this.data = data;
        this.noAds = noAds;
        this.increasedOfflineTime = increasedOfflineTime;
        this.permanentMultiplier = permanentMultiplier;
        this.settings = settings;
        this.productManagerModel = productManagerModel;
        this.storeListener = storeListener;
        this.randomProvider = randomProvider;
        // If the store is already ready, bundles are loaded right away. Otherwise the handler
        // waits for the event and removes itself when the event fires.
        if (this.storeListener.Initialized)
        {
            HandleShopInitialization();
        }
        else
        {
            this.storeListener.OnInitializationFinished += HandleShopInitialization;
        }
    }

    public PopupOfferType GetOfferType(PopupType popup)
    {
        if (!Initialized)
        {
            return GetDefaultOffer(popup);
        }

        // This check comes before the per-popup checks, so once everything is owned the repetition
        // counter stops advancing.
        if (AllIAPsPurchased) // Purchase the cheapest in-game currency
        {
            return PopupOfferType.HardCurrency;
        }

        // When this popup's own product is fully active, a random bundle is offered instead.
        if (AllPopupOffersPurchased(popup))
        {
            return PopupOfferType.RandomBundle;
        }

        // First throws if the settings have no entry for this popup type.
        OfferRepetitionData option = settings.OfferRepetitions.First(x => x.PopupType == popup);

        // Initialize repetition count for the popup
        if (!data.Repetitions.TryGetValue(popup, out int count))
        {
            // TryGetValue leaves count at 0, so a new popup starts at the first option.
            data.Repetitions.Add(popup, count);
        }

        // Get the appropriate ad based on the current repetition count
        var repetitionOptions = option.RepetitionOptions;
        // Options are cycled by the counter: with three options and a count of 4, index 1 is
        // chosen and the saved count becomes 5. An empty options array throws here.
        var selectedOption = repetitionOptions[count % repetitionOptions.Length];

        // Update repetition count for the next time
        data.Repetitions[popup] = count + 1;

        // Now handle the option based on its type
        switch (selectedOption)
        {
            case RepetitionOption.Bundle:
                // Any(x => true) only checks that at least one feature bundle for this popup is
                // visible.
                if (GetVisibleFeatureBundles(popup).Any(x => true)) // There are visible bundles, therefore show
                {
                    return PopupOfferType.FeatureBundle;
                }

                // There are no visible bundles that specialize in this popup so show any hard currency offer
                return PopupOfferType.HardCurrency;
            // Every non-bundle option gives the popup's own default offer.
            default:
                // Popup offers don't count as hard currency offers and will continue to be shown
                return GetDefaultOffer(popup);
        }
    }

    public HardCurrencyIAPModel GetRandomHardCurrencyBundle()
    {
        if (!Initialized)
        {
            throw new InitializationException();
        }

        // The result is drawn from hard-currency products whose id has the hard-currency prefix
        // and also contains POPUP_SUFFIX, using the injected random provider.
        return productManagerModel.IAPModels
                .OfType<HardCurrencyIAPModel>()
                .Where(x => x.Id.StartsWith("com.lormero.idlesports.hardcurrency"))
                .Where(x => x.Id.Contains(POPUP_SUFFIX))
                .Random(randomProvider);
    }

    public IProductBundleIAPModel GetFeatureBundle(PopupType popupType)
    {
        if (!Initialized)
        {
            throw new InitializationException();
        }

        return GetVisibleFeatureBundles(popupType).Random(randomProvider);
    }

    public IProductBundleIAPModel GetRandomBundle()
    {
        if (!Initialized)
        {
            throw new InitializationException();
        }

        // The result is drawn only from popup bundles that are still visible.
        return bundles.Random(x => x.Visible);
    }

    public IProductOffer GetOffer(PopupType type)
    {
        // Each popup maps to the product model whose AllActive decides whether its offer is
        // complete. CurrencyExchange and AdCampaign share the permanent multiplier, and any other
        // type throws.
        return type switch
        {
            PopupType.IdleReward => increasedOfflineTime,
            PopupType.InvestorReward => noAds,
            PopupType.CurrencyExchange or PopupType.AdCampaign => permanentMultiplier,
            _ => throw new InvalidPopupTypeException(type),
        };
    }

    public void InitiatePurchase(string bundleId)
    {
        storeListener.InitiatePurchase(bundleId);
    }

    public bool ShouldShowOffer(PopupType type)
    {
        // Dont show popup offers if they have not been interacted with
        data.Interactions.TryGetValue(type, out int interactions);
        // A missing entry counts as zero interactions, so offers stay hidden until
        // InteractWithPopup has run at least once for that popup.
        return interactions >= 1;
    }

    public void InteractWithPopup(PopupType type)
    {
        // Creating the entry lets the increment below work on the first call, which stores 1.
        if (!data.Interactions.ContainsKey(type))
        {
            data.Interactions.Add(type, 0);
        }

        // At this point, we are ready to show offers for this popup
        data.Interactions[type] = data.Interactions[type] + 1;
    }

    private IEnumerable<IProductBundleIAPModel> GetVisibleFeatureBundles(PopupType type)
    {
        // Feature bundles are the visible popup bundles that contain at least one product whose
        // reward id starts with the popup's prefix.
        string prefix = GetPopupOfferPreffix(type);

        // Get any bundles that contain a product specialized for the given popup type
        return bundles.Where(x => x.Visible).Where(x => x.Products.Any(y =>
            // Product reward could be null if the product is disabled in Product Manager settings
            y.Reward.ProductReward != null && y.Reward.ProductReward.Id.StartsWith(prefix)));
    }

    private void HandleShopInitialization()
    {
        // Removing the handler here makes the setup run only once, whether it was called from the
        // constructor or from the event.
        storeListener.OnInitializationFinished -= HandleShopInitialization;
        bundles = productManagerModel.IAPModels.OfType<IProductBundleIAPModel>().Where(x => x.Id.StartsWith(POPUP_BUNDLES)).ToArray();
        Initialized = true;
    }

    private bool AllPopupOffersPurchased(PopupType type)
    {
        return GetOffer(type).AllActive;
    }

    private string GetPopupOfferPreffix(PopupType type)
    {
        return type switch
        {
            PopupType.IdleReward => "com.lormero.idlesports.permanent.boost.offline",
            PopupType.InvestorReward => "com.lormero.idlesports.noads",
            PopupType.CurrencyExchange or
            PopupType.AdCampaign => "com.lormero.idlesports.permanent.boost.production",
            _ => throw new InvalidPopupTypeException(type),
        };
    }

    private PopupOfferType GetDefaultOffer(PopupType type)
    {
        // These are the defaults used before initialization and for repetition options that are
        // not Bundle.
        return type switch
        {
            PopupType.IdleReward => PopupOfferType.IncreasedOfflineTime,
            PopupType.InvestorReward => PopupOfferType.NoAds,
            PopupType.CurrencyExchange or
            PopupType.AdCampaign => PopupOfferType.PermanentMultiplier,
            _ => throw new InvalidPopupTypeException(type),
        };
    }

    public void Dispose()
    {
        // Removes the handler in case the store never finished initializing during this model's
        // lifetime.
        storeListener.OnInitializationFinished -= HandleShopInitialization;
    }

    public class InvalidPopupTypeException : Exception
    {
        public InvalidPopupTypeException(PopupType type) : base($"Invalid popup type. Popup: {type}")
        {

        }
    }

    public class InitializationException : Exception
    {
        public InitializationException() : base("PopupOfferManagerModel not initialized.")
        {

        }
    }
}
