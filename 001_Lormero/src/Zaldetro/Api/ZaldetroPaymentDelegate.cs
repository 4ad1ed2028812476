/*
 * Routes results that arrive as (flag, resultCode, message) to three static callbacks: payment,
 * missing order and product list. Callers register each callback with its setter before results
 * arrive. Callback then picks the handler by flag, decodes the message with JsonUtility (and, for
 * products, also JSONObject), and invokes it. A result whose handler is unset is dropped silently,
 * and so is an unknown flag. OnDestroy clears all three handlers, so later results are dropped
 * until handlers are set again.
 */
using Zaldetro.Analytics;
using System.Collections.Generic;
using UnityEngine;
using static Zaldetro.Api.ZaldetroConstants;
namespace Zaldetro.Api
{
    public class ZaldetroPaymentDelegate
    {
        /// <summary>
        /// These are static, so one handler per kind serves the whole process, and calling a setter
        /// again replaces the previous handler.
        /// </summary>
        private static PaymentDelegate _paymentDelegate;
        private static MissOrderDelegate _missorderDelegate;
        private static ProductListDelegate _productListDelegate;
        /// <summary>
        /// Callback switches on these flag values, so the sender must use these exact numbers.
        /// </summary>
        public const int ZaldetroSDK_ResulType_PAY = 2001;
        public const int ZaldetroSDK_ResulType_MISSMORDER = 2002;
        public const int ZaldetroSDK_ResulType_PRODUCTLIST = 2003;


        /// <summary>
        /// Receives the mapped outcome and the decoded order; the order is null when the message
        /// was empty.
        /// </summary>
        public delegate void PaymentDelegate(PaymentEvent adEvent, ZaldetroOrderInfo orderInfo);

        /// <summary>
        /// 缺单处理
        /// </summary>
        /// <param name="orderInfos"></param>
        public delegate void MissOrderDelegate(ZaldetroOrderInfo orderInfos);

        public delegate void ProductListDelegate(List<ZaldetroPaymentInfo> list);

        /// <summary>
        /// 支付回调
        /// </summary>
        public static void setPaymentDelegate(PaymentDelegate action)
        {
            _paymentDelegate = action;
        }

        /// <summary>
        /// 缺单回调
        /// </summary>
        public static void setMissOrderDelegate(MissOrderDelegate action)
        {
            _missorderDelegate = action;
        }

        /// <summary>
        /// 获取商品列表回调
        /// </summary>
        public static void setProductListDelegate(ProductListDelegate productListDelegate)
        {
            _productListDelegate = productListDelegate;
        }

        public static void OnDestroy()
        {
            _missorderDelegate = null;
            _paymentDelegate = null;
            _productListDelegate = null;
        }

        /// <summary>
        /// Entry point for results. Payment and missing-order messages are each one
        /// ZaldetroOrderInfo JSON object, and an empty message gives the handler a null order
        /// instead of being parsed.
        /// </summary>
        public static void Callback(int flag, int resultCode, string message)
        {
            switch (flag)
            {
                case ZaldetroSDK_ResulType_PAY:
                    if (_paymentDelegate == null)
                    {
                    }
                    else
                    {
                        Debug.Log("unity: message: " + message);
                        if (string.IsNullOrEmpty(message))
                        {
                            _paymentDelegate(getEvent(resultCode), null);
                        }
                        else
                        {
                            ZaldetroOrderInfo orderInfo = JsonUtility.FromJson<ZaldetroOrderInfo>(message);
                            _paymentDelegate(getEvent(resultCode), orderInfo);
                        }
                    }
                    break;

                case ZaldetroSDK_ResulType_MISSMORDER:
                    if (_missorderDelegate == null)
                    {

                    }
                    else
                    {
                        if (string.IsNullOrEmpty(message))
                        {
                            _missorderDelegate(null);
                        }
                        else
                        {
                            ZaldetroOrderInfo orderInfos = JsonUtility.FromJson<ZaldetroOrderInfo>(message);
                            _missorderDelegate(orderInfos);
                        }
                    }
                    break;
                case ZaldetroSDK_ResulType_PRODUCTLIST:
                    if (_productListDelegate != null)
                    {
                        // Only resultCode 1 with a non-empty message is parsed. In every other
                        // case the handler is still called with an empty list, so it hears back
                        // even when the request fails.
                        if (resultCode == 1 && !string.IsNullOrEmpty(message))
                        {
                            Debug.Log("unity: products: " + message);
                            // Decoding takes two stages: JsonUtility reads the envelope, whose
                            // list field holds a JSON array as a string, then
                            // JSONObject.Deserialize turns that string into a list with one
                            // dictionary per product.
                            ZaldetroProductResponse response = JsonUtility.FromJson<ZaldetroProductResponse>(message);
                            List<object> list = (List<object>)JSONObject.Deserialize(response.list);
                            List<ZaldetroPaymentInfo> productlist = new List<ZaldetroPaymentInfo>();
                            for (int i = 0; i < list.Count; i++)
                            {
                                ZaldetroPaymentInfo info = new ZaldetroPaymentInfo((Dictionary<string, object>)list[i]);
                                productlist.Add(info);
                            }
                            _productListDelegate(productlist);
                            if (productlist.Count > 0)
                            {
                                // This runs after the handler has returned and only reports the
                                // first product's name.
                                Debug.Log("unity: products: " + productlist[0].name);
                            }
                        }
                        else
                        {
                            List<ZaldetroPaymentInfo> productlist = new List<ZaldetroPaymentInfo>();
                            _productListDelegate(productlist);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Maps result codes: 1 is success, -2 is cancel and -1 is failure. Any other code also
        /// counts as failure, so 0 or 3 both give PaymentFAILED.
        /// </summary>
        public static PaymentEvent getEvent(int value)
        {
            switch (value)
            {
                case -1:
                    return PaymentEvent.PaymentFAILED;
                case 1:
                    return PaymentEvent.PaymentSUCCESS;
                case -2:
                    return PaymentEvent.PaymentCANCEL;
                default:
                    return PaymentEvent.PaymentFAILED;
            }
        }
    }
}
