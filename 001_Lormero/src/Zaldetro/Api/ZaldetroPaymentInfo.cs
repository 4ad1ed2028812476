/*
 * Serializable product record, filled either through its public fields by Unity serialization or
 * from a dictionary built by the product-list decode.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zaldetro.Api
{
    [Serializable]
    public class ZaldetroPaymentInfo
    {
        /// <summary>
        /// 商品ID
        /// </summary>
        [Tooltip("商品ID")]
        public String goodsId;
        /// <summary>
        /// 商品ITEM
        /// </summary>
        [Tooltip("item")]
        public String item;

        /// <summary>
        /// 商品价格
        /// </summary>
        [Tooltip("商品价格")]
        public String price;

        /// <summary>
        /// 商品名称
        /// </summary>
        [Tooltip("商品名称")]
        public String name;

        /// <summary>
        /// 商品介绍
        /// </summary>
        [Tooltip("商品描述")]
        public String desc;

        /// <summary>
        /// 扩展参数  将原样返回给游戏
        /// </summary>
        [Tooltip("支付返还参数  将原样返还给游戏")]
        public String payExtand;

        /// <summary>
        /// 商品列表
        /// </summary>
        [Tooltip("商品列表")]
        public List<ZaldetroPaymentInfo> list;

        /// <summary>
        /// Leaves every field null.
        /// </summary>
        public ZaldetroPaymentInfo() { }

        /// <summary>
        /// Reads goodsId, price, name, desc and item through ToString, while payExtand and list
        /// stay null. Every key must be present with a non-null value: a missing key throws from
        /// the indexer, and a null value throws on ToString.
        /// </summary>
        public ZaldetroPaymentInfo(Dictionary<string, object> dic)
        {
            this.goodsId = dic["goodsId"].ToString();
            this.price = dic["price"].ToString();
            this.name = dic["name"].ToString();
            this.desc = dic["desc"].ToString();
            this.item = dic["item"].ToString();
        }
    }
}
