/*
 * Envelope for the product-list reply, where list carries the product array as raw JSON text.
 */
using System;
using UnityEngine;

namespace Zaldetro.Api
{
    [Serializable]
    public class ZaldetroProductResponse
    {
        /// <summary>
        /// 商品列表
        /// </summary>
        [Tooltip("商品列表")]
        public string list;
    }
}
