/*
 * Drives an ads, analytics and payment SDK from public methods meant to be called from the game or
 * UI. Start turns on SDK debug logging, initializes the SDK and registers the payment,
 * missed-order and product-list callbacks. Ad callbacks are registered only when the matching load
 * method runs. The product list arrives asynchronously in ProductListDelegate after OnShowPolicy
 * asks for it. It is kept in a static field that Pay and findInfo read, so that callback must have
 * run before Pay is called.
 */
using System.Collections.Generic;
using UnityEngine;
using Zaldetro.Api;
using Zaldetro.Analytics;

public class EsiManagerScript : MonoBehaviour
{
    void Start()
    {
        ZaldetroSDK.setLogDebug(true);
        ZaldetroSDK.initSDK();
        // Records the first guide step right after initialization. Later steps "2_loadreward" and
        // "3_showreward" are sent from the reward-ad methods.
        ZaldetroAnalytics.SetUserGuideByStep("1_initsdk");
        ZaldetroPaymentDelegate.setPaymentDelegate(PaymentDelegate);
        ZaldetroPaymentDelegate.setMissOrderDelegate(MissOrderDelegate);
        ZaldetroPaymentDelegate.setProductListDelegate(ProductListDelegate);
    }

    void Update()
    {
        
    }

    public void OnLoadRewardAd()
    {
        ZaldetroAdvert.LoadRewardVideo();
        // The reward callback is registered on every load call, after the load request, so it is
        // not in place until the first OnLoadRewardAd.
        ZaldetroAdvert.SetRewardVideoDelegate(RewardVideoDelegate);
        ZaldetroAnalytics.SetUserGuideByStep("2_loadreward");
        
        // Sends a fixed IAP product analytics event and an IAP reward event on each load, whether
        // or not an ad becomes available.
        ZaldetroAnalytics.ShowIapProduct("1");
    
        ZaldetroAnalytics.SendIapReward();
    }

    private void RewardVideoDelegate(ZaldetroConstants.AdEvent adEvent, bool rewarded)
    {
        // Only loaded, shown and close events are logged. Any other AdEvent value falls through
        // with no output.
        switch (adEvent)
        {
            case ZaldetroConstants.AdEvent.AdEventLoaded:
                Debug.Log("unity: ad loaded");
                break;
            case ZaldetroConstants.AdEvent.AdEventShowSuccess:
                Debug.Log("unity: ad shown");
                break;
            case ZaldetroConstants.AdEvent.AdEventClose:
                Debug.Log("unity: ad close");
                break;
        }
    }

    public void OnShowRewardAd()
    {
        ZaldetroAdvert.ShowRewardVideo("test");
        ZaldetroAnalytics.SetUserGuideByStep("3_showreward");
    }

    public void OnLoadInterstitial()
    {
        Debug.Log("unity: load interstitial");
        ZaldetroAdvert.LoadInterstitialAd();
        ZaldetroAdvert.SetInterstitialDelegate(InterstitialDelegate);
    }

    private void InterstitialDelegate(ZaldetroConstants.AdEvent adEvent)
    {
        switch (adEvent)
        {
            case ZaldetroConstants.AdEvent.AdEventLoaded:
                Debug.Log("unity: interstitial ad loaded");
                break;
            case ZaldetroConstants.AdEvent.AdEventShowSuccess:
                Debug.Log("unity: interstitial ad shown");
                break;
            case ZaldetroConstants.AdEvent.AdEventClose:
                Debug.Log("unity: interstitial ad close");
                break;
            // Unlike the reward callback, this one also reports load failures.
            case ZaldetroConstants.AdEvent.AdEventLoadFail:
                Debug.Log("unity: interstitial ad load failed");
                break;
        }
    }

    public void OnShowInterstitial()
    {
        ZaldetroAdvert.ShowInterstitialAd(false);
    }

    public void OnUserLevelUp()
    {
        Debug.Log("unity: OnUserLevelUp");
        ZaldetroAnalytics.SetUserLevel(12);
    }

