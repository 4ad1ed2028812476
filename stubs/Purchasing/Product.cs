// Stands in for Unity IAP (UnityEngine.Purchasing): products, their definitions and store metadata.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        public string id { get; }

        /// <summary>
        /// storeSpecificId and type are dropped here, and equality is by reference; Unity IAP keeps
        /// both and compares definitions by id, so duplicate ids collapse in a set there.
        /// </summary>
        public ProductDefinition(string id, string storeSpecificId, ProductType type) => this.id = id;
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; }
        public decimal localizedPrice { get; }

        internal ProductMetadata(string priceString, decimal price)
        {
            localizedPriceString = priceString;
            localizedPrice = price;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; }
        public string transactionID { get; internal set; }
        public string receipt { get; internal set; }

        internal Product(ProductDefinition definition, ProductMetadata metadata)
        {
            this.definition = definition;
            this.metadata = metadata;
        }
    }

    public class ProductCollection
    {
        public Product[] all { get; }

        internal ProductCollection(IEnumerable<Product> products) => all = products.ToArray();

        public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }

        internal PurchaseEventArgs(Product product) => purchasedProduct = product;
    }
}
