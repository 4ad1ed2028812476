/*
 * Tests the economy models without the game host: wallets earning and spending, the exchange of
 * hard currency for seconds of soft-currency production, purchase failures in the store listener
 * and fulfilment manager, and the no-ads flag. The nested classes supply production info at a
 * fixed 2 per second on Map0, reading wallets from whatever WalletsManager is assigned. OpenStore
 * builds a store listener over a PlayerData and initialises Unity Purchasing with one consumable
 * pack.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Lormero;
using Lormero.Ads.Utils;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Lormero.Tests
{
    [Collection("engine")]
    public class WalletTests
    {
        /// <summary>
        /// Product id of the only product registered with the store in these tests.
        /// </summary>
        private const string HardCurrencyPack = "com.lormero.idlesports.hardcurrency.tests";

        private class GenerationInfo : ICurrencyGenerationInfo
        {
            /// <summary>
            /// Production never changes here, so add and remove store no handler.
            /// </summary>
            public event ProductionChangedHandler OnProductionChanged { add { } remove { } }
            public MapId MapId => MapId.Map0;
            public IWalletsProvider WalletsProvider { get; set; }
            /// <summary>
            /// Reads through WalletsProvider, which must be set before use, as the exchange test
            /// does.
            /// </summary>
            public ISoftCurrencyWalletModel SoftCurrencyWallet => WalletsProvider.GetSoftCurrencyWallet(MapId);
            public HardCurrencyWallet HardCurrencyWallet => WalletsProvider.HardCurrencyWallet;
            public Number GetAttractionsProductionPerSecond() => new Number(2);
            public Number GetTotalProductionPerSecond() => new Number(2);
            public Number GetAttractionsProductionPerSecondNoBoost() => new Number(2);
            public Number GetTotalProductionPerSecondNoBoost() => new Number(2);
        }

        private class GenerationInfoProvider : ICurrencyGenerationInfoProvider
        {
            public ICurrencyGenerationInfo CurrencyGenerationInfo { get; set; }
        }

        [Fact]
        public void WalletsEarnAndSpendAndRefuseASpendAboveTheBalance()
        {
            var data = new PlayerData();
            // The Map0 wallet starts at 50.
            data.SoftCurrencyWallets[(int)MapId.Map0] = new CurrencyData<Number> { Current = new Number(50) };
            var wallets = new WalletsManager(data);

            var soft = wallets.GetSoftCurrencyWallet(MapId.Map0);
            soft.Earn(new Number(25), CurrencyEarnSource.Workstation);
            // 50 + 25 = 75, and spending 70 leaves 5; spending 10 is above 5, so it is refused and
            // the balance stays 5.
            Assert.True(soft.Spend(new Number(70)));
            Assert.False(soft.Spend(new Number(10)));
            Assert.Equal(5, (int)soft.Current);

            int spendFails = 0;
            wallets.HardCurrencyWallet.OnSpendFail += () => spendFails++;
            // 10 - 4 leaves 6; 7 is above 6, so the spend fails and raises OnSpendFail once, and
            // the PlayerData value shows the wallet writes through.
            wallets.HardCurrencyWallet.Earn(10, CurrencyEarnSource.Shop);
            Assert.True(wallets.HardCurrencyWallet.Spend(4));
            Assert.False(wallets.HardCurrencyWallet.Spend(7));
            Assert.Equal(6, data.HardCurrency.Current);
            Assert.Equal(1, spendFails);

            int changes = 0;
            wallets.OnActiveSoftCurrencyWalletChange += () => changes++;
            // Map1 has no data yet; switching raises the change event once and creates its entry
            // in PlayerData.
            wallets.ChangeActiveWallet(MapId.Map1);
            Assert.Equal(1, changes);
            Assert.Same(wallets.GetSoftCurrencyWallet(MapId.Map1), wallets.GetActiveSoftCurrencyWallet());
            Assert.True(data.SoftCurrencyWallets.ContainsKey((int)MapId.Map1));
        }

        [Fact]
        public void ACurrencyExchangeTurnsHardCurrencyIntoSecondsOfProduction()
        {
            var data = new PlayerData();
            var wallets = new WalletsManager(data);
            var info = new GenerationInfo { WalletsProvider = wallets };
            // Exchange 7 costs 10 hard currency and pays 3600 seconds of soft-currency production.
            var settings = new CurrencyExchangeSettings(new[] { new CurrencyExchangeData(7, CurrencyType.Hard, 10, CurrencyType.Soft, 3600) });
            var exchange = new CurrencyExchangeManagementModel(settings, new GenerationInfoProvider { CurrencyGenerationInfo = info });
            AbsoluteCurrency price = default, payout = default;
            exchange.OnExchangeClick += (p, q) => { price = p; payout = q; };
            wallets.HardCurrencyWallet.Earn(15, CurrencyEarnSource.Shop);

            exchange.PromptExchangeCurrency(7);
            Assert.Equal(3600, exchange.Models[0].ProductionTime);
            Assert.Equal(10, price.IntValue);
            // The payout is 3600 seconds times 2 per second, which gives 7200.
            Assert.Equal(7200, payout.IntValue);

            // 15 - 10 leaves 5 hard currency, and soft currency goes from 0 to 7200.
            exchange.ExchangeCurrency(price, payout);
            Assert.Equal(5, wallets.HardCurrencyWallet.Current);
            Assert.Equal(7200, (int)wallets.GetSoftCurrencyWallet(MapId.Map0).Current);

            // A second exchange needs 10 but only 5 remain, so neither wallet changes.
            exchange.ExchangeCurrency(price, payout);
            Assert.Equal(5, wallets.HardCurrencyWallet.Current);
            Assert.Equal(7200, (int)wallets.GetSoftCurrencyWallet(MapId.Map0).Current);
        }

        private static DefaultStoreListener OpenStore(PlayerData data, WalletsManager wallets)
        {
            // The listener records purchases in data.IAPData and grants currency through wallets.
            var store = new DefaultStoreListener(wallets, AnalyticsManager.Instance, new global::Analytics(new AnalyticsData()), data.IAPData, new IAPLogger(data.IAPData));
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            builder.AddProducts(new[] { new ProductDefinition(HardCurrencyPack, HardCurrencyPack, ProductType.Consumable) });
            UnityPurchasing.Initialize(store, builder);
            return store;
        }

        [Fact]
        public void APurchaseTheStoreLeavesUnpaidEndsInThePurchaseError()
        {
            var data = new PlayerData();
            var wallets = new WalletsManager(data);
            var store = OpenStore(data, wallets);
            var errors = new List<PurchaseFailureReason>();
            store.OnPurchaseError += errors.Add;
            // Taken before the purchase, so the final check shows no purchase was confirmed to the
            // store.
            int confirmed = StandardPurchasingModule.ConfirmedPurchases.Count;

            // Unpaid, the purchase fails before InitiatePurchase returns, since errors is checked
            // right after.
            store.InitiatePurchase(HardCurrencyPack);

            Assert.Single(errors);
            Assert.Empty(data.IAPData.PendingPurchases);
            // The failure moves the purchase from pending to completed, with Success false and the
            // same reason that was raised.
            var logged = Assert.Single(data.IAPData.CompletePurchases);
            Assert.False(logged.Success);
            Assert.Equal(errors[0], logged.Error);
            Assert.Equal(0, wallets.HardCurrencyWallet.Current);
            Assert.Equal(confirmed, StandardPurchasingModule.ConfirmedPurchases.Count);
        }

        [Fact]
        public void APaidPurchaseIsDeclinedByTheReceiptCheckAndGrantsNothing()
        {
            PlayerLoop.Reset();
            // The loop below steps the player loop and sleeps, so work posted through MainThread
            // can run; MainThread.Destroy at the end undoes this.
            MainThread.Initialize();
            var data = new PlayerData();
            var wallets = new WalletsManager(data);
            var store = OpenStore(data, wallets);
            var feedback = new GameObject("waiting").AddComponent<IAPWaitingFeedbackUI>();
            var fulfillment = new IAPFulfillmentManager(AnalyticsManager.Instance, wallets, store, null, new Lazy<IAPWaitingFeedbackUI>(() => feedback));
            fulfillment.Initialize();
            var errors = new List<PurchaseFailureReason>();
            store.OnPurchaseError += errors.Add;
            bool completed = false;
            fulfillment.OnPurchaseCompleted += _ => completed = true;
            int confirmed = StandardPurchasingModule.ConfirmedPurchases.Count;

            // Makes the next purchase paid, so the receipt check runs.
            StandardPurchasingModule.TestPaysNextPurchase = true;
            store.InitiatePurchase(HardCurrencyPack);
            // Up to 300 steps of 0.02 with a 10 ms sleep each, stopping as soon as an error
            // arrives.
            for (int i = 0; i < 300 && errors.Count == 0; i++)
            {
                PlayerLoop.Step(0.02f);
                Thread.Sleep(10);
            }

            // The receipt is declined as SignatureInvalid, so OnPurchaseCompleted never fires,
            // nothing is granted and nothing is confirmed.
            Assert.Equal(new[] { PurchaseFailureReason.SignatureInvalid }, errors);
            Assert.False(completed);
            var logged = Assert.Single(data.IAPData.CompletePurchases);
            Assert.False(logged.Success);
            Assert.Empty(data.IAPData.PendingPurchases);
            Assert.Equal(0, wallets.HardCurrencyWallet.Current);
            Assert.Equal(confirmed, StandardPurchasingModule.ConfirmedPurchases.Count);
            MainThread.Destroy();
        }

        [Fact]
        public void NoAdsIsNotActiveWithoutTheInventoryItem()
        {
            var data = new PlayerData();
            var wallets = new WalletsManager(data);
            var inventory = new InventoryModel(data.Inventory);
            // Only the store and the inventory matter here; the other dependencies are null or
            // fixed values.
            var noAds = new NoAdsModel(new ConnectionVerifier(null), null, OpenStore(data, wallets), inventory,
                new global::Analytics(new AnalyticsData()), new NoAdsSettings(0.5f, 10, 10, 10, 10), new NoAdsData(), new OfferBadgeSettings(0));

            Assert.False(noAds.IsActive());
            // Without no-ads the cooldown multiplier is 1.
            Assert.Equal(1f, noAds.ActiveCooldownMultiplier);

            // Adding the item with ITEM_ID makes IsActive true with no purchase at all.
            inventory.AddItem(new CatalogItemData(NoAdsModel.ITEM_ID, "No ads", null), 1);
            Assert.True(noAds.IsActive());
        }
    }
}