    public void OnLevelStart()
    {
        Debug.Log("unity: OnLevelStart");
        ZaldetroAnalytics.StartLevel("1");
    }

    public void OnLevelFinished()
    {
        Debug.Log("unity: OnLevelFinished");
        ZaldetroAnalytics.FinishLevel("1");
    }

    public void OnLevelFailed()
    {
        Debug.Log("unity: OnLevelFailed");
        ZaldetroAnalytics.FailLevel("1");
    }

    public void OnEvent()
    {
        Debug.Log("unity: OnUserLevelUp");
        ZaldetroAnalytics.Event("test_event");
    }

    public void OnShowPolicy()
    {
        ZaldetroPayment.GetProductList();
    }

    /// <summary>
    /// Static, so the list is shared by every instance of the component. It stays null until
    /// ProductListDelegate runs and is replaced on each later callback.
    /// </summary>
    private static List<ZaldetroPaymentInfo> productList = null;

    public void Pay()
    {
        Debug.Log("unity: pay");
        // Indexes the stored list directly, so it needs a non-null, non-empty list from a prior
        // product-list callback.
        var item = productList[0].item;
        var info = findInfo("com.zaldetro.demo.item1");
        Debug.Log("unity: " + info?.item + " id: " + info?.goodsId);
        // Payment starts only when the hard-coded item name was found in the list.
        if (info != null)
        {
            ZaldetroPayment.CallPay(info);
        }
    }

    /// <summary>
    /// Linear scan returning the first entry whose item equals itemName under exact, case-sensitive
    /// string comparison, or null if none does. For a list of [item0, item1] where item1 matches,
    /// it returns after two iterations.
    /// </summary>
    private ZaldetroPaymentInfo findInfo(string itemName)
    {
        ZaldetroPaymentInfo info = null;
        for (int i = 0; i < productList.Count; i++)
        {
            ZaldetroPaymentInfo item = productList[i];
            Debug.Log("unity: itemName: " + itemName + " " + item.item);
            if (itemName.Equals(item.item))
            {
                info = item;
                Debug.Log("unity: find it");
                break;
            }
        }

        return info;

    }

    private void PaymentDelegate(ZaldetroConstants.PaymentEvent paymentEvent, ZaldetroOrderInfo orderInfo)
    {
        if (orderInfo != null)
        {
            Debug.Log ($"Zaldetro------PaymentDelegate--paymentEvent:-----{paymentEvent}  {orderInfo}" == null ? "orderinfo is null" : orderInfo.goodsId);
        }
        else
        {
            Debug.Log ($"Zaldetro------PaymentDelegate--paymentEvent:-----{paymentEvent}");
        }

        switch (paymentEvent)
        {
            case ZaldetroConstants.PaymentEvent.PaymentSUCCESS:
                Debug.Log("unity: 支付成功");
                break;
            case ZaldetroConstants.PaymentEvent.PaymentCANCEL:
                Debug.Log("unity: 支付取消");
                break;
            case ZaldetroConstants.PaymentEvent.PaymentFAILED:
                Debug.Log("unity: 支付失败");
                break;
        }
    }

    public void QuaryMissOrder()
    {
        ZaldetroPayment.QuaryMissOrder();
    }

    private void MissOrderDelegate(ZaldetroOrderInfo orderInfo)
    {
        // A null order means no unfinished purchase was found, so nothing further is logged.
        if (orderInfo == null)
        {
            Debug.Log("unity: just now not pay");
            return;
        }

        Debug.Log($"Zaldetro------PaymentDelegate--MissOrderDelegate:-----{orderInfo.orderId}");
        Debug.Log($"unity: just now pay info: {orderInfo.goodsId}");
    }

    private void ProductListDelegate(List<ZaldetroPaymentInfo> list)
    {
        // Overwrites the shared list. Logging list[0] requires the SDK to deliver at least one
        // product.
        productList = list;
        Debug.Log($"Zaldetro------PaymentDelegate--ProductListDelegate:-----{list[0].name}");
    }
}
