// Stands in for Unity IAP (UnityEngine.Purchasing): the store interfaces and the headless store behind them.
// The store has the products the game configured, priced from StandardPurchasingModule.LocalPrices. A purchase
// answers unpaid (OnPurchaseFailed with PaymentDeclined) unless a test set StandardPurchasingModule.TestPaysNextPurchase.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        void OnPurchaseFailed(Product product, PurchaseFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
        void ConfirmPendingPurchase(Product product);
    }

    public interface IStoreExtension { }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public class StandardPurchasingModule
    {
        private static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

        /// <summary>Price of each product id in the local store; products not listed cost 0.99 USD.</summary>
        public static readonly Dictionary<string, decimal> LocalPrices = new Dictionary<string, decimal>();
        /// <summary>Set by a test: the next purchase is paid (ProcessPurchase with a receipt). Resets after one purchase.</summary>
        public static bool TestPaysNextPurchase;
        /// <summary>Every product the game confirmed with ConfirmPendingPurchase, in order.</summary>
        public static readonly List<Product> ConfirmedPurchases = new List<Product>();

        public FakeStoreUIMode useFakeStoreUIMode { get; set; }

        public static StandardPurchasingModule Instance() => instance;
    }

    public class ConfigurationBuilder
    {
        public HashSet<ProductDefinition> products { get; } = new HashSet<ProductDefinition>();

        private ConfigurationBuilder() { }

        public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProducts(IEnumerable<ProductDefinition> definitions)
        {
            foreach (var definition in definitions)
            {
                products.Add(definition);
            }
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new LocalStore(listener, builder.products);
            // OnInitialized is called synchronously here, before Initialize returns, and
            // OnInitializeFailed is never called; Unity IAP answers later, from the store.
            listener.OnInitialized(store, store);
        }
    }

    internal class LocalStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        private const decimal DefaultPrice = 0.99m;
        private const string CurrencyCode = "USD";
        private readonly IStoreListener listener;
        private int transactions;

        public ProductCollection products { get; }

        public LocalStore(IStoreListener listener, IEnumerable<ProductDefinition> definitions)
        {
            this.listener = listener;
            products = new ProductCollection(definitions.Select(d =>
            {
                decimal price = StandardPurchasingModule.LocalPrices.TryGetValue(d.id, out var p) ? p : DefaultPrice;
                string text = price.ToString("0.00", CultureInfo.InvariantCulture) + " " + CurrencyCode;
                return new Product(d, new ProductMetadata(text, price));
            }));
        }

        public void InitiatePurchase(string productId)
        {
            Product product = products.WithID(productId);
            if (product == null)
            {
                Debug.LogWarning($"Unable to purchase unknown product with id: {productId}");
                return;
            }
            if (!StandardPurchasingModule.TestPaysNextPurchase)
            {
                Debug.Log($"Purchasing: {productId} not paid.");
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                return;
            }
            StandardPurchasingModule.TestPaysNextPurchase = false;
            product.transactionID = "local-" + (++transactions);
            product.receipt = "{\"Store\":\"local\",\"TransactionID\":\"" + product.transactionID + "\",\"Payload\":\"\"}";
            Debug.Log($"Purchasing: {productId} paid, transaction {product.transactionID}.");
            // The PurchaseProcessingResult is ignored here; in Unity IAP, Pending keeps the
            // transaction open until ConfirmPendingPurchase.
            listener.ProcessPurchase(new PurchaseEventArgs(product));
        }

        public void ConfirmPendingPurchase(Product product)
        {
            // This only records the product; in Unity IAP it finishes the store transaction.
            StandardPurchasingModule.ConfirmedPurchases.Add(product);
            Debug.Log($"Purchasing: confirmed {product.definition.id} ({product.transactionID}).");
        }

        public T GetExtension<T>() where T : IStoreExtension => this is T extension ? extension : default;

        /// <summary>
        /// This reports success without replaying purchases; the Apple restore in Unity IAP calls
        /// ProcessPurchase for each restored product.
        /// </summary>
        public void RestoreTransactions(Action<bool> callback) => callback(true);
    }
}
