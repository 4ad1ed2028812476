// Stands in for the Zaldetro SDK's native payment bridge. There is no payment service: a payment answers
// cancelled, the product list is empty and there is no missed order; each answer goes to
// ZaldetroPaymentDelegate.Callback as the native side sends it. It lives beside the SDK's C# files because it
// takes the tree's ZaldetroPaymentInfo.
using UnityEngine;

namespace Zaldetro.Api
{
    public static class ZaldetroPayment
    {
        public static void CallPay(ZaldetroPaymentInfo info)
        {
            Debug.Log($"ZaldetroPayment: {info.goodsId} not paid.");
            ZaldetroPaymentDelegate.Callback(ZaldetroPaymentDelegate.ZaldetroSDK_ResulType_PAY, -2, null);
        }

        public static void GetProductList()
        {
            ZaldetroPaymentDelegate.Callback(ZaldetroPaymentDelegate.ZaldetroSDK_ResulType_PRODUCTLIST, -1, null);
        }

        public static void QuaryMissOrder()
        {
            ZaldetroPaymentDelegate.Callback(ZaldetroPaymentDelegate.ZaldetroSDK_ResulType_MISSMORDER, 1, null);
        }
    }
}
