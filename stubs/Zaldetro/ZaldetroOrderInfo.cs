// Stands in for the Zaldetro SDK's order info (read from the SDK's JSON answer).
using System;

namespace Zaldetro.Api
{
    [Serializable]
    public class ZaldetroOrderInfo
    {
        public string orderId;
        public string goodsId;
    }
}
