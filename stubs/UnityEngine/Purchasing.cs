// Stand-in for Unity IAP (UnityEngine.Purchasing): a store that lists the products it is given at one fixed
// price and currency, and declines every payment. Only a caller's own ProcessPurchase makes a purchase go through.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { NonConsumable }
    public enum PurchaseFailureReason { PaymentDeclined }
    public enum PurchaseProcessingResult { Complete }

    /// <summary>The store's answers. ProcessPurchase is where a paid purchase would arrive; this store never calls it.</summary>
    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public class ProductDefinition
    {
        public string id;
        public ProductType type;
    }

    public class ProductMetadata
    {
        public string isoCurrencyCode;
        public decimal localizedPrice;
    }

    public class Product
    {
        public ProductDefinition definition;
        public ProductMetadata metadata;
        /// <summary>True when the store holds the player's receipt; this store holds none, as nothing is paid.</summary>
        public bool hasReceipt;
    }

    public class ProductCollection
    {
        public Product[] all;
        public Product WithID(string id) => Array.Find(all, p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }
        public PurchaseEventArgs(Product product) { purchasedProduct = product; }
    }

    /// <summary>The store backend: every product is listed at 0.99 USD.</summary>
    public class StandardPurchasingModule
    {
        public readonly string Currency = "USD";
        public readonly decimal Price = 0.99m;
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        private StandardPurchasingModule _Module;
        private readonly List<Product> _Products = new List<Product>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder { _Module = module };

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            _Products.Add(new Product
            {
                definition = new ProductDefinition { id = id, type = type },
                metadata = new ProductMetadata { isoCurrencyCode = _Module.Currency, localizedPrice = _Module.Price },
            });
            return this;
        }

        internal Product[] Products => _Products.ToArray();
    }

    public static class UnityPurchasing
    {
        /// <summary>Answers at once with OnInitialized and a store that lists the builder's products.</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            listener.OnInitialized(new Store(listener, builder.Products));
        }

        private class Store : IStoreController
        {
            private readonly IStoreListener _Listener;
            public ProductCollection products { get; }

            public Store(IStoreListener listener, Product[] all)
            {
                _Listener = listener;
                products = new ProductCollection { all = all };
            }

            /// <summary>Nothing is paid: prints the product and answers OnPurchaseFailed.</summary>
            public void InitiatePurchase(Product product)
            {
                Debug.Log("IAP: purchase of " + product.definition.id + " not paid");
                _Listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }
    }
}
