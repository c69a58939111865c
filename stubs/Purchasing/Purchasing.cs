// Stand-in for UnityEngine.Purchasing (Unity IAP billing service): no store; initialises at once and answers every purchase unpaid unless a test sets TestPays.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
    public enum PurchaseProcessingResult { Complete, Pending }

    public class ProductDefinition
    {
        public string id { get; }
        /// <summary>
        /// Always the generic id, because this stub has no per-store ids; in Unity IAP a product
        /// can carry a different id for each store.
        /// </summary>
        public string storeSpecificId { get { return id; } }
        public ProductType type { get; }
        public ProductDefinition(string id, ProductType type) { this.id = id; this.type = type; }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; internal set; } = "";
        public string localizedTitle { get; internal set; } = "";
        public string localizedDescription { get; internal set; } = "";
        public string isoCurrencyCode { get; internal set; } = "";
    }

    public class Product
    {
        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; } = new ProductMetadata();
        public bool availableToPurchase { get; internal set; }
        public string receipt { get; internal set; }
        public string transactionID { get; internal set; }
        public bool hasReceipt { get { return !string.IsNullOrEmpty(receipt); } }
        internal Product(ProductDefinition definition) { this.definition = definition; }
    }

    public class ProductCollection
    {
        readonly List<Product> _products;
        internal ProductCollection(List<Product> products) { _products = products; }
        public Product[] all { get { return _products.ToArray(); } }
        public Product WithID(string id) { return _products.FirstOrDefault(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }
        public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
        void InitiatePurchase(string productId);
        void ConfirmPendingPurchase(Product product);
    }

    public interface IExtensionProvider { }
    public interface IPurchasingModule { }

    public class StandardPurchasingModule : IPurchasingModule
    {
        static readonly StandardPurchasingModule Module = new StandardPurchasingModule();
        public static StandardPurchasingModule Instance() { return Module; }

        /// <summary>Stand-in only: when true the next purchase pays (ProcessPurchase) and the switch resets; otherwise purchases fail with PaymentDeclined.</summary>
        public static bool TestPays;

        /// <summary>Stand-in only: localized price strings by product id, applied when the store initialises (default "").</summary>
        public static readonly Dictionary<string, string> PriceStrings = new Dictionary<string, string>();

        static StandardPurchasingModule() { EngineLoop.OnReset += () => { TestPays = false; PriceStrings.Clear(); }; }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> Products = new List<ProductDefinition>();

        /// <summary>
        /// The modules passed in are ignored; the builder keeps only the product list added through
        /// AddProduct.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            if (Products.All(p => p.id != id)) Products.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>Initialises synchronously: listener.OnInitialized is called before this returns.</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (builder.Products.Count == 0) { listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable); return; }
            var products = builder.Products.Select(d => new Product(d) { availableToPurchase = true }).ToList();
            // Only the price string is filled in; title, description and currency code stay empty,
            // whereas Unity IAP fills all metadata from the store.
            foreach (var p in products)
                if (StandardPurchasingModule.PriceStrings.TryGetValue(p.definition.id, out var price)) p.metadata.localizedPriceString = price ?? "";
            listener.OnInitialized(new StoreController(listener, new ProductCollection(products)), new ExtensionProvider());
        }

        class ExtensionProvider : IExtensionProvider { }

        class StoreController : IStoreController
        {
            readonly IStoreListener _listener;
            public ProductCollection products { get; }
            public StoreController(IStoreListener listener, ProductCollection products) { _listener = listener; this.products = products; }

            public void InitiatePurchase(string productId)
            {
                InitiatePurchase(products.WithID(productId) ?? new Product(new ProductDefinition(productId, ProductType.Consumable)));
            }

            public void InitiatePurchase(Product product)
            {
                if (product == null || !product.availableToPurchase) { _listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable); return; }
                if (!StandardPurchasingModule.TestPays) { _listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined); return; }
                StandardPurchasingModule.TestPays = false;
                product.transactionID = Guid.NewGuid().ToString("N");
                product.receipt = "{\"Store\":\"fake\",\"TransactionID\":\"" + product.transactionID + "\",\"Payload\":\"test\"}";
                // The returned PurchaseProcessingResult is ignored and ConfirmPendingPurchase does
                // nothing, so Pending has no effect here, whereas Unity IAP keeps a pending
                // purchase and delivers it again until it is confirmed.
                _listener.ProcessPurchase(new PurchaseEventArgs(product));
            }

            public void ConfirmPendingPurchase(Product product) { }
        }
    }
}
